using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Box girder 1: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteBox1 : ICssShape
{
	public static readonly Guid Id = new("{480b9160-9b46-4943-8d44-6d16871f13eb}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Box girder 1";

	public double Bw { get; init; }
	public double Bw2 { get; init; }
	public double Bw3 { get; init; }
	public double H2 { get; init; }
	public double C { get; init; }
	public double C2 { get; init; }
	public double Htf { get; init; }
	public double Htf2 { get; init; }
	public double Hf { get; init; }
	public double Hf2 { get; init; }
	public double O { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteBox1()
	{
	}

	public ShapeConcreteBox1(double Bw, double Bw2, double Bw3, double H, double C, double C2, double Htf, double Htf2, double Hf, double Hf2, double O)
	{
		this.Bw = Bw;
		this.Bw2 = Bw2;
		this.Bw3 = Bw3;
		this.H2 = H;
		this.C = C;
		this.C2 = C2;
		this.Htf = Htf;
		this.Htf2 = Htf2;
		this.Hf = Hf;
		this.Hf2 = Hf2;
		this.O = O;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Box1{UnitsStringFormats.Length(H2):F0}x{UnitsStringFormats.Length(Bw):F0}");
}
