/*
 * Draws wind-load wall diagrams as WPF Canvas objects: GetRotateModelFlat draws a rectangular
 * wall, and GetRotateModelRack draws a wall whose top edge slopes down toward the left end. Each
 * method reads real sizes from a WindLoad and rescales width and height through EditcanvasInLoad.
 * It then derives a band length HB and splits it one-fifth to four-fifths to mark up to three
 * zones along the width. Supports, zone polygons, labels, wind arrows and dimension arrows are
 * placed relative to a fixed origin of (80, 60). Legend items are added only when disableLegend is
 * false. DrawArcPath is a static helper that appends a filled, arc-bounded path to a given canvas.
 */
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
        /// Builds the flat-wall diagram. The wall occupies wf by hf drawing units from (80, 60),
        /// and the declared canvas size reserves 60 units to the right of and below the wall.
        /// </summary>
        public Canvas GetRotateModelFlat(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            // These limits are assigned on every call. GetRotateModelRack does not assign them, so
            // it runs with whatever values are current at that point.
            maxModelWidth = 245;
            minModelWidth = 150;
            maxModelLength = 245;
            minModelLength = 150;

            var canv = new Canvas();

            var wf = model.WideWallD;
            var hf = model.RefHeightShiel;
            // wf and hf start as real model sizes, and EditcanvasInLoad may replace both through
            // ref. Every later coordinate uses the values it leaves, while the labels keep
            // printing the model's real values.
            EditcanvasInLoad(ref wf, ref hf);

            // HB is the real zone band: the smaller of LengthWallB and twice the larger height.
            // For example, LengthWallB 12000 with heights 3000 and 3500 gives HB = 7000, HB1 =
            // 1400 and HB2 = 5600.
            var HB = Math.Min(model.LengthWallB, 2 * Math.Max(model.RefHeightWall, model.RefHeightShiel));
            var HB1 = HB / 5;
            var HB2 = 4 * HB / 5;

            // wf1 maps HB to drawing scale by the ratio wf / WideWallD and is then raised to at
            // least 150. For example, wf 245, WideWallD 10000 and HB 6000 give 147, which is
            // raised to 150.
            double wf1 = (wf * HB) / model.WideWallD;
            wf1 = Math.Max(150, wf1);

            // The drawn zone widths keep the same 1:4 split as HB1 and HB2; with wf1 = 150 they
            // are 30 and 120.
            var wf11 = wf1 / 5;
            var wf12 = 4 * wf1 / 5;

            // When the two zones overrun the wall, the second is trimmed so they end exactly at
            // wf. For example, wf 245 and wf1 294 give wf11 = 58.8 and cut wf12 from 235.2 to
            // 186.2; the sum then equals wf, so no third zone is drawn. If wf11 alone exceeds wf,
            // wf12 becomes negative here.
            if (wf12 + wf11 > wf)
            {
                wf12 = wf - wf11;
            }

            #region Mesto za zapis

            // The left end label is placed left of the wall, with an offset that scales with the
            // label's ActualWidth, and is centred on the wall height.
            TextBlock leftLabel = TextBlockCreate(Language.lang.el26);
            Panel.SetZIndex(leftLabel, 20);
            Canvas.SetLeft(leftLabel, 80 - leftLabel.ActualWidth * 3.5);
            Canvas.SetTop(leftLabel, 60 + (hf - leftLabel.ActualHeight) / 2);
            canv.Children.Add(leftLabel);

            #endregion

            // With Canvas.Left 80 and X = -10, the 15-unit stroke is centred at x = 70, just left
            // of the wall. ZIndex 18 keeps it under the plane at 19 and the wall shapes at 20.
            Line leftSupportLine = new Line();
            leftSupportLine.StrokeThickness = 15;
            leftSupportLine.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B2A5C"));
            leftSupportLine.X1 = -10;
            leftSupportLine.X2 = -10;
            leftSupportLine.Y1 = 0;
            leftSupportLine.Y2 = hf - 2;
            Panel.SetZIndex(leftSupportLine, 18);
            Canvas.SetLeft(leftSupportLine, 80);
            Canvas.SetTop(leftSupportLine, 60);
            canv.Children.Add(leftSupportLine);

            // LayoutTransform rotates before layout, so the (hf - 2) by 15 rectangle ends up as a
            // 15-wide, (hf - 2)-tall strip starting at x = 63.
            Rectangle leftSupportPlane = new Rectangle();
            leftSupportPlane.Width = hf - 2;
            leftSupportPlane.Height = 15;
            leftSupportPlane.Fill = GetPlaneColor();
            leftSupportPlane.LayoutTransform = new RotateTransform(90);
            Panel.SetZIndex(leftSupportPlane, 19);
            Canvas.SetLeft(leftSupportPlane, 63);
            Canvas.SetTop(leftSupportPlane, 60);
            canv.Children.Add(leftSupportPlane);


            #region Mesto za zapis

            TextBlock rightLabel = TextBlockCreate(Language.lang.el242);
            Panel.SetZIndex(rightLabel, 20);
            Canvas.SetLeft(rightLabel, 80 + wf + rightLabel.ActualWidth * 3.5);
            Canvas.SetTop(rightLabel, 60 + (hf - rightLabel.ActualHeight) / 2);
            canv.Children.Add(rightLabel);

            #endregion
            
            // This mirrors the left support: Left 80 + wf - 2 with X = 10 centres the stroke at 80
            // + wf + 8.
            Line rightSupportLine = new Line();
            rightSupportLine.StrokeThickness = 15;
            rightSupportLine.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B2A5C"));
            rightSupportLine.X1 = 10;
            rightSupportLine.X2 = 10;
            rightSupportLine.Y1 = 0;
            rightSupportLine.Y2 = hf - 2;
            Panel.SetZIndex(rightSupportLine, 18);
            Canvas.SetLeft(rightSupportLine, 80 + wf - 2);
            Canvas.SetTop(rightSupportLine, 60);
            canv.Children.Add(rightSupportLine);

            Rectangle rightSupportPlane = new Rectangle();
            rightSupportPlane.Width = hf - 2;
            rightSupportPlane.Height = 15;
            rightSupportPlane.Fill = GetPlaneColor();
            rightSupportPlane.LayoutTransform = new RotateTransform(90);
            Panel.SetZIndex(rightSupportPlane, 19);
            Canvas.SetLeft(rightSupportPlane, 80 + wf + 1);
            Canvas.SetTop(rightSupportPlane, 60);
            canv.Children.Add(rightSupportPlane);

            //Glavniot brod
            Polygon wallPolygon = new Polygon();
            // The full wall rectangle. Its colour shows wherever no zone polygon covers it, which
            // is how the second zone appears in this method, since that zone gets no polygon of
            // its own.
            wallPolygon.Stroke = Brushes.Black;
            wallPolygon.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f7c8c8"));
            wallPolygon.StrokeThickness = 1;
            wallPolygon.Points = new PointCollection()
            {
                new Point(80, 60 + hf),
                new Point(80, 60),
                new Point(80 + wf, 60),
                new Point(80 + wf, 60 + hf)
            };
            Panel.SetZIndex(wallPolygon, 20);
            Canvas.SetLeft(wallPolygon, 0);
            Canvas.SetTop(wallPolygon, 0);
            canv.Children.Add(wallPolygon);

            Polygon firstZonePolygon = new Polygon();
            firstZonePolygon.Stroke = Brushes.Black;
            firstZonePolygon.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F7E9A2"));
            firstZonePolygon.StrokeThickness = 1;
            // wf11 is at least 30 because wf1 is at least 150, so it can exceed a wall narrower
            // than 30. In that case the first zone covers the whole wall, and wf11 is clamped to
            // wf so the later checks treat the wall as a single zone.
            if (wf11 > wf)
            {
                firstZonePolygon.Points = new PointCollection()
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
                firstZonePolygon.Points = new PointCollection()
                {
                    new Point(80, 60 + hf),
                    new Point(80, 60),
                    new Point(80 + wf11, 60),
                    new Point(80 + wf11, 60 + hf)
                };
            }
            Panel.SetZIndex(firstZonePolygon, 20);
            Canvas.SetLeft(firstZonePolygon, 0);
            Canvas.SetTop(firstZonePolygon, 0);
            canv.Children.Add(firstZonePolygon);

            // The third zone runs from wf1 to the right end. wf1 still equals wf11 + wf12 here,
            // because this branch requires wf11 + wf12 < wf, which means the trim above did not
            // run.
            if (wf11 < wf && wf11 + wf12 < wf)
            {
                Polygon thirdZonePolygon = new Polygon();
                thirdZonePolygon.Stroke = Brushes.Black;
                thirdZonePolygon.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F3E5E7"));
                thirdZonePolygon.StrokeThickness = 1;
                thirdZonePolygon.Points = new PointCollection()
                {
                    new Point(80 + wf, 60 + hf),
                    new Point(80 + wf, 60),
                    new Point(80 + wf1, 60),
                    new Point(80 + wf1, 60 + hf)
                };
                Panel.SetZIndex(thirdZonePolygon, 20);
                Canvas.SetLeft(thirdZonePolygon, 0);
                Canvas.SetTop(thirdZonePolygon, 0);
                canv.Children.Add(thirdZonePolygon);
            }


            #region Mesto za zapis

            TextBlock firstZoneLabel = TextBlockCreate(Language.lang.el27);
            Panel.SetZIndex(firstZoneLabel, 20);
            // Each zone label is centred horizontally in its zone and vertically in the wall. The
            // second and third labels appear only when their zones have room inside wf.
            Canvas.SetLeft(firstZoneLabel, 80 + (wf11 - firstZoneLabel.ActualWidth) / 2);
            Canvas.SetTop(firstZoneLabel, 60 + (hf - firstZoneLabel.ActualHeight) / 2);
            canv.Children.Add(firstZoneLabel);

            if (wf11 < wf)
            {
                TextBlock secondZoneLabel = TextBlockCreate(Language.lang.el28);
                Panel.SetZIndex(secondZoneLabel, 20);
                Canvas.SetLeft(secondZoneLabel, 80 + wf11 + (wf12 - secondZoneLabel.ActualWidth) / 2);
                Canvas.SetTop(secondZoneLabel, 60 + (hf - secondZoneLabel.ActualHeight) / 2);
                canv.Children.Add(secondZoneLabel);
            }

            if (wf11 + wf12 < wf)
            {
                TextBlock thirdZoneLabel = TextBlockCreate(Language.lang.el29);
                Panel.SetZIndex(thirdZoneLabel, 20);
                // The label is centred in the span from wf1 to wf. For example, wf 245 and wf1 150
                // give a 95-unit span starting at x = 230.
                Canvas.SetLeft(thirdZoneLabel, 80 + wf1 + (wf - wf1 - thirdZoneLabel.ActualWidth) / 2);
                Canvas.SetTop(thirdZoneLabel, 60 + (hf - thirdZoneLabel.ActualHeight) / 2);
                canv.Children.Add(thirdZoneLabel);
            }

            #endregion

            #region Strelki za vetr

            DrawArr(65, 60 + hf, wf, ref canv);

            #endregion

            #region Technical lines

            // The dimension texts show real model values in mm, while the arrows span the drawn
            // sizes wf and hf.
            CreateTextBlockHorizontalDimArrow(Language.lang.el30 + model.WideWallD + " mm", 80, 40, wf, ref canv, false);
            CreateTextBlockVerticalDimArrow(Language.lang.el31 + model.RefHeightWall + " mm", 80 + wf + 45, 60, hf, ref canv, true);
            #endregion

            // The declared width ends 60 units right of the wall, which is exactly where AddLegend
            // is told to start (80 + wf + 60).
            canv.Width = 80 + wf + 60;
            canv.Height = 60 + hf + 60;

            if (!disableLegend)
            {
                // Zone dimension arrows sit 30 units below the wall and print the real HB1 and HB2
                // over the drawn widths. The wf12 > 0 test skips the negative width that the trim
                // leaves when wf11 alone exceeded wf, since wf11 + wf12 < wf would still hold
                // then.
                if (wf11 < wf)
                {
                    CreateTextBlockHorizontalDimArrow(Language.lang.el99 + HB1 + " mm", 80, 60 + hf + 30, wf11, ref canv, false);
                }
                if (wf12 > 0 && wf11 + wf12 < wf)
                {
                    CreateTextBlockHorizontalDimArrow(Language.lang.el100 + HB2 + " mm", 80 + wf11, 60 + hf + 30, wf12, ref canv, true);
                }
                AddWind(50, 60 + hf / 2, ref canv);

                AddLegend(model, legend, 80 + wf + 60, 60, ref canv);
                
            }

            // This runs whether or not the legend is shown; GetRotateModelRack makes no such call.
            CreateLegendTitleTwoSize();

            return canv;
        }

        /// <summary>
        /// Builds the sloped-wall diagram. The top edge falls from the right end at y 60 to the
        /// left end at y 60 + hf, so the left side is hf1 - hf tall and the right side is hf1 tall.
        /// </summary>
        public Canvas GetRotateModelRack(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            Canvas canv = new Canvas();

            var HBjK = model.RefHeightRidge;
            // wf here is a real-unit rise: WideWallD times the sine of AngleAlpha in degrees
            // (10000 at 30 degrees gives 5000). wf1 and hf1 are the values that become the drawn
            // width and height.
            var wf = Math.Sin(model.AngleAlpha * Math.PI / 180) * model.WideWallD;
            var wf1 = model.WideWallD;
            var hf1 = model.RefHeightShiel;
            // Unlike the flat method, HB uses only RefHeightWall: min(LengthWallB, 2 *
            // RefHeightWall).
            double HB = Math.Min(model.LengthWallB, 2 * model.RefHeightWall);
            double HB1 = HB / 5;
            double HB2 = 4 * HB / 5;
            EditcanvasInLoad(ref wf1, ref hf1);

            // hf scales the drawn height by the ratio of rise to RefHeightWall to get the drawn
            // drop of the top edge, and the checks below cap it at a third of hf1. For example,
            // hf1 240, rise 5000 and RefHeightWall 3000 give 400, then 230, then 80.
            double hf = hf1 * wf / model.RefHeightWall;

            if (hf > hf1)
            {
                hf = hf1 - 10; //za da se nacrta;
            }

            if (hf > hf1 / 3)
                hf = hf1 / 3;

            // Same band mapping, 1:4 split and overrun trim as in the flat method, measured
            // against wf1.
            double wf0 = (wf1 * HB) / model.WideWallD;
            wf0 = Math.Max(150, wf0);

            var wf01 = wf0 / 5;
            var wf02 = 4 * wf0 / 5;

            if (wf02 + wf01 > wf1)
            {
                wf02 = wf1 - wf01;
            }

            // hf2 and hf02 are the top edge's offsets below y 60 at x = wf01 and x = wf0. They are
            // interpolated linearly from hf at the left end to 0 at the right. For example, hf 60,
            // wf1 240, wf01 30 and wf0 150 give 52.5 and 22.5.
            double hf2 = hf / wf1 * (wf1 - wf01);
            double hf02 = hf / wf1 * (wf1 - wf0);

            #region Mesto za zapis

            TextBlock leftLabel = TextBlockCreate(Language.lang.el26);
            Panel.SetZIndex(leftLabel, 20);
            Canvas.SetLeft(leftLabel, 80 - leftLabel.ActualWidth * 3.5);
            // Labels in this method are centred vertically on the left edge's span, from 60 + hf
            // to 60 + hf1.
            Canvas.SetTop(leftLabel, 60 + hf + (hf1 - hf - leftLabel.ActualHeight) / 2);
            canv.Children.Add(leftLabel);

            #endregion

            Line leftSupportLine = new Line();
            leftSupportLine.StrokeThickness = 15;
            leftSupportLine.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B2A5C"));
            leftSupportLine.X1 = -10;
            leftSupportLine.X2 = -10;
            // The left support starts at hf so it spans only the shorter left edge. The plane
            // below is likewise shortened by hf and moved down by hf to match.
            leftSupportLine.Y1 = hf;
            leftSupportLine.Y2 = hf1 - 2;
            Panel.SetZIndex(leftSupportLine, 18);
            Canvas.SetLeft(leftSupportLine, 80);
            Canvas.SetTop(leftSupportLine, 60);
            canv.Children.Add(leftSupportLine);

            Rectangle leftSupportPlane = new Rectangle();
            leftSupportPlane.Width = hf1 - hf - 2;
            leftSupportPlane.Height = 15;
            leftSupportPlane.Fill = GetPlaneColor();
            leftSupportPlane.LayoutTransform = new RotateTransform(90);
            Panel.SetZIndex(leftSupportPlane, 19);
            Canvas.SetLeft(leftSupportPlane, 63);
            Canvas.SetTop(leftSupportPlane, 60 + hf);
            canv.Children.Add(leftSupportPlane);

            #region Mesto za zapis

            TextBlock rightLabel = TextBlockCreate(Language.lang.el242);
            Panel.SetZIndex(rightLabel, 20);
            Canvas.SetLeft(rightLabel, 80 + wf1 + rightLabel.ActualWidth * 3.5);
            Canvas.SetTop(rightLabel, 60 + hf + (hf1 - hf - rightLabel.ActualHeight) / 2);
            canv.Children.Add(rightLabel);

            #endregion

            // The right support keeps the full height hf1, because the right edge reaches y 60.
            Line rightSupportLine = new Line();
            rightSupportLine.StrokeThickness = 15;
            rightSupportLine.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B2A5C"));
            rightSupportLine.X1 = 10;
            rightSupportLine.X2 = 10;
            rightSupportLine.Y1 = 0;
            rightSupportLine.Y2 = hf1 - 2;
            Panel.SetZIndex(rightSupportLine, 18);
            Canvas.SetLeft(rightSupportLine, 80 + wf1 - 2);
            Canvas.SetTop(rightSupportLine, 60);
            canv.Children.Add(rightSupportLine);

            Rectangle rightSupportPlane = new Rectangle();
            rightSupportPlane.Width = hf1 - 2;
            rightSupportPlane.Height = 15;
            rightSupportPlane.Fill = GetPlaneColor();
            rightSupportPlane.LayoutTransform = new RotateTransform(90);
            Panel.SetZIndex(rightSupportPlane, 19);
            Canvas.SetLeft(rightSupportPlane, 80 + wf1 + 1);
            Canvas.SetTop(rightSupportPlane, 60);
            canv.Children.Add(rightSupportPlane);

            //Glavniot brod
            Polygon wallPolygon = new Polygon();
            wallPolygon.Stroke = Brushes.Black;
            wallPolygon.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f7c8c8"));
            wallPolygon.StrokeThickness = 1;
            wallPolygon.Points = new PointCollection()
            {
                new Point(80, 60 + hf1),
                new Point(80, 60 + hf),
                new Point(80 + wf1, 60),
                new Point(80 + wf1, 60 + hf1)
            };
            // ZIndex is 15 here, not 20 as in the flat method, so the second-zone polygon at 19
            // can sit above the wall.
            Panel.SetZIndex(wallPolygon, 15);
            Canvas.SetLeft(wallPolygon, 0);
            Canvas.SetTop(wallPolygon, 0);
            canv.Children.Add(wallPolygon);

            Polygon firstZonePolygon = new Polygon();
            firstZonePolygon.Stroke = Brushes.Black;
            firstZonePolygon.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F7E9A2"));
            firstZonePolygon.StrokeThickness = 1;
            // Same whole-wall fallback as the flat method, except that the polygon follows the
            // sloped top.
            if (wf01 > wf1)
            {
                firstZonePolygon.Points = new PointCollection()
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
                // The first zone's top-right corner is at 60 + hf2, so its upper edge stays on the
                // sloped line.
                firstZonePolygon.Points = new PointCollection()
                {
                    new Point(80, 60 + hf1),
                    new Point(80, 60 + hf),
                    new Point(80 + wf01, 60 + hf2),
                    new Point(80 + wf01, 60 + hf1)
                };
            }
            Panel.SetZIndex(firstZonePolygon, 20);
            Canvas.SetLeft(firstZonePolygon, 0);
            Canvas.SetTop(firstZonePolygon, 0);
            canv.Children.Add(firstZonePolygon);

            // Once a third zone exists the colours are swapped: the full wall takes the third-zone
            // colour, and a polygon up to wf0 (Z 19, above wallPolygon at 15) takes the second-zone
            // colour, with firstZonePolygon drawn on top of both at 20.
            if (wf01 < wf1 && wf01 + wf02 < wf1)
            {
                wallPolygon.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F3E5E7"));
                Polygon secondZonePolygon = new Polygon();
                secondZonePolygon.Stroke = Brushes.Black;
                secondZonePolygon.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f7c8c8"));
                secondZonePolygon.StrokeThickness = 1;
                // hf02 puts this polygon's top-right corner on the slope at x = wf0.
                secondZonePolygon.Points = new PointCollection()
                {
                    new Point(80, 60 + hf1),
                    new Point(80, 60 + hf),
                    new Point(80 + wf0, 60 + hf02),
                    new Point(80 + wf0, 60 + hf1)
                };
                Panel.SetZIndex(secondZonePolygon, 19);
                Canvas.SetLeft(secondZonePolygon, 0);
                Canvas.SetTop(secondZonePolygon, 0);
                canv.Children.Add(secondZonePolygon);
            }



            #region Mesto za zapis

            TextBlock firstZoneLabel = TextBlockCreate(Language.lang.el27);
            Panel.SetZIndex(firstZoneLabel, 20);
            Canvas.SetLeft(firstZoneLabel, 80 + (wf01 - firstZoneLabel.ActualWidth) / 2);
            Canvas.SetTop(firstZoneLabel, 60 + hf + (hf1 - hf - firstZoneLabel.ActualHeight) / 2);
            canv.Children.Add(firstZoneLabel);

            if (wf01 < wf1)
            {
                TextBlock secondZoneLabel = TextBlockCreate(Language.lang.el28);
                Panel.SetZIndex(secondZoneLabel, 20);
                Canvas.SetLeft(secondZoneLabel, 80 + wf01 + (wf02 - secondZoneLabel.ActualWidth) / 2);
                Canvas.SetTop(secondZoneLabel, 60 + hf + (hf1 - hf - secondZoneLabel.ActualHeight) / 2);
                canv.Children.Add(secondZoneLabel);
            }

            if (wf01 + wf02 < wf1)
            {
                TextBlock thirdZoneLabel = TextBlockCreate(Language.lang.el29);
                Panel.SetZIndex(thirdZoneLabel, 20);
                // The third label is centred between wf0 and wf1.
                Canvas.SetLeft(thirdZoneLabel, 80 + wf0 + (wf1 - wf0 - thirdZoneLabel.ActualWidth) / 2);
                Canvas.SetTop(thirdZoneLabel, 60 + hf + (hf1 - hf - thirdZoneLabel.ActualHeight) / 2);
                canv.Children.Add(thirdZoneLabel);
            }

            #endregion

            #region Strelki za vetr

            DrawArr(65, 60 + hf1, wf1, ref canv);

            #endregion

            #region Technical lines

            CreateTextBlockHorizontalDimArrow(Language.lang.el30 + model.WideWallD + " mm", 80, 40, wf1, ref canv, false);
            CreateTextBlockVerticalDimArrow(Language.lang.el31 + model.RefHeightWall + " mm", 80 + wf1 + 45, 60, hf1, ref canv, true);
            #endregion

            // Reserves 80 units right of the wall, 20 more than the flat method, while AddLegend
            // below still starts at 80 + wf1 + 60.
            canv.Width = 80 + wf1 + 80;
            canv.Height = 60 + hf1 + 60;

            if (!disableLegend)
            {
                // Zone dimension arrows sit 30 units below the wall and print the real HB1 and HB2
                // over the drawn widths wf01 and wf02.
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
        /// Appends to canv a path that starts at point1, follows a clockwise arc of the given
        /// radius to point2, then runs unstroked lines to point2a and point3. The fill still closes
        /// the figure back to point1, so those last edges bound the filled area without an outline.
        /// ztoz sets the ZIndex, 0 by default. color must be a string ColorConverter can parse, or
        /// the conversion throws.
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

            ArcSegment arcSegment = new ArcSegment();
            // With IsLargeArc false, the shorter of the two possible arcs of this radius between
            // point1 and point2 is chosen.
            arcSegment.IsLargeArc = false;

            arcSegment.Point = point2;
            arcSegment.Size = new Size(radius, radius);
            arcSegment.SweepDirection = SweepDirection.Clockwise;
            pathFig.StartPoint = point1;
            pathFig.Segments.Add(arcSegment);
            pathFig.Segments.Add(new LineSegment(point2a, false));
            pathFig.Segments.Add(new LineSegment(point3, false));
            pathGeom.Figures.Add(pathFig);

            path.Data = pathGeom;
            canv.Children.Add(path);
        }
    }
}
