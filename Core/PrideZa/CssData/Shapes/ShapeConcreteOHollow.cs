using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Hollow circle: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteOHollow : ICssShape
{
	public static readonly Guid Id = new("{69565141-7fc2-4ad3-82b3-e159a7207360}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Hollow circle";

	public double D { get; init; }
	public double T { get; init; }
	public double DiscrArcAngle { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteOHollow()
	{
	}

	public ShapeConcreteOHollow(double diameter, double thickness, double discrArcAngle)
	{
		this.D = diameter;
		this.T = thickness;
		this.DiscrArcAngle = discrArcAngle;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"CircHollow{UnitsStringFormats.Length(D):F0}x{UnitsStringFormats.Length(T):F0}");
}
