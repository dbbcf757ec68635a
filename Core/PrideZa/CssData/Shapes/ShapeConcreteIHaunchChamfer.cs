using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// I haunched chamfered: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteIHaunchChamfer : ICssShape
{
	public static readonly Guid Id = new("{3622f208-386a-4e5d-91fd-cf69e00f1ab9}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "I haunched chamfered";

	public double Bbf { get; init; }
	public double Hbf { get; init; }
	public double Hbfh { get; init; }
	public double Bw { get; init; }
	public double H { get; init; }
	public double Htfh { get; init; }
	public double Htf { get; init; }
	public double Btf { get; init; }
	public double Bwh { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteIHaunchChamfer()
	{
	}

	public ShapeConcreteIHaunchChamfer(double Bbf, double Hbf, double Hbfh, double Bw, double H, double Htfh, double Htf, double Btf, double Bwh)
	{
		this.Bbf = Bbf;
		this.Hbf = Hbf;
		this.Hbfh = Hbfh;
		this.Bw = Bw;
		this.H = H;
		this.Htfh = Htfh;
		this.Htf = Htf;
		this.Btf = Btf;
		this.Bwh = Bwh;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"IHCh{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(Btf):F0}");
}
