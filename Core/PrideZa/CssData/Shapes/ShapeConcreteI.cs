using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// I shape: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteI : ICssShape
{
	public static readonly Guid Id = new("{77691a10-49f7-4126-ac1a-57f85829b4f5}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "I shape";

	public double H { get; init; }
	public double Bh { get; init; }
	public double Bs { get; init; }
	public double Ts { get; init; }
	public double Th { get; init; }
	public double Tw { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteI()
	{
	}

	public ShapeConcreteI(double height, double Bh, double Bs, double Ts, double Th, double Tw)
	{
		this.H = height;
		this.Bh = Bh;
		this.Bs = Bs;
		this.Ts = Ts;
		this.Th = Th;
		this.Tw = Tw;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"I{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(Bh):F0}");
}
