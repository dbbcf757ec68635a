using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// L shape: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteL : ICssShape
{
	public static readonly Guid Id = new("{9d763750-a18a-43a8-9040-269ba70b0edc}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "L shape";

	public double H { get; init; }
	public double B { get; init; }
	public double Th { get; init; }
	public double Sh { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteL()
	{
	}

	public ShapeConcreteL(double height, double width, double t, double taper)
	{
		this.H = height;
		this.B = width;
		this.Th = t;
		this.Sh = taper;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"L{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(B):F0}");
}
