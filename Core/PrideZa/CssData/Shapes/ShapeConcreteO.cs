using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Circle: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteO : ICssShape
{
	public static readonly Guid Id = new("{7e6dd682-7509-4e21-be6b-b67c3c63caac}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Circle";

	public double Diameter { get; init; }
	public double DiscrArcAngle { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteO()
	{
	}

	public ShapeConcreteO(double diameter, double discrArcAngle)
	{
		this.Diameter = diameter;
		this.DiscrArcAngle = discrArcAngle;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Circ{UnitsStringFormats.Length(Diameter):F0}");
}
