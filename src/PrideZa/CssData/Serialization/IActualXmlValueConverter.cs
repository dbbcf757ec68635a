using System;

namespace PrideZa.CssData.Serialization;

/// <summary>
/// Converts between a value and its XML text, for values stored as text rather than as nested
/// elements.
/// </summary>
public interface IActualXmlValueConverter
{
	/// <summary>
	///     Checks whether the converter can convert the given type to/from XML text.
	/// </summary>
	/// <param name="type">The type to check for convertibility.</param>
	/// <returns>True if the type can be converted; otherwise, false.</returns>
	bool CanConvert(Type type);

	/// <summary>
	///     Converts an XML text value to the specified CLR type.
	/// </summary>
	/// <param name="superType">expected type</param>
	/// <param name="value">The XML text to convert.</param>
	/// <returns>The converted CLR type instance.</returns>
	object? Read(Type superType, string? value);

	/// <summary>
	///     Converts a CLR value to its XML text representation.
	/// </summary>
	/// <param name="value">The value to convert.</param>
	string? Write(Type superType, object? value);
}
