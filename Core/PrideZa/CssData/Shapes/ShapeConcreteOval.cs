using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Oval: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteOval : ICssShape
{
	public static readonly Guid Id = new("{e8787c5a-fa40-498d-b1d0-d9411e004a00}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Oval";

	public double Width { get; init; }
	public double Height { get; init; }
	public double DiscrArcAngle { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteOval()
	{
	}

	public ShapeConcreteOval(double width, double height, double discrArcAngle)
	{
		this.Width = width;
		this.Height = height;
		this.DiscrArcAngle = discrArcAngle;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Oval{UnitsStringFormats.Length(Width):F0}x{UnitsStringFormats.Length(Height):F0}");
}
