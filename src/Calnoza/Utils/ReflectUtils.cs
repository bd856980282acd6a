/*
 * Resolves dot-separated member paths such as "Address.City" by reflection, trying a property
 * before a field at each step and accepting public and non-public instance members. CheckForField
 * walks declared types only. GetFieldValue and SetFieldValue walk live objects. In those two, a
 * segment ending in "[]" is read through an indexer that receives indexValue. SetFieldValue
 * records every object, member and index argument it passes, assigns the last member, then hands
 * the record to WriteBack. A segment that cannot be found empties the remaining path, which ends
 * the walk with a false or null result.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Calnoza.Utils
{
	public class ReflectUtils
	{
		/// <summary>
		/// Determine whether a class has a field. This should be part of the framework.
		/// May include properties.
		/// </summary>
		/// <param name="className"></param>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public static bool CheckForField(string className, string fieldName)
		{
			// A class name that Type.GetType cannot resolve makes the method return false.
			Type type = Type.GetType(className);

			if (type == null)
				return false;

			string remainingFieldName = fieldName;
			PropertyInfo prop;
			FieldInfo field;

			// Each pass consumes the segment before the first dot and switches to that member's
			// declared type; for "Address.City", Address is found and City is then looked up on
			// its type. A missing middle segment empties the path, so the method returns false.
			while (remainingFieldName.Contains("."))
			{
				int index = remainingFieldName.IndexOf('.');

				prop = type.GetProperty(remainingFieldName.Substring(0, index),
							BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);

				if (prop != null)
				{
					type = prop.PropertyType;
					remainingFieldName = remainingFieldName.Substring(index + 1);
				}
				else
				{
					field = type.GetField(remainingFieldName.Substring(0, index),
										  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);

					if (field != null)
					{
						type = field.FieldType;
						remainingFieldName = remainingFieldName.Substring(index + 1);
					}
					else
						remainingFieldName = "";
				}
			}

			// The last segment only has to exist as a property or field; its type is not checked.
			if (!string.IsNullOrEmpty(remainingFieldName))
			{

				prop = type.GetProperty(remainingFieldName,
							BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);

				if (prop != null)
					return true;

				field = type.GetField(remainingFieldName,
									  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);

				if (field != null)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true once the last member is assigned and false when any segment is missing; a
		/// null intermediate value makes the next GetType call throw.
		/// </summary>
		public static bool SetFieldValue(object instance, string fieldName, object value, object indexValue)
		{
			string remainingFieldName = fieldName;
			// These three lists stay parallel: entry i holds an object, the member read from it
			// and the indexer arguments used, in path order from the root.
			List<object> parents = new List<object>();
			List<MemberInfo> members = new List<MemberInfo>();
			List<object[]> indexes = new List<object[]>();
			object parent = instance;
			PropertyInfo prop;
			FieldInfo field;

			while (remainingFieldName.Contains("."))
			{
				int index = remainingFieldName.IndexOf('.');

				string fieldNameToFind = remainingFieldName.Substring(0, index);
				bool isArray = false;
				// A trailing "[]" marks an indexed property, and every such segment uses the same
				// indexValue; with a null indexValue the property is read without arguments.
				if (fieldNameToFind.EndsWith("[]"))
				{
					fieldNameToFind = fieldNameToFind.Substring(0, fieldNameToFind.Length - 2);
					isArray = true;
				}

				prop = parent.GetType().GetProperty(fieldNameToFind,
							BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);

				if (prop != null)
				{
					parents.Add(parent);
					members.Add(prop);
					// The indexer arguments are kept so that WriteBack assigns to the same slot.
					indexes.Add(isArray && indexValue != null ? new object[] { indexValue } : null);
					if (isArray && indexValue != null)
						parent = prop.GetValue(parent, new object[] { indexValue });
					else
						parent = prop.GetValue(parent, null);

					remainingFieldName = remainingFieldName.Substring(index + 1);
				}
				else
				{

					field = parent.GetType().GetField(remainingFieldName.Substring(0, index),
										  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);

					if (field != null)
					{
						parents.Add(parent);
						members.Add(field);
						indexes.Add(null);
						parent = field.GetValue(parent);
						remainingFieldName = remainingFieldName.Substring(index + 1);
					}
					else
						remainingFieldName = "";
				}
			}

			if (!string.IsNullOrEmpty(remainingFieldName))
			{
				string fieldNameToFind = remainingFieldName;
				bool isArray = false;
				if (fieldNameToFind.EndsWith("[]"))
				{
					fieldNameToFind = fieldNameToFind.Substring(0, fieldNameToFind.Length - 2);
					isArray = true;
				}

				prop = parent.GetType().GetProperty(fieldNameToFind,
							BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);

				if (prop != null)
				{
					object vl;
					// Text is converted only for bool, int, double, float and decimal targets, via
					// their Parse methods, which throw on malformed text rather than the method
					// returning false; any other type receives the value unchanged.
					if (value is string && prop.PropertyType != typeof(string))
					{
						if (prop.PropertyType == typeof(System.Boolean))
							vl = Boolean.Parse(value as string);
						else if (prop.PropertyType == typeof(System.Boolean))
							vl = Boolean.Parse(value as string);
						else if (prop.PropertyType == typeof(System.Int32))
							vl = Int32.Parse(value as string);
						else if (prop.PropertyType == typeof(System.Double))
							vl = Double.Parse(value as string);
						else if (prop.PropertyType == typeof(System.Single))
							vl = Single.Parse(value as string);
						else if (prop.PropertyType == typeof(System.Decimal))
							vl = Decimal.Parse(value as string);
						else
							vl = value;
					}
					else
						vl = value;

					if (isArray && indexValue != null)
						prop.SetValue(parent, vl, new object[] { indexValue });
					else
						prop.SetValue(parent, vl, null);

					// This runs after the assignment because the parent may be a boxed copy of a
					// struct.
					WriteBack(parents, members, indexes, parent);
					return true;
				}

				field = parent.GetType().GetField(remainingFieldName,
									  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);

				if (field != null)
				{
					object vl;
					if (value is string && field.FieldType != typeof(string))
					{
						if (field.FieldType == typeof(System.Boolean))
							vl = Boolean.Parse(value as string);
						else if (field.FieldType == typeof(System.Boolean))
							vl = Boolean.Parse(value as string);
						else if (field.FieldType == typeof(System.Int32))
							vl = Int32.Parse(value as string);
						else if (field.FieldType == typeof(System.Double))
							vl = Double.Parse(value as string);
						else if (field.FieldType == typeof(System.Single))
							vl = Single.Parse(value as string);
						else if (field.FieldType == typeof(System.Decimal))
							vl = Decimal.Parse(value as string);
						else
							vl = value;
					}
					else
						vl = value;

					field.SetValue(parent, vl);
					WriteBack(parents, members, indexes, parent);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// GetValue on a struct member returns a boxed copy, so the assignment changed only that
		/// copy. Going from the deepest parent upward, each changed value is stored back into its
		/// own parent, stopping once the child is a reference type. For "Pos.X" with Pos a struct,
		/// X is set on the boxed Pos and Pos is then assigned back to instance; instance is a
		/// reference type, so the loop ends.
		/// </summary>
		private static void WriteBack(List<object> parents, List<MemberInfo> members, List<object[]> indexes, object child)
		{
			for (int i = parents.Count - 1; i >= 0 && child != null && child.GetType().IsValueType; i--)
			{
				if (members[i] is PropertyInfo)
					((PropertyInfo)members[i]).SetValue(parents[i], child, indexes[i]);
				else
					((FieldInfo)members[i]).SetValue(parents[i], child);
				child = parents[i];
			}
		}

		/// <summary>
		/// Get the value of a field from the instance, traversing the field hierarchy.
		/// Field or property. Includes support for valueObject[].id and valueObject.member[]
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="fieldName"></param>
		/// <param name="indexValue"></param>
		/// <returns></returns>
		public static object GetFieldValue(object instance, string fieldName, object indexValue)
		{
			// Null is returned both for a missing segment and for a member whose value is null, so
			// callers cannot tell the two apart.
			string remainingFieldName = fieldName;
			object parent = instance;
			PropertyInfo prop;
			FieldInfo field;

			while (remainingFieldName.Contains("."))
			{
				int index = remainingFieldName.IndexOf('.');

				string fieldNameToFind = remainingFieldName.Substring(0, index);
				bool isArray = false;
				if (fieldNameToFind.EndsWith("[]"))
				{
					fieldNameToFind = fieldNameToFind.Substring(0, fieldNameToFind.Length - 2);
					isArray = true;
				}

				prop = parent.GetType().GetProperty(fieldNameToFind,
							BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);

				if (prop != null)
				{
					if (isArray && indexValue != null)
						parent = prop.GetValue(parent, new object[] { indexValue });
					else
						parent = prop.GetValue(parent, null);

					remainingFieldName = remainingFieldName.Substring(index + 1);
				}
				else
				{
					field = parent.GetType().GetField(remainingFieldName.Substring(0, index),
										  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);

					if (field != null)
					{
						parent = field.GetValue(parent);
						remainingFieldName = remainingFieldName.Substring(index + 1);
					}
					else
						remainingFieldName = "";
				}
			}

			if (!string.IsNullOrEmpty(remainingFieldName))
			{
				string fieldNameToFind = remainingFieldName;
				bool isArray = false;
				if (fieldNameToFind.EndsWith("[]"))
				{
					fieldNameToFind = fieldNameToFind.Substring(0, fieldNameToFind.Length - 2);
					isArray = true;
				}

				prop = parent.GetType().GetProperty(fieldNameToFind,
							BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);

				if (prop != null)
				{
					if (isArray && indexValue != null)
						return prop.GetValue(parent, new object[] { indexValue });
					else
						return prop.GetValue(parent, null);
				}

				field = parent.GetType().GetField(remainingFieldName,
									  BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);

				if (field != null)
				{
					return field.GetValue(parent);
				}
			}

			return null;
		}
	}
}
