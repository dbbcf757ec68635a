using System;

namespace PrideZa.CssData.Shapes;

/// <summary>Box of 4 L: a box of rolled profiles.</summary>
/// <param name="Subshape">Shape of each profile.</param>
public sealed record ShapeSteelBox4L(ShapeSteelAngle Subshape) : ShapeComposed<ShapeSteelAngle>(Subshape)
{
	public static readonly Guid Id = new Guid("{97113596-17a2-4ae3-ba7f-e9ce77e5bdf7}");
	public static readonly string TypeName = "Box of 4 L";
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelBox4L() : this(new ShapeSteelAngle()) { }

	protected override string Prefix => "Box4L";
}
