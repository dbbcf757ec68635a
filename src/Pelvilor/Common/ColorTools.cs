/*
 * Rescales hue from 0–360, and saturation and lightness from 0–100, to the 0–240 scale of Win32
 * ColorHLSToRGB, so hue 180 becomes 120. The result is an opaque WPF colour.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelvilor.Common
{
    public class ColorTools
    {
        public static Color FromHSL(byte hue, byte saturation, byte lightness)
        {
            hue = (byte)((double)hue / 360 * 240);
            saturation = (byte)((double)saturation / 100 * 240);
            lightness = (byte)((double)lightness / 100 * 240);

            var color = System.Drawing.ColorTranslator.FromWin32(NativeMethods.ColorHLSToRGB(hue, lightness, saturation));

            return Color.FromArgb(255, color.R, color.G, color.B);
        }
    }
}
