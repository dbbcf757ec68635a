/*
 * Draws a fixed figure from an unfilled closed polygon, a filled BlueBrush rectangle and a thick
 * black baseline, using the helpers inherited from BaseSnowSource.
 */
using Pelvilor.Common.Scene;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class ConnectedBuildingSnowScene2DIcon : BaseSnowSource
    {
        public ConnectedBuildingSnowScene2DIcon()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            InitComponent(null);
        }

        private void InitComponent(SolidColorBrush brush = null)
        {
            double mainStart = 3.0;
            double mainHeigh = 9.0;
            double greatHeightDiff = 6.0;
            double mainX = 20;
            // The outline rises from (0, 12) to a peak at (10, 0), comes down to (20, 3) and (20,
            // 12), goes up to (20, 6), across to (40, 6) and down to (40, 12), then closes along y
            // = 12.
            var points = new List<(double X, double Y)>
            {
                (0, mainStart + mainHeigh),
                (0, mainStart),
                (mainX/2, 0.0),
                (mainX, mainStart),
                (mainX, mainStart + mainHeigh),
                (mainX, mainStart + mainHeigh - greatHeightDiff),
                (mainX * 2, mainStart + mainHeigh - greatHeightDiff),
                (mainX * 2, mainStart + mainHeigh)
            };
            DrawFilledPolygon(points, null, MainColumnStrokeThickness);
            // Using the half-extent rule, this rectangle spans x from 20 to 40 and y from -12 to
            // 0.
            DrawMainRect(20, -6, 6, 20, BlueBrush, MainColumnStrokeThickness);

            // The baseline runs 2 units past both ends of the outline, which spans x from 0 to 40.
            var p1 = new Point(-2, mainStart + mainHeigh);
            var p2 = new Point(42, mainStart + mainHeigh);
            var l2 = AddLine(p1, p2, new Pen(Brushes.Black, 3));
        }
    }
}
