using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Inverted U: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteRevU : ICssShape
{
	public static readonly Guid Id = new("{2bfb18b8-045d-4670-a4b7-adf9559e7ec4}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Inverted U";

	public double H { get; init; }
	public double B { get; init; }
	public double Tl { get; init; }
	public double Tr { get; init; }
	public double Tb { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteRevU()
	{
	}

	public ShapeConcreteRevU(double height, double width, double Tl, double Tr, double Tb)
	{
		this.H = height;
		this.B = width;
		this.Tl = Tl;
		this.Tr = Tr;
		this.Tb = Tb;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"RevU{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(B):F0}");
}
