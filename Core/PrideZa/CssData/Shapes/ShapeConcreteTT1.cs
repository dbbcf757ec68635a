using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Double T with haunches: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteTT1 : ICssShape
{
	public static readonly Guid Id = new("{3bde8871-af3b-4c23-924e-591ca9042852}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Double T with haunches";

	public double B { get; init; }
	public double H { get; init; }
	public double Hf { get; init; }
	public double Bw { get; init; }
	public double Hfh1 { get; init; }
	public double Bwh2 { get; init; }
	public double S { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteTT1()
	{
	}

	public ShapeConcreteTT1(double width, double height, double topFlangeWidth, double wallWidth, double topFlangeHaunch, double wallHaunch2, double wallSpace)
	{
		this.B = width;
		this.H = height;
		this.Hf = topFlangeWidth;
		this.Bw = wallWidth;
		this.Hfh1 = topFlangeHaunch;
		this.Bwh2 = wallHaunch2;
		this.S = wallSpace;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"TT1{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(B):F0}");
}
