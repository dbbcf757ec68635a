/*
 * Draws an elevation of two adjoining roof spans with a snow profile above them and editable
 * dimensions. Each geometric input is read from SnowViewModel: two roof heights, two span widths
 * and the first ridge position. SelectedMultispanRoofs (0 or 1) picks which span gets the blue
 * fill and the bold label. Every dimension carries a callback that writes an edited value back
 * into the matching view model property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Pelvilor.Common.Scene;
using Pelvilor.Resources.Properties;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    /// <summary>
    /// Two-span roof sketch for the snow tab. It is built once in the constructor from the view
    /// model's current values, with the span picked by SelectedMultispanRoofs highlighted.
    /// </summary>
    public class MultispanRoofsScene2D : BaseSnowSource
    {
        private readonly SnowViewModel snowLoad;

        public MultispanRoofsScene2D(SnowViewModel snowLoad)
        {
            this.snowLoad = snowLoad;

            createMainScheme();
        }

        private SnowViewModel SnowLoad => snowLoad;


        private void createMainScheme()
        {
            // The floor sits at y = zmax + W1 and ridges at zmax − h, so smaller y lies higher in
            // the drawing. For example, h1 = 3 and h2 = 5 give zmax = 5, ridges at y = 2 and y =
            // 0, and walls from y = 5 to y = 14.
            double z1 = this.SnowLoad.HeightComb_h1;
            double z2 = this.SnowLoad.HeightComb_h2;
            // W1 is a fixed wall height that does not depend on any view model value.
            double W1 = 9;
            double l1 = this.SnowLoad.Width_b1;
            double l2 = this.SnowLoad.Width_b2;
            double dM = this.SnowLoad.PositionOfRidge_1;

            double zmax = Math.Max(z1, z2);
            SolidColorBrush WhiteBrush = BaseSnowSource.WhiteBrush;

            {
                if (this.SnowLoad.SelectedMultispanRoofs == 0)
                {

                    // When the first span is selected, this rectangle covers the wall band of the
                    // second span, from x = l1 to l1 + l2.
                    AddRectangle(new Rect(new Point(l1, zmax), new Point(l1 + l2, zmax + W1)), null, BaseSnowSource.WhiteBrush,
                                 true, 1);
                }
            }
            {
                if (this.SnowLoad.SelectedMultispanRoofs == 1)
                {
                    // When the second span is selected, the rectangle covers the first span's wall
                    // band, from x = 0 to l1.
                    var sceneItem = AddRectangle(new Rect(new Point(0, zmax), new Point(l1, zmax + W1)), null, BaseSnowSource.WhiteBrush, true);
                }
            }

            {
                var firstObjectLabel = AddText(Pelvilor.Resources.Properties.Resources.SM_OBJECT_1, new Point { X = l1 / 2, Y = zmax + W1 });
                var secondObjectLabel = AddText(Pelvilor.Resources.Properties.Resources.SM_OBJECT_2, new Point { X = l1 + l2 / 2, Y = zmax + W1 });


                if (this.SnowLoad.SelectedMultispanRoofs == 0)
                    firstObjectLabel.FontWeight = FontWeights.Bold;

                if (this.SnowLoad.SelectedMultispanRoofs == 1)
                    secondObjectLabel.FontWeight = FontWeights.Bold;
            }

            {
                List<(double x, double y)> vertices = new List<(double x, double y)>();
                vertices.Add((0, zmax + W1));
                vertices.Add((0, zmax));
                // The first ridge is placed PositionOfRidge_1 to the left of the shared valley at
                // x = l1. For example, b1 = 10 and dM = 4 put the ridge at x = 6.
                vertices.Add((l1 - dM, zmax - z1));
                vertices.Add((l1, zmax));
                vertices.Add((l1, zmax + W1));

                var brush = WhiteBrush;
                if (this.SnowLoad.SelectedMultispanRoofs == 0)
                    brush = BaseSnowSource.BlueBrushSel;

                DrawFilledPolygon(vertices, brush, MainColumnStrokeThickness);
            }

            {
                List<(double x, double y)> vertices = new List<(double x, double y)>();
                vertices.Add((l1, zmax));
                // The second ridge always sits one tenth of b2 right of the valley; no view model
                // value moves it.
                vertices.Add((l1 + l2 / 10, zmax - z2));
                // The expression reduces to zmax, so the second span's outer eave is level with
                // the valley.
                vertices.Add((l1 + l2, zmax - z2 + z2));
                vertices.Add((l1 + l2, zmax - z2 + z2 + W1));
                vertices.Add((l1, zmax + W1));

                var brush = WhiteBrush;
                if (this.SnowLoad.SelectedMultispanRoofs == 1)
                    brush = BaseSnowSource.BlueBrushSel;

                DrawFilledPolygon(vertices, brush, MainColumnStrokeThickness);
            }

            // The snow strip is shifted z = 1 above y = 0 so that it clears the highest ridge.
            double z = 1;
            {
                List<(double x, double y)> vertices = new List<(double x, double y)>();
                vertices.Add((0, 0 - z));
                vertices.Add((l1 + l2, 0 - z));
                vertices.Add((l1 + l2, -zmax / 3 - z));
                vertices.Add((l1 + this.SnowLoad.Width_b2, -zmax / 3 - z));
                // The peak lies over the valley at x = l1 and rises to zmax + 1 above the roofs'
                // reference line. Both shoulders are at a third of zmax.
                vertices.Add((l1, -zmax - z));
                // This x is the first ridge position, so the shoulder starts right above that
                // ridge.
                vertices.Add((l1 - this.SnowLoad.PositionOfRidge_1, -zmax / 3 - z));
                vertices.Add((0, -zmax / 3 - z));

                DrawFilledPolygon(vertices, BaseSnowSource.BlueBrush, MainColumnStrokeThickness, true);
            }
            {

                var dimensionValue = this.SnowLoad.HeightComb_h1;
                // The height dimensions sit outside the building, offset by one twentieth of the
                // total width. For a total width of 20, that is x = −1 on the left and x = 21 on
                // the right.
                CreateDimension(new Point { X = -(l1 + l2) / 20, Y = zmax - this.SnowLoad.HeightComb_h1 }, new Point { X = -(l1 + l2) / 20, Y = zmax }, 25, DimTextPosition.Middle,
                             dimensionValue, (x) => { snowLoad.HeightComb_h1 = x; });
            }

            {
                var dimensionValue = this.SnowLoad.HeightComb_h2;
                CreateDimension(new Point { X = (l1 + l2) + (l1 + l2) / 20, Y = zmax - this.SnowLoad.HeightComb_h2 }, new Point { X = (l1 + l2) + (l1 + l2) / 20, Y = zmax }, 25, DimTextPosition.Middle,
                            dimensionValue, (x) => { snowLoad.HeightComb_h2 = x; });
            }

            {
                var dimensionValue = this.SnowLoad.Width_b1;
                // Each dimension's callback writes the edited value straight back to the view model.
                CreateDimension(new Point { X = 0, Y = zmax + W1 + 2 }, new Point { X = this.SnowLoad.Width_b1, Y = zmax + W1 + 2 }, 20, DimTextPosition.Middle,
                             dimensionValue, (x) => { snowLoad.Width_b1 = x; });
            }
            {

                var dimensionValue = this.SnowLoad.Width_b2;
                CreateDimension(new Point { X = this.SnowLoad.Width_b1, Y = zmax + W1 + 2 }, new Point { X = this.SnowLoad.Width_b1 + this.SnowLoad.Width_b2, Y = zmax + W1 + 2 }, 20, DimTextPosition.Middle,
                            dimensionValue, (x) => { snowLoad.Width_b2 = x; });
            }

            // Raising z to 4 puts this dimension row above the snow strip's shoulders, which lie
            // at −zmax/3 − 1.
            z = 4;
            {
                var dimensionValue = this.SnowLoad.PositionOfRidge_1;
                // This measures from the first ridge to the valley, so the value shown is
                // PositionOfRidge_1.
                CreateDimension(new Point { X = l1 - dM, Y = 0 - zmax / 3 - z }, new Point { X = this.SnowLoad.Width_b1, Y = -zmax / 3 - z }, 20, DimTextPosition.Middle,
                             dimensionValue, (x) => { snowLoad.PositionOfRidge_1 = x; });
            }
            {

                var dimensionValue = this.SnowLoad.Width_b2;
                // This repeats the b2 dimension on the upper row and uses the same callback as the
                // lower one.
                CreateDimension(new Point { X = this.SnowLoad.Width_b1, Y = -zmax / 3 - z }, new Point { X = this.SnowLoad.Width_b1 + this.SnowLoad.Width_b2, Y = -zmax / 3 - z }, 20, DimTextPosition.Middle,
                    dimensionValue, (x) => { snowLoad.Width_b2 = x; });
            }


            // floor
            AddLine(new Point(-((l1 + l2) / 20), zmax + W1), new Point(((l1 + l2) / 20) + l1 + l2, zmax + W1), new Pen(Brushes.Black, 3));

        }
    }
}
