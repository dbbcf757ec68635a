using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// I haunched: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteIHaunched : ICssShape
{
	public static readonly Guid Id = new("{d0a092a5-748c-491e-a5d5-de9dfaf188db}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "I haunched";

	public double Btf { get; init; }
	public double Bbf { get; init; }
	public double H { get; init; }
	public double Htf { get; init; }
	public double Hbf { get; init; }
	public double Bw { get; init; }
	public double Htfh { get; init; }
	public double Hbfh { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteIHaunched()
	{
	}

	public ShapeConcreteIHaunched(double Bh, double Bs, double H, double Th, double Ts, double Tw, double Tfh, double Bfh)
	{
		this.Btf = Bh;
		this.Bbf = Bs;
		this.H = H;
		this.Htf = Th;
		this.Hbf = Ts;
		this.Bw = Tw;
		this.Htfh = Tfh;
		this.Hbfh = Bfh;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Ih{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(Btf):F0}");
}
