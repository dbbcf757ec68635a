/*
 * Maps a shape class to its section category by exact type comparison, grouping paired, boxed and
 * cut variants with their base profile; unlisted types give null rather than an exception.
 */
using SyneLin.MprlModel;
using PrideZa.CssData.Shapes;
using System;

namespace PrideZa.CssData.Conversion
{
    public static class MprlConvert
    {
        public static CssType? GetMprlCssType(this Type type)
        {
			// Equality is checked on the exact Type, so a subclass of a listed shape does not
			// match; for example ShapeSteelBox2L gives SteelAngle.
			if (type == typeof(ShapeSteelAngle) ||
				type == typeof(ShapeSteelPairLt) ||
				type == typeof(ShapeSteelPairLu) ||
				type == typeof(ShapeSteelBox2L) ||
				type == typeof(ShapeSteelBox4L))
			{
				return CssType.SteelAngle;
			}
			else if (type == typeof(ShapeSteelChannel) ||
				type == typeof(ShapeSteelBox2U) ||
				type == typeof(ShapeSteelPairUc) ||
				type == typeof(ShapeSteelPairUo))
			{
				return CssType.SteelChannel;
			}
			else if (type == typeof(ShapeSteelCircularHollow))
			{
				return CssType.SteelCircularHollow;
			}
			else if (type == typeof(ShapeSteelI) ||
				type == typeof(ShapeSteelPairI) ||
				type == typeof(ShapeSteelBox2I))
			{
				return CssType.SteelISection;
			}
			else if (type == typeof(ShapeSteelRectangle))
			{
				return CssType.SteelBar;
			}
			else if (type == typeof(ShapeSteelRectangularHollow))
			{
				return CssType.SteelRectangularHollow;
			}
			else if (type == typeof(ShapeSteelRound))
			{
				return CssType.SteelRound;
			}
			else if (type == typeof(ShapeSteelTICut) ||
				type == typeof(ShapeSteelT))
			{
				return CssType.SteelTISection;
			}
			// A null type also ends up here, since every comparison is false.
			return null;
        }
    }
}
