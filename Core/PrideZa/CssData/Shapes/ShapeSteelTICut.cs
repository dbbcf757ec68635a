using System;

namespace PrideZa.CssData.Shapes;

/// <summary>A T cut from a rolled I.</summary>
/// <param name="Subshape">The I the T is cut from.</param>
/// <param name="Height">The height of the cut T.</param>
public sealed record ShapeSteelTICut(ShapeSteelI Subshape, double Height, bool MirrorY) : ShapeComposed<ShapeSteelI>(Subshape)
{
	public static readonly Guid Id = new Guid("{425901fd-dcd4-415e-a90b-b1bfb0450b07}");
	public static readonly string TypeName = "T cut from I";
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelTICut() : this(new ShapeSteelI(), default, default) { }

	protected override string Prefix => "T(I)";
}
