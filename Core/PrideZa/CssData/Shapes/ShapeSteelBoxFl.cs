using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Box flange: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelBoxFl : ICssShape
{
	public static readonly Guid Id = new("{3b41f9e3-6622-4226-bd1a-e48159199b22}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel, MaterialSlotType.Weld, MaterialSlotType.Weld, MaterialSlotType.Weld, MaterialSlotType.Weld];
	public static readonly string TypeName = "Box flange";

	public double Height { get; init; }
	public double TopFlangeWidth { get; init; }
	public double TopFlangeThickness { get; init; }
	public double BottomFlangeWidth { get; init; }
	public double BottomFlangeThickness { get; init; }
	public double WebThickness { get; init; }
	public double WebDistance { get; init; }
	public Weld TopLeft { get; init; }
	public Weld TopRight { get; init; }
	public Weld BottomLeft { get; init; }
	public Weld BottomRight { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelBoxFl()
	{
	}

	public ShapeSteelBoxFl(double webHeight, double upperFlWidth, double upperFlThickness, double lowerFlWidth, double lowerFlThickness, double webThickness, double webDistance, Weld weldTop, Weld weldBottom, Weld weldInner, Weld weldOuter)
	{
		this.Height = webHeight;
		this.TopFlangeWidth = upperFlWidth;
		this.TopFlangeThickness = upperFlThickness;
		this.BottomFlangeWidth = lowerFlWidth;
		this.BottomFlangeThickness = lowerFlThickness;
		this.WebThickness = webThickness;
		this.WebDistance = webDistance;
		this.TopLeft = weldTop;
		this.TopRight = weldBottom;
		this.BottomLeft = weldInner;
		this.BottomRight = weldOuter;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"BoxFl{UnitsStringFormats.Length(Height + TopFlangeThickness + BottomFlangeThickness):F0}x{UnitsStringFormats.Length(TopFlangeWidth):F0}");
}
