using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// T with web haunches: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteT2 : ICssShape
{
	public static readonly Guid Id = new("{296470bc-f1fe-48a2-af5d-c187cf9af55b}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "T with web haunches";

	public double Width { get; init; }
	public double Height { get; init; }
	public double Th { get; init; }
	public double Sh { get; init; }
	public double Bwh1 { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteT2()
	{
	}

	public ShapeConcreteT2(double width, double height, double wallWidth, double topFlangeWidth, double wallHaunch)
	{
		this.Width = width;
		this.Height = height;
		this.Th = wallWidth;
		this.Sh = topFlangeWidth;
		this.Bwh1 = wallHaunch;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"T2{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
