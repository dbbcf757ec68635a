using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Triangle box: a parametric cross-section shape, with the
/// dimensions the model converters give and read.
/// </summary>
public sealed record ShapeSteelBoxTriangle(double Height, double Width, double FlangeThickness, double WebThickness, double WebDistance, bool MirrorY, Weld TopLeft, Weld TopRight, Weld Bottom) : ICssShape
{
	public static readonly Guid Id = new("{9fb0d176-ef91-4950-ae44-8e30b647f474}");
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel, MaterialSlotType.Weld, MaterialSlotType.Weld, MaterialSlotType.Weld];
	public static readonly string TypeName = "Triangle box";

	/// <summary>
	/// Required for serialization.
	/// </summary>
	public ShapeSteelBoxTriangle() : this(0, 0, 0, 0, 0, false, Weld.None, Weld.None, Weld.None)
	{
	}

	public string GetDefaultName(CssStringFormatter f) => f.Format($"BoxTri{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
}
