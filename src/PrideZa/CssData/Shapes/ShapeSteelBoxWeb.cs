using System;
using PrideZa.CssData;
using PrideZa.Translation;

#nullable enable

namespace PrideZa.CssData.Shapes;

/// <summary>
/// Parametric box web shape, described by top and bottom flange width and thickness, 
/// web thickness and distance between flanges.
/// </summary>
public sealed record ShapeSteelBoxWeb(
	double TopFlangeWidth,
	double TopFlangeThickness,
	double BottomFlangeWidth,
	double BottomFlangeThickness,
	double WebThickness,
	double FlangeDistance,
	bool MirrorY,
	Weld TopLeft,
	Weld TopRight,
	Weld BottomLeft,
	Weld BottomRight) : ICssShape
{
	public static readonly Guid Id = new Guid("{4d215235-4c4e-40f2-8a51-7ba83b69f0cd}");
	public static readonly string TypeName = Resources.UserMprl_BoxWeb;
	public static readonly MaterialSlotType[] MaterialSlots = [MaterialSlotType.Steel, MaterialSlotType.Weld, MaterialSlotType.Weld, MaterialSlotType.Weld, MaterialSlotType.Weld];
	/// <summary>
	/// Weld slot constants index MaterialSlots, where index 0 is steel and 1 to 4 are welds. Keep
	/// both in step.
	/// </summary>
	public const int TopLeftWeldSlot = 1;
	public const int TopRightWeldSlot = 2;
	public const int BottomLeftWeldSlot = 3;
	public const int BottomRightWeldSlot = 4;

	/// <summary>
	/// Construct a default instance with undefined properties.
	/// Is needed for MVVM bindings (ComboBox SelectedItem=...).
	/// </summary>
	public ShapeSteelBoxWeb() : this(default, default, default, default, default, default, default, Weld.None, Weld.None, Weld.None, Weld.None)
	{

	}

	public string GetDefaultName(CssStringFormatter f)
	{
		CssStringFormatter x = f;
		// Height adds both flange thicknesses to the flange distance. Width after the slash adds
		// both webs to the bottom flange. For example, distance 400 with flanges 20 and 15 gives
		// 435.
		return x.Format($"BoxWeb{UnitsStringFormats.Length(FlangeDistance + (TopFlangeThickness + BottomFlangeThickness)):F0}x({UnitsStringFormats.Length(TopFlangeWidth):F0}" +
			$"/{UnitsStringFormats.Length(BottomFlangeWidth + 2 * WebThickness):F0})");
	}
}
