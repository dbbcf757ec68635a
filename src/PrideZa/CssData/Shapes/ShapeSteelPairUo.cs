/*
 * Holds two identical channels in one ShapeSteelChannel subshape plus Distance. Its fields match
 * the 2Uc record, and it differs only in Id, TypeName and Prefix.
 */
using System;

namespace PrideZa.CssData.Shapes;

/// <summary>Style "2 Uo" shape.</summary>
/// <param name="Subshape">Shape of each beam.</param>
public sealed record ShapeSteelPairUo(ShapeSteelChannel Subshape, double Distance) : ShapeComposed<ShapeSteelChannel>(Subshape)
{
	public static readonly Guid Id = new Guid("{34ede858-cf81-4d6f-b342-4cf2aa381a4c}");
	public static readonly string TypeName = "2Uo";
	public static readonly MaterialSlotType[] MaterialSlots = new MaterialSlotType[1];

	/// <summary>
	/// Defaults to a fresh ShapeSteelChannel and zero Distance.
	/// </summary>
	public ShapeSteelPairUo() : this(new ShapeSteelChannel(), default) { }

	protected override string Prefix => "2Uo";
}
