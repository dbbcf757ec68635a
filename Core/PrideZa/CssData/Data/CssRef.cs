using System;

namespace PrideZa.CssData.Data;

/// <summary>
/// A reference of a cross-section to where it comes from: a library (Mprl) element by its table
/// and name, or a user's custom section by its id.
/// </summary>
public abstract record CssRef
{
	public sealed record Mprl(Guid TableId, string ElementName) : CssRef;

	public sealed record Custom(Guid Id, bool IsGeneralCss) : CssRef;
}
