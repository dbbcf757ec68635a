/*
 * Builds WPF canvases that draw a building face for wind-load zone diagrams: one with an arched
 * top, one with a pitched gable split into up to three zones, and one gable drawn as a single
 * zone. Each method passes the model width and gable height by ref to EditcanvasInLoad and uses
 * what comes back as drawn sizes. The ratios between those drawn sizes and the model values then
 * rescale the other lengths, all placed from an origin at 80 left and 60 down. Zone bands are
 * measured from the left edge: the smaller of the wall length and twice the larger reference
 * height, split into one fifth and four fifths, drawn at least 150 units deep. Dimension arrows
 * take drawn lengths but show unscaled model values as text.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.Common;
using Pelvilor.Resources;
using PurlinChecks;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Knihovna pro výpočty větru na stěnu obd
    /// </summary>
    public partial class WindCalcWall : WindCalcBase
    {
        #region Public methods
        /// <summary>
        /// Vrací kanvas s modelem otočený o 90 stupňů doleva
        /// </summary>
        /// <param name="model">Model dat</param>
        /// <param name="legend">Model legendy</param>
        public Canvas GetRotateModelArc(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            // Draws an arch-topped face and paints it in up to three bands measured from the left
            // edge, then adds the side edges, the coloured side columns and the side labels.
            // Dimension arrows, a wind arrow and a legend are added unless disableLegend is set.
            Canvas canvas = new Canvas();


            double wideWallD = model.WideWallD;
            double refHeightShiel = model.RefHeightShiel;
            // EditcanvasInLoad may change both values through ref; from here on they are drawing
            // sizes, and their ratios to the model values rescale every other length.
            EditcanvasInLoad(ref wideWallD, ref refHeightShiel);

            // Scales the wall height by the same vertical ratio as the gable height, then caps it
            // so the height arrow never starts above the top of the drawn face.
            double refHeighWall = model.RefHeightWall * refHeightShiel / model.RefHeightShiel;
            refHeighWall = Math.Min(refHeighWall, refHeightShiel);

            // Zone base length in model units: the smaller of the wall length and twice the larger
            // reference height; its first fifth is the first band and the remaining four fifths
            // the second.
            double lengthWallB = Math.Min(model.LengthWallB, 2 * Math.Max(model.RefHeightWall, model.RefHeightShiel));
            double lengthWallBFirst = lengthWallB / 5;
            double lengthWallBSecond = 4 * lengthWallB / 5;

            // Converts the base length with the horizontal ratio, keeping at least 150 drawing
            // units; a model width of 20 drawn as 400 with a base length of 10 gives 200, so the
            // first band ends at 40 and the second at 200.
            double lengthWallD = wideWallD * lengthWallB / model.WideWallD;
            lengthWallD = Math.Max(150, lengthWallD);
            double lengthWallDFirst = lengthWallD / 5;
            double lengthWallDSecond = 4 * lengthWallD / 5;

            // Clips the second band so the two bands never pass the drawn width; a third zone
            // exists only while their sum stays below it.
            if (lengthWallDSecond + lengthWallDFirst > wideWallD)
            {
                lengthWallDSecond = wideWallD - lengthWallDFirst;
            }

            // The rise is scaled by the ratio against the ridge height, while the width and sides
            // use the gable height ratio.
            double heightArc = model.HeightArc * refHeightShiel / model.RefHeightRidge;
            // Circle radius from chord c and rise h, r = c²/(8h) + h/2; a 400 wide chord with a
            // rise of 100 gives 160000/400 = 400, plus 100, halved: 250.
            double radius = (Math.Pow(wideWallD, 2) / (4 * heightArc) + heightArc) / 2;

            // The springing points sit the rise below the top margin, so the circle through them
            // peaks at y = 60.
            Point pointD = new Point(80, 60 + heightArc);
            Point pointE = new Point(80 + wideWallD, 60 + heightArc);

            Point pointDownLeft = new Point(80, 60 + refHeightShiel);
            Point pointDownRight = new Point(80 + wideWallD, 60 + refHeightShiel);

            // The arc outline and the whole face between arc and base, filled from text resource
            // 263, are drawn before any zone band.
            DrawArcWithQuadraticBezier(new Point(0, 0), radius, pointD, pointE, ref canvas, 1);
            DrawArcPath(ref canvas, radius, pointD, pointE, pointDownRight, pointDownLeft, TextResources.GetText(263), 0);



            // Side edges run from the springing height down to the base, placed relative to the
            // (80, 60) origin.
            Line lineRightSide = new Line { StrokeThickness = 1, Stroke = new SolidColorBrush(Colors.Black), X1 = 0, X2 = 0, Y1 = heightArc, Y2 = refHeightShiel };
            Canvas.SetZIndex(lineRightSide, 25);
            Canvas.SetLeft(lineRightSide, 80);
            Canvas.SetTop(lineRightSide, 60);
            canvas.Children.Add(lineRightSide);

            Line lineLeftSide = new Line { StrokeThickness = 1, Stroke = new SolidColorBrush(Colors.Black), X1 = 0, X2 = 0, Y1 = heightArc, Y2 = refHeightShiel };
            Canvas.SetZIndex(lineLeftSide, 25);
            Canvas.SetLeft(lineLeftSide, 80 + wideWallD);
            Canvas.SetTop(lineLeftSide, 60);
            canvas.Children.Add(lineLeftSide);

            // The side label sits left of the face by three and a half of its own widths, at two
            // thirds of the free height.
            TextBlock textBlockRightSide = TextBlockCreate(TextResources.GetText(706));
            Canvas.SetZIndex(textBlockRightSide, 20);
            Canvas.SetLeft(textBlockRightSide, 80 - textBlockRightSide.ActualWidth * 3.5);
            Canvas.SetTop(textBlockRightSide, 60 + (refHeightShiel - textBlockRightSide.ActualHeight) / 1.5);
            canvas.Children.Add(textBlockRightSide);


            // Column strip: a 15 thick line centred 10 left of the edge covers x 62.5 to 77.5. The
            // rectangle below, turned upright by its LayoutTransform, covers 63 to 78 at a higher
            // ZIndex, so the plane colour lies over the coloured line.
            Line lineRightColumn = new Line { StrokeThickness = 15, Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(349))), X1 = -10, X2 = -10, Y1 = heightArc, Y2 = refHeightShiel - 2 };
            Canvas.SetZIndex(lineRightColumn, 18);
            Canvas.SetLeft(lineRightColumn, 80);
            Canvas.SetTop(lineRightColumn, 60);
            var indexRightColumn = canvas.Children.Add(lineRightColumn);

            // After the 90 degree turn the width becomes the drawn height, from the springing
            // height down to 2 above the base, matching the line's Y2.
            Rectangle rectRightColumn = new Rectangle { Width = refHeightShiel - heightArc - 2, Height = 15, Fill = GetPlaneColor(), LayoutTransform = new RotateTransform(90) };
            Canvas.SetZIndex(rectRightColumn, 19);
            Canvas.SetLeft(rectRightColumn, 80 - 17);
            Canvas.SetTop(rectRightColumn, 60 + heightArc);
            var indexRightColumnRect = canvas.Children.Add(rectRightColumn);


            TextBlock textBlockLeftSide = TextBlockCreate(TextResources.GetText(1188));
            Canvas.SetZIndex(textBlockLeftSide, 20);
            Canvas.SetLeft(textBlockLeftSide, 80 + wideWallD + textBlockLeftSide.ActualWidth * 3.5);
            Canvas.SetTop(textBlockLeftSide, 60 + (refHeightShiel - textBlockLeftSide.ActualHeight) / 1.5);
            canvas.Children.Add(textBlockLeftSide);

            // Mirrored column on the far edge: the line centre lands 8 past the edge and covers
            // 0.5 to 15.5 past it, and the rectangle covers 1 to 16 past it.
            Line lineLeftColumn = new Line { StrokeThickness = 15, Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(364))), X1 = 10, X2 = 10, Y1 = heightArc, Y2 = refHeightShiel - 2 };
            Canvas.SetZIndex(lineLeftColumn, 18);
            Canvas.SetLeft(lineLeftColumn, 80 + wideWallD - 2);
            Canvas.SetTop(lineLeftColumn, 60);
            var indexLeftColumn = canvas.Children.Add(lineLeftColumn);

            Rectangle rectLeftColumn = new Rectangle { Width = refHeightShiel - heightArc - 2, Height = 15, Fill = GetPlaneColor(), LayoutTransform = new RotateTransform(90) };
            Canvas.SetZIndex(rectLeftColumn, 19);
            Canvas.SetLeft(rectLeftColumn, 80 + wideWallD + 1);
            Canvas.SetTop(rectLeftColumn, 60 + heightArc);
            var indexLeftColumnRect = canvas.Children.Add(rectLeftColumn);


            // Base point of the boundary between the first and second zones.
            Point pointFirst = new Point(80 + lengthWallDFirst, 60 + refHeightShiel);
            if (lengthWallDFirst > wideWallD)
            {
                pointFirst.X = wideWallD;
            }
            // Only point.Y is used below. With a horizontal chord the normal is (0, 1), and pom =
            // sqrt(r² − (c/2)²) is the depth of the circle centre below the chord, so point.Y = 60
            // + r; for r = 250, c = 400 and rise 100, pom = 150 and point.Y = 310.
            Point center = new Point(60 + wideWallD / 2, 60 + heightArc);
            Vector vector = (pointE - pointD) * 0.5;
            double pom = Math.Sqrt(radius * radius - vector.LengthSquared);

            Vector normal = new Vector(vector.Y, vector.X);
            normal.Normalize();
            Point point = center + normal * pom;

            // Arc height over the first boundary, measured from the circle centre; with the first
            // band at 40 in that example, the offset from mid-width is 160 and y = 310 −
            // sqrt(62500 − 25600) ≈ 117.9.
            Point pointDownSecond = new Point(80 + lengthWallDFirst, point.Y - Math.Sqrt(radius * radius - Math.Pow(wideWallD / 2 - lengthWallDFirst, 2)));

            // First zone region from text resource 233, bounded by the left edge, the arc up to
            // pointDownSecond and the boundary line down to the base.
            DrawArcPath(ref canvas, radius, pointD, pointDownSecond, pointFirst, pointDownLeft, TextResources.GetText(233), 10);

            // With a third zone the second region spans from the left edge to lengthWallD;
            // otherwise it covers the whole face.
            if (lengthWallDFirst < wideWallD && lengthWallDFirst + lengthWallDSecond < wideWallD)
            {
                Point pointSecond = new Point(80 + lengthWallD, 60 + refHeightShiel);
                Point pointDownSecondLenght = new Point(80 + lengthWallD, point.Y - Math.Sqrt(radius * radius - Math.Pow(wideWallD / 2 - lengthWallD, 2)));

                DrawArcPath(ref canvas, radius, pointD, pointDownSecondLenght, pointSecond, pointDownLeft, TextResources.GetText(248), 5);
            }
            else
            {
                DrawArcPath(ref canvas, radius, pointD, pointE, pointDownRight, pointDownLeft, TextResources.GetText(248), 0);
            }

            // Labels are centred in their band, x = start + (band width − label width) / 2, and
            // placed two thirds down, y = 60 + (height − label height) / 1.5; a 300 high face and
            // a 20 high label give y ≈ 246.7.
            TextBlock firstZoneLabel = TextBlockCreate(TextResources.GetText(278));
            Canvas.SetZIndex(firstZoneLabel, 20);
            Canvas.SetLeft(firstZoneLabel, (80 + (lengthWallDFirst - firstZoneLabel.ActualWidth) / 2));
            Canvas.SetTop(firstZoneLabel, (60 + (refHeightShiel - firstZoneLabel.ActualHeight) / 1.5));
            canvas.Children.Add(firstZoneLabel);

            // The second and third labels appear only when their band starts inside the drawn
            // width.
            if (lengthWallDFirst < wideWallD)
            {
                TextBlock secondZoneLabel = TextBlockCreate(TextResources.GetText(284));
                Canvas.SetZIndex(secondZoneLabel, 20);

                Canvas.SetLeft(secondZoneLabel, 80 + lengthWallDFirst + (lengthWallDSecond - secondZoneLabel.ActualWidth) / 2);
                Canvas.SetTop(secondZoneLabel, 60 + (refHeightShiel - secondZoneLabel.ActualHeight) / 1.5);
                canvas.Children.Add(secondZoneLabel);
            }

            if (lengthWallDFirst + lengthWallDSecond < wideWallD)
            {
                TextBlock thirdZoneLabel = TextBlockCreate(TextResources.GetText(287));
                Canvas.SetZIndex(thirdZoneLabel, 20);

                Canvas.SetLeft(thirdZoneLabel, 80 + lengthWallD + (wideWallD - lengthWallD - thirdZoneLabel.ActualWidth) / 2);
                Canvas.SetTop(thirdZoneLabel, 60 + (refHeightShiel - thirdZoneLabel.ActualHeight) / 1.5);
                canvas.Children.Add(thirdZoneLabel);
            }

            // The height arrow ends on the base and starts refHeighWall above it; its text, like
            // the width text, shows the unscaled model value.
            DrawArr(65, 60 + refHeightShiel, wideWallD, ref canvas);
            CreateTextBlockHorizontalDimArrow(TextResources.GetText(290) + model.WideWallD.ToString() + TextResources.GetText(228),
                             80, 40, wideWallD, ref canvas);

            CreateTextBlockVerticalDimArrow(TextResources.GetText(310) + model.RefHeightWall.ToString() + TextResources.GetText(228),
                                  80 + wideWallD + 45, 60 + refHeightShiel - refHeighWall, refHeighWall, ref canvas, true);

            // Canvas size is the face plus 80 at each side and 60 above and below, matching the
            // drawing origin.
            canvas.Width = 80 + wideWallD + 80;
            canvas.Height = 60 + refHeightShiel + 60;

            if (!disableLegend)
            {
                // Zone arrows show the model-unit band lengths as text and span the drawn band
                // widths.
                CreateTextBlockHorizontalDimArrow(TextResources.GetText(1261) + lengthWallBFirst.ToString() + TextResources.GetText(228),
                                 80, 60 + refHeightShiel + 30, lengthWallDFirst, ref canvas);

                if (lengthWallDFirst + lengthWallDSecond < wideWallD)
                {
                    CreateTextBlockHorizontalDimArrow(TextResources.GetText(1274) + lengthWallBSecond.ToString() + TextResources.GetText(228),
                                     80 + lengthWallDFirst, 60 + refHeightShiel + 30, lengthWallDSecond, ref canvas, true);
                }

                AddWind(50, 60 + refHeightShiel / 2, ref canvas);

                AddLegend(model, legend, 80 + wideWallD + 60, 60, ref canvas);
            }

            return canvas;
        }

        /// <summary>
        /// Vrací kanvas s modelem otočený o 90 stupňů vpravo
        /// </summary>
        /// <param name="model">Model dat</param>
        public Canvas GetZoneRotateModelSaddle(WindLoad model)
        {
            // Draws a gable face with eaves at half the drawn height and the ridge at the top
            // centre. The bands are computed as for the arched face and cut on whichever roof side
            // their boundary falls.
            Canvas canvas = new Canvas();

            double wideWallD = model.WideWallD;
            double refHeightShiel = model.RefHeightShiel;
            EditcanvasInLoad(ref wideWallD, ref refHeightShiel);



            // Same band computation as the arched face, including the 150 unit minimum and the
            // clipping of the second band.
            double lengthWallB = Math.Min(model.LengthWallB, 2 * Math.Max(model.RefHeightWall, model.RefHeightShiel));
            double lengthWallBFirst = lengthWallB / 5;
            double lengthWallBSecond = 4 * lengthWallB / 5;

            double lengthWallD = wideWallD * lengthWallB / model.WideWallD;
            lengthWallD = Math.Max(150, lengthWallD);
            double lengthWallDFirst = lengthWallD / 5;
            double lengthWallDSecond = 4 * lengthWallD / 5;
            if (lengthWallDSecond + lengthWallDFirst > wideWallD)
            {
                lengthWallDSecond = wideWallD - lengthWallDFirst;
            }
            // Eaves sit at half the drawn height and the ridge at mid-width, so each roof side
            // falls heightSaddle over heightSaddleMid; 300 high and 400 wide give a slope of 0.75.
            double heightSaddle = refHeightShiel / 2;

            double heightSaddleMid = wideWallD / 2;

            // The whole face first gets text resource 248 as its colour; the first and third zone
            // polygons are added later with the same ZIndex, so they are drawn over it.
            Polygon polygonFull = new Polygon { Stroke = Brushes.Black, Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(248))), StrokeThickness = 1 };

            polygonFull.Points = new PointCollection {
                                           new Point(80, 60 + refHeightShiel),
                                           new Point(80, 60 + heightSaddle),
                                           new Point(80 + heightSaddleMid, 60),
                                           new Point(80 + wideWallD, 60 + heightSaddle),
                                           new Point(80 + wideWallD, 60 + refHeightShiel)};


            Canvas.SetZIndex(polygonFull, 20);
            Canvas.SetLeft(polygonFull, 0);
            Canvas.SetTop(polygonFull, 0);
            canvas.Children.Add(polygonFull);


            Polygon polygonFirst = new Polygon { Stroke = Brushes.Black, Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(233))), StrokeThickness = 1 };
            // A first boundary past the ridge keeps the apex and cuts on the falling side; for
            // width 400, height 300 and a first band of 250, the cut is at y = 60 + 150 − 0.75 ×
            // 150 = 97.5.
            if (lengthWallDFirst > heightSaddleMid)
            {
                // A first band wider than the face covers all of it. Setting lengthWallDFirst to
                // the width makes the later label and third-zone tests find no remaining zone.
                if (lengthWallDFirst > wideWallD)
                {
                    polygonFirst.Points = new PointCollection {
                                           new Point(80, 60 + refHeightShiel),
                                           new Point(80, 60 + heightSaddle),
                                           new Point(80 + heightSaddleMid, 60),
                                           new Point(80 + wideWallD, 60 + heightSaddle),
                                           new Point(80 + wideWallD, 60 + refHeightShiel)};

                    lengthWallDFirst = wideWallD;
                }
                else
                {
                    polygonFirst.Points = new PointCollection {
                                           new Point(80, 60 + refHeightShiel),
                                           new Point(80, 60 + heightSaddle),
                                           new Point(80 + heightSaddleMid, 60),
                                           new Point(80 + lengthWallDFirst, 60 + heightSaddle - heightSaddle / heightSaddleMid * (wideWallD-lengthWallDFirst)),
                                           new Point(80 + lengthWallDFirst, 60 + refHeightShiel)};
                }
            }
            else
            {
                // A boundary before the ridge is cut on the rising side; a first band of 40 in the
                // same example gives y = 60 + 150 − 0.75 × 40 = 180.
                polygonFirst.Points = new PointCollection {
                                           new Point(80, 60 + refHeightShiel),
                                           new Point(80, 60 + heightSaddle),
                                           new Point(80 + lengthWallDFirst, 60 + heightSaddle - heightSaddle / heightSaddleMid * lengthWallDFirst),
                                           new Point(80 + lengthWallDFirst, 60 + refHeightShiel)};

            }


            Canvas.SetZIndex(polygonFirst, 20);
            Canvas.SetLeft(polygonFirst, 0);
            Canvas.SetTop(polygonFirst, 0);
            canvas.Children.Add(polygonFirst);


            // The third zone polygon runs from the right edge back to lengthWallD, filled from
            // text resource 263. When the second band was clipped to the width, this test fails
            // and no third zone is drawn.
            if (lengthWallDFirst < wideWallD && lengthWallDFirst + lengthWallDSecond < wideWallD)
            {
                Polygon polygonSecond = new Polygon { Stroke = Brushes.Black, Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(263))), StrokeThickness = 1 };

                // A boundary left of the ridge puts the apex inside this polygon and cuts on the
                // rising side; otherwise the cut is on the falling side.
                if (lengthWallDFirst + lengthWallDSecond < heightSaddleMid)
                {
                    polygonSecond.Points = new PointCollection {
                                           new Point(80 + wideWallD, 60 + refHeightShiel),
                                           new Point(80 + wideWallD, 60 + heightSaddle),
                                           new Point(80 + heightSaddleMid, 60),
                                           new Point(80 + lengthWallD, 60 + heightSaddle - heightSaddle / heightSaddleMid * lengthWallD),
                                           new Point(80 + lengthWallD, 60 + refHeightShiel)};
                }
                else
                {
                    polygonSecond.Points = new PointCollection {
                                           new Point(80 + wideWallD, 60 + refHeightShiel),
                                           new Point(80 + wideWallD, 60 + heightSaddle),
                                           new Point(80 + lengthWallD, 60 + heightSaddle - heightSaddle / heightSaddleMid * (wideWallD - lengthWallD)),
                                           new Point(80 + lengthWallD, 60 + refHeightShiel)};

                }

                Canvas.SetZIndex(polygonSecond, 20);
                Canvas.SetLeft(polygonSecond, 0);
                Canvas.SetTop(polygonSecond, 0);
                canvas.Children.Add(polygonSecond);
            }


            // Same label centring as the arched face; lengthWallDFirst may already be clamped to
            // the width here.
            TextBlock firstZoneLabel = TextBlockCreate(TextResources.GetText(278));
            Canvas.SetZIndex(firstZoneLabel, 20);
            Canvas.SetLeft(firstZoneLabel, (80 + (lengthWallDFirst - firstZoneLabel.ActualWidth) / 2));
            Canvas.SetTop(firstZoneLabel, (60 + (refHeightShiel - firstZoneLabel.ActualHeight) / 1.5));
            canvas.Children.Add(firstZoneLabel);

            if (lengthWallDFirst < wideWallD)
            {
                TextBlock secondZoneLabel = TextBlockCreate(TextResources.GetText(284));
                Canvas.SetZIndex(secondZoneLabel, 20);

                Canvas.SetLeft(secondZoneLabel, 80 + lengthWallDFirst + (lengthWallDSecond - secondZoneLabel.ActualWidth) / 2);
                Canvas.SetTop(secondZoneLabel, 60 + (refHeightShiel - secondZoneLabel.ActualHeight) / 1.5);
                canvas.Children.Add(secondZoneLabel);
            }

            if (lengthWallDFirst + lengthWallDSecond < wideWallD)
            {
                TextBlock thirdZoneLabel = TextBlockCreate(TextResources.GetText(287));
                Canvas.SetZIndex(thirdZoneLabel, 20);

                Canvas.SetLeft(thirdZoneLabel, 80 + lengthWallD + (wideWallD - lengthWallD - thirdZoneLabel.ActualWidth) / 2);
                Canvas.SetTop(thirdZoneLabel, 60 + (refHeightShiel - thirdZoneLabel.ActualHeight) / 1.5);
                canvas.Children.Add(thirdZoneLabel);
            }




            DrawArr(65, 60 + refHeightShiel, wideWallD, ref canvas);
            CreateTextBlockHorizontalDimArrow(TextResources.GetText(290) + model.WideWallD.ToString() + TextResources.GetText(228),
                             80, 40, wideWallD, ref canvas);

            // The height arrow spans the drawn eave height, from the eave line to the base, but
            // carries the model wall height as its text.
            CreateTextBlockVerticalDimArrow(TextResources.GetText(310) + model.RefHeightWall.ToString() + TextResources.GetText(228),
                                  80 + wideWallD + 45, 60 + heightSaddle, heightSaddle, ref canvas, true);

            canvas.Width = 80 + wideWallD + 60;
            canvas.Height = 60 + refHeightShiel + 60;


            // There is no legend switch here: the first zone arrow appears whenever the face is
            // wider than the first band.
            if (lengthWallDFirst < wideWallD)
            {
                CreateTextBlockHorizontalDimArrow(TextResources.GetText(1261) + lengthWallBFirst.ToString() + TextResources.GetText(228),
                                 80, 60 + refHeightShiel + 30, lengthWallDFirst, ref canvas);

            }

            if (lengthWallDFirst + lengthWallDSecond < wideWallD)
            {
                CreateTextBlockHorizontalDimArrow(TextResources.GetText(1274) + lengthWallBSecond.ToString() + TextResources.GetText(228),
                                 80 + lengthWallDFirst, 60 + refHeightShiel + 30, lengthWallDSecond, ref canvas, true);
            }

            // Wind arrow at eave height; no legend is added to this drawing.
            AddWind(45, 60 + heightSaddle, ref canvas);
            return canvas;
        }

        /// <summary>
        /// Vrací kanvas s modelem otočený o 90 stupňů vpravo
        /// </summary>
        /// <param name="model">Model dat</param>
        public Canvas GetZoneRotateModelCrossSaddle(WindLoad model)
        {
            // Draws the gable face as one zone: a single pentagon filled from text resource 248,
            // one centred label, and the width and height dimensions, with no bands, wind arrow or
            // legend.
            Canvas canvas = new Canvas();

            double wideWallD = model.WideWallD;
            double refHeightShiel = model.RefHeightShiel;
            EditcanvasInLoad(ref wideWallD, ref refHeightShiel);



            double lengthWallB = Math.Min(model.LengthWallB, 2 * Math.Max(model.RefHeightWall, model.RefHeightShiel));
            double lengthWallBFirst = lengthWallB / 5;
            double lengthWallBSecond = 4 * lengthWallB / 5;

            double lengthWallD = wideWallD * lengthWallB / model.WideWallD;
            lengthWallD = Math.Max(150, lengthWallD);
            double lengthWallDFirst = lengthWallD / 5;
            double lengthWallDSecond = 4 * lengthWallD / 5 + lengthWallDFirst;
            double lengthWallDThird = wideWallD;

            double heightSaddle = refHeightShiel / 2;

            double heightSaddleMid = wideWallD / 2;

            // Same pentagon as the gable drawing: eaves at half the drawn height, apex at
            // mid-width on the top margin.
            Polygon polygonFull = new Polygon { Stroke = Brushes.Black, Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(248))), StrokeThickness = 1 };

            polygonFull.Points = new PointCollection {
                                           new Point(80, 60 + refHeightShiel),
                                           new Point(80, 60 + heightSaddle),
                                           new Point(80 + heightSaddleMid, 60),
                                           new Point(80 + wideWallD, 60 + heightSaddle),
                                           new Point(80 + wideWallD, 60 + refHeightShiel)};


            Canvas.SetZIndex(polygonFull, 20);
            Canvas.SetLeft(polygonFull, 0);
            Canvas.SetTop(polygonFull, 0);
            canvas.Children.Add(polygonFull);


            Polygon polygonCenter = new Polygon { Stroke = Brushes.Black, Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(233))), StrokeThickness = 1 }; ;


            // The single label is centred across the full width, two thirds down the free height.
            TextBlock firstZoneLabel = TextBlockCreate(TextResources.GetText(1289));
            Canvas.SetZIndex(firstZoneLabel, 20);
            Canvas.SetLeft(firstZoneLabel, (80 + (wideWallD - firstZoneLabel.ActualWidth) / 2));
            Canvas.SetTop(firstZoneLabel, (60 + (refHeightShiel - firstZoneLabel.ActualHeight) / 1.5));
            canvas.Children.Add(firstZoneLabel);


            DrawArr(65, 60 + refHeightShiel, wideWallD, ref canvas);
            CreateTextBlockHorizontalDimArrow(TextResources.GetText(290) + model.WideWallD.ToString() + TextResources.GetText(228),
                             80, 40, wideWallD, ref canvas);

            CreateTextBlockVerticalDimArrow(TextResources.GetText(310) + model.RefHeightWall.ToString() + TextResources.GetText(228),
                                  80 + wideWallD + 45, 60 + heightSaddle, heightSaddle, ref canvas, true);

            // Canvas size is the face plus 80 on the left, 60 on the right and 60 above and below.
            canvas.Width = 80 + wideWallD + 60;
            canvas.Height = 60 + refHeightShiel + 60;


            return canvas;
        }
        #endregion
    }
}
