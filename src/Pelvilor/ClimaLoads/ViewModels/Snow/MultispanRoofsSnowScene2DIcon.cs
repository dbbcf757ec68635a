/*
 * Draws a fixed icon of two pitched spans with a snow strip above them, using hard-coded sizes and
 * no view model. The two spans share eave height rsign: ridges are at y = 0 and the floor is at y
 * = rsign + ri = 12. The snow strip peaks over the valley at x = W.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using Pelvilor.Resources.Properties;


namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class MultispanRoofsSnowScene2DIcon : BaseSnowSource
    {
        public MultispanRoofsSnowScene2DIcon()
        {
            CreateMainScheme();
        }


        private void CreateMainScheme()
        {
            CreateMainScheme(null);
        }

        private void CreateMainScheme(System.Windows.Media.SolidColorBrush frameBrush)
        {
            double rsign = 3;
            double ri = 9;
            double L1 = 9;
            // W is the width of one span, so the pair spans 2W = 40.
            double W = System.Convert.ToDouble(20);
            {
                List<(double x, double y)> vertices = new List<(double x, double y)>();
                vertices.Add((0, rsign + ri));
                vertices.Add((0, rsign));
                vertices.Add((W / 2, 0));
                vertices.Add((W, rsign));
                vertices.Add((W, rsign + ri));

                // rsign + ri − L1 = 3, which equals rsign, so the second span's eave matches the
                // first span's eaves.
                vertices.Add((W, rsign + ri - L1));
                vertices.Add((W * 1.5, 0));
                vertices.Add((W * 2, rsign + ri - L1));
                vertices.Add((W * 2, rsign + ri));

                DrawFilledPolygon(vertices, null, MainColumnStrokeThickness, true);
            }

            double z = 2;
            {
                List<(double x, double y)> vertices = new List<(double x, double y)>();
                vertices.Add((0, 0 - z));
                vertices.Add((W * 2, 0 - z));
                vertices.Add((W * 2, -rsign / 3 - z));
                vertices.Add((W * 1.5, -rsign / 3 - z));
                // The drift peak over the valley reaches y = −rsign − z = −5, while both shoulders
                // sit at −3.
                vertices.Add((W, -rsign - z));
                vertices.Add((W * 0.5, -rsign / 3 - z));
                vertices.Add((0, -rsign / 3 - z));

                DrawFilledPolygon(vertices, BaseSnowSource.BlueBrush, MainColumnStrokeThickness, true);
            }

            // floor
            AddLine(new Point(-BorderOffset, rsign + ri), new Point(40 + BorderOffset, rsign + ri), new Pen(Brushes.Black, 3));
        }
    }
}
