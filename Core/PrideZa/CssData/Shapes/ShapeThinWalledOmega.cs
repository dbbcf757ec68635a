using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// CF Omega: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeThinWalledOmega(double Width, double TopFlangeWidth, double Height, double Thickness, double Radius, bool MirrorY) : ICssShape
{
	public static readonly Guid Id = new("{06687ae8-c8ae-4aa6-a152-dca366bbc80a}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Plain];
	public static readonly string TypeName = "CF Omega";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeThinWalledOmega() : this(0, 0, 0, 0, 0, false)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"CFOmega{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
