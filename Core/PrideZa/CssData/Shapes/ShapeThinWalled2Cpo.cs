using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// CF 2C+: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeThinWalled2Cpo(double Width, double Height, double Thickness, double Radius, double Lip, double Lip2, double Lip2angle, double Distance) : ICssShape
{
	public static readonly Guid Id = new("{74009265-226b-44df-ac2c-b65ac228ad7c}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Plain];
	public static readonly string TypeName = "CF 2C+";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeThinWalled2Cpo() : this(0, 0, 0, 0, 0, 0, 0, 0)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"CF2C+{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
