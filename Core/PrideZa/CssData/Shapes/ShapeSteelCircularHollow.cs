using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// CHS: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelCircularHollow : ICssShape
{
	public static readonly Guid Id = new("{5787179c-5261-4018-bc21-2773c4f6360c}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];
	public static readonly string TypeName = "CHS";

	public double Diameter { get; init; }
	public double Thickness { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelCircularHollow()
	{
	}

	public ShapeSteelCircularHollow(double diameter, double tRounded)
	{
		this.Diameter = diameter;
		this.Thickness = tRounded;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"CHS{UnitsStringFormats.Length(Diameter):F0}x{UnitsStringFormats.Length(Thickness):F0}");
}
