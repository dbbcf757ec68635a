using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// T chamfered: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteTChamfer1 : ICssShape
{
	public static readonly Guid Id = new("{f3ede858-91fd-4168-a34c-c7d925578c21}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "T chamfered";

	public double B { get; init; }
	public double H { get; init; }
	public double Hf { get; init; }
	public double Bw { get; init; }
	public double Hfh2 { get; init; }
	public double Bwh1 { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteTChamfer1()
	{
	}

	public ShapeConcreteTChamfer1(double width, double height, double topFlangeWidth, double wallWidth, double topFlangeHaunch2, double wallHaunch2)
	{
		this.B = width;
		this.H = height;
		this.Hf = topFlangeWidth;
		this.Bw = wallWidth;
		this.Hfh2 = topFlangeHaunch2;
		this.Bwh1 = wallHaunch2;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"TCh1{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(B):F0}");
}
