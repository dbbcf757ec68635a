using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// T with flange haunches: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteT1 : ICssShape
{
	public static readonly Guid Id = new("{2e72694f-a292-48e7-94c2-5c6712b42919}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "T with flange haunches";

	public double Width { get; init; }
	public double Height { get; init; }
	public double Th { get; init; }
	public double Sh { get; init; }
	public double Hfh1 { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteT1()
	{
	}

	public ShapeConcreteT1(double width, double height, double wallWidth, double topFlangeWidth, double topFlangeHaunch)
	{
		this.Width = width;
		this.Height = height;
		this.Th = wallWidth;
		this.Sh = topFlangeWidth;
		this.Hfh1 = topFlangeHaunch;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"T1{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
