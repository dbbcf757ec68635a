using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelvilor.CalcController.Wind
{
    public partial class WindCalcWall : WindCalcBase
    {     

        /// <summary>
        /// Builds the flat-roof wall diagram on a new canvas: the wall is split left to right into
        /// up to three zones, the first and second covering one fifth and four fifths of the zone
        /// width, the third being the rest of the wall. All placements are offset from an origin at
        /// (80, 60).
        /// </summary>
        public Canvas GetRotateModelFlat(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            maxModelWidth = 245;
            minModelWidth = 150;
            maxModelLength = 245;
            minModelLength = 150;

            var canv = new Canvas();

            // After SwapByMin the wall width and height in drawing units are the model width and
            // shield height with the smaller value first, so the later formulas treat wf as the
            // horizontal extent.
            var wf = model.WideWallD;
            var hf = model.RefHeightShiel;
            EditcanvasInLoad(ref wf, ref hf);

            // HB is the zone width, the smaller of the wall length and twice the larger reference
            // height; it and its fifth and four-fifth parts are printed in millimetres on the
            // dimension lines.
            var HB = Math.Min(model.LengthWallB, 2 * Math.Max(model.RefHeightWall, model.RefHeightShiel));
            var HB1 = HB / 5;
            var HB2 = 4 * HB / 5;

            // Scales HB into drawing units by the ratio of drawn width to real width, then
            // enforces at least 150 units. For example, wf 245, HB 6000 and WideWallD 12000 give
            // 122.5, raised to 150, so the first zone is 30 units and the second 120.
            double wf1 = (wf * HB) / model.WideWallD;
            wf1 = Math.Max(150, wf1);

            var wf11 = wf1 / 5;
            var wf12 = 4 * wf1 / 5;

            // Keeps the first two zones from extending past the right edge; after this clamp wf11
            // + wf12 is at most wf, so the third zone exists only when there is width left over.
            if (wf12 + wf11 > wf)
            {
                wf12 = wf - wf11;
            }

            #region Mesto za zapis

            TextBlock t16 = TextBlockCreate(Language.lang.el26);
            Panel.SetZIndex(t16, 20);
            // Text widths are read before layout has run, so this left offset relies on whatever
            // ActualWidth reports at this point.
            Canvas.SetLeft(t16, 80 - t16.ActualWidth * 3.5);
            Canvas.SetTop(t16, 60 + (hf - t16.ActualHeight) / 2);
            canv.Children.Add(t16);

            #endregion

            // A thick line drawn just left of the wall and the rotated rectangle beside it form
            // the left support; the rotation turns the rectangle's width into its vertical extent,
            // so it matches the wall height minus 2.
            Line lin6 = new Line();
            lin6.StrokeThickness = 15;
            lin6.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B2A5C"));
            lin6.X1 = -10;
            lin6.X2 = -10;
            lin6.Y1 = 0;
            lin6.Y2 = hf - 2;
            Panel.SetZIndex(lin6, 18);
            Canvas.SetLeft(lin6, 80);
            Canvas.SetTop(lin6, 60);
            canv.Children.Add(lin6);

            Rectangle rec8 = new Rectangle();
            rec8.Width = hf - 2;
            rec8.Height = 15;
            rec8.Fill = GetPlaneColor();
            rec8.LayoutTransform = new RotateTransform(90);
            Panel.SetZIndex(rec8, 19);
            Canvas.SetLeft(rec8, 63);
            Canvas.SetTop(rec8, 60);
            canv.Children.Add(rec8);


            #region Mesto za zapis

            TextBlock t17 = TextBlockCreate(Language.lang.el242);
            Panel.SetZIndex(t17, 20);
            Canvas.SetLeft(t17, 80 + wf + t17.ActualWidth * 3.5);
            Canvas.SetTop(t17, 60 + (hf - t17.ActualHeight) / 2);
            canv.Children.Add(t17);

            #endregion
            
            // The right support mirrors the left one, placed just past the right wall edge.
            Line lin7 = new Line();
            lin7.StrokeThickness = 15;
            lin7.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B2A5C"));
            lin7.X1 = 10;
            lin7.X2 = 10;
            lin7.Y1 = 0;
            lin7.Y2 = hf - 2;
            Panel.SetZIndex(lin7, 18);
            Canvas.SetLeft(lin7, 80 + wf - 2);
            Canvas.SetTop(lin7, 60);
            canv.Children.Add(lin7);

            Rectangle rec9 = new Rectangle();
            rec9.Width = hf - 2;
            rec9.Height = 15;
            rec9.Fill = GetPlaneColor();
            rec9.LayoutTransform = new RotateTransform(90);
            Panel.SetZIndex(rec9, 19);
            Canvas.SetLeft(rec9, 80 + wf + 1);
            Canvas.SetTop(rec9, 60);
            canv.Children.Add(rec9);

            //Glavniot brod
            Polygon pol1 = new Polygon();
            pol1.Stroke = Brushes.Black;
            pol1.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f7c8c8"));
            pol1.StrokeThickness = 1;
            pol1.Points = new PointCollection()
            {
                new Point(80, 60 + hf),
                new Point(80, 60),
                new Point(80 + wf, 60),
                new Point(80 + wf, 60 + hf)
            };
            Panel.SetZIndex(pol1, 20);
            Canvas.SetLeft(pol1, 0);
            Canvas.SetTop(pol1, 0);
            canv.Children.Add(pol1);

            Polygon pol2 = new Polygon();
            pol2.Stroke = Brushes.Black;
            pol2.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F7E9A2"));
            pol2.StrokeThickness = 1;
            // When the first zone is wider than the wall it covers the whole wall, and wf11 is
            // clamped so that later label and dimension placement stays within the wall.
            if (wf11 > wf)
            {
                pol2.Points = new PointCollection()
            {
                new Point(80, 60 + hf),
                new Point(80, 60),
                new Point(80 + wf, 60),
                new Point(80 + wf, 60 + hf)
            };
                wf11 = wf;
            }
            else
            {
                pol2.Points = new PointCollection()
                {
                    new Point(80, 60 + hf),
                    new Point(80, 60),
                    new Point(80 + wf11, 60),
                    new Point(80 + wf11, 60 + hf)
                };
            }
            Panel.SetZIndex(pol2, 20);
            Canvas.SetLeft(pol2, 0);
            Canvas.SetTop(pol2, 0);
            canv.Children.Add(pol2);

            // The third zone runs from the end of the scaled zone width wf1 to the right edge.
            if (wf11 < wf && wf11 + wf12 < wf)
            {
                Polygon pol3 = new Polygon();
                pol3.Stroke = Brushes.Black;
                pol3.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F3E5E7"));
                pol3.StrokeThickness = 1;
                pol3.Points = new PointCollection()
                {
                    new Point(80 + wf, 60 + hf),
                    new Point(80 + wf, 60),
                    new Point(80 + wf1, 60),
                    new Point(80 + wf1, 60 + hf)
                };
                Panel.SetZIndex(pol3, 20);
                Canvas.SetLeft(pol3, 0);
                Canvas.SetTop(pol3, 0);
                canv.Children.Add(pol3);
            }


            #region Mesto za zapis

            TextBlock t18 = TextBlockCreate(Language.lang.el27);
            Panel.SetZIndex(t18, 20);
            Canvas.SetLeft(t18, 80 + (wf11 - t18.ActualWidth) / 2);
            Canvas.SetTop(t18, 60 + (hf - t18.ActualHeight) / 2);
            canv.Children.Add(t18);

            // The second label is placed only when the first zone leaves room, and the third only
            // when the first two zones leave room, matching the polygons drawn above.
            if (wf11 < wf)
            {
                TextBlock t19 = TextBlockCreate(Language.lang.el28);
                Panel.SetZIndex(t19, 20);
                Canvas.SetLeft(t19, 80 + wf11 + (wf12 - t19.ActualWidth) / 2);
                Canvas.SetTop(t19, 60 + (hf - t19.ActualHeight) / 2);
                canv.Children.Add(t19);
            }

            if (wf11 + wf12 < wf)
            {
                TextBlock t20 = TextBlockCreate(Language.lang.el29);
                Panel.SetZIndex(t20, 20);
                Canvas.SetLeft(t20, 80 + wf1 + (wf - wf1 - t20.ActualWidth) / 2);
                Canvas.SetTop(t20, 60 + (hf - t20.ActualHeight) / 2);
                canv.Children.Add(t20);
            }

            #endregion

            #region Strelki za vetr

            DrawArr(65, 60 + hf, wf, ref canv);

            #endregion

            #region Technical lines

            // The dimension text shows the real millimetre values from the model, while the line
            // lengths use the scaled drawing sizes.
            CreateTextBlockHorizontalDimArrow(Language.lang.el30 + model.WideWallD + " mm", 80, 40, wf, ref canv, false);
            CreateTextBlockVerticalDimArrow(Language.lang.el31 + model.RefHeightWall + " mm", 80 + wf + 45, 60, hf, ref canv, true);
            #endregion

            // The canvas size leaves 60 units to the right for the vertical dimension line; the
            // legend is drawn beyond this width.
            canv.Width = 80 + wf + 60;
            canv.Height = 60 + hf + 60;

            if (!disableLegend)
            {
                if (wf11 < wf)
                {
                    CreateTextBlockHorizontalDimArrow(Language.lang.el99 + HB1 + " mm", 80, 60 + hf + 30, wf11, ref canv, false);
                }
                // The second-zone dimension appears only when a third zone follows it and the
                // second zone has a positive width.
                if (wf12 > 0 && wf11 + wf12 < wf)
                {
                    CreateTextBlockHorizontalDimArrow(Language.lang.el100 + HB2 + " mm", 80 + wf11, 60 + hf + 30, wf12, ref canv, true);
                }
                AddWind(50, 60 + hf / 2, ref canv);

                AddLegend(model, legend, 80 + wf + 60, 60, ref canv);
                
            }

            // Flat diagrams only: the canvas is normalised after drawing, while the pitched-roof
            // version returns it without doing so.
            CreateLegendTitleTwoSize();

            return canv;
        }

        /// <summary>
        /// Builds the pitched-roof wall diagram. The wall has a sloped top, running from hf below
        /// the top at the left edge up to the top at the right, and uses the same three-zone split
        /// as the flat version.
        /// </summary>
        public Canvas GetRotateModelRack(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            Canvas canv = new Canvas();

            var HBjK = model.RefHeightRidge;
            // The rise of the slope comes from the roof angle in degrees times the wall width, and
            // is then scaled to the drawn height by the ratio to the wall reference height.
            var wf = Math.Sin(model.AngleAlpha * Math.PI / 180) * model.WideWallD;
            var wf1 = model.WideWallD;
            var hf1 = model.RefHeightShiel;
            double HB = Math.Min(model.LengthWallB, 2 * model.RefHeightWall);
            double HB1 = HB / 5;
            double HB2 = 4 * HB / 5;
            EditcanvasInLoad(ref wf1, ref hf1);

            double hf = hf1 * wf / model.RefHeightWall;

            // Limits the drawn rise to less than the wall height and to at most one third of it,
            // so the wall still shows a vertical section under the slope.
            if (hf > hf1)
            {
                hf = hf1 - 10; //za da se nacrta;
            }

            if (hf > hf1 / 3)
                hf = hf1 / 3;

            double wf0 = (wf1 * HB) / model.WideWallD;
            wf0 = Math.Max(150, wf0);

            var wf01 = wf0 / 5;
            var wf02 = 4 * wf0 / 5;

            if (wf02 + wf01 > wf1)
            {
                wf02 = wf1 - wf01;
            }

            // hf2 and hf02 are the heights of the sloped top at x = wf01 and x = wf0, found by
            // linear interpolation along the slope from hf at the left to 0 at the right.
            double hf2 = hf / wf1 * (wf1 - wf01);
            double hf02 = hf / wf1 * (wf1 - wf0);

            #region Mesto za zapis

            TextBlock t11 = TextBlockCreate(Language.lang.el26);
            Panel.SetZIndex(t11, 20);
            Canvas.SetLeft(t11, 80 - t11.ActualWidth * 3.5);
            Canvas.SetTop(t11, 60 + hf + (hf1 - hf - t11.ActualHeight) / 2);
            canv.Children.Add(t11);

            #endregion

            // The left support starts at the lower end of the slope, so its height is hf1 - hf;
            // the right support spans the full height.
            Line lin6 = new Line();
            lin6.StrokeThickness = 15;
            lin6.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B2A5C"));
            lin6.X1 = -10;
            lin6.X2 = -10;
            lin6.Y1 = hf;
            lin6.Y2 = hf1 - 2;
            Panel.SetZIndex(lin6, 18);
            Canvas.SetLeft(lin6, 80);
            Canvas.SetTop(lin6, 60);
            canv.Children.Add(lin6);

            Rectangle rec8 = new Rectangle();
            rec8.Width = hf1 - hf - 2;
            rec8.Height = 15;
            rec8.Fill = GetPlaneColor();
            rec8.LayoutTransform = new RotateTransform(90);
            Panel.SetZIndex(rec8, 19);
            Canvas.SetLeft(rec8, 63);
            Canvas.SetTop(rec8, 60 + hf);
            canv.Children.Add(rec8);

            #region Mesto za zapis

            TextBlock t12 = TextBlockCreate(Language.lang.el242);
            Panel.SetZIndex(t12, 20);
            Canvas.SetLeft(t12, 80 + wf1 + t12.ActualWidth * 3.5);
            Canvas.SetTop(t12, 60 + hf + (hf1 - hf - t12.ActualHeight) / 2);
            canv.Children.Add(t12);

            #endregion

            Line lin7 = new Line();
            lin7.StrokeThickness = 15;
            lin7.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B2A5C"));
            lin7.X1 = 10;
            lin7.X2 = 10;
            lin7.Y1 = 0;
            lin7.Y2 = hf1 - 2;
            Panel.SetZIndex(lin7, 18);
            Canvas.SetLeft(lin7, 80 + wf1 - 2);
            Canvas.SetTop(lin7, 60);
            canv.Children.Add(lin7);

            Rectangle rec9 = new Rectangle();
            rec9.Width = hf1 - 2;
            rec9.Height = 15;
            rec9.Fill = GetPlaneColor();
            rec9.LayoutTransform = new RotateTransform(90);
            Panel.SetZIndex(rec9, 19);
            Canvas.SetLeft(rec9, 80 + wf1 + 1);
            Canvas.SetTop(rec9, 60);
            canv.Children.Add(rec9);

            //Glavniot brod
            Polygon pol1 = new Polygon();
            pol1.Stroke = Brushes.Black;
            pol1.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f7c8c8"));
            pol1.StrokeThickness = 1;
            pol1.Points = new PointCollection()
            {
                new Point(80, 60 + hf1),
                new Point(80, 60 + hf),
                new Point(80 + wf1, 60),
                new Point(80 + wf1, 60 + hf1)
            };
            Panel.SetZIndex(pol1, 15);
            Canvas.SetLeft(pol1, 0);
            Canvas.SetTop(pol1, 0);
            canv.Children.Add(pol1);

            Polygon pol2 = new Polygon();
            pol2.Stroke = Brushes.Black;
            pol2.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F7E9A2"));
            pol2.StrokeThickness = 1;
            if (wf01 > wf1)
            {
                pol2.Points = new PointCollection()
            {
                new Point(80, 60 + hf1),
                new Point(80, 60 + hf),
                new Point(80 + wf1, 60),
                new Point(80 + wf1, 60 + hf1)
            };
                wf01 = wf1;
            }
            else
            {
                pol2.Points = new PointCollection()
                {
                    new Point(80, 60 + hf1),
                    new Point(80, 60 + hf),
                    new Point(80 + wf01, 60 + hf2),
                    new Point(80 + wf01, 60 + hf1)
                };
            }
            Panel.SetZIndex(pol2, 20);
            Canvas.SetLeft(pol2, 0);
            Canvas.SetTop(pol2, 0);
            canv.Children.Add(pol2);

            // Once a third zone exists the colours are swapped: the full wall takes the third-zone
            // colour, and a polygon up to wf0 (Z 19, above pol1 at 15) takes the second-zone
            // colour, with pol2 drawn on top of both at 20.
            if (wf01 < wf1 && wf01 + wf02 < wf1)
            {
                pol1.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F3E5E7"));
                Polygon pol3 = new Polygon();
                pol3.Stroke = Brushes.Black;
                pol3.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f7c8c8"));
                pol3.StrokeThickness = 1;
                pol3.Points = new PointCollection()
                {
                    new Point(80, 60 + hf1),
                    new Point(80, 60 + hf),
                    new Point(80 + wf0, 60 + hf02),
                    new Point(80 + wf0, 60 + hf1)
                };
                Panel.SetZIndex(pol3, 19);
                Canvas.SetLeft(pol3, 0);
                Canvas.SetTop(pol3, 0);
                canv.Children.Add(pol3);
            }



            #region Mesto za zapis

            TextBlock t13 = TextBlockCreate(Language.lang.el27);
            Panel.SetZIndex(t13, 20);
            Canvas.SetLeft(t13, 80 + (wf01 - t13.ActualWidth) / 2);
            Canvas.SetTop(t13, 60 + hf + (hf1 - hf - t13.ActualHeight) / 2);
            canv.Children.Add(t13);

            if (wf01 < wf1)
            {
                TextBlock t14 = TextBlockCreate(Language.lang.el28);
                Panel.SetZIndex(t14, 20);
                Canvas.SetLeft(t14, 80 + wf01 + (wf02 - t14.ActualWidth) / 2);
                Canvas.SetTop(t14, 60 + hf + (hf1 - hf - t14.ActualHeight) / 2);
                canv.Children.Add(t14);
            }

            if (wf01 + wf02 < wf1)
            {
                TextBlock t15 = TextBlockCreate(Language.lang.el29);
                Panel.SetZIndex(t15, 20);
                Canvas.SetLeft(t15, 80 + wf0 + (wf1 - wf0 - t15.ActualWidth) / 2);
                Canvas.SetTop(t15, 60 + hf + (hf1 - hf - t15.ActualHeight) / 2);
                canv.Children.Add(t15);
            }

            #endregion

            #region Strelki za vetr

            DrawArr(65, 60 + hf1, wf1, ref canv);

            #endregion

            #region Technical lines

            CreateTextBlockHorizontalDimArrow(Language.lang.el30 + model.WideWallD + " mm", 80, 40, wf1, ref canv, false);
            CreateTextBlockVerticalDimArrow(Language.lang.el31 + model.RefHeightWall + " mm", 80 + wf1 + 45, 60, hf1, ref canv, true);
            #endregion

            // The canvas is 20 units wider than in the flat version, while the legend is still
            // drawn from x = 80 + wf1 + 60.
            canv.Width = 80 + wf1 + 80;
            canv.Height = 60 + hf1 + 60;

            if (!disableLegend)
            {
                if (wf01 < wf1)
                {
                    CreateTextBlockHorizontalDimArrow(Language.lang.el99 + HB1 + " mm", 80, 60 + hf1 + 30, wf01, ref canv, false);
                }
                if (wf01 + wf02 < wf1)
                {
                    CreateTextBlockHorizontalDimArrow(Language.lang.el100 + HB2 + " mm", 80 + wf01, 60 + hf1 + 30, wf02, ref canv, true);
                }
                AddWind(50, 60 + hf1 / 2, ref canv);

                AddLegend(model, legend, 80 + wf1 + 60, 60, ref canv);
            }

            return canv;
        }



        /// <summary>
        /// Draws a clockwise minor arc from point1 to point2 with the given radius, then two
        /// unstroked line segments through point2a and point3. The open figure is filled back to
        /// point1, and the fill colour is parsed from a colour string.
        /// </summary>
        private static void DrawArcPath(ref Canvas canv, double radius, Point point1, Point point2, Point point2a, Point point3, string color, int ztoz = 0)
        {
            Path path = new Path();
            path.Stroke = Brushes.Black;
            path.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            path.StrokeThickness = 1;
            Canvas.SetLeft(path, 0);
            Canvas.SetTop(path, 0);
            Panel.SetZIndex(path, ztoz);

            PathGeometry pathGeom = new PathGeometry();

            PathFigure pathFig = new PathFigure();

            ArcSegment arcSeg2 = new ArcSegment();
            arcSeg2.IsLargeArc = false;

            arcSeg2.Point = point2;
            arcSeg2.Size = new Size(radius, radius);
            arcSeg2.SweepDirection = SweepDirection.Clockwise;
            pathFig.StartPoint = point1;
            pathFig.Segments.Add(arcSeg2);
            pathFig.Segments.Add(new LineSegment(point2a, false));
            pathFig.Segments.Add(new LineSegment(point3, false));
            pathGeom.Figures.Add(pathFig);

            path.Data = pathGeom;
            canv.Children.Add(path);
        }
    }
}
