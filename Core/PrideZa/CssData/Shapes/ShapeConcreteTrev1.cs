using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// T with flange haunch: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteTrev1 : ICssShape
{
	public static readonly Guid Id = new("{eed597bc-fcf8-41de-b2c2-ca59f194e4a7}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "T with flange haunch";

	public double B { get; init; }
	public double H { get; init; }
	public double Hf { get; init; }
	public double Bw { get; init; }
	public double Hfh1 { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteTrev1()
	{
	}

	public ShapeConcreteTrev1(double width, double height, double topFlangeWidth, double wallWidth, double topFlangeHaunch)
	{
		this.B = width;
		this.H = height;
		this.Hf = topFlangeWidth;
		this.Bw = wallWidth;
		this.Hfh1 = topFlangeHaunch;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Trev1{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(B):F0}");
}
