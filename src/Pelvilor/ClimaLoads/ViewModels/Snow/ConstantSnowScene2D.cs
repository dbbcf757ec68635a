/*
 * Draws a fixed scene with three arrows at x 0, 9.5 and 19 and two rectangles with 20 as an
 * argument. Every position is derived from the single height value pa, and no model is read.
 */
using Pelvilor.Common.Scene;
using System.Windows;
namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class ConstantSnowScene2D : BaseSnowSource
    {
        public ConstantSnowScene2D() : base()
        {
            InitialisePresentation();
        }

        private void InitialisePresentation()
        {
            // With pa = 3, the arrows get y 4.375, the beam rectangle gets 3.875 and 0.5, and the
            // main rectangle gets 1.5 and 1.5.
            var pa = 3.0;


            AddArrow(0, pa + pa / 8 + 1, isBottomArrow: false);
            AddArrow(9.5, pa + pa / 8 + 1, isBottomArrow: true);
            AddArrow(19, pa + pa / 8 + 1, isBottomArrow: true);
            DrawMainRect(0, pa / 2, pa / 2, 20, BlueBrush, MainColumnStrokeThickness);
            DrawMainRect(0, pa + pa / 8 + 0.5, 0.5, 20, BlueBrushBeam, MainColumnStrokeThickness);
        }
    }
}
