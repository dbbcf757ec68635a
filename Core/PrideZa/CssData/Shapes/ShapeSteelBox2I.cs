using System;

namespace PrideZa.CssData.Shapes;

/// <summary>Box of 2 I: a box of rolled profiles.</summary>
/// <param name="Subshape">Shape of each profile.</param>
public sealed record ShapeSteelBox2I(ShapeSteelI Subshape) : ShapeComposed<ShapeSteelI>(Subshape)
{
	public static readonly Guid Id = new Guid("{c9a13c81-2f1b-4c4d-a300-ed384a6b16b2}");
	public static readonly string TypeName = "Box of 2 I";
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelBox2I() : this(new ShapeSteelI()) { }

	protected override string Prefix => "Box2I";
}
