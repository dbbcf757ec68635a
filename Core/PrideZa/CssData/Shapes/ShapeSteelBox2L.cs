using System;

namespace PrideZa.CssData.Shapes;

/// <summary>Box of 2 L: a box of rolled profiles.</summary>
/// <param name="Subshape">Shape of each profile.</param>
public sealed record ShapeSteelBox2L(ShapeSteelAngle Subshape) : ShapeComposed<ShapeSteelAngle>(Subshape)
{
	public static readonly Guid Id = new Guid("{1a504645-4f9b-4cfe-8a5e-420ec0bcd435}");
	public static readonly string TypeName = "Box of 2 L";
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelBox2L() : this(new ShapeSteelAngle()) { }

	protected override string Prefix => "Box2L";
}
