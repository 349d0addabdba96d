/*
 * Copies same-named public property values from one object onto another by reflection, skipping
 * properties named through lambda selectors. The selectors are first reduced to a list of property
 * names; then every property of the source's runtime type is matched by name against the target's
 * runtime type and written where a writable match exists.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace mibetix.shared.Extensions;
public static class ObjectExt
{
	private static List<string> BuildAvoidPropertyList<T1>(params Expression<Func<T1, object>>[] avoidProps)
		where T1 : class
	{
		var modifiedProps = new List<string>();
		if (avoidProps != null)
		{
			foreach (var prop in avoidProps)
			{
				MemberExpression properyName;

				// Value-type properties reach the object-returning lambda wrapped in a conversion,
				// so the member access is found as the UnaryExpression's operand.
				if (prop.Body is UnaryExpression)
				{
					properyName = (((UnaryExpression)prop.Body).Operand as MemberExpression);
				}
				else
				{
					properyName = prop.Body as MemberExpression;
				}

				// Selectors that are not a plain property access, such as a field or a method
				// call, are skipped without error.
				if (properyName != null)
				{
					var propInfo = properyName.Member as PropertyInfo;

					if (propInfo != null)
					{
						modifiedProps.Add(propInfo.Name);
					}
				}
			}
		}
		return modifiedProps;
	}

	/// <summary>
	/// Copies properties from otherObject onto the left-hand-sided parameter object
	/// </summary>
	public static T1 CopyFrom<T1, T2>(this T1 obj, T2 otherObject, params Expression<Func<T1, object>>[] avoidProps)
		where T1 : class
		where T2 : class
	{
		var avoidPropList = BuildAvoidPropertyList(avoidProps);

		PropertyInfo[] propsToRead = otherObject.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);

		PropertyInfo[] propsToWrite = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty);

		foreach (var property in propsToRead)
		{
			// Name matching is exact and case-sensitive; property types are not compared, so
			// SetValue throws if the source value cannot be assigned.
			var writerProp = propsToWrite.FirstOrDefault(x => x.Name == property.Name);

			if (!avoidPropList.Contains(property.Name) && writerProp != null && writerProp.CanWrite)
			{
				writerProp.SetValue(obj, property.GetValue(otherObject, null), null);
			}
		}

		// The same target is returned, so calls can be chained; dest.CopyFrom(src, x => x.Id)
		// copies everything but Id.
		return obj;
	}
}
