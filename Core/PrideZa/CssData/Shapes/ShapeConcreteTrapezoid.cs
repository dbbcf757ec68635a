using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Trapezoid: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteTrapezoid : ICssShape
{
	public static readonly Guid Id = new("{f3756144-1cb5-460a-b2bf-e22da564e640}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Trapezoid";

	public double WidthTop { get; init; }
	public double WidthBottom { get; init; }
	public double Height { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteTrapezoid()
	{
	}

	public ShapeConcreteTrapezoid(double Bt, double Bb, double H)
	{
		this.WidthTop = Bt;
		this.WidthBottom = Bb;
		this.Height = H;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Trap{UnitsStringFormats.Length(Height):F0}x({UnitsStringFormats.Length(WidthTop):F0}/{UnitsStringFormats.Length(WidthBottom):F0})");
}
