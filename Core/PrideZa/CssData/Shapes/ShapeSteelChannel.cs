using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// U: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelChannel : ICssShape
{
	public static readonly Guid Id = new("{1b908b2c-36c3-4d7e-b8af-88b0bff673f4}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];
	public static readonly string TypeName = "U";

	public double Height { get; init; }
	public double Width { get; init; }
	public double WebThickness { get; init; }
	public double FlangeThickness { get; init; }
	public double FlangeTaper { get; init; }
	public double WebFlangeRadius { get; init; }
	public double EdgeRadius { get; init; }
	public bool MirrorZ { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelChannel()
	{
	}

	public ShapeSteelChannel(double height, double width, double tw, double tf, double taperFlange, double r2, double r1, bool mirrorZ)
	{
		this.Height = height;
		this.Width = width;
		this.WebThickness = tw;
		this.FlangeThickness = tf;
		this.FlangeTaper = taperFlange;
		this.WebFlangeRadius = r2;
		this.EdgeRadius = r1;
		this.MirrorZ = mirrorZ;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"U{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
