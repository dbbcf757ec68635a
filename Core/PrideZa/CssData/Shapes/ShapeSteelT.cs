using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// T: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelT : ICssShape
{
	public static readonly Guid Id = new("{6d24ded7-6200-4d1e-ab1a-2ca79ee033c0}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];
	public static readonly string TypeName = "T";

	public double Width { get; init; }
	public double Height { get; init; }
	public double FlangeThickness { get; init; }
	public double WebThickness { get; init; }
	public double FlangeTaper { get; init; }
	public double WebFlangeRadius { get; init; }
	public double EdgeRadius { get; init; }
	public bool MirrorY { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelT()
	{
	}

	public ShapeSteelT(double width, double height, double tf, double tw, double taperFlange, double innerRadius, double outerRadius, bool mirrorY)
	{
		this.Width = width;
		this.Height = height;
		this.FlangeThickness = tf;
		this.WebThickness = tw;
		this.FlangeTaper = taperFlange;
		this.WebFlangeRadius = innerRadius;
		this.EdgeRadius = outerRadius;
		this.MirrorY = mirrorY;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"T{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
