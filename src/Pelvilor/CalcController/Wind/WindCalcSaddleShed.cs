/*
 * Computes and draws wind loads on a canopy roof whose plan is split into ten regions: pressure
 * regions B1, E, F and H, suction regions J, K, L and M, and the overall pair G and I.
 * CalulateCpe10 looks each region up in the shed/saddle pressure or suction table, scales the
 * value by a span factor chosen by its sign, and stores it as Cpnet in model.RegionResults.
 * CalulateW10 turns those into loads, and CalulateEvlatra and the legends then read the entries by
 * key, so that call order is required. GetModel draws the scaled plan with coloured strips,
 * dimensions, wind arrow and legend, and GetZoneModel lays five clickable longitudinal zones F1–F5
 * over it. Cross-wind zones are not offered: both the cross canvas and the cross list are empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using Pelvilor.Common;
using System.Windows.Documents;

namespace Pelvilor.CalcController.Wind
{
    public class WindCalcSaddleShed : WindCalcBase
    {
        /// <summary>
        /// Regions that CalulateCpe10 reads from the pressure table directly by their own table
        /// zone.
        /// </summary>
        private readonly List<TypeRegion> pressureRegions;
        /// <summary>
        /// Regions that CalulateCpe10 reads from the suction table, through GetEkvivalentType, with
        /// the height ratio as an extra key.
        /// </summary>
        private readonly List<TypeRegion> suctionRegions;

        public WindCalcSaddleShed()
            : base()
        {
            pressureRegions = new List<TypeRegion>() { TypeRegion.B1, TypeRegion.E, TypeRegion.F, TypeRegion.H };
            suctionRegions = new List<TypeRegion>() { TypeRegion.J, TypeRegion.K, TypeRegion.L, TypeRegion.M };
        }

        /// <summary>
        /// Шаменится коэфициент отрицательного давления
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public double GetSpanKoeficientPressure(WindLoad model)
        {
            // CalulateCpe10 applies this factor only to negative coefficients. For example,
            // TwoSpan turns -1.2 into -0.84, while Shed and any other unlisted span type fall to
            // the default and leave the value unchanged.
            switch (model.SpanType)
            {
                case RadioButtonsMultiSpanRoof.Corridor:
                    return 0.9;
                case RadioButtonsMultiSpanRoof.TwoSpan:
                    return 0.7;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Шаменится коэфициент положительного давления
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public double GetSpanKoeficientSuctions(WindLoad model)
        {
            // CalulateCpe10 applies this factor to coefficients of zero or above. For example,
            // Shed turns 0.5 into 0.4, TwoSpan and Corridor both use 0.7, and any unlisted span
            // type keeps the value.
            switch (model.SpanType)
            {
                case RadioButtonsMultiSpanRoof.Shed:
                    return 0.8;
                case RadioButtonsMultiSpanRoof.TwoSpan:
                case RadioButtonsMultiSpanRoof.Corridor:
                    return 0.7;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Maps each suction region to its pressure counterpart so that both tables share one zone
        /// column: J→B1, K→E, L→F, M→H, I→G. Any other region, the pressure regions included, falls
        /// back to B1.
        /// </summary>
        public TypeRegion GetEkvivalentType(TypeRegion type)
        {
            switch (type)
            {
                case TypeRegion.J:
                    return TypeRegion.B1;
                case TypeRegion.K:
                    return TypeRegion.E;
                case TypeRegion.L:
                    return TypeRegion.F;
                case TypeRegion.M:
                    return TypeRegion.H;
                case TypeRegion.I:
                    return TypeRegion.G;
                default:
                    return TypeRegion.B1;
            }
        }

        /// <summary>
        /// Zone of the duopitch canopy tables (EN 1991-1-4 Table 7.7) for a roof region: the
        /// interior B1 is A, the eave strips F are B, the end strips E are C, the ridge H is D and
        /// G takes the overall coefficient.
        /// </summary>
        private static TypeRegion GetTableType(TypeRegion type)
        {
            switch (type)
            {
                case TypeRegion.F:
                    return TypeRegion.B;
                case TypeRegion.E:
                    return TypeRegion.C;
                case TypeRegion.H:
                    return TypeRegion.D;
                case TypeRegion.G:
                    return TypeRegion.CF;
                default:
                    return TypeRegion.A;
            }
        }

        /// <summary>
        /// Draws the plan at canvas scale: a blue base rectangle, green strips along the top and
        /// bottom edges, a dark yellow middle band, and blue-green strips along the left and right
        /// ends. Unless disableLegend is set, it also adds the dimensions, the wind arrow and the
        /// legend for the requested legend type.
        /// </summary>
        public override Canvas GetModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            // For this legend type no plan is drawn, and the returned canvas has no children and
            // no size set.
            if (legend == TypeModelLegend.CpnetIByh)
            {
                return new Canvas();
            }
            double Ymin = Math.Min(model.RefHeightRidge * 2, model.LengthB);
            Canvas canvasPanel = new Canvas();
            double aStretch = model.LengthB;
            double bStretch = model.WideD;
            // Both extents are passed by ref and rescaled, so every drawing size below is in
            // canvas units. AMinStretch, BMinStretch and bStretchT stay in model metres because
            // they only feed the dimension labels.
            EditcanvasInLoad(ref aStretch, ref bStretch);
            double AMinStretch = model.LengthB / 10;
            double BMinStretch = model.WideD / 10;
            double bStretchT = model.WideD / 5;
            // Strip sizes at canvas scale. For example, with a scaled depth of 200, each edge
            // strip is 20 high and the middle band is 40.
            double bStretchZ = bStretch / 10;
            double bStretchTZ = bStretch / 5;
            double aStretchZ = aStretch / 10;

            // The base rectangle has Z index 1, under the strips at 10 and the labels at 20, so
            // its blue shows only in the two interior gaps. The same blue marks the B1/J rows of
            // the legend.
            Rectangle pit = new Rectangle
            {
                Width = aStretch,
                Height = bStretch,
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
            };

            Panel.SetZIndex(pit, 1);

            pit.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.blueColor));
            Canvas.SetLeft(pit, Tabs1);
            Canvas.SetTop(pit, Tabs1);
            canvasPanel.Children.Add(pit);

            //Размер 1 
            CreateTextBlockHorizontalDimArrow(RaysMessages.LengthB_1_2 + model.LengthB + RaysMessages.metr, Tabs1, 45, aStretch, ref canvasPanel, false);

            //Размер 3 
            CreateTextBlockVerticalDimArrow(RaysMessages.WideD + model.WideD + RaysMessages.metr, Tabs1 + aStretch + 20, Tabs1, bStretch, ref canvasPanel, true);

            // Bottom edge strip. Its green matches the F/L legend rows.
            Rectangle Lines = new Rectangle
            {
                Width = aStretch,
                Height = bStretchZ,

                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.greenColor)),
                StrokeThickness = 1
            };

            TextBlock Scm1G = TextBlockCreate(RaysMessages.scanBox);
            Panel.SetZIndex(Scm1G, 20);
            Canvas.SetLeft(Scm1G, Tabs1 + (aStretch - Scm1G.ActualWidth) / 2);
            Canvas.SetTop(Scm1G, Tabs1 + bStretch - bStretchZ + (bStretchZ - Scm1G.ActualHeight) / 2 - 2);
            canvasPanel.Children.Add(Scm1G);

            Canvas.SetLeft(Lines, Tabs1);
            Canvas.SetTop(Lines, Tabs1 + bStretch - bStretchZ);
            Panel.SetZIndex(Lines, 10);
            canvasPanel.Children.Add(Lines);

            // Top edge strip, mirroring the bottom one at Tabs1.
            Rectangle Linesw = new Rectangle
            {
                Width = aStretch,
                Height = bStretchZ,

                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.greenColor))
            };

            TextBlock Scm1Gw = TextBlockCreate(RaysMessages.scanBox);


            Panel.SetZIndex(Scm1Gw, 20);
            Canvas.SetLeft(Scm1Gw, Tabs1 + (aStretch - Scm1G.ActualWidth) / 2);
            Canvas.SetTop(Scm1Gw, Tabs1 + (bStretchZ - Scm1Gw.ActualHeight) / 2 - 2);
            canvasPanel.Children.Add(Scm1Gw);

            Canvas.SetLeft(Linesw, Tabs1);
            Canvas.SetTop(Linesw, Tabs1);
            Panel.SetZIndex(Linesw, 10);
            canvasPanel.Children.Add(Linesw);

            // The width spans the gap between the two end strips and overlaps each by 1 unit. In
            // the top offset, aStretchZ cancels out, leaving Tabs1 + (bStretch - bStretchTZ) / 2.
            // With a depth of 200 the band runs from 80 to 120, centred on the plan.
            Rectangle LinesH = new Rectangle
            {
                Width = aStretch + 2 - 2 * aStretchZ,
                Height = bStretchTZ,

                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.darkyellowColor)),
                StrokeThickness = 1
            };

            TextBlock Scm1H = TextBlockCreate(RaysMessages.scanBoxMiddle);

            Canvas.SetLeft(Scm1H, Tabs1 + (aStretch - Scm1H.ActualWidth) / 2);
            Canvas.SetTop(Scm1H, Tabs1 + (bStretch - Scm1H.ActualHeight) / 2);
            Panel.SetZIndex(Scm1H, 20);
            canvasPanel.Children.Add(Scm1H);

            Canvas.SetLeft(LinesH, Tabs1 + aStretchZ - 1);
            Canvas.SetTop(LinesH, Tabs1 + aStretchZ + (bStretch - 2 * aStretchZ - bStretchTZ) / 2);
            Panel.SetZIndex(LinesH, 10);
            canvasPanel.Children.Add(LinesH);

            // The left end strip covers the full depth. It shares Z index 10 with the edge strips
            // but is added after them, so it is drawn over their ends at the corners. Its
            // blue-green matches the E/K legend rows.
            Rectangle LinesV = new Rectangle
            {
                Width = aStretchZ,
                Height = bStretch,
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.bluegreenColor))
            };

            TextBlock ScmV = TextBlockCreate(RaysMessages.scanBoxSide);

            Canvas.SetLeft(ScmV, Tabs1 + (aStretchZ - ScmV.ActualWidth) / 2);
            Canvas.SetTop(ScmV, Tabs1 + (bStretch - ScmV.ActualHeight) / 2);
            Panel.SetZIndex(ScmV, 20);
            canvasPanel.Children.Add(ScmV);
            Canvas.SetLeft(LinesV, Tabs1);
            Canvas.SetTop(LinesV, Tabs1);
            Panel.SetZIndex(LinesV, 10);
            canvasPanel.Children.Add(LinesV);

            // Right end strip, mirroring the left one at the far end of the plan.
            Rectangle LinesVr = new Rectangle
            {
                Width = aStretchZ,
                Height = bStretch,
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.bluegreenColor))
            };

            TextBlock ScmVr = TextBlockCreate(RaysMessages.scanBoxSide);

            Canvas.SetLeft(ScmVr, Tabs1 + aStretch - aStretchZ + (aStretchZ - ScmV.ActualWidth) / 2);
            Canvas.SetTop(ScmVr, Tabs1 + (bStretch - ScmV.ActualHeight) / 2);
            Panel.SetZIndex(ScmVr, 20);
            canvasPanel.Children.Add(ScmVr);
            Canvas.SetLeft(LinesVr, Tabs1 + aStretch - aStretchZ);
            Canvas.SetTop(LinesVr, Tabs1);
            Panel.SetZIndex(LinesVr, 10);
            canvasPanel.Children.Add(LinesVr);

            // Height of each interior gap between an edge strip and the middle band. With a depth
            // of 200 it is (200 - 40 - 40) / 2 = 60, and the two inner labels are centred in those
            // gaps.
            double innerHeight = (bStretch - 2 * bStretchZ - bStretchTZ) / 2;

            TextBlock ScmInnerTop = TextBlockCreate(RaysMessages.scanBoxInner);
            Canvas.SetLeft(ScmInnerTop, Tabs1 + (aStretch - Scm1H.ActualWidth) / 2);
            Canvas.SetTop(ScmInnerTop, Tabs1 + bStretchZ + (innerHeight - ScmInnerTop.ActualHeight) / 2);
            Panel.SetZIndex(ScmInnerTop, 20);
            canvasPanel.Children.Add(ScmInnerTop);

            TextBlock ScmInnerBottom = TextBlockCreate(RaysMessages.scanBoxInner);
            Canvas.SetLeft(ScmInnerBottom, Tabs1 + (aStretch - Scm1H.ActualWidth) / 2);
            Canvas.SetTop(ScmInnerBottom, Tabs1 + bStretchZ + innerHeight + bStretchTZ + (innerHeight - ScmInnerBottom.ActualHeight) / 2);
            Panel.SetZIndex(ScmInnerBottom, 20);
            canvasPanel.Children.Add(ScmInnerBottom);

            // The extra 80 and 70 leave room for the right-hand width dimension and the bottom
            // dimensions and wind arrow. AddLegendModel later widens the canvas further for the
            // legend.
            canvasPanel.Width = Tabs1 + aStretch + 80;
            canvasPanel.Height = Tabs1 + bStretch + 70;


            if (!disableLegend)
            {
                // Each label shows model metres while its arrow spans the canvas-scaled strip. For
                // example, WideD 12 labels the edge strips 1.2 m and the middle band 2.4 m.
                CreateTextBlockVerticalDimArrow(RaysMessages.Cpatab + BMinStretch + RaysMessages.metr, Tabs, Tabs1 + bStretch - bStretchZ, bStretchZ, ref canvasPanel, true);
                CreateTextBlockVerticalDimArrow(RaysMessages.Cpatab + BMinStretch + RaysMessages.metr, Tabs, Tabs1, bStretchZ, ref canvasPanel, true);
                CreateTextBlockVerticalDimArrow(RaysMessages.Cpatab + bStretchT + RaysMessages.metr, Tabs, Tabs1 + (bStretch - bStretchTZ) / 2, bStretchTZ, ref canvasPanel, false);
                CreateTextBlockHorizontalDimArrow(RaysMessages.Cpatab + AMinStretch + RaysMessages.metr, Tabs1, Tabs1 + bStretch + 30, aStretchZ, ref canvasPanel, false);
                CreateTextBlockHorizontalDimArrow(RaysMessages.Cpatab + AMinStretch + RaysMessages.metr, Tabs1 + aStretch - aStretchZ, Tabs1 + bStretch + 30, aStretchZ, ref canvasPanel, false);
                // Places the wind arrow below the plan at its horizontal centre.
                AddWind(Tabs1 + aStretch / 2, Tabs1 + bStretch + 20, ref canvasPanel);
                // The legend starts to the right of the width dimension at the top of the canvas.
                // This class's AddLegend draws nothing for legend types other than CoordinateZone
                // and Cpnet.
                AddLegend(model, legend, Tabs1 + aStretch + 40, 0, ref canvasPanel);

            }

            return canvasPanel;
        }


        /// <summary>
        /// Builds the plan through GetModel and lays five semi-transparent bands over it across the
        /// depth, from top to bottom F5, F4, F3, F2 and F1. Each band carries its zone in Tag, and
        /// clicks are passed to eventZ1. The zone equal to SelectedZone gets a selection border.
        /// </summary>
        public override Canvas GetZoneModel(MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            double Ymin = Math.Min(model.RefHeightRidge * 2, model.LengthB);
            double aStretch = model.LengthB;
            double bStretch = model.WideD;
            EditcanvasInLoad(ref aStretch, ref bStretch);
            double bStretchZ = bStretch / 10;
            double bStretchTZ = bStretch / 5;
            double aStretchZ = aStretch / 10;

            // ZoneModel is not handled by this class's AddLegend, so the base canvas gets
            // dimensions and the wind arrow but no legend panel.
            Canvas canvasPanel = GetModel(model, TypeModelLegend.ZoneModel, false);

            var bStretchH2 = (bStretch / 2);
            var aStretchH2 = (aStretch / 2);

            Rectangle Linesf1 = new Rectangle
            {
                Width = aStretch,
                Height = bStretchZ,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.greenColor)),
                StrokeThickness = 1,
                Opacity = 0.5,
            };
            // Z index 25 puts the band above GetModel's strips and labels, and the 0.5 opacity
            // lets their colours show through.
            Panel.SetZIndex(Linesf1, 25);

            Canvas.SetLeft(Linesf1, Tabs1);
            Canvas.SetTop(Linesf1, Tabs1 + bStretch - bStretchZ);
            canvasPanel.Children.Add(Linesf1);

            // F1 is wired in every view state. In JustCalculate it is the only zone that
            // GetZoneLongitudinalForSelectBox offers.
            Linesf1.MouseLeftButtonDown += eventZ1;
            Linesf1.Tag = ZoneTypes.F1;
            Linesf1.MouseEnter += OnRectangleMouseEnter;
            Linesf1.MouseLeave += OnRectangleMouseLeave;



            //Зона I)
            if (SelectedZone == ZoneTypes.F1)
            {
                DrawSelectedBorder(Linesf1);
            }

            /////текст зона 1
            TextBlock ZoneIByh = TextBlockCreate(RaysMessages.Ibayh);
            ZoneIByh.FontSize += 2;
            ZoneIByh.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(ZoneIByh, 26);
            // The horizontal position is a fixed 30 plus half the plan width, and does not depend
            // on the label's width.
            Canvas.SetLeft(ZoneIByh, 30 + aStretchH2);
            Canvas.SetTop(ZoneIByh,
                Tabs1 + bStretch - bStretchZ - 3 + (bStretchZ - ZoneIByh.ActualHeight) / 2);
            canvasPanel.Children.Add(ZoneIByh);
            /////



            Rectangle Linesf2 = new Rectangle
            {
                Width = aStretch,
                Height = bStretchH2 - bStretchZ - (bStretchTZ/2) + 2 ,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.greenColor)),
                StrokeThickness = 1,
                Opacity = 0.2
            };
            // This band sits at Z index 24, one below the other bands, and is more transparent at
            // 0.2.
            Panel.SetZIndex(Linesf2, 24);

            // F2 fills the lower half between the middle band and the bottom strip. With a depth
            // of 200 it starts at Tabs1 + 119 and is 62 high, ending at 181, so it overlaps each
            // neighbour by about 1 unit and leaves no gap.
            Canvas.SetLeft(Linesf2, Tabs1);
            Canvas.SetTop(Linesf2, Tabs1 +bStretchH2 + bStretchTZ/2-1);
            canvasPanel.Children.Add(Linesf2);

            Linesf2.Tag = ZoneTypes.F2;
            // In JustCalculate mode F2 through F5 get no click or hover handlers, which matches
            // the single-entry zone list for that mode.
            if (openFromModule != ViewState.JustCalculate)
            {
                Linesf2.MouseLeftButtonDown += eventZ1;
                Linesf2.MouseEnter += OnRectangleMouseEnter;
                Linesf2.MouseLeave += OnRectangleMouseLeave;
            }

            if (SelectedZone == ZoneTypes.F2)
            {
                DrawSelectedBorder(Linesf2);
            }

            /////текст зона 2
            TextBlock ZoneIIByh = TextBlockCreate(RaysMessages.IIbayh);
            ZoneIIByh.FontSize += 2;
            ZoneIIByh.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(ZoneIIByh, 26);
            Canvas.SetLeft(ZoneIIByh, 30 + aStretchH2 );
            Canvas.SetTop(ZoneIIByh,
                58 + bStretchH2 + bStretchTZ / 2 +  (Linesf2.Height - ZoneIIByh.ActualHeight) / 2);
            canvasPanel.Children.Add(ZoneIIByh);
            /////




            Rectangle Linesf3 = new Rectangle
            {
                Width = aStretch,
                Height = bStretchTZ,

                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.greenColor)),
                StrokeThickness = 1,
                Opacity = 0.5
            };
            Panel.SetZIndex(Linesf3, 25);

            Canvas.SetLeft(Linesf3, Tabs1);
            // F3 covers the same span as GetModel's middle band, for example 80 to 120 with a
            // depth of 200.
            Canvas.SetTop(Linesf3, Tabs1 + (bStretch - bStretchTZ) / 2 );
            canvasPanel.Children.Add(Linesf3);

            Linesf3.Tag = ZoneTypes.F3;
            if (openFromModule != ViewState.JustCalculate)
            {
                Linesf3.MouseLeftButtonDown += eventZ1;
                Linesf3.MouseEnter += OnRectangleMouseEnter;
                Linesf3.MouseLeave += OnRectangleMouseLeave;
            }


            if (SelectedZone == ZoneTypes.F3)
            {
                DrawSelectedBorder(Linesf3);
            }

            /////текст зона 3
            TextBlock ZoneIIIByh = TextBlockCreate(RaysMessages.IIIbayh);
            ZoneIIIByh.FontSize += 2;
            ZoneIIIByh.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(ZoneIIIByh, 26);
            Canvas.SetLeft(ZoneIIIByh, 30 + aStretchH2);
            Canvas.SetTop(ZoneIIIByh,
                Tabs1 + (bStretch - bStretchTZ) / 2 + (Linesf3.Height - ZoneIIIByh.ActualHeight) / 2);
            canvasPanel.Children.Add(ZoneIIIByh);
            /////

            Rectangle Linesf4 = new Rectangle
            {
                Width = aStretch,
                Height = bStretchH2 - bStretchTZ/2 - bStretchZ + 2,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.greenColor)),
                StrokeThickness = 1,
                Opacity = 0.5
            };
            Panel.SetZIndex(Linesf4, 25);

            Canvas.SetLeft(Linesf4, Tabs1);
            // F4 mirrors F2 in the upper half. With a depth of 200 it runs from Tabs1 + 19 to 81.
            Canvas.SetTop(Linesf4, Tabs1 + bStretchZ -1);
            canvasPanel.Children.Add(Linesf4);

            Linesf4.Tag = ZoneTypes.F4;
            if (openFromModule != ViewState.JustCalculate)
            {
                Linesf4.MouseEnter += OnRectangleMouseEnter;
                Linesf4.MouseLeave += OnRectangleMouseLeave;
                Linesf4.MouseLeftButtonDown += eventZ1;
            }





            if (SelectedZone == ZoneTypes.F4)
            {
                DrawSelectedBorder(Linesf4);
            }

            /////текст зона 4
            TextBlock ZoneIVByh = TextBlockCreate(RaysMessages.IVbayh);
            ZoneIVByh.FontSize += 2;
            ZoneIVByh.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(ZoneIVByh, 26);
            Canvas.SetLeft(ZoneIVByh, 30 + aStretchH2 );
            Canvas.SetTop(ZoneIVByh,
                (Tabs1 + bStretchZ - 1) + (Linesf4.Height - ZoneIVByh.ActualHeight) / 2);
            canvasPanel.Children.Add(ZoneIVByh);
            /////


            Rectangle Linesf5 = new Rectangle
            {
                Width = aStretch,
                Height = bStretchZ,

                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.greenColor)),
                StrokeThickness = 1,
                Opacity = 0.5
            };
            Panel.SetZIndex(Linesf5, 25);

            Canvas.SetLeft(Linesf5, Tabs1);
            // F5 is the top edge strip, from Tabs1 down to Tabs1 + bStretchZ.
            Canvas.SetTop(Linesf5, Tabs1);
            canvasPanel.Children.Add(Linesf5);

            Linesf5.Tag = ZoneTypes.F5;

            if (openFromModule != ViewState.JustCalculate)
            {


                Linesf5.MouseLeftButtonDown += eventZ1;
                Linesf5.MouseEnter += OnRectangleMouseEnter;
                Linesf5.MouseLeave += OnRectangleMouseLeave;
            }


            if (SelectedZone == ZoneTypes.F5)
            {
                DrawSelectedBorder(Linesf5);
            }

            /////текст зона 5
            TextBlock ZoneVByh = TextBlockCreate(RaysMessages.Vbayh);
            ZoneVByh.FontSize += 2;
            ZoneVByh.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(ZoneVByh, 26);
            Canvas.SetLeft(ZoneVByh, 30 + aStretchH2);
            Canvas.SetTop(ZoneVByh, 
                58 + (Linesf5.Height - ZoneVByh.ActualHeight) / 2);

            canvasPanel.Children.Add(ZoneVByh);
            /////
            return canvasPanel;
        }



        /// <summary>
        /// Returns an empty canvas, in line with GetZoneCrossForSelectBox offering no cross zones.
        /// </summary>
        public override Canvas GetZoneModelCross(MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            return new Canvas();
        }

        /// <summary>
        /// Fills Cpnet for all ten roof regions: B1, E, F, H, J, K, L, M, G and I. CalulateW10,
        /// CalulateEvlatra and the legend read these entries, so this must run first.
        /// </summary>
        public override void CalulateCpe10(ref WindLoad model)
        {
            WindLoadTableShedSaddlePressure cpePressure = new WindLoadTableShedSaddlePressure();
            WindLoadTableShedSaddleSuction cpeSuction = new WindLoadTableShedSaddleSuction();

            // The ratio is passed only to the suction lookups. Because this is double division, a
            // zero HeightH2 gives infinity or NaN instead of throwing.
            double hRatio = model.HeightH1 / model.HeightH2;
            double coeffValue = 0;

            foreach (TypeRegion region in pressureRegions)
            {
                // For example, F is read from zone column B at the model's roof angle.
                coeffValue = cpePressure.Data.GetValue(GetTableType(region), model.AngleAlpha);
                // The factor is chosen by sign, and zero counts as non-negative. For example, with
                // TwoSpan a table value of -1.2 is stored as -0.84, and 0.5 as 0.35.
                if (coeffValue >= 0)
                    coeffValue = coeffValue * GetSpanKoeficientSuctions(model);
                else
                    coeffValue = coeffValue * GetSpanKoeficientPressure(model);

                // An existing entry only has its Cpnet overwritten, so its other fields, such as
                // W10, survive until CalulateW10 runs again.
                if (model.RegionResults.ContainsKey(region))
                    model.RegionResults[region].Cpnet = coeffValue;
                else
                    model.RegionResults.Add(region, new WLTRegionResult() { Cpnet = coeffValue });
            }

            foreach (TypeRegion region in suctionRegions)
            {
                // Example chain: K maps to E, which maps to column C, and the suction table is
                // read at that column, the angle and hRatio.
                coeffValue = cpeSuction.Data.GetValue(GetTableType(GetEkvivalentType(region)), model.AngleAlpha, hRatio);
                if (coeffValue >= 0)
                    coeffValue = coeffValue * GetSpanKoeficientSuctions(model);
                else
                    coeffValue = coeffValue * GetSpanKoeficientPressure(model);

                if (model.RegionResults.ContainsKey(region))
                    model.RegionResults[region].Cpnet = coeffValue;
                else
                    model.RegionResults.Add(region, new WLTRegionResult() { Cpnet = coeffValue });
            }

            //I/сторона
            coeffValue = cpeSuction.Data.GetValue(GetTableType(GetEkvivalentType(TypeRegion.I)), model.AngleAlpha, hRatio);
            if (coeffValue >= 0)
                coeffValue = coeffValue * GetSpanKoeficientSuctions(model);
            else
                coeffValue = coeffValue * GetSpanKoeficientPressure(model);

            if (model.RegionResults.ContainsKey(TypeRegion.I))
                model.RegionResults[TypeRegion.I].Cpnet = coeffValue;
            else
                model.RegionResults.Add(TypeRegion.I, new WLTRegionResult() { Cpnet = coeffValue });

            // G is read from the pressure table's CF column, with no height ratio.
            coeffValue = cpePressure.Data.GetValue(GetTableType(TypeRegion.G), model.AngleAlpha);
            if (coeffValue >= 0)
                coeffValue = coeffValue * GetSpanKoeficientSuctions(model);
            else
                coeffValue = coeffValue * GetSpanKoeficientPressure(model);

            if (model.RegionResults.ContainsKey(TypeRegion.G))
                model.RegionResults[TypeRegion.G].Cpnet = coeffValue;
            else
                model.RegionResults.Add(TypeRegion.G, new WLTRegionResult() { Cpnet = coeffValue });

        }

        /// <summary>
        /// Sets W10 on every stored region to the roof dynamic pressure times that region's Cpnet.
        /// For example, 0.8 × -0.84 gives -0.672. Only entry contents change, so enumerating the
        /// dictionary stays valid.
        /// </summary>
        public override void CalulateW10(ref WindLoad model)
        {
            foreach (KeyValuePair<TypeRegion, WLTRegionResult> resultReg in model.RegionResults)
                resultReg.Value.W10 = model.MaximumDynamicPressureRoof * resultReg.Value.Cpnet;
        }
        public override void CalulateEvlatra(ref WindLoad model)
        {
            // Clearing the old list before replacing it also empties it for any code that still
            // holds that reference.
            if (model.Evlatra.LongitudinalWind != null)
                model.Evlatra.LongitudinalWind.Clear();
            model.Evlatra.LongitudinalWind = new List<EvlatraZoneResult>();

            if (model.Evlatra.CrossWind != null)
                model.Evlatra.CrossWind.Clear();
            model.Evlatra.CrossWind = new List<EvlatraZoneResult>();

            double Ymin = Math.Min(model.RefHeightRidge * 2, model.LengthB);
            double YminH2 = Ymin / 2;
            double YminZ4 = Ymin / 4;
            double YminZ10 = Ymin / 10;
            double aMinStretch = model.LengthB / 10;
            double bMinStretch = model.WideD / 10;
            double bMinStretchZ5 = model.WideD / 5;

            // Splits the length into three pieces: an end piece of LengthB / 10, a middle piece,
            // and another end piece. For example, LengthB 30 gives 3, 24 and 3. Each piece pairs a
            // pressure region's W10 with the W10 of its suction counterpart. A zone outside F1–F5
            // leaves the list empty, and CrossWind is always left empty.
            switch (model.SelectedZoneLongitudinal)
            {
                case ZoneTypes.F1:
                case ZoneTypes.F5:
                    {
                        // The end pieces always use E with K. Like every read here, the indexer
                        // throws KeyNotFoundException if CalulateCpe10 has not stored the region.
                        model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = TypeRegion.E,
                            Length = aMinStretch,
                            Pressure = model.RegionResults[TypeRegion.E].W10,
                            Sucction = model.RegionResults[TypeRegion.K].W10

                        });
                        // For the edge zones F1 and F5, the middle piece uses F with L.
                        model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = TypeRegion.F,
                            Length = model.LengthB - (2 * aMinStretch),
                            Pressure = model.RegionResults[TypeRegion.F].W10,
                            Sucction = model.RegionResults[TypeRegion.L].W10
                        });

                        model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = TypeRegion.E,
                            Length = aMinStretch,
                            Pressure = model.RegionResults[TypeRegion.E].W10,
                            Sucction = model.RegionResults[TypeRegion.K].W10

                        });


                        break;
                    }
                case ZoneTypes.F2:
                case ZoneTypes.F4:
                    {
                        model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = TypeRegion.E,
                            Length = aMinStretch,
                            Pressure = model.RegionResults[TypeRegion.E].W10,
                            Sucction = model.RegionResults[TypeRegion.K].W10

                        });
                        // For F2 and F4, the middle piece uses the interior region B1 with J.
                        model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = TypeRegion.B1,
                            Length = model.LengthB - (2 * aMinStretch),
                            Pressure = model.RegionResults[TypeRegion.B1].W10,
                            Sucction = model.RegionResults[TypeRegion.J].W10
                        });

                        model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = TypeRegion.E,
                            Length = aMinStretch,
                            Pressure = model.RegionResults[TypeRegion.E].W10,
                            Sucction = model.RegionResults[TypeRegion.K].W10

                        });

                        break;
                    }
                case ZoneTypes.F3:
                    {
                        model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = TypeRegion.E,
                            Length = aMinStretch,
                            Pressure = model.RegionResults[TypeRegion.E].W10,
                            Sucction = model.RegionResults[TypeRegion.K].W10

                        });
                        // For the middle zone F3, the middle piece uses H with M.
                        model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = TypeRegion.H,
                            Length = model.LengthB - (2 * aMinStretch),
                            Pressure = model.RegionResults[TypeRegion.H].W10,
                            Sucction = model.RegionResults[TypeRegion.M].W10
                        });

                        model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = TypeRegion.E,
                            Length = aMinStretch,
                            Pressure = model.RegionResults[TypeRegion.E].W10,
                            Sucction = model.RegionResults[TypeRegion.K].W10

                        });

                        break;
                    }
            }
        }

        /// <summary>
        /// Only CoordinateZone and Cpnet add a legend. Any other legend type leaves the canvas and
        /// its size unchanged.
        /// </summary>
        public override void AddLegend(WindLoad model, TypeModelLegend legend, double StartX, double StartY, ref Canvas canvasPanel)
        {
            switch (legend)
            {
                case TypeModelLegend.CoordinateZone:
                    {
                        AddLegendCPE10(model, StartX, StartY, ref canvasPanel);
                        break;

                    }
                case TypeModelLegend.Cpnet:
                    {
                        AddLegendW10(model, StartX, StartY, ref canvasPanel);
                        break;

                    }
            }
        }

        public void AddLegendCPE10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            // Cpe_1 is the property name that AddLegendModel reads from each region result. No
            // unit runs are passed, and the title's second run is lowered.
            AddLegendModel(RaysMessages.Cpe_1, model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, null,
                new List<Run> { new Run(RaysMessages.Cpen_e), new Run(RaysMessages.angle) { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 } });
        }

        public void AddLegendW10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            // Reads the property named by sigmaGlobt through the surface-load converter. The
            // unit's size run is raised and the title's size run is lowered.
            AddLegendModel(RaysMessages.sigmaGlobt, model, StartX, StartY, UnitConverters.SurfaceLoadConverter2, ref canvasPanel,
                new List<Run> { new Run(RaysMessages.Fnet_sufix), new Run(RaysMessages.size) { BaselineAlignment = BaselineAlignment.TextTop, FontSize = 9 } },
                new List<Run> { new Run(RaysMessages.Fp), new Run(RaysMessages.size) { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 } });
        }

        /// <summary>
        /// Stacks a title and ten rows at StartX, StartY. Rows come in pairs, B1/J, E/K, F/L, H/M
        /// and G/I, and each pair is shaded like its area on the plan. Each value is read from
        /// RegionResults by region and by the property name in proterty, then cast to double, so
        /// all ten entries must exist.
        /// </summary>
        public void AddLegendModel(string proterty, WindLoad model, double StartX, double StartY, System.Windows.Data.IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            StackPanel mainStackPanel = new StackPanel();

            Panel.SetZIndex(mainStackPanel, 20);
            Canvas.SetLeft(mainStackPanel, StartX);
            Canvas.SetTop(mainStackPanel, StartY);

            TextBlock tableType = GetLegendBlock();
            // Without title runs, an empty title block is still added, which keeps the row
            // positions the same.
            if (title != null)
            {
                AddRunsToTextBlock(ref tableType, title);
            }

            mainStackPanel.Children.Add(tableType);

            TextBlock hText = GetLegendBlock();
            // Row text is the precision-formatted value, a region label and the converter's string
            // for the same value. Unit runs are appended after it when given.
            hText.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.B1][proterty]) + RaysMessages.hText + ConvertValueGetString((double)model.RegionResults[TypeRegion.B1][proterty], converter, RaysMessages.X, false)?.ToString();
            if (unit != null)
            {
                AddRunsToTextBlock(ref hText, unit);
            }
            hText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.blueColor));
            mainStackPanel.Children.Add(hText);

            TextBlock wbText = GetLegendBlock();
            wbText.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.J][proterty]) + RaysMessages.hText + ConvertValueGetString((double)model.RegionResults[TypeRegion.J][proterty], converter, RaysMessages.X, false)?.ToString();
            if (unit != null)
            {
                AddRunsToTextBlock(ref wbText, unit);
            }
            wbText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.blueColor));
            mainStackPanel.Children.Add(wbText);

            TextBlock hwText = GetLegendBlock();
            hwText.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.E][proterty]) + RaysMessages.hwText + ConvertValueGetString((double)model.RegionResults[TypeRegion.E][proterty], converter, RaysMessages.X, false)?.ToString();
            if (unit != null)
            {
                AddRunsToTextBlock(ref hwText, unit);
            }
            // Blue-green, like the end strips on the plan.
            hwText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.bluegreenColor));
            mainStackPanel.Children.Add(hwText);
            TextBlock wbwText = GetLegendBlock();
            wbwText.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.K][proterty]) + RaysMessages.hwText + ConvertValueGetString((double)model.RegionResults[TypeRegion.K][proterty], converter, RaysMessages.X, false)?.ToString();
            if (unit != null)
            {
                AddRunsToTextBlock(ref wbwText, unit);
            }
            wbwText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.bluegreenColor));
            mainStackPanel.Children.Add(wbwText);


            TextBlock htText = GetLegendBlock();
            htText.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.F][proterty]) + RaysMessages.htText + ConvertValueGetString((double)model.RegionResults[TypeRegion.F][proterty], converter, RaysMessages.X, false)?.ToString();
            if (unit != null)
            {
                AddRunsToTextBlock(ref htText, unit);
            }
            // Green, like the edge strips on the plan.
            htText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.greenColor));
            mainStackPanel.Children.Add(htText);
            TextBlock wbtText = GetLegendBlock();
            wbtText.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.L][proterty]) + RaysMessages.htText + ConvertValueGetString((double)model.RegionResults[TypeRegion.L][proterty], converter, RaysMessages.X, false)?.ToString();
            if (unit != null)
            {
                AddRunsToTextBlock(ref wbtText, unit);
            }
            wbtText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.greenColor));
            mainStackPanel.Children.Add(wbtText);

            TextBlock hwtText = GetLegendBlock();
            hwtText.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.H][proterty]) + RaysMessages.hwtext + ConvertValueGetString((double)model.RegionResults[TypeRegion.H][proterty], converter, RaysMessages.X, false)?.ToString();
            if (unit != null)
            {
                AddRunsToTextBlock(ref hwtText, unit);
            }
            // Dark yellow, like the middle band on the plan.
            hwtText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.darkyellowColor));
            mainStackPanel.Children.Add(hwtText);
            TextBlock wbwtText = GetLegendBlock();
            wbwtText.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.M][proterty]) + RaysMessages.hwtext + ConvertValueGetString((double)model.RegionResults[TypeRegion.M][proterty], converter, RaysMessages.X, false)?.ToString();
            if (unit != null)
            {
                AddRunsToTextBlock(ref wbwtText, unit);
            }
            wbwtText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.darkyellowColor));
            mainStackPanel.Children.Add(wbwtText);


            TextBlock hwqText = GetLegendBlock();
            hwqText.Text = RaysMessages.hwqText + ConvertValueGetString((double)model.RegionResults[TypeRegion.G][proterty], converter, RaysMessages.X, false)?.ToString();
            if (unit != null)
            {
                AddRunsToTextBlock(ref hwqText, unit);
            }
            hwqText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.purpleColor));
            mainStackPanel.Children.Add(hwqText);

            TextBlock wbwqText = GetLegendBlock();
            wbwqText.Text = RaysMessages.wbwqText + ConvertValueGetString((double)model.RegionResults[TypeRegion.I][proterty], converter, RaysMessages.X, false)?.ToString();
            if (unit != null)
            {
                AddRunsToTextBlock(ref wbwqText, unit);
            }
            wbwqText.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(RaysMessages.purpleColor));
            mainStackPanel.Children.Add(wbwqText);


            canvasPanel.Children.Add(mainStackPanel);
            // Measuring and arranging here makes ActualWidth and ActualHeight valid now, before
            // any layout pass, so the canvas can be resized from them.
            mainStackPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            mainStackPanel.Arrange(new Rect(mainStackPanel.DesiredSize));
            if (mainStackPanel.ActualHeight > canvasPanel.Height)
            {
                // A canvas shorter than the legend is grown to the legend's height plus its top
                // offset.
                canvasPanel.Height = mainStackPanel.ActualHeight + StartY;
            }
            // The canvas width was fixed before the legend existed, so the legend's width is added
            // to it.
            canvasPanel.Width += mainStackPanel.ActualWidth;
        }

        public override List<ListItemData> GetZoneLongitudinalForSelectBox(ViewState openFromModule, WindLoad model = null)
        {
            // In JustCalculate mode only F1 is offered, matching GetZoneModel, which wires clicks
            // on F2–F5 only in other modes.
            if (openFromModule == ViewState.JustCalculate)
            {
                return new List<ListItemData>()
                {
                new ListItemData() { Value = ZoneTypes.F1, DisplayValue =  ZoneTypes.F1, ToolTip= ZoneTypes.F1},
                };
            }
            return new List<ListItemData>()
            {
                new ListItemData() { Value = ZoneTypes.F1, DisplayValue =  ZoneTypes.F1, ToolTip= ZoneTypes.F1},
                new ListItemData() { Value = ZoneTypes.F2, DisplayValue =  ZoneTypes.F2, ToolTip= ZoneTypes.F2},
                new ListItemData() { Value = ZoneTypes.F3, DisplayValue =  ZoneTypes.F3, ToolTip= ZoneTypes.F3},
                new ListItemData() { Value = ZoneTypes.F4, DisplayValue =  ZoneTypes.F4, ToolTip= ZoneTypes.F4},
                new ListItemData() { Value = ZoneTypes.F5, DisplayValue =  ZoneTypes.F5, ToolTip= ZoneTypes.F5}
            };
        }

        public override List<ListItemData> GetZoneCrossForSelectBox(ViewState OpenFromModule)
        {
            // No cross-wind zones exist for this roof type, so the list is empty.
            return new List<ListItemData>();
        }
    }
}
