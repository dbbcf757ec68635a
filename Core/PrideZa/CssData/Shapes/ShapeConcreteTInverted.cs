using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Inverted T shape: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteTInverted : ICssShape
{
	public static readonly Guid Id = new("{4500aef5-bd4e-4836-945c-46e3d718a49b}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Inverted T shape";

	public double Width { get; init; }
	public double Height { get; init; }
	public double Sh { get; init; }
	public double Th { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteTInverted()
	{
	}

	public ShapeConcreteTInverted(double width, double height, double topFlangeWidth, double wallWidth)
	{
		this.Width = width;
		this.Height = height;
		this.Sh = topFlangeWidth;
		this.Th = wallWidth;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Trev{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
