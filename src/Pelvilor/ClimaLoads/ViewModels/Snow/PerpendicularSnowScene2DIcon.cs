/*
 * Draws a fixed-size icon from constants only: a blue rectangle, a thin beam-coloured strip offset
 * past it, and profiles placed just beyond the strip.
 */
using System.Windows;

using Pelvilor.Resources.Properties;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class PerpendicularSnowScene2DIcon : BaseSnowSource
    {
        public PerpendicularSnowScene2DIcon()
        {
            createScene();
        }


        private void createScene()
        {
            // The strip and profile offsets are both derived from l1, so changing it moves all
            // three shapes together.
            double l1 = 3;
            double W = 2;

            // With l1 = 3 the beam starts at 3.875, and this text sits 0.7 below that at 4.575.
            this.DrawProfiles(0, l1 + l1 / 8 + 0.5 + 0.7, W, 20, 3, 0, false);

            this.DrawMainRect(0, 0, l1, 20, BaseSnowSource.BlueBrush, MainColumnStrokeThickness);
            this.DrawMainRect(0, l1 + l1 / 8 + 0.5, 0.5, 20, BaseSnowSource.BlueBrushBeam, MainColumnStrokeThickness);
        }
    }
}
