using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Hollow rectangle: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteRectangleHollow : ICssShape
{
	public static readonly Guid Id = new("{2afa47be-525b-43ad-8410-9f378d59b68f}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Hollow rectangle";

	public double Width { get; init; }
	public double Height { get; init; }
	public double Tl { get; init; }
	public double Tr { get; init; }
	public double Tt { get; init; }
	public double Tb { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteRectangleHollow()
	{
	}

	public ShapeConcreteRectangleHollow(double width, double height, double tl, double tr, double tt, double tb)
	{
		this.Width = width;
		this.Height = height;
		this.Tl = tl;
		this.Tr = tr;
		this.Tt = tt;
		this.Tb = tb;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"RecHollow{UnitsStringFormats.Length(Width):F0}x{UnitsStringFormats.Length(Height):F0}");
}
