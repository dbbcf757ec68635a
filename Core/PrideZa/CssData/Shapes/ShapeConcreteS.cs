using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// S shape: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteS : ICssShape
{
	public static readonly Guid Id = new("{e2e220cd-3f6b-4337-a902-96a0fe34546f}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "S shape";

	public double H { get; init; }
	public double Bt { get; init; }
	public double Bb { get; init; }
	public double Bw { get; init; }
	public double Tt { get; init; }
	public double Tb { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteS()
	{
	}

	public ShapeConcreteS(double height, double Bt, double Bb, double Bw, double Tt, double Tb)
	{
		this.H = height;
		this.Bt = Bt;
		this.Bb = Bb;
		this.Bw = Bw;
		this.Tt = Tt;
		this.Tb = Tb;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"S{UnitsStringFormats.Length(H):F0}");
}
