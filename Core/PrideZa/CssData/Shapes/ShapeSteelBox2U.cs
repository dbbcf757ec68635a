using System;

namespace PrideZa.CssData.Shapes;

/// <summary>Box of 2 U: a box of rolled profiles.</summary>
/// <param name="Subshape">Shape of each profile.</param>
public sealed record ShapeSteelBox2U(ShapeSteelChannel Subshape) : ShapeComposed<ShapeSteelChannel>(Subshape)
{
	public static readonly Guid Id = new Guid("{8c0c0f17-cca1-429a-9b39-6a4f1be226d3}");
	public static readonly string TypeName = "Box of 2 U";
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelBox2U() : this(new ShapeSteelChannel()) { }

	protected override string Prefix => "Box2U";
}
