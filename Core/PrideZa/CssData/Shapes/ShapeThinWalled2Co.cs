using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// CF 2C: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeThinWalled2Co : ICssShape
{
	public static readonly Guid Id = new("{d2bf6e68-b897-487f-bde5-4d0e1868b194}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Plain];
	public static readonly string TypeName = "CF 2C";

	public double Width { get; init; }
	public double Height { get; init; }
	public double Thickness { get; init; }
	public double Radius { get; init; }
	public double Lip { get; init; }
	public double Distance { get; init; }

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeThinWalled2Co()
	{
	}

	public ShapeThinWalled2Co(double width, double height, double thickness, double radius, double lip, double distance)
	{
		this.Width = width;
		this.Height = height;
		this.Thickness = thickness;
		this.Radius = radius;
		this.Lip = lip;
		this.Distance = distance;
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"CF2C{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
