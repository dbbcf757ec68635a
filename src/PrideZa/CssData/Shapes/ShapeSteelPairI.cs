using System;

namespace PrideZa.CssData.Shapes;

/// <summary>Style "2 I" shape.</summary>
/// <param name="Subshape">Shape of each beam.</param>
public sealed record ShapeSteelPairI(ShapeSteelI Subshape, double Distance) : ShapeComposed<ShapeSteelI>(Subshape)
{
	public static readonly Guid Id = new Guid("{4b719e6d-a878-468e-8612-7278e11c3e78}");
	public static readonly string TypeName = "2I";
	public static readonly MaterialSlotType[] MaterialSlots = new MaterialSlotType[1];

	/// <summary>
	/// The parameterless form uses a fresh ShapeSteelI and zero Distance.
	/// </summary>
	public ShapeSteelPairI() : this(new ShapeSteelI(), default) { }

	protected override string Prefix => "2I";
}
