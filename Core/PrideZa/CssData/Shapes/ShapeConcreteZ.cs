using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Z shape: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteZ : ICssShape
{
	public static readonly Guid Id = new("{a944ad0e-5e29-4043-8daa-73e836e5ad49}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Z shape";

	public double H { get; init; }
	public double Bt { get; init; }
	public double Bb { get; init; }
	public double Bw { get; init; }
	public double Tt { get; init; }
	public double Tb { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteZ()
	{
	}

	public ShapeConcreteZ(double height, double Bt, double Bb, double Bw, double Tt, double Tb)
	{
		this.H = height;
		this.Bt = Bt;
		this.Bb = Bb;
		this.Bw = Bw;
		this.Tt = Tt;
		this.Tb = Tb;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Z{UnitsStringFormats.Length(H):F0}");
}
