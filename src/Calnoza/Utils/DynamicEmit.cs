using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Calnoza.Utils
{
	/// <summary>
	/// Writes the IL of a DynamicMethod a step at a time, for DynamicComparer.
	/// </summary>
	public sealed class DynamicEmit
	{
		private readonly ILGenerator il;

		public DynamicEmit(DynamicMethod method)
		{
			il = method.GetILGenerator();
		}

		public Label DefineLabel()
		{
			return il.DefineLabel();
		}

		public void MarkLabel(Label label)
		{
			il.MarkLabel(label);
		}

		public LocalBuilder DeclareLocal(Type type)
		{
			return il.DeclareLocal(type);
		}

		/// <summary>
		/// Loads an argument; the address of it where the argument is a value type, so that its
		/// members can be called in place.
		/// </summary>
		public void LoadArgument(bool isValueType, int index)
		{
			if (isValueType)
				il.Emit(OpCodes.Ldarga_S, (byte)index);
			else
				LoadArgument(index);
		}

		public void LoadArgument(int index)
		{
			switch (index)
			{
				case 0: il.Emit(OpCodes.Ldarg_0); break;
				case 1: il.Emit(OpCodes.Ldarg_1); break;
				case 2: il.Emit(OpCodes.Ldarg_2); break;
				case 3: il.Emit(OpCodes.Ldarg_3); break;
				default: il.Emit(OpCodes.Ldarg_S, (byte)index); break;
			}
		}

		/// <summary>
		/// Loads the value of the sort property of the given argument.
		/// </summary>
		public void Get(bool isValueType, int index, SortProperty sortProperty)
		{
			LoadArgument(isValueType, index);
			PropertyInfo property = sortProperty.Member as PropertyInfo;
			if (property != null)
				Call(property.GetGetMethod());
			else
				il.Emit(OpCodes.Ldfld, (FieldInfo)sortProperty.Member);
		}

		/// <summary>
		/// Calls a method: virtually where it is a virtual method of a reference type.
		/// </summary>
		public void Call(MethodInfo method)
		{
			if (method.IsVirtual && !method.DeclaringType.IsValueType)
				il.Emit(OpCodes.Callvirt, method);
			else
				il.Emit(OpCodes.Call, method);
		}

		public void BoxIfNeeded(Type type)
		{
			if (type.IsValueType)
				il.Emit(OpCodes.Box, type);
		}

		public void StoreLocal(int index)
		{
			switch (index)
			{
				case 0: il.Emit(OpCodes.Stloc_0); break;
				case 1: il.Emit(OpCodes.Stloc_1); break;
				case 2: il.Emit(OpCodes.Stloc_2); break;
				case 3: il.Emit(OpCodes.Stloc_3); break;
				default:
					if (index <= byte.MaxValue)
						il.Emit(OpCodes.Stloc_S, (byte)index);
					else
						il.Emit(OpCodes.Stloc, (short)index);
					break;
			}
		}

		public void LoadLocalAddress(int index)
		{
			if (index <= byte.MaxValue)
				il.Emit(OpCodes.Ldloca_S, (byte)index);
			else
				il.Emit(OpCodes.Ldloca, (short)index);
		}

		public void LoadLiteral(int value)
		{
			switch (value)
			{
				case -1: il.Emit(OpCodes.Ldc_I4_M1); break;
				case 0: il.Emit(OpCodes.Ldc_I4_0); break;
				case 1: il.Emit(OpCodes.Ldc_I4_1); break;
				default: il.Emit(OpCodes.Ldc_I4, value); break;
			}
		}

		public void Duplicate()
		{
			il.Emit(OpCodes.Dup);
		}

		public void Pop()
		{
			il.Emit(OpCodes.Pop);
		}

		public void Negate()
		{
			il.Emit(OpCodes.Neg);
		}

		public void Return()
		{
			il.Emit(OpCodes.Ret);
		}

		// The near flag says the caller expects the label close by. The forward distance is not
		// known while emitting, so the long branch forms are written, which reach any label.
		public void Branch(Label label, bool near)
		{
			il.Emit(OpCodes.Br, label);
		}

		public void BranchIfNotNull(Label label, bool near)
		{
			il.Emit(OpCodes.Brtrue, label);
		}

		public void BranchIfNonZero(Label label, bool near)
		{
			il.Emit(OpCodes.Brtrue, label);
		}
	}
}
