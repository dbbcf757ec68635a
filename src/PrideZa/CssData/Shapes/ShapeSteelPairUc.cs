/*
 * Holds two identical channels as one ShapeSteelChannel subshape, passed to the ShapeComposed
 * base, plus a Distance value.
 */
using System;

namespace PrideZa.CssData.Shapes;

/// <summary>Style "2 Uc" shape.</summary>
/// <param name="Subshape">Shape of each beam.</param>
public sealed record ShapeSteelPairUc(ShapeSteelChannel Subshape, double Distance) : ShapeComposed<ShapeSteelChannel>(Subshape)
{
	public static readonly Guid Id = new Guid("{5b7fe403-4a20-4f88-a8b1-b816c0bd9c6b}");
	public static readonly string TypeName = "2Uc";
	/// <summary>
	/// Declares one material slot, left at the MaterialSlotType default.
	/// </summary>
	public static readonly MaterialSlotType[] MaterialSlots = new MaterialSlotType[1];

	public ShapeSteelPairUc() : this(new ShapeSteelChannel(), default) { }

	protected override string Prefix => "2Uc";
}
