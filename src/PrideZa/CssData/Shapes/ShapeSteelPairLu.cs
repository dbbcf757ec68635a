/*
 * Holds two identical angles in one ShapeSteelAngle subshape for the ShapeComposed base, plus
 * Distance, ShortLegUp and MirrorY. Apart from its Id, TypeName and Prefix, it matches the 2Lt
 * record.
 */
using System;

namespace PrideZa.CssData.Shapes;

/// <summary>Style "2 Lu" shape.</summary>
/// <param name="Subshape">Shape of each beam.</param>
public sealed record ShapeSteelPairLu(ShapeSteelAngle Subshape, double Distance, bool ShortLegUp, bool MirrorY) : ShapeComposed<ShapeSteelAngle>(Subshape)
{
	public static readonly Guid Id = new Guid("{6da5479e-e65d-4e1d-b2b8-2a79ee240713}");
	public static readonly string TypeName = "2Lu";
	public static readonly MaterialSlotType[] MaterialSlots = new MaterialSlotType[1];

	public ShapeSteelPairLu() : this(new ShapeSteelAngle(), default, default, default) { }

	protected override string Prefix => "2Lu";
}
