using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Reflection;


namespace Calnoza.Utils
{
	/// <summary>
	/// Comparer whose Compare method is built as IL at runtime. It sorts by the given properties in
	/// order, each ascending or descending.
	/// </summary>
	public sealed class DynamicComparer<T>: IComparer<T>
	{

		private DynamicMethod method;
		private Comparison<T> comparer;
		public Comparison<T> Comparer
		{
			get
			{
				return comparer;
			}
		}

		
		public DynamicComparer(string orderBy)
		{
			Initialize(orderBy);
		}


		public DynamicComparer(SortProperty[] sortProperties)
		{
			Initialize(sortProperties);
		}


		public void Initialize(string orderBy)
		{
			Initialize(SortProperty.ParseOrderBy(orderBy));
		}


		public void Initialize(SortProperty[] sortProperties)
		{
			// Properties must be bound to T before emitting, because the emitted code depends on
			// each property's ValueType and IsNullable.
			SortProperty.BindSortProperties(sortProperties, typeof(T));
			method = CreateDynamicCompareMethod(sortProperties);
			comparer = (Comparison<T>)method.CreateDelegate(typeof(Comparison<T>));
		}

		
		/// <summary>
		/// Compares two objects dynamically according to the sorting expressions.
		/// </summary>
		/// <param name="x">First object.</param>
		/// <param name="y">Second object.</param>
		public int Compare(T x, T y)
		{
			return comparer.Invoke(x, y);
		}


		/// <summary>
		/// Creates the Compare method dynamically.
		/// </summary>
		private DynamicMethod CreateDynamicCompareMethod(SortProperty[] sortProperties)
		{
			DynamicMethod method = new DynamicMethod(
				"DynamicCompare",
				(MethodAttributes.Static | MethodAttributes.FamANDAssem | MethodAttributes.Family),
				CallingConventions.Standard,
				typeof(int),
				new Type[] { typeof(T), typeof(T) },
				typeof(T),
				false);

			// No need to init locals.
			method.InitLocals = false;

			// Code
			DynamicEmit il = new DynamicEmit(method);

			// One local is shared per value type, because each is written and then read at once
			// within a single block.
			Dictionary<Type, LocalBuilder> localBuilders = new Dictionary<Type, LocalBuilder>();
			bool isValueType = typeof(T).IsValueType;

			if(sortProperties.Length > 0)
			{
				Label lblReturn = il.DefineLabel();

				// Price ASC, Name Desc;
				// If (x.price.compareTo(y.price) != 0)
				//		return x.price.compareTo(y.price);
				// If (x.name > y.name)
				//		return -1;
				// If (x.name < y.name)
				//		return 1;
				// return 0;

				// Above code is split into blocks where each property is processed separately seperated by null check.

				int i = sortProperties.Length;
				foreach(SortProperty sortProperty in sortProperties)
				{
					Label lblBlockEnd = il.DefineLabel();
					Type propertyType = sortProperty.ValueType;

					il.Get(isValueType, 0, sortProperty); // x.Property
					// Primitive types Enum, DateTime and string need special treatment.
					if(propertyType.IsEnum)
					{
						il.BoxIfNeeded(propertyType);
					}
					else if(propertyType.IsValueType)
					{
						if(!sortProperty.IsNullable)
						{
							LocalBuilder lb;
							if(!localBuilders.TryGetValue(propertyType, out lb))
							{
								lb = il.DeclareLocal(propertyType);
								localBuilders.Add(propertyType, lb);
							}
							int local = lb.LocalIndex;
							il.StoreLocal(local);
							// CompareTo is called on a value type through its address rather than
							// a boxed copy.
							il.LoadLocalAddress(local);
						}
					}
					else // is string or other class.
					{
						Label lblPropertyNotNull = il.DefineLabel();
						Label lblX_Null = il.DefineLabel();
						il.Duplicate();
						// Nulls sort first. Two nulls compare as 0, and a null x gives -1.
						il.BranchIfNotNull(lblPropertyNotNull, true);
							il.Pop();
							il.Get(isValueType, 1, sortProperty); // y.Property
							il.BranchIfNotNull(lblX_Null, true);
							// Return 0. Both were null.
							il.LoadLiteral(0);
							il.Branch(lblBlockEnd, i <= 3);
						il.MarkLabel(lblX_Null);
							// Return -1. x was smaller, because it was null while y wasn't.
							il.LoadLiteral(-1);
							il.Branch(lblBlockEnd, i <= 3);
						il.MarkLabel(lblPropertyNotNull);
					}

					il.Get(isValueType, 1, sortProperty); // y.Property
					if(propertyType.IsEnum)
					{
						il.BoxIfNeeded(propertyType);
					}
					// Nullable values skip the local step, because the static Nullable.Compare
					// takes both values.
					if(sortProperty.IsNullable)
					{
						MethodInfo minfo = typeof(Nullable).GetMethod("Compare");
						minfo = minfo.MakeGenericMethod(propertyType.GetGenericArguments()[0]);
						il.Call(minfo);
					}
					else
					{
						MethodInfo minfo = propertyType.GetMethod("CompareTo", new Type[] { propertyType });
						il.Call(minfo); // x.Property.CompareTo(y.Property)
					}
					// Null results join here too, so Descending also negates them.
					il.MarkLabel(lblBlockEnd);

					if(sortProperty.Descending)
						il.Negate();

					// A non-zero result returns at once. Otherwise it is popped and the next
					// property decides. The last property's result is returned as it is.
					if(--i > 0)
					{
						il.Duplicate();
						il.BranchIfNonZero(lblReturn, i <= 3);
						il.Pop();
					}
				}
				il.MarkLabel(lblReturn);
			}
			else
			{
				// With no sort properties, T itself must have a CompareTo(T) method.
				il.LoadArgument(isValueType, 0); // x
				il.LoadArgument(1);         // y
				MethodInfo minfo = typeof(T).GetMethod("CompareTo", new Type[] { typeof(T) });
				// Return x.CompareTo(y);
				il.Call(minfo);
			}
			il.Return();

			return method;
		}

	}
}
