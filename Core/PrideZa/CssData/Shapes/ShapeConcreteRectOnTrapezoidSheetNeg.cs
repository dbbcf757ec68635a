using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Slab on trapezoidal sheet, negative: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteRectOnTrapezoidSheetNeg : ICssShape
{
	public static readonly Guid Id = new("{b5f5cf57-79f8-4207-b35a-9ea9d278374f}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Slab on trapezoidal sheet, negative";

	public double Width { get; init; }
	public double Height { get; init; }
	public double SheetHeight { get; init; }
	public double SheetWidthA { get; init; }
	public double SheetWidthB { get; init; }
	public double SheetWidthBTot { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteRectOnTrapezoidSheetNeg()
	{
	}

	public ShapeConcreteRectOnTrapezoidSheetNeg(double width, double height, double sheetHeight, double sheetWidthA, double sheetWidthB, double sheetWidthBTot)
	{
		this.Width = width;
		this.Height = height;
		this.SheetHeight = sheetHeight;
		this.SheetWidthA = sheetWidthA;
		this.SheetWidthB = sheetWidthB;
		this.SheetWidthBTot = sheetWidthBTot;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"SlabSheetNeg{UnitsStringFormats.Length(Height):F0}");
}
