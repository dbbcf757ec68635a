using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// T chamfered 2: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteTChamfer2 : ICssShape
{
	public static readonly Guid Id = new("{5412a373-4f31-4464-96cb-e11f25b072a7}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "T chamfered 2";

	public double B { get; init; }
	public double H { get; init; }
	public double Hf { get; init; }
	public double Bw { get; init; }
	public double Hfh2 { get; init; }
	public double Bwh1 { get; init; }
	public double Bwh2 { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteTChamfer2()
	{
	}

	public ShapeConcreteTChamfer2(double width, double height, double topFlangeWidth, double wallWidth, double topFlangeHaunch2, double wallHaunch1, double wallHaunch2)
	{
		this.B = width;
		this.H = height;
		this.Hf = topFlangeWidth;
		this.Bw = wallWidth;
		this.Hfh2 = topFlangeHaunch2;
		this.Bwh1 = wallHaunch1;
		this.Bwh2 = wallHaunch2;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"TCh2{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(B):F0}");
}
