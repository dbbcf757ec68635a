using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// L: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelAngle : ICssShape
{
	public static readonly Guid Id = new("{2b7ff6fe-2b75-4da7-8d70-ddec53049b10}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel];
	public static readonly string TypeName = "L";

	public double Width { get; init; }
	public double Height { get; init; }
	public double Thickness { get; init; }
	public double InnerRadius { get; init; }
	public double EdgeRadius { get; init; }
	public bool MirrorY { get; init; }
	public bool MirrorZ { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelAngle()
	{
	}

	public ShapeSteelAngle(double width, double height, double t, double r2, double r1, bool mirrorY, bool mirrorZ)
	{
		this.Width = width;
		this.Height = height;
		this.Thickness = t;
		this.InnerRadius = r2;
		this.EdgeRadius = r1;
		this.MirrorY = mirrorY;
		this.MirrorZ = mirrorZ;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"L{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}x{UnitsStringFormats.Length(Thickness):F0}");
}
