using System;
using System.Collections.Generic;
using System.Reflection;

namespace Calnoza.Utils
{
	/// <summary>
	/// One term of a sort expression such as "Rank DESC, Name": a public property or field of the
	/// sorted type and its direction.
	/// </summary>
	public sealed class SortProperty
	{
		public SortProperty(string propertyName, bool descending)
		{
			PropertyName = propertyName;
			Descending = descending;
		}

		public string PropertyName { get; private set; }

		public bool Descending { get; private set; }

		/// <summary>The property or field this term reads, set by BindSortProperties.</summary>
		public MemberInfo Member { get; private set; }

		/// <summary>The type of the value this term reads, set by BindSortProperties.</summary>
		public Type ValueType { get; private set; }

		/// <summary>True where the value is a Nullable&lt;T&gt;.</summary>
		public bool IsNullable { get; private set; }

		/// <summary>
		/// Splits "A ASC, B DESC, C" into its terms; a term without a direction sorts ascending.
		/// </summary>
		public static SortProperty[] ParseOrderBy(string orderBy)
		{
			var result = new List<SortProperty>();
			foreach (string term in orderBy.Split(','))
			{
				string[] words = term.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				bool descending = false;
				if (words.Length > 1)
				{
					if (string.Equals(words[1], "DESC", StringComparison.OrdinalIgnoreCase))
						descending = true;
					else if (!string.Equals(words[1], "ASC", StringComparison.OrdinalIgnoreCase))
						throw new ArgumentException("Invalid sort direction '" + words[1] + "' in '" + orderBy + "'.", "orderBy");
				}
				if (words.Length > 2)
					throw new ArgumentException("Invalid sort term '" + term.Trim() + "' in '" + orderBy + "'.", "orderBy");
				result.Add(new SortProperty(words[0], descending));
			}
			return result.ToArray();
		}

		/// <summary>
		/// Finds each term's public instance property or field on the type and records its value type.
		/// </summary>
		public static void BindSortProperties(SortProperty[] sortProperties, Type type)
		{
			foreach (SortProperty sortProperty in sortProperties)
			{
				const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
				PropertyInfo property = type.GetProperty(sortProperty.PropertyName, flags);
				if (property != null && property.GetGetMethod() != null && property.GetIndexParameters().Length == 0)
				{
					sortProperty.Member = property;
					sortProperty.ValueType = property.PropertyType;
				}
				else
				{
					FieldInfo field = type.GetField(sortProperty.PropertyName, flags);
					if (field == null)
						throw new ArgumentException("'" + type.Name + "' has no public property or field '" + sortProperty.PropertyName + "'.");
					sortProperty.Member = field;
					sortProperty.ValueType = field.FieldType;
				}
				sortProperty.IsNullable = sortProperty.ValueType.IsGenericType &&
					sortProperty.ValueType.GetGenericTypeDefinition() == typeof(Nullable<>);
			}
		}
	}
}
