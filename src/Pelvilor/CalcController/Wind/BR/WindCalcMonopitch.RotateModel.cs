/*
 * Builds the WPF picture of a monopitch roof's wind zones as seen from above, returned as a
 * Canvas. The roof's real width and height come from WindZoneGeometry and are scaled to fit 230 by
 * 230 units. The roof is drawn with its top-left corner at (75, 40) as a base rectangle, with
 * coloured zone rectangles, dashed dividers and letter labels laid over it. Panel.SetZIndex sets
 * the stacking order: the base rectangle at 1, zone rectangles at 9 and 10, and lines and labels
 * at 20. Dimension texts always appear, while angle texts, a marking and the legend are added only
 * when disableLegend is false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Pelvilor.CalcController;
using static Pelvilor.Common.UnitConverters;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using PurlinChecks;

namespace Pelvilor.CalcController.Wind.BR
{
    public partial class WindCalcMonopitch : WindCalcBase
    {
        public override Canvas GetRotateModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            // Both size limits are assigned before the scaling call below, which adjusts K_width
            // and K_high by reference.
            maxModelWidth = 230;
            maxModelLength = 230;

            var canvas = new Canvas();

            WindZoneGeometry wpfModel = new WindZoneGeometry(model);
            // kWidth and kHigh are the unscaled sizes, and they are kept on wpfModel for the
            // dimension texts and for rescaling alpha.
            double K_width = wpfModel.kWidth;
            double K_high = wpfModel.kHigh;

            SetRKWithMaxSize(ref K_width, ref K_high);


            // Despite the names, K_high_minor is half the height and K_high_major is a quarter;
            // the width pair is the other way round (major is half, minor is a quarter).
            double K_high_minor = K_high / 2;
            double K_high_major = K_high / 4;

            double K_width_major = K_width / 2;
            double K_width_minor = K_width / 4;

            double angle = wpfModel.angleRoof;

            // The angle is formatted before any scaling, so the legend shows the model's own
            // value.
            object sAngle = CoeffConverter.Convert(angle, typeof(string), "0", this.GetCurrentLanguage());

            // W is the drawn depth of the edge strips, proportional to the roof angle over LengthB
            // and clamped to at least 20; e.g. K_high 200, angle 10, LengthB 50 gives 40, while
            // angle 2 gives 8, which becomes 20.
            double W = K_high * angle / model.LengthB;
            W = Math.Max(W, 20);

            double alpha = wpfModel.angleRoof1;

            // sAngle1 must be taken from the raw angleRoof1 before the next line overwrites alpha
            // with a scaled drawing length.
            object sAngle1 = CoeffConverter.Convert(alpha, typeof(string), "0", this.GetCurrentLanguage());

            // Applies to alpha the same factor that scaled kWidth to K_width; e.g. kWidth 20,
            // K_width 230, angleRoof1 2 gives 23.
            alpha = (K_width * alpha / wpfModel.kWidth);

            var bigRectangle = new Rectangle
            {
                Width = K_width,
                Height = K_high,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ColorZones.A)),
                StrokeThickness = 1
            };
            // Z-index 1 keeps the base rectangle below every zone rectangle and label added later.
            Panel.SetZIndex(bigRectangle, 1);
            Canvas.SetLeft(bigRectangle, 75);
            Canvas.SetTop(bigRectangle, 40);

            canvas.Children.Add(bigRectangle);

            // Horizontal dashed divider at half height across the full width; the dash array {20,
            // 6} draws 20 units on and 6 off at thickness 1.
            var sp = new Line
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                StrokeDashArray = new DoubleCollection(new List<double>() { 20, 6 }),

                X1 = 75,
                X2 = 75 + K_width,
                Y1 = 40 + K_high_minor,
                Y2 = 40 + K_high_minor
            };
            Panel.SetZIndex(sp, 20);
            canvas.Children.Add(sp);

            // Vertical dashed divider at half the width, spanning the full height.
            var sp1 = new Line
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                StrokeDashArray = new DoubleCollection(new List<double>() { 20, 6 }),

                X1 = 75 + K_width_major,
                X2 = 75 + K_width_major,
                Y1 = 40,
                Y2 = 40 + K_high
            };
            Panel.SetZIndex(sp1, 20);
            canvas.Children.Add(sp1);

            if (wpfModel.alphaAngle < wpfModel.betaAngle)
            {
                // This extra divider sits at x = 75 + (K_high/2 + W)/2; e.g. K_high 200 and W 40
                // give 75 + 70 = 145.
                var sp2 = new Line
                {
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = 1,
                    StrokeDashArray = new DoubleCollection(new List<double>() { 20, 6 }),

                    X1 = 75 + (K_high_minor + W) / 2,
                    X2 = 75 + (K_high_minor + W) / 2,
                    Y1 = 40,
                    Y2 = 40 + K_high
                };
                Panel.SetZIndex(sp2, 20);
                canvas.Children.Add(sp2);
            }

            // Width dimension below the drawing at y = 40 + K_high + 85. It shows the unscaled
            // kWidth rounded to two places and is laid out over the scaled K_width.
            AddText(L.LstWindZones + Math.Round(wpfModel.kWidth, 2).ToString() + LR.m, 75, 40 + K_high + 85, K_width, ref canvas);
            // Height dimension to the right of the drawing, with the extra true flag passed to
            // AddText.
            AddText(L.LstWindZones + Math.Round(wpfModel.kHigh, 2).ToString() + LR.m, 75 + K_width + 20, 40, K_high, ref canvas, true);

            var text2 = GetText(L.Zonation);
            text2.FontSize = 20;

            Canvas.SetLeft(text2, 75 + W / 2 + ((W + K_high_major) / 2 - text2.ActualWidth));
            Panel.SetZIndex(text2, 20);
            // Subtracting the label's ActualHeight places its bottom edge on the quarter-height
            // line.
            Canvas.SetTop(text2, 40 + (K_high_major - text2.ActualHeight));

            canvas.Children.Add(text2);

            if (wpfModel.alphaAngle < wpfModel.betaAngle)
            {
                var text5 = GetText(L.J);
                text5.FontSize = 20;

                Canvas.SetLeft(text5, 75 + (K_high_major + (K_width_major - K_high_major) / 2 - text5.ActualWidth));
                Panel.SetZIndex(text5, 20);
                Canvas.SetTop(text5, 40 + (K_high_major - text5.ActualHeight));

                canvas.Children.Add(text5);
            }

            var text = GetText(L.F);
            text.FontSize = 20;

            // Centred horizontally on three quarters of the width, in the upper half.
            Canvas.SetLeft(text, 75 + (3 * K_width_minor - text.ActualWidth));
            Panel.SetZIndex(text, 20);
            Canvas.SetTop(text, 40 + (K_high_major - text.ActualHeight));

            canvas.Children.Add(text);

            var text3 = GetText(L.H);
            text3.FontSize = 20;

            Canvas.SetLeft(text3, 75 + W / 2 + ((K_high_major + W) / 2 - text2.ActualWidth));
            Panel.SetZIndex(text3, 20);
            // Labels in the lower half use the three-quarter-height line as their bottom edge.
            Canvas.SetTop(text3, 40 + (3 * K_high_major - text3.ActualHeight));

            canvas.Children.Add(text3);

            if (wpfModel.alphaAngle < wpfModel.betaAngle)
            {
                var text6 = GetText(L.I);
                text6.FontSize = 20;

                Canvas.SetLeft(text6, 75 + (K_high_major + (K_width_major - K_high_major) / 2 - text6.ActualWidth));
                Panel.SetZIndex(text6, 20);
                Canvas.SetTop(text6, 40 + (3 * K_high_major - text6.ActualHeight));

                canvas.Children.Add(text6);
            }

            var text4 = GetText(L.G);
            text4.FontSize = 20;

            Canvas.SetLeft(text4, 75 + (3 * K_width / 4 - text4.ActualWidth));
            Panel.SetZIndex(text4, 20);
            Canvas.SetTop(text4, 40 + (3 * K_high_major - text4.ActualHeight));

            canvas.Children.Add(text4);

            // Covers the right half of the roof at z-index 10, above the base rectangle.
            var rectAH = new Rectangle
            {
                Width = K_width_major,
                Height = K_high,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ColorZones.A_1)),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            Canvas.SetLeft(rectAH, 75 + K_width_major);
            Canvas.SetTop(rectAH, 40);
            Panel.SetZIndex(rectAH, 10);

            canvas.Children.Add(rectAH);

            // The two W-wide, half-height rectangles cover the left edge. The top one is at (75,
            // 40), and the bottom one (rectIJ) starts at half height.
            var rectHA = new Rectangle()
            {
                Width = W,
                Height = K_high_minor,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ColorZones.A_0)),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };
            var textHelp1 = GetText(L.H);
            Panel.SetZIndex(textHelp1, 20);

            // Centres the label within the W-wide strip.
            Canvas.SetLeft(textHelp1, 75 + (W - textHelp1.ActualWidth) / 2);

            Canvas.SetTop(textHelp1, 40 + K_high_major);

            canvas.Children.Add(textHelp1);

            Canvas.SetLeft(rectHA, 75);
            Canvas.SetTop(rectHA, 40);
            Panel.SetZIndex(rectHA, 10);

            canvas.Children.Add(rectHA);

            var rectIJ = new Rectangle
            {
                Width = W,
                Height = K_high_minor,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ColorZones.A_0)),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            var textHelp2 = GetText(L.I);
            Panel.SetZIndex(textHelp2, 20);

            Canvas.SetLeft(textHelp2, 75 + (W - textHelp2.ActualWidth) / 2);

            Canvas.SetTop(textHelp2, 40 + 3 * K_high_major);

            canvas.Children.Add(textHelp2);

            Canvas.SetLeft(rectIJ, 75);
            Canvas.SetTop(rectIJ, 40 + K_high_minor);
            Panel.SetZIndex(rectIJ, 10);

            canvas.Children.Add(rectIJ);

            // Corner rectangle alpha wide and W deep at z-index 9. Where it overlaps the z-index
            // 10 left-edge rectangles, those are drawn over it.
            var rect1H = new Rectangle
            {
                Width = alpha,
                Height = W,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ColorZones.A_2)),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            var text7 = GetText(L.J);
            Panel.SetZIndex(text7, 20);

            Canvas.SetLeft(text7, 75 + (alpha - text7.ActualWidth) / 2);

            Canvas.SetTop(text7, 40);

            canvas.Children.Add(text7);

            Canvas.SetLeft(rect1H, 75);
            Canvas.SetTop(rect1H, 40);
            Panel.SetZIndex(rect1H, 9);

            canvas.Children.Add(rect1H);

            // The E strip is drawn only when the scaled width exceeds the scaled height and kHigh
            // is below betaAngle. The same test repeats for the bottom edge below.
            if (K_width > K_high)
            {
                if (wpfModel.kHigh < wpfModel.betaAngle)
                {
                    // The E strip fills the gap from alpha to half the width, so its width is
                    // K_width/2 - alpha.
                    var rect1E = new Rectangle
                    {
                        Width = (K_width_major - alpha),
                        Height = W,
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ColorZones.A_3)),
                        Stroke = new SolidColorBrush(Colors.Black),
                        StrokeThickness = 1
                    };
                    var text8 = GetText(L.E);
                    Panel.SetZIndex(text8, 20);

                    Canvas.SetLeft(text8, 75 + alpha + (rect1E.Width - text8.ActualWidth) / 2);

                    Canvas.SetTop(text8, 40);

                    canvas.Children.Add(text8);

                    // Shifted one unit left so its border overlaps the right edge of the corner
                    // rectangle.
                    Canvas.SetLeft(rect1E, 75 + alpha - 1);
                    Canvas.SetTop(rect1E, 40);
                    Panel.SetZIndex(rect1E, 9);

                    canvas.Children.Add(rect1E);
                }
            }

            // Mirrors the top corner rectangle along the bottom edge, with its top at 40 + K_high
            // - W.
            var rectF3 = new Rectangle
            {
                Width = alpha,
                Height = W,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ColorZones.A_2)),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            var text9 = GetText(L.Zonation);
            Panel.SetZIndex(text9, 20);

            Canvas.SetLeft(text9, 75 + (alpha - text9.ActualWidth) / 2);

            Canvas.SetTop(text9, 40 + K_high - W);

            canvas.Children.Add(text9);

            Canvas.SetLeft(rectF3, 75);
            Canvas.SetTop(rectF3, 40 + K_high - W);
            Panel.SetZIndex(rectF3, 9);

            canvas.Children.Add(rectF3);

            if (K_width > K_high)
            {
                if (wpfModel.kHigh < wpfModel.betaAngle)
                {
                    var rect1E = new Rectangle
                    {
                        Width = (K_width_major - alpha),
                        Height = W,
                        Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ColorZones.A_3)),
                        Stroke = new SolidColorBrush(Colors.Black),
                        StrokeThickness = 1
                    };
                    var text8 = GetText(L.E);
                    Panel.SetZIndex(text8, 20);

                    Canvas.SetLeft(text8, 75 + alpha + (rect1E.Width - text8.ActualWidth) / 2);

                    Canvas.SetTop(text8, 40 + K_high - W);

                    canvas.Children.Add(text8);

                    Canvas.SetLeft(rect1E, 75 + alpha - 1);
                    Canvas.SetTop(rect1E, 40 + K_high - W);
                    Panel.SetZIndex(rect1E, 9);

                    canvas.Children.Add(rect1E);
                }
            }

            // Adds margins past the drawing: 80 on the right for the height text and legend, and
            // 90 below for the dimension and angle rows at +20, +45, +65 and +85.
            canvas.Width = 75 + K_width + 80;
            canvas.Height = 40 + K_high + 90;

            if (!disableLegend)
            {
                // The roof angle is written twice, once beside the left edge with the true flag
                // and once above the top edge, both spanning W.
                AddText(sAngle + LR.d, 60, 40, W, ref canvas, true);
                AddText(sAngle + LR.d, 75, 25, W, ref canvas);

                if (wpfModel.alphaAngle < wpfModel.betaAngle)
                {
                    AddText(Math.Round(wpfModel.alphaAngle, 2).ToString() + LR.d, 75, 40 + K_high + 20, (K_high_minor + W) / 2, ref canvas);
                }

                AddText(sAngle1 + LR.d, 75, 40 + K_high + 45, alpha, ref canvas);
                if (wpfModel.angleRoof1 != wpfModel.betaAngle)
                {
                    AddText(Math.Round(wpfModel.betaAngle, 2).ToString() + LR.d, 75, 40 + K_high + 65, K_width_major, ref canvas);
                }

                // The marking goes left of the drawing at mid-height.
                Marking(55, 40 + K_high / 2, ref canvas);

                // The legend is placed 40 units to the right of the roof, at the top of the
                // canvas.
                GetWindLegendCanvas(model, legend, 75 + K_width + 40, 0, ref canvas);
            }

            return canvas;
        }
    }
}
