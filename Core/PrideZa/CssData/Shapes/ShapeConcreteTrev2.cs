using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// T with web haunch: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteTrev2 : ICssShape
{
	public static readonly Guid Id = new("{7c1728d4-f668-45ba-8a58-c4020a894763}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "T with web haunch";

	public double B { get; init; }
	public double H { get; init; }
	public double Hf { get; init; }
	public double Bw { get; init; }
	public double Bwh1 { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteTrev2()
	{
	}

	public ShapeConcreteTrev2(double width, double height, double topFlangeWidth, double wallWidth, double wallHaunch)
	{
		this.B = width;
		this.H = height;
		this.Hf = topFlangeWidth;
		this.Bw = wallWidth;
		this.Bwh1 = wallHaunch;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Trev2{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(B):F0}");
}
