/*
 * Draws a fixed outline figure from an unfilled closed polygon, a filled BlueBrush rectangle and
 * two thick black lines, using the helpers inherited from BaseSnowSource.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class AtticSnowScene2DIcon : BaseSnowSource
    {
        public AtticSnowScene2DIcon()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            InitComponent(null);
        }

        private void InitComponent(SolidColorBrush brush = null)
        {
            const double cornerx = 1.5;
            const double corner = 5;
            double mainStart = corner + cornerx;
            double mainX = 20;
            // With mainStart = 6.5, the outline runs from (0, 11.5) up to (0, 6.5), back to (0,
            // 8), across to (20, 8) and down to (20, 11.5), then closes to its start.
            var points = new List<(double X, double Y)>
            {
                (0, mainStart + corner),
                (0, mainStart + 0),
                (0, mainStart + cornerx),
                (mainX, mainStart + cornerx),
                (mainX, corner + cornerx + corner)
            };
            DrawFilledPolygon(points, null, MainColumnStrokeThickness);
            DrawMainRect(0, -1, 3, mainX, BlueBrush, MainColumnStrokeThickness);

            var p1 = new Point(0, corner + cornerx);
            var p2 = new Point(0, mainStart * 0.75 + 0);
            var l = AddLine(p1, p2, new Pen(Brushes.Black, 4));

            // The 3-wide line lies on y = 11.5 and extends 1 unit past each end of the 0 to 20
            // outline.
            p1 = new Point(-1, corner + cornerx + corner);
            p2 = new Point(mainX + 1, corner + cornerx + corner);
            var l2 = AddLine(p1, p2, new Pen(Brushes.Black, 3));
        }
    }
}
