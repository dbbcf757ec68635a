using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Slab on trapezoidal sheet: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteRectOnTrapezoidSheet : ICssShape
{
	public static readonly Guid Id = new("{e2ea9364-ca58-45eb-8750-a38eea642b13}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Slab on trapezoidal sheet";

	public double Width { get; init; }
	public double Height { get; init; }
	public double SheetHeight { get; init; }
	public double SheetWidthA { get; init; }
	public double SheetWidthB { get; init; }
	public double SheetWidthBTot { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteRectOnTrapezoidSheet()
	{
	}

	public ShapeConcreteRectOnTrapezoidSheet(double width, double height, double sheetHeight, double sheetWidthA, double sheetWidthB, double sheetWidthBTot)
	{
		this.Width = width;
		this.Height = height;
		this.SheetHeight = sheetHeight;
		this.SheetWidthA = sheetWidthA;
		this.SheetWidthB = sheetWidthB;
		this.SheetWidthBTot = sheetWidthBTot;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"SlabSheet{UnitsStringFormats.Length(Height):F0}");
}
