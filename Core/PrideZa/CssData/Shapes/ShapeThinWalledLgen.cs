using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// CF L general: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeThinWalledLgen(double Width, double Height, double Angle, double Thickness, double Radius, bool MirrorY, bool MirrorZ) : ICssShape
{
	public static readonly Guid Id = new("{c2e71204-b370-4c73-a137-3b2063344e84}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Plain];
	public static readonly string TypeName = "CF L general";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeThinWalledLgen() : this(0, 0, 0, 0, 0, false, false)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"CFLgen{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
