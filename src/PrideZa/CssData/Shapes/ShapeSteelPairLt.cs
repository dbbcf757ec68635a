/*
 * Holds two identical angles as one ShapeSteelAngle subshape, passed to the ShapeComposed base,
 * with Distance and two orientation flags, ShortLegUp and MirrorY.
 */
using System;

namespace PrideZa.CssData.Shapes;

/// <summary>Style "2 Lt" shape.</summary>
/// <param name="Subshape">Shape of each beam.</param>
public sealed record ShapeSteelPairLt(ShapeSteelAngle Subshape, double Distance, bool ShortLegUp, bool MirrorY) : ShapeComposed<ShapeSteelAngle>(Subshape)
{
	public static readonly Guid Id = new Guid("{78576b3d-ecd7-469b-a787-b97018077bd2}");
	public static readonly string TypeName = "2Lt";
	public static readonly MaterialSlotType[] MaterialSlots = new MaterialSlotType[1];

	/// <summary>
	/// The parameterless form uses a fresh ShapeSteelAngle, zero Distance and both flags false.
	/// </summary>
	public ShapeSteelPairLt() : this(new ShapeSteelAngle(), default, default, default) { }

	protected override string Prefix => "2Lt";
}
