using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Double T: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteTT : ICssShape
{
	public static readonly Guid Id = new("{e6b2db5f-4a87-4d4c-be27-b3531f387e3e}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Double T";

	public double B { get; init; }
	public double H { get; init; }
	public double Hf { get; init; }
	public double Bw { get; init; }
	public double S { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteTT()
	{
	}

	public ShapeConcreteTT(double width, double height, double topFlangeWidth, double wallWidth, double wallSpace)
	{
		this.B = width;
		this.H = height;
		this.Hf = topFlangeWidth;
		this.Bw = wallWidth;
		this.S = wallSpace;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"TT{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(B):F0}");
}
