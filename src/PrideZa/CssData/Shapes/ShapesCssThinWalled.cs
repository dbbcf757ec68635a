/*
 * Defines thin-walled CF cross-sections (U, Z, ZED, circular hollow and rectangular hollow) as
 * immutable records implementing ICssShape. Each record pairs its dimensions with a fixed Guid
 * identity, a single CfsStud material slot and a literal type name. Each builds its default name
 * by passing lengths through UnitsStringFormats.Length, rounding them with F0 and handing the
 * string to the supplied formatter. Parameterless constructors give all-zero shapes.
 */
using System;

namespace PrideZa.CssData.Shapes;

/// <summary>
/// CF U section
/// </summary>
public sealed record ShapeThinWalledU(
	double Width,
	double Height,
	double Thickness,
	double Radius,
	bool MirrorZ) : ICssShape
{
	public static readonly Guid Id = new(0x9eb0ce02, 0x5a3f, 0x44e6, 0x92, 0x83, 0x1b, 0x26, 0x4d, 0x8f, 0x9c, 0x9b);

	public static readonly MaterialSlotType[] MaterialSlots = [ MaterialSlotType.CfsStud ];

	public static readonly string TypeName = "CF U";

	public string GetDefaultName(CssStringFormatter f)
	{
		// Height comes before width in the name, so a shape whose formatted height is 200 and
		// width is 75 yields CFU200x75.
		return f.Format($"CFU{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
	}

	/// <summary>
	/// Sets every dimension to zero and MirrorZ to false, so real values must come from a
	/// with-expression or the positional constructor.
	/// </summary>
	public ShapeThinWalledU() : this(0, 0, 0, 0, false)
	{ }
}

/// <summary>
/// CF Z section
/// </summary>
public sealed record ShapeThinWalledZ(
	double Width,
	double Height,
	double Thickness,
	double Radius,
	bool MirrorZ) : ICssShape
{
	public static readonly Guid Id = new(0xe1685f04, 0x179f, 0x4c66, 0xa5, 0x3a, 0xfe, 0xd6, 0x52, 0x8b, 0xfe, 0x14);

	public static readonly MaterialSlotType[] MaterialSlots = [ MaterialSlotType.CfsStud ];

	public static readonly string TypeName = "CF Z";

	public string GetDefaultName(CssStringFormatter f)
	{
		return f.Format($"CFZ{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
	}

	public ShapeThinWalledZ() : this(0, 0, 0, 0, false)
	{ }
}


/// <summary>
/// CF ZED section
/// </summary>
public sealed record ShapeThinWalledZed(
	double Width,
	double Height,
	double Thickness,
	double Radius,
	double Lip,
	bool MirrorZ) : ICssShape
{
	public static readonly Guid Id = new(0xc173754b, 0xfec3, 0x4761, 0xae, 0x39, 0x28, 0x07, 0x70, 0x6e, 0xfa, 0x97);

	public static readonly MaterialSlotType[] MaterialSlots = [ MaterialSlotType.CfsStud ];

	public static readonly string TypeName = "CF ZED";

	public string GetDefaultName(CssStringFormatter f)
	{
		// Lip, thickness and radius are left out of the name, so two ZED shapes that differ only
		// in these get the same default name.
		return f.Format($"CFZed{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
	}

	public ShapeThinWalledZed() : this(0, 0, 0, 0, 0, false)
	{ }
}

public sealed record ShapeThinWalledCircularHollow(
	double Diameter,
	double Thickness
	) : ICssShape
{
	public static readonly Guid Id = new(0x6cff0c88, 0x7071, 0x480b, 0x83, 0xe2, 0x01, 0x03, 0x41, 0x80, 0xe9, 0x29);

	public static readonly MaterialSlotType[] MaterialSlots = [ MaterialSlotType.CfsStud ];

	public static readonly string TypeName = "CF CHS";

	public string GetDefaultName(CssStringFormatter f)
	{
		// Only the diameter is named; thickness is left out.
		return f.Format($"CFCHS{UnitsStringFormats.Length(Diameter):F0}");
	}

	public ShapeThinWalledCircularHollow() : this(0, 0)
	{ }
}

/// <summary>
/// CF RHS section
/// </summary>
public sealed record ShapeThinWalledRectangularHollow(
	double Height,
	double Width,
	double Thickness,
	double InnerRadius) : ICssShape
{
	/// <summary>
	/// Unlike the open sections, the positional order here is Height then Width, so positional
	/// construction must pass the height first.
	/// </summary>
	public static readonly Guid Id = new(0xf1e5a4c, 0x4909, 0x48fc, 0x9c, 0xaf, 0x34, 0xf7, 0x5b, 0x18, 0x8c, 0x73);

	public static readonly MaterialSlotType[] MaterialSlots = [ MaterialSlotType.CfsStud ];

	public static readonly string TypeName = "CF RHS";

	public string GetDefaultName(CssStringFormatter f)
	{
		return f.Format($"RHS{UnitsStringFormats.Length(Height):F0}x{UnitsStringFormats.Length(Width):F0}");
	}

	public ShapeThinWalledRectangularHollow() : this(0, 0, 0, 0)
	{ }
}
