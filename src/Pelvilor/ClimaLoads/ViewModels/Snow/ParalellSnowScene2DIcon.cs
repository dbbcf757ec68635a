/*
 * Draws a fixed icon of a blue layer, a thin beam and three evenly spaced arrows at x = 0, 9.5 and
 * 19.
 */
using System.Windows;

using Pelvilor.Resources.Properties;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class ParalellSnowScene2DIcon : BaseSnowSource
    {

        public ParalellSnowScene2DIcon()
        {
            createScene();
        }

        private void createScene()
        {
            double l1 = 4;

            // The arrows sit at y = l1 + l1/8 + 1 = 5.5, half a unit past the beam's offset of 5.
            // Because both depend on l1, changing l1 moves them together.
            AddArrow(0, l1 + l1 / 8 + 1, false);
            AddArrow(9.5, l1 + l1 / 8 + 1, true);
            AddArrow(19, l1 + l1 / 8 + 1, true);

            this.DrawMainRect(0, 0, l1, 20, BaseSnowSource.BlueBrush, MainColumnStrokeThickness);
            this.DrawMainRect(0, l1 + l1 / 8 + 0.5, 0.5, 20, BaseSnowSource.BlueBrushBeam, MainColumnStrokeThickness);


        }


    }
}
