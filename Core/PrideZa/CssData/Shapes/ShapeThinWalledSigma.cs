using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// CF Sigma: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeThinWalledSigma(double Width, double Height, double Thickness, double Radius, double EdgeWebPartHeight, double MidWebHeight, double WebFoldDepth, double Lip, bool MirrorZ) : ICssShape
{
	public static readonly Guid Id = new("{5551ce4b-cbe5-4c0d-b416-9d5e4f72b6a2}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Plain];
	public static readonly string TypeName = "CF Sigma";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeThinWalledSigma() : this(0, 0, 0, 0, 0, 0, 0, 0, false)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"CFSigma{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
