using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// T shape: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteT : ICssShape
{
	public static readonly Guid Id = new("{4742ec76-d361-487c-922d-52c83a9ccfe8}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "T shape";

	public double Width { get; init; }
	public double Height { get; init; }
	public double Sh { get; init; }
	public double Th { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteT()
	{
	}

	public ShapeConcreteT(double width, double height, double topFlangeWidth, double wallWidth)
	{
		this.Width = width;
		this.Height = height;
		this.Sh = topFlangeWidth;
		this.Th = wallWidth;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"T{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
