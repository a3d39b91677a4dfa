/*
 * Reads field or property values by name, searching the object's runtime type and then each of its
 * base types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal static class ReflectionHelper
{
	/// <summary>
	/// DeclaredOnly limits each level to its own members, so the recursion lists every type once;
	/// static, instance, public and non-public members all qualify.
	/// </summary>
	private static BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

	public static object GetFieldValue(object target, string fieldName)
	{
		// Derived types are listed first, so a derived field hides a base field with the same
		// name; when nothing matches, the result is null.
		return CollectionHelper.FindFirstMatch(GetAllFields(target.GetType()), (FieldInfo field) => field.Name == fieldName)?.GetValue(target);
	}

	public static object GetPropertyValue(object target, string propertyName)
	{
		return CollectionHelper.FindFirstMatch(GetAllProperties(target.GetType()), (PropertyInfo property) => property.Name == propertyName).GetValue(target, null);
	}

	private static List<FieldInfo> GetAllFields(Type type)
	{
		if (type == null)
		{
			return new List<FieldInfo>();
		}
		List<FieldInfo> list = new List<FieldInfo>(type.GetFields(flags));
		list.AddRange(GetAllFields(type.BaseType));
		return list;
	}

	private static List<PropertyInfo> GetAllProperties(Type type)
	{
		if (type == null)
		{
			return new List<PropertyInfo>();
		}
		List<PropertyInfo> list = new List<PropertyInfo>(type.GetProperties(flags));
		list.AddRange(GetAllProperties(type.BaseType));
		return list;
	}
}
