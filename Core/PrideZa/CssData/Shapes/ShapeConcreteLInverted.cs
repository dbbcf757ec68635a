using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Inverted L shape: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeConcreteLInverted : ICssShape
{
	public static readonly Guid Id = new("{d29d8a68-0c2f-4391-923a-58cdb1dbe4a1}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Concrete];
	public static readonly string TypeName = "Inverted L shape";

	public double H { get; init; }
	public double B { get; init; }
	public double Th { get; init; }
	public double Sh { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeConcreteLInverted()
	{
	}

	public ShapeConcreteLInverted(double height, double width, double t, double taper)
	{
		this.H = height;
		this.B = width;
		this.Th = t;
		this.Sh = taper;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"Lrev{UnitsStringFormats.Length(H):F0}x{UnitsStringFormats.Length(B):F0}");
}
