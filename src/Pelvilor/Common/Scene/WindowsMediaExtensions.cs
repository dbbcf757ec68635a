using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
	public static class WindowsMediaExtensions
	{
        /// <summary>
        /// Clone a brush and set his opacity value
        /// </summary>
        /// <param name="brush">Source brush</param>
        /// <param name="opacity">The opacity for the new brush</param>
        /// <returns>The new brush</returns>
        public static Brush Opacity(this Brush brush, double opacity)
        {
			// Cloning the current value leaves the source brush untouched, even when it is frozen
			// or animated.
			Brush newBrush = brush.CloneCurrentValue();
			// The clone is unfrozen, so its opacity can always be set here.
			newBrush.Opacity = opacity;
			return newBrush;
        }
    }
}
