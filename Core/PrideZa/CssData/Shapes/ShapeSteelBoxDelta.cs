using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Delta box: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelBoxDelta : ICssShape
{
	public static readonly Guid Id = new("{8bb26525-3761-439c-ab27-42d85f07d055}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel, MaterialSlotType.Weld, MaterialSlotType.Weld, MaterialSlotType.Weld, MaterialSlotType.Weld];
	public static readonly string TypeName = "Delta box";

	/// <summary>
	/// Where the webs stand between the flanges. The pairs of names are one alignment under the
	/// names the model converters use.
	/// </summary>
	public enum BoxAlignment
	{
		Center = 0,
		Middle = Center,
		Left = 1,
		Top = Left,
		Right = 2,
		Bottom = Right,
	}

	public double TopFlangeWidth { get; init; }
	public double TopFlangeThickness { get; init; }
	public double BottomFlangeWidth { get; init; }
	public double BottomFlangeThickness { get; init; }
	public double WebHeight { get; init; }
	public double WebPlateThickness { get; init; }
	public double WebDistance { get; init; }
	public double Overlap { get; init; }
	public BoxAlignment Alignment { get; init; }
	public bool MirrorY { get; init; }
	public Weld TopLeft { get; init; }
	public Weld TopRight { get; init; }
	public Weld BottomLeft { get; init; }
	public Weld BottomRight { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelBoxDelta()
	{
	}

	public ShapeSteelBoxDelta(double upperFlWidth, double upperFlThickness, double lowerFlWidth, double lowerFlThickness, double webHeight, double webThickness, double webDistance, double overlap, BoxAlignment alignment, bool mirrorY, Weld weldTop, Weld weldBottom, Weld weldInner, Weld weldOuter)
	{
		this.TopFlangeWidth = upperFlWidth;
		this.TopFlangeThickness = upperFlThickness;
		this.BottomFlangeWidth = lowerFlWidth;
		this.BottomFlangeThickness = lowerFlThickness;
		this.WebHeight = webHeight;
		this.WebPlateThickness = webThickness;
		this.WebDistance = webDistance;
		this.Overlap = overlap;
		this.Alignment = alignment;
		this.MirrorY = mirrorY;
		this.TopLeft = weldTop;
		this.TopRight = weldBottom;
		this.BottomLeft = weldInner;
		this.BottomRight = weldOuter;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"BoxDelta{UnitsStringFormats.Length(WebHeight + TopFlangeThickness + BottomFlangeThickness):F0}x{UnitsStringFormats.Length(TopFlangeWidth):F0}");
}
