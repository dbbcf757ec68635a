/*
 * Produces the key parts of a property, in order: the declaring type's prefix, the property name,
 * then the property's suffix. For example, prefix "Units", property "Length" and suffix "Mm" give
 * "Units", "Length", "Mm".
 */
using System.Collections.Generic;
using System.Reflection;
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.SharedSettings.Helpers;

internal class PropertyKeyPartsGenerator
{
	internal static IEnumerable<string> GetKeyPartsOfProperty(PropertyInfo property)
	{
		// The prefix is read from the declaring type, so a property inherited from a base class
		// takes the base class's prefix.
		KeyPrefixAttribute prefix = property.DeclaringType.GetCustomAttribute<KeyPrefixAttribute>();
		if (prefix != null)
		{
			yield return prefix.Prefix;
		}

		yield return property.Name;

		KeySuffixAttribute suffix = property.GetCustomAttribute<KeySuffixAttribute>();
		if (suffix != null)
		{
			yield return suffix.Suffix;
		}
	}
}
