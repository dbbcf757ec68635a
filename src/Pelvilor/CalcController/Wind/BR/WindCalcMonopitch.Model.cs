/*
 * Builds a WPF Canvas that draws a plan of the wind zones from a WindLoad: a scaled outline split
 * into halves by dashed lines, coloured rectangles for edge strips, corner zones and middle zones,
 * and text labels with dimensions. WindZoneGeometry supplies the real lengths, which are scaled to
 * drawing units against Lp and Wp after UsadenieCalc adjusts them. The legend argument sets the
 * top margin and chooses between an arrow and a material note. It also decides whether a recursive
 * call nests a second plan, with another legend, below this one. Each shape gets a z-index so
 * labels and dashed lines sit above zone fills, and fills sit above the outline.
 */
using static Pelvilor.Common.UnitConverters;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using PurlinChecks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelvilor.CalcController.Wind.BR
{
    public partial class WindCalcMonopitch : WindCalcBase
    {
        /// <summary>
        /// Builds a new canvas on each call. A nested plan comes from calling this method again
        /// with one of the legends that the final check excludes, so recursion stops after one
        /// level.
        /// </summary>
        public override Canvas GetModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            // These are instance fields, so every call, the nested one included, resets both to
            // 230 before drawing.
            maxModelWidth = 230;
            maxModelLength = 230;

            // Top offset of the outline: 40 for the four legends used for nested plans, 80 for all
            // others, which leaves room for the arrow drawn at y = 10 further down.
            double scistenie;
            switch (legend)
            {
                case TypeModelLegend._Oznacenie_plocha_D_alebo_E:
                    scistenie = 40;
                    break;
                case TypeModelLegend._Oznacenie_plocha_D:
                    scistenie = 40;
                    break;
                case TypeModelLegend._Rozmery_plochy_F_G_H_I:
                    scistenie = 40;
                    break;
                case TypeModelLegend._Rozmery_plochy_F_G_H:
                    scistenie = 40;
                    break;
                default:
                    scistenie = 80;
                    break;
            }
            Canvas canvas = new Canvas();

            // h and d of the geometry become the drawing width (Lp, across the canvas) and the
            // drawing height (Wp, down the canvas).
            var Data = new WindZoneGeometry(model);
            double Lp = WindZoneGeometry.h(Data);
            double Wp = WindZoneGeometry.d(Data);

            // Lp and Wp are passed by reference, so from here on they are drawing sizes; wherever
            // a label needs the real value, it is read again from Data.
            WindZoneGeometry.UsadenieCalc(ref Lp, ref Wp);

            // Half and quarter of the drawing height: ESW is both where the horizontal dashed line
            // sits and the height of each edge strip, and ESL anchors labels in the upper half
            // (ESL * 3 in the lower half).
            double ESW = Wp / 2;
            double ESL = ESW / 2;

            // Half and quarter of the drawing width, used for the vertical dashed line, the width
            // of the middle zones and the horizontal anchors of the large labels.
            double OSW = Lp / 2;
            double OSW2 = Lp / 4;

            // The real value is formatted into OHSX for the legend before OSHX is overwritten with
            // its scaled width.
            double OSHX = WindZoneGeometry.b(Data);
            object OHSX = CoeffConverter.Convert(OSHX, typeof(string), TextResources.GetText(534), Culture);
            // Scaled by Wp against model.LengthB, then held to at least 20 so the strip stays
            // visible; for example Wp = 200, b = 3, LengthB = 30 gives 20, while b = 1 gives 6.67,
            // which is raised to 20.
            OSHX = Wp * OSHX / model.LengthB;
            OSHX = Math.Max(OSHX, 20);

            // Same pattern: the real value is kept as text in ODXS, then replaced by its drawing
            // width scaled by Lp against the real h. It has no lower limit; for Lp = 200, h = 40,
            // f = 6 it is 30.
            double ODSX = WindZoneGeometry.f(Data);
            object ODXS = CoeffConverter.Convert(ODSX, typeof(string), TextResources.GetText(534), Culture);
            ODSX = Lp * ODSX / WindZoneGeometry.h(Data);

            // Outline of the whole plan at x = 75, y = scistenie. Z-index 1 keeps it under every
            // zone rectangle (9 and 10) and under every label and dashed line (20).
            Rectangle ColumnCalc = new Rectangle
            {
                Width = Lp,
                Height = Wp,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(349))),
                StrokeThickness = 1
            };

            Canvas.SetZIndex(ColumnCalc, 1);
            Canvas.SetLeft(ColumnCalc, 75);
            Canvas.SetTop(ColumnCalc, scistenie);
            canvas.Children.Add(ColumnCalc);

            // Horizontal dashed line across the middle of the height, with a vertical one through
            // the middle of the width below it; both sit at z 20 so they show over the fills.
            Line lineDash1 = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                StrokeDashArray = new DoubleCollection(new List<double>() { 20, 6 }),
                X1 = 75,
                X2 = 75 + Lp,
                Y1 = scistenie + ESW,
                Y2 = scistenie + ESW

            };
            Canvas.SetZIndex(lineDash1, 20);
            canvas.Children.Add(lineDash1);

            Line lineDash2 = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                StrokeDashArray = new DoubleCollection(new List<double>() { 20, 6 }),
                X1 = 75 + OSW,
                X2 = 75 + OSW,
                Y1 = scistenie,
                Y2 = scistenie + Wp

            };
            Canvas.SetZIndex(lineDash2, 20);
            canvas.Children.Add(lineDash2);
           
            // Real h and d, rounded to two places: the first is labelled below the outline, the
            // second rotated along its right side.
            DrawTextBlock(TextResources.GetText(1310) + Math.Round(WindZoneGeometry.h(Data), 2) + TextResources.GetText(228), 75, scistenie + Wp + 60, Lp, ref canvas, false);
            DrawRotatedTextBlock(TextResources.GetText(945) + Math.Round(WindZoneGeometry.d(Data), 2) + TextResources.GetText(228), 75 + Lp + 20, scistenie, Wp, ref canvas, true);

            // Four large labels, two per half: text 939 in the upper half and 1042 in the lower.
            // Each left is 75 plus a quarter or three quarters of Lp, minus the label's
            // ActualWidth. Each top is ESL or ESL * 3 below the outline's top, minus its
            // ActualHeight.
            TextBlock ESW1 = DrawTextBlock(TextResources.GetText(939));
            ESW1.FontSize = 20;
            Canvas.SetLeft(ESW1, 75 + (OSW2 - ESW1.ActualWidth));
            Canvas.SetZIndex(ESW1, 20);
            Canvas.SetTop(ESW1, scistenie + (ESL - ESW1.ActualHeight));
            canvas.Children.Add(ESW1);
            TextBlock ESW2 = DrawTextBlock(TextResources.GetText(939));
            ESW2.FontSize = 20;
            Canvas.SetLeft(ESW2, 75 + OSW2 * 3 - ESW2.ActualWidth);
            Canvas.SetZIndex(ESW2, 20);
            Canvas.SetTop(ESW2, scistenie + (ESL - ESW2.ActualHeight));
            canvas.Children.Add(ESW2);

            TextBlock ESW3 = DrawTextBlock(TextResources.GetText(1042));
            ESW3.FontSize = 20;
            Canvas.SetLeft(ESW3, 75 + (OSW2 - ESW3.ActualWidth));
            Canvas.SetZIndex(ESW3, 20);
            Canvas.SetTop(ESW3, scistenie + ESL * 3 - ESW3.ActualHeight);
            canvas.Children.Add(ESW3);

            TextBlock ESW4 = DrawTextBlock(TextResources.GetText(1042));
            ESW4.FontSize = 20;
            Canvas.SetLeft(ESW4, 75 + OSW2 * 3 - ESW4.ActualWidth);
            Canvas.SetZIndex(ESW4, 20);
            Canvas.SetTop(ESW4, scistenie + ESL * 3 - ESW4.ActualHeight);
            canvas.Children.Add(ESW4);

            // Upper-half edge strips, OSHX wide and ESW tall: one flush with the left edge, one
            // ending at the right edge (left = 75 + Lp - OSHX). They sit at z 10, so they cover
            // the corner zones at z 9 where the two overlap.
            Rectangle ESW5 = new Rectangle
            {
                Width = OSHX,
                Height = ESW,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(364))),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
            };

            // The label's left is offset by half of (strip width minus label width), and its top
            // is at ESL, the quarter height.
            TextBlock ESW5_1 = DrawTextBlock(TextResources.GetText(1640));
            Canvas.SetZIndex(ESW5_1, 20);
            Canvas.SetLeft(ESW5_1, 75 + (OSHX - ESW5_1.ActualWidth) / 2);
            Canvas.SetTop(ESW5_1, scistenie + ESL);
            canvas.Children.Add(ESW5_1);

            Canvas.SetLeft(ESW5, 75);
            Canvas.SetTop(ESW5, scistenie);
            Canvas.SetZIndex(ESW5, 10);
            canvas.Children.Add(ESW5);

            Rectangle ESW6 = new Rectangle
            {
                Width = OSHX,
                Height = ESW,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(364))),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            TextBlock ESW6_1 = DrawTextBlock(TextResources.GetText(1640));
            Canvas.SetZIndex(ESW6_1, 20);
            // Uses the left label's width, since both labels show the same text.
            Canvas.SetLeft(ESW6_1, 75 + Lp - OSHX + (OSHX - ESW5_1.ActualWidth) / 2);
            Canvas.SetTop(ESW6_1, scistenie + ESL);
            canvas.Children.Add(ESW6_1);

            Canvas.SetLeft(ESW6, 75 + Lp - OSHX);
            Canvas.SetTop(ESW6, scistenie);
            Canvas.SetZIndex(ESW6, 10);
            canvas.Children.Add(ESW6);

            // Lower-half edge strips, the same size as the upper ones but with their own fill and
            // label. They start at y = scistenie + ESW, and their labels sit at ESL * 3.
            Rectangle OSW5 = new Rectangle
            {
                Width = OSHX,
                Height = ESW,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(263))),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            TextBlock ESW8 = DrawTextBlock(TextResources.GetText(1645));
            Canvas.SetZIndex(ESW8, 20);
            Canvas.SetLeft(ESW8, 75 + (OSHX - ESW8.ActualWidth) / 2);
            Canvas.SetTop(ESW8, scistenie + ESL * 3);
            canvas.Children.Add(ESW8);

            Canvas.SetLeft(OSW5, 75);
            Canvas.SetTop(OSW5, scistenie + ESW);
            Canvas.SetZIndex(OSW5, 10);
            canvas.Children.Add(OSW5);

            Rectangle OSW6 = new Rectangle
            {
                Width = OSHX,
                Height = ESW,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(263))),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            TextBlock OSW9 = DrawTextBlock(TextResources.GetText(1645));
            Canvas.SetZIndex(OSW9, 20);
            Canvas.SetLeft(OSW9, 75 + (OSHX - OSW9.ActualWidth) / 2 + (Lp - OSHX));
            Canvas.SetTop(OSW9, scistenie + ESL * 3);
            canvas.Children.Add(OSW9);

            Canvas.SetLeft(OSW6, 75 + Lp - OSHX);
            Canvas.SetTop(OSW6, scistenie + ESW);
            Canvas.SetZIndex(OSW6, 10);
            canvas.Children.Add(OSW6);

            // Top corner zones, ODSX wide and OSHX tall, at both top corners with fill 233 and
            // label 1650. They sit at z 9 so the edge strips at z 10 cover any overlap.
            Rectangle ColumnCalc2 = new Rectangle
            {
                Width = ODSX,
                Height = OSHX,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(233))),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            TextBlock ESW2_2 = DrawTextBlock(TextResources.GetText(1650));
            Canvas.SetZIndex(ESW2_2, 20);
            Canvas.SetLeft(ESW2_2, 75 + (ODSX - ESW2_2.ActualWidth) / 2);
            Canvas.SetTop(ESW2_2, scistenie);
            canvas.Children.Add(ESW2_2);

            Canvas.SetLeft(ColumnCalc2, 75);
            Canvas.SetTop(ColumnCalc2, scistenie);
            Canvas.SetZIndex(ColumnCalc2, 9);
            canvas.Children.Add(ColumnCalc2);

            Rectangle ESW7 = new Rectangle
            {
                Width = ODSX,
                Height = OSHX,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(233))),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            TextBlock ESW2_3 = DrawTextBlock(TextResources.GetText(1650));
            Canvas.SetZIndex(ESW2_3, 20);
            Canvas.SetLeft(ESW2_3, 75 + Lp - ODSX + (ODSX - ESW2_2.ActualWidth) / 2);
            Canvas.SetTop(ESW2_3, scistenie);
            canvas.Children.Add(ESW2_3);

            Canvas.SetLeft(ESW7, 75 + Lp - ODSX - 2);
            Canvas.SetTop(ESW7, scistenie);
            Canvas.SetZIndex(ESW7, 9);
            canvas.Children.Add(ESW7);

            
            // Middle zones are drawn only when the drawing is wider than tall and the real d is
            // less than c. The same test gates the bottom middle zones and the c dimension label.
            if (Lp > Wp && WindZoneGeometry.d(Data) < WindZoneGeometry.c(Data))
            {
                // Each middle zone fills the gap between a corner zone and the vertical centre
                // line. For Lp = 200 and ODSX = 30 it is 70 wide: the left one spans x 105 to 175,
                // and the right one starts at 75 + 200 - 30 - 70 = 175, at the centre line.
                Rectangle ESW3_1 = new Rectangle
                {
                    Width = OSW - ODSX,
                    Height = OSHX,
                    Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(334))),
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = 1
                };

                TextBlock ESW3_2 = DrawTextBlock(TextResources.GetText(1655));
                Canvas.SetZIndex(ESW3_2, 20);
                Canvas.SetLeft(ESW3_2, 75 + ODSX + (ESW3_1.Width - ESW3_2.ActualWidth) / 2);
                Canvas.SetTop(ESW3_2, scistenie);
                canvas.Children.Add(ESW3_2);

                Canvas.SetLeft(ESW3_1, 75 + ODSX);
                Canvas.SetTop(ESW3_1, scistenie);
                Canvas.SetZIndex(ESW3_1, 9);
                canvas.Children.Add(ESW3_1);

                Rectangle ESW3_3 = new Rectangle
                {
                    Width = OSW - ODSX,
                    Height = OSHX,
                    Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(334))),
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = 1
                };

                TextBlock ESW3_4 = DrawTextBlock(TextResources.GetText(1655));
                Canvas.SetZIndex(ESW3_4, 20);
                Canvas.SetLeft(ESW3_4, 75 + Lp - ODSX - ESW3_3.Width + (ESW3_3.Width - ESW3_2.ActualWidth) / 2);
                Canvas.SetTop(ESW3_4, scistenie);
                canvas.Children.Add(ESW3_4);

                Canvas.SetLeft(ESW3_3, 75 + Lp - ODSX - ESW3_3.Width);
                Canvas.SetTop(ESW3_3, scistenie);
                Canvas.SetZIndex(ESW3_3, 9);
                canvas.Children.Add(ESW3_3);
            }

            // Bottom corner zones mirror the top ones, with the same size and fill but label 389.
            // Their top is at scistenie + Wp - OSHX, so they sit against the bottom edge.
            Rectangle OSW3_1 = new Rectangle
            {
                Width = ODSX,
                Height = OSHX,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(233))),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            TextBlock OSW3_2 = DrawTextBlock(TextResources.GetText(389));
            Canvas.SetZIndex(OSW3_2, 20);
            Canvas.SetLeft(OSW3_2, 75 + (ODSX - OSW3_2.ActualWidth) / 2);
            Canvas.SetTop(OSW3_2, scistenie + Wp - OSHX);
            canvas.Children.Add(OSW3_2);

            Canvas.SetLeft(OSW3_1, 75);
            Canvas.SetTop(OSW3_1, scistenie + Wp - OSHX);
            Canvas.SetZIndex(OSW3_1, 9);
            canvas.Children.Add(OSW3_1);

            Rectangle OSW3_3 = new Rectangle
            {
                Width = ODSX,
                Height = OSHX,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(233))),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            TextBlock OSW3_4 = DrawTextBlock(TextResources.GetText(389));
            Canvas.SetZIndex(OSW3_4, 20);
            Canvas.SetLeft(OSW3_4, 75 + Lp - ODSX + (ODSX - OSW3_2.ActualWidth) / 2);
            Canvas.SetTop(OSW3_4, scistenie + Wp - OSHX);
            canvas.Children.Add(OSW3_4);

            Canvas.SetLeft(OSW3_3, 75 + Lp - ODSX - 2);
            Canvas.SetTop(OSW3_3, scistenie + Wp - OSHX);
            Canvas.SetZIndex(OSW3_3, 9);
            canvas.Children.Add(OSW3_3);

            // Bottom middle zones use the same test as the top ones, with label 394. Offsets of 1
            // and 2 widen or shift them slightly compared with the top pair.
            if (Lp > Wp && WindZoneGeometry.d(Data) < WindZoneGeometry.c(Data))
            {
                Rectangle OSW3_5 = new Rectangle
                {
                    Width = OSW - ODSX,
                    Height = OSHX,
                    Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(334))),
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = 1
                };

                TextBlock OSW3_6 = DrawTextBlock(TextResources.GetText(394));
                Canvas.SetZIndex(OSW3_6, 20);
                Canvas.SetLeft(OSW3_6, 75 + ODSX + (OSW3_5.Width - OSW3_6.ActualWidth) / 2);
                Canvas.SetTop(OSW3_6, scistenie + Wp - OSHX);
                canvas.Children.Add(OSW3_6);

                Canvas.SetLeft(OSW3_5, 75 + ODSX - 1);
                Canvas.SetTop(OSW3_5, scistenie + Wp - OSHX);
                Canvas.SetZIndex(OSW3_5, 9);
                canvas.Children.Add(OSW3_5);

                Rectangle OSW3_7 = new Rectangle
                {
                    Width = OSW - ODSX + 2,
                    Height = OSHX,
                    Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(334))),
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = 1
                };

                TextBlock OSW3_8 = DrawTextBlock(TextResources.GetText(394));
                Canvas.SetZIndex(OSW3_8, 20);
                Canvas.SetLeft(OSW3_8, 75 + Lp - ODSX - OSW3_7.Width + (OSW3_7.Width - OSW3_6.ActualWidth) / 2);
                Canvas.SetTop(OSW3_8, scistenie + Wp - OSHX);
                canvas.Children.Add(OSW3_8);

                Canvas.SetLeft(OSW3_7, 75 + Lp - ODSX - OSW3_7.Width + 2);
                Canvas.SetTop(OSW3_7, scistenie + Wp - OSHX);
                Canvas.SetZIndex(OSW3_7, 9);
                canvas.Children.Add(OSW3_7);
            }

            // Size of this plan alone. The 75-unit left margin holds the rotated labels at x = 60,
            // and the 80 on the right holds the rotated d label and the pitch drawing. The 90
            // below holds the label rows at +20, +40 and +60.
            canvas.Width = 75 + Lp + 80;
            canvas.Height = scistenie + Wp + 90;

            // Label text comes from the real formatted values (OHSX, ODXS) or rounded geometry
            // values, while each label's span is a scaled drawing length.
            if (!disableLegend)
            {
                // The strip width is labelled twice: rotated at the left of the upper edge, and
                // horizontally above the outline at scistenie - 15.
                DrawRotatedTextBlock(OHSX + TextResources.GetText(228), 60, scistenie, OSHX, ref canvas, true);
                DrawTextBlock(OHSX + TextResources.GetText(228), 75, scistenie - 15, OSHX, ref canvas, false);
                // Rotated at the left, spanning the lower half of the height.
                DrawRotatedTextBlock(Math.Round(WindZoneGeometry.e(Data), 2) + TextResources.GetText(228), 60, scistenie + ESW, ESW, ref canvas, true);
                // Corner-zone width goes in the first row below the outline; the c label goes in
                // the second row, only when middle zones were drawn.
                DrawTextBlock(ODXS + TextResources.GetText(228), 75, scistenie + Wp + 20, ODSX, ref canvas, false);
                if (Lp > Wp && WindZoneGeometry.d(Data) < WindZoneGeometry.c(Data))
                {
                    DrawTextBlock(Math.Round(WindZoneGeometry.c(Data), 2) + TextResources.GetText(228), 75, scistenie + Wp + 40, OSW, ref canvas, false);
                }

                // This test is true exactly for the legends that got scistenie = 80, so the arrow
                // at y = 10 falls inside that wider top margin. The four nested-plan legends draw
                // the material note below the plan instead.
                if (legend != TypeModelLegend._Rozmery_plochy_F_G_H && legend != TypeModelLegend._Oznacenie_plocha_D_alebo_E && legend != TypeModelLegend._Oznacenie_plocha_D && legend != TypeModelLegend._Rozmery_plochy_F_G_H_I)
                {
                    DrawTextWithArrow(75 + Lp / 2, 10, ref canvas);
                }
                else
                {
                    DrawMaterial(75 + Lp / 2, scistenie + Wp + 65, ref canvas);
                }
                // Drawn in the right margin at x = 75 + Lp + 40 for every legend whenever the
                // legend is enabled.
                DrawPitch(model, legend, 75 + Lp + 40, 0, ref canvas);

            }
            // Every legend a nested plan is built with (D, D_alebo_E, F_G_H_I) is in this
            // exclusion list, which ends the recursion. Ostrihanie_plocha_D is also excluded, so
            // it gets the arrow but no second plan.
            if (legend != TypeModelLegend._Rozmery_plochy_F_G_H && legend != TypeModelLegend._Ostrihanie_plocha_D && legend != TypeModelLegend._Oznacenie_plocha_D_alebo_E && legend != TypeModelLegend._Oznacenie_plocha_D && legend != TypeModelLegend._Rozmery_plochy_F_G_H_I)
            {
                Canvas subModel;
                // Picks the legend for the nested plan: Osadenie_strichn_plocha_F_G_H maps to D,
                // Rozmery_plochy_D_E_F_G_H_I maps to F_G_H_I, and any other legend reaching here
                // maps to D_alebo_E. disableLegend is passed on unchanged.
                switch (legend)
                {
                    case TypeModelLegend._Osadenie_strichn_plocha_F_G_H:
                        {
                            subModel = GetModel(model, TypeModelLegend._Oznacenie_plocha_D, disableLegend);
                            break;
                        }
                    case TypeModelLegend._Rozmery_plochy_D_E_F_G_H_I:
                        {
                            subModel = GetModel(model, TypeModelLegend._Rozmery_plochy_F_G_H_I, disableLegend);
                            break;
                        }
                    default:
                        {
                            subModel = GetModel(model, TypeModelLegend._Oznacenie_plocha_D_alebo_E, disableLegend);
                            break;
                        }
                }

                // The nested canvas is placed at y = scistenie + Wp + 60. The outer canvas grows
                // by 30 in width and, in height, by this plan's own scistenie + Wp + 90 rather
                // than by the nested canvas's size.
                Canvas.SetLeft(subModel, 0);
                Canvas.SetTop(subModel, scistenie + Wp + 60);
                canvas.Width += 30;
                canvas.Height += scistenie + Wp + 90;
                canvas.Children.Add(subModel);

            }


            return canvas;
        }
    }
}
