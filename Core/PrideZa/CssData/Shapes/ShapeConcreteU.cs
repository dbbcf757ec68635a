using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// U shape: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteU : ICssShape
{
	public static readonly Guid Id = new("{ff442464-46cf-49ed-9697-928d1928f80c}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "U shape";

	public double B { get; init; }
	public double H { get; init; }
	public double Tb { get; init; }
	public double Tl { get; init; }
	public double Tr { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteU()
	{
	}

	public ShapeConcreteU(double width, double height, double tb, double tl, double tr)
	{
		this.B = width;
		this.H = height;
		this.Tb = tb;
		this.Tl = tl;
		this.Tr = tr;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"U{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(B):F0}");
}
