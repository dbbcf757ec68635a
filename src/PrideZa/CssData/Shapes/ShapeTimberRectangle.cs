/*
 * Describes a timber rectangular cross-section by width and height, pairing it with a fixed Guid,
 * one timber material slot, a type name read from translated resources, and a default name built
 * from both lengths rounded to whole numbers.
 */
using System;
using PrideZa.Translation;

namespace PrideZa.CssData.Shapes
{
	/// <summary>
	/// Timber rectangular section
	/// </summary>
	public sealed record ShapeTimberRectangle(
		double Width,
		double Height) : ICssShape
	{
		public static readonly Guid Id = new(0x75cb92a4, 0xffde, 0x4bcc, 0xad, 0x46, 0x32, 0x47, 0x8e, 0x90, 0xab, 0x4f);

		public static readonly MaterialSlotType[] MaterialSlots = [ MaterialSlotType.Timber ];

		public static readonly string TypeName = Resources.UserMprl_TimberRect;

		public string GetDefaultName(CssStringFormatter f)
		{
			return f.Format($"Timber rectangle {UnitsStringFormats.Length(Width):F0}/{UnitsStringFormats.Length(Height):F0}");
		}

		public ShapeTimberRectangle() : this(0, 0)
		{ }
	}
}
