using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// RHS: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelRectangularHollow : ICssShape
{
	public static readonly Guid Id = new("{5d2e45be-feb9-410e-9b83-55712abfc80b}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];
	public static readonly string TypeName = "RHS";

	public double Height { get; init; }
	public double Width { get; init; }
	public double Thickness { get; init; }
	public double InnerRadius { get; init; }
	public double OuterRadius { get; init; }
	public double WebBucklingDepth { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelRectangularHollow()
	{
	}

	public ShapeSteelRectangularHollow(double height, double width, double thickness, double innerRadius, double outerRadius, double webBucklingDepth)
	{
		this.Height = height;
		this.Width = width;
		this.Thickness = thickness;
		this.InnerRadius = innerRadius;
		this.OuterRadius = outerRadius;
		this.WebBucklingDepth = webBucklingDepth;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"RHS{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}x{UnitsStringFormats.Length(Thickness):F0}");
}
