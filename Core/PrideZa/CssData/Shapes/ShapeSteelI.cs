using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// I: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelI : ICssShape
{
	public static readonly Guid Id = new("{9f73f6c5-2e7b-481d-9a3f-f1f7731ad07b}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];
	public static readonly string TypeName = "I";

	public double Width { get; init; }
	public double Height { get; init; }
	public double FlangeThickness { get; init; }
	public double WebThickness { get; init; }
	public double FlangeTaper { get; init; }
	public double WebFlangeRadius { get; init; }
	public double EdgeRadius { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelI()
	{
	}

	public ShapeSteelI(double width, double height, double tf, double tw, double taperFlange, double innerRadius, double outerRadius)
	{
		this.Width = width;
		this.Height = height;
		this.FlangeThickness = tf;
		this.WebThickness = tw;
		this.FlangeTaper = taperFlange;
		this.WebFlangeRadius = innerRadius;
		this.EdgeRadius = outerRadius;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"I{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
