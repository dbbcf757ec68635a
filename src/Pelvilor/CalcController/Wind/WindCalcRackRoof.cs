/*
 * Computes wind coefficients and loads for a multi-span roof and draws its plan views in WPF. The
 * calculation runs through one WindLoad object. CalulateCpe10 fills RegionResults from a
 * country-specific table, CalulateCpi10 sets Cpi10 and Cp10, CalulateW10 scales Cp10 by the roof's
 * peak dynamic pressure, and CalulateEvlatra turns W10 into strip lengths with pressure and
 * suction. Each step reads what the previous one wrote, so they must run in that order. The
 * drawing methods build Canvas trees in drawing units, the zone pickers lay clickable overlays on
 * a base drawing, and AddLegend picks one of three legend layouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using System.Windows.Media;
using System.Windows.Data;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Wind load calculation and drawing for the rack roof. It fills Cpe10, Cpi10, Cp10 and W10 per
    /// roof region, computes per-zone pressure and suction, and builds WPF plan drawings.
    /// </summary>
    public class WindCalcRackRoof : WindCalcBase
    {
        /// <summary>
        /// These regions are the ones CalulateCpi10 and CalulateW10 walk through. Each one must
        /// already be a key in RegionResults.
        /// </summary>
        private List<TypeRegion> loadRegionsW10 = new List<TypeRegion>()
            {
                TypeRegion.A,
                TypeRegion.D,
                TypeRegion.F,
                TypeRegion.G,
                TypeRegion.H,
                TypeRegion.I,
                TypeRegion.I_1,
                TypeRegion.I_2,
                TypeRegion.J,
                TypeRegion.J_1,
                TypeRegion.J_2,
                TypeRegion.J_x,
                TypeRegion.K,
                TypeRegion.L,
                TypeRegion.N_1,
                TypeRegion.N_2,
                TypeRegion.N_3,
                TypeRegion.N_4,
                TypeRegion.N_5,
                TypeRegion.O_1,
                TypeRegion.O_y,
                TypeRegion.P_x
            };

        /// <summary>
        /// Nothing to set up beyond the base class. The region list is initialized inline, and
        /// maxModelWidth, used by the drawings, is inherited.
        /// </summary>
        public WindCalcRackRoof() : base()
        {
        }

        /// <summary>
        /// Koeficient phi pro uhel 180 stupnu
        /// </summary>
        public double GetSpanKoeficientPhi180(WindLoad model)
        {
            // The default label sits on the Simple case, so any span type not listed also gets
            // factor 1.
            switch (model.SpanType)
            {
                // Within this class the factor is used only by CalulateCpe10, which multiplies the
                // Phi180 values of regions F, K and N_3 by it. Example: a table value of -1.2
                // stores -0.96 for SymetricFinish, -0.72 for Countertop and -1.2 for Simple.
                case RadioButtonsMultiSpanRoof.SymetricFinish:
                    return 0.8;
                case RadioButtonsMultiSpanRoof.Countertop:
                    return 0.6;
                default:
                case RadioButtonsMultiSpanRoof.Simple:
                    return 1;
            }
        }
         
        /// <summary>
        /// Aplikovani koeficientu phi pro uhel 0 stupnu
        /// </summary>
        public double ApplySpanKoeficientPhi0(WindLoad model, double Cpe)
        {
            // For the three known span types, a positive Cpe is replaced by a fixed -0.4. A
            // non-positive Cpe is scaled by 0.6 (Simple, Countertop) or 0.8 (SymetricFinish).
            // Example: -1.0 becomes -0.6 or -0.8, and 0 stays 0. Any other span type gets Cpe back
            // unchanged.
            if (Cpe > 0)
            {
                // A Cpe of exactly 0 does not enter this branch, so the -0.4 replacement applies
                // only to strictly positive values. A positive Cpe with an unlisted span type
                // leaves the switch and reaches the final return.
                switch (model.SpanType)
                {
                    case RadioButtonsMultiSpanRoof.Simple:
                    case RadioButtonsMultiSpanRoof.Countertop:
                    case RadioButtonsMultiSpanRoof.SymetricFinish:
                        return -0.4;
                }
            }
            else
            {
                // Scaling keeps the sign, so a negative Cpe stays negative and only shrinks in
                // size.
                switch (model.SpanType)
                {
                    case RadioButtonsMultiSpanRoof.Simple:
                    case RadioButtonsMultiSpanRoof.Countertop:
                        return 0.6 * Cpe;
                    case RadioButtonsMultiSpanRoof.SymetricFinish:
                        return 0.8 * Cpe;
                }
            }
            // Shared exit for span types that no case in the active branch names.
            return Cpe;
        }

        /// <summary>
        /// Draws the roof plan with its edge band along the lower side. The drawing holds the roof
        /// rectangle, a band of depth C across the full width with end corners of length E, the Phi
        /// text in the free area, dimension labels, the wind arrow and the legend. For most legend
        /// types it then nests a second drawing of the same roof below the first, so one call can
        /// return two stacked plans.
        /// </summary>
        public override Canvas GetModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            // The reference size is min(2 × ridge height, B) in real millimetres. h4 and h10 keep
            // real values for the dimension labels, and MaxHeight is then rescaled to drawing
            // units.
            double MaxHeight = Math.Min(model.RefHeightRidge * 2, model.LengthB);

            // Left and top margins in drawing units. Every element is offset by them, and the B
            // label (15 above the roof) and the C label (15 left of it) fall inside them.
            double Width = 75;
            double Height = 40;
            Canvas canvas = new Canvas();
            double modelLengthB = model.LengthB;
            double modelWideD = model.WideD;
            // The drawn sizes are copies passed by ref, so anything this call changes affects only
            // the drawing. The B= and D= labels still print model.LengthB and model.WideD.
            Extensions.CheckSizeMinMaxLimit(ref modelLengthB, ref modelWideD);
            var h = MaxHeight;
            // h4 and h10 are E and C in real millimetres. Example: ridge height 5000 and B = 30000
            // give h = min(10000, 30000) = 10000, so E = 2500 and C = 1000.
            var h4 = h / 4;
            var h10 = h / 10;
            // Converts to drawing scale with the ratio of drawn to real depth, then clamps to
            // between 150 and maxModelWidth. Example: real size 10000 with D = 20000 drawn as 400
            // gives 200, so height_4 = 50 and height_10 = 20. A zero WideD makes this value
            // non-finite.
            MaxHeight = modelWideD * MaxHeight / model.WideD;
            // The lower bound is applied first, so if maxModelWidth were below 150 the final value
            // would be maxModelWidth.
            MaxHeight = Math.Max(MaxHeight, 150);
            MaxHeight = Math.Min(MaxHeight, maxModelWidth);
            // height_4 is the drawn corner length E and height_10 the drawn band depth C.
            // GetZoneModel recomputes both the same way so that its overlays line up with this
            // drawing.
            var height_4 = MaxHeight / 4;
            var height_10 = MaxHeight / 10;
            // The roof outline uses the drawn B × D and is placed at the two margins.
            Rectangle rectangle = new Rectangle
            {
                Width = modelLengthB,
                Height = modelWideD,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f9feff")),
                StrokeThickness = 1,
            };

            Panel.SetZIndex(rectangle, 1);
            Canvas.SetLeft(rectangle, Width);
            Canvas.SetTop(rectangle, Height);
            canvas.Children.Add(rectangle);

            // Each label prints real millimetres, while its span argument is the drawn length. The
            // D label gets the extra true argument, as do the other labels in this class that sit
            // beside a vertical edge.
            AddTextTo(this, "B=" + model.LengthB.ToString() + " mm", Width, Height - 15, modelLengthB, ref canvas);
            AddTextTo(this, "D=" + model.WideD.ToString() + " mm", Width + modelLengthB + 20, Height, modelWideD, ref canvas, true);


            // Stacking order: the roof is at Z 1, the full-width band at 8, the corner rectangles
            // at 10 over the band, and the texts at 20 above all of them.
            Rectangle rect = new Rectangle
            {
                Width = height_4,
                Height = height_10,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#d7e9ec")),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };


            // The left corner text is centred in its corner: its left edge is Width plus half of
            // the corner length the text does not use. Example: height_4 = 50 and a text 20 wide
            // give left = 75 + 15 = 90.
            TextBlock tbF = SetPhiText(this, ZonesPhiTypes.S);
            Panel.SetZIndex(tbF, 20);
            Canvas.SetLeft(tbF, Width + (height_4 - tbF.ActualWidth) / 2);
            // Vertical position: the lower roof edge minus the band depth, plus half of the band
            // depth the text does not fill, then lifted by 2 units.
            Canvas.SetTop(tbF, Height + modelWideD - height_10 + (height_10 - tbF.ActualHeight) / 2 - 2);
            canvas.Children.Add(tbF);

            // The corner shares the band's top edge at Height + D - height_10, so it covers the
            // left end of the band added later.
            Canvas.SetLeft(rect, Width);
            Canvas.SetTop(rect, Height + modelWideD - height_10);
            Panel.SetZIndex(rect, 10);
            canvas.Children.Add(rect);

            Rectangle rect2 = new Rectangle
            {
                Width = height_4 + 1,
                Height = height_10,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#d7e9ec")),
                StrokeThickness = 1
            };

            // Same centring as the left text, shifted right by B - height_4 so that it lands over
            // the right corner.
            TextBlock tbF2 = SetPhiText(this, ZonesPhiTypes.S);
            Panel.SetZIndex(tbF2, 20);
            Canvas.SetLeft(tbF2, Width + modelLengthB - height_4 + (height_4 - tbF2.ActualWidth) / 2);
            Canvas.SetTop(tbF2, Height + modelWideD - height_10 + (height_10 - tbF.ActualHeight) / 2 - 2);
            canvas.Children.Add(tbF2);

            // Shifted left by one and widened by one, so the right edge lands exactly on the roof
            // edge: left = W + B - h4 - 1 and width h4 + 1 give W + B.
            Canvas.SetLeft(rect2, Width + modelLengthB - height_4 - 1);
            Canvas.SetTop(rect2, Height + modelWideD - height_10);
            Panel.SetZIndex(rect2, 10);
            canvas.Children.Add(rect2);

            // The band spans the whole drawn width at the corners' height. Only the part between
            // the corners shows its own fill and Ef text.
            Rectangle rect3 = new Rectangle
            {
                Width = modelLengthB,
                Height = height_10,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e9edd7")),
                StrokeThickness = 1
            };

            // Centred across the full width, which puts the Ef text midway between the two corner
            // texts.
            TextBlock tbF3 = SetPhiText(this, ZonesPhiTypes.Ef);
            Panel.SetZIndex(tbF3, 20);
            Canvas.SetLeft(tbF3, Width + (modelLengthB - tbF3.ActualWidth) / 2);
            Canvas.SetTop(tbF3, Height + modelWideD - height_10 + (height_10 - tbF.ActualHeight) / 2 - 2);
            canvas.Children.Add(tbF3);

            Panel.SetZIndex(rect3, 8);
            Canvas.SetLeft(rect3, Width);
            Canvas.SetTop(rect3, Height + modelWideD - height_10);
            canvas.Children.Add(rect3);

            // Centred in the part of the roof above the band by halving the free depth D -
            // height_10 minus the text height. Example: D = 400, height_10 = 20 and a text 16 high
            // give top = 40 + 182 = 222.
            TextBlock tbF11 = SetPhiText(this, CenterPhiTypes.Phi);
            Canvas.SetLeft(tbF11, Width + (modelLengthB - tbF11.ActualWidth) / 2);
            Panel.SetZIndex(tbF11, 20);
            Canvas.SetTop(tbF11, Height + (modelWideD - height_10 - tbF11.ActualHeight) / 2);
            canvas.Children.Add(tbF11);



            // The canvas leaves 80 to the right of the roof for the D label and legend offset, and
            // 90 below it for the E labels and arrow. The legend and the nested drawing may change
            // both sizes again.
            canvas.Width = Width + modelLengthB + 80;
            canvas.Height = Height + modelWideD + 90;

            // disableLegend also skips the C and E dimension labels and the wind arrow, not only
            // the legend table.
            if (!disableLegend)
            {
                // The labels print the real-millimetre sizes h10 and h4, while the marked lengths
                // use the scaled height_10 and height_4.
                AddTextTo(this, "C=" + h10.ToString() + " mm", Width - 15, Height + modelWideD - height_10, height_10, ref canvas, true);
                AddTextTo(this, "E=" + h4.ToString() + " mm", Width, Height + modelWideD + 20, height_4, ref canvas);
                AddTextTo(this, "E=" + h4.ToString() + " mm", Width + modelLengthB - height_4, Height + modelWideD + 20, height_4, ref canvas);
                // The arrow is centred on the roof width, 15 below its lower edge, just above the
                // E labels at 20 below.
                AddWindArrow(Width + modelLengthB / 2, Height + modelWideD + 15, ref canvas);
                // The legend starts 40 right of the roof at the canvas top, and AddLegend picks
                // its content from the legend type.
                AddLegend(model, legend, Width + modelLengthB + 40, 0, ref canvas);
            }


            // Recursion depth is one. The nested call always passes a legend type that this
            // condition excludes, so it never builds a third drawing.
            if (legend != TypeModelLegend.NotLegend
                 && legend != TypeModelLegend.PhiFrame
                && legend != TypeModelLegend.PhiRackWallFirstHalf
                 && legend != TypeModelLegend.PhiRackWallSecondHalf)
            {
                // The lower drawing is a complete canvas from a nested call with the same model
                // and the same disableLegend flag, so turning legends off affects both drawings.
                Canvas secondCanvas;
                // The legend of the lower drawing follows from the upper one: PhiRackWallZ pairs
                // with FirstHalf, PhiRackWallY with SecondHalf, and any other type with PhiFrame.
                switch (legend)
                {
                    case TypeModelLegend.PhiRackWallZ:
                        // PhiRackWallZ shows Cpi10 in the Sec layout on top, and FirstHalf shows
                        // Cpi10 in the Model layout below.
                        secondCanvas = GetModel(model, TypeModelLegend.PhiRackWallFirstHalf, disableLegend);
                        break;
                    case TypeModelLegend.PhiRackWallY:
                        // PhiRackWallY shows W10 in the Sec layout on top, and SecondHalf shows
                        // W10 in the Model layout below.
                        secondCanvas = GetModel(model, TypeModelLegend.PhiRackWallSecondHalf, disableLegend);
                        break;
                    default:
                        // Every other type reaching this switch, including the R-layout types,
                        // gets the Cpe10 Model legend in the lower drawing unless disableLegend is
                        // set.
                        secondCanvas = GetModel(model, TypeModelLegend.PhiFrame, disableLegend);
                        break;
                }

                // The lower drawing is a child canvas at the left edge, 60 below the upper roof's
                // lower edge. Example: Height 40 and D = 400 put it at top 500, and the doubled
                // height is (40 + 400 + 90) × 2 = 1060.
                Canvas.SetLeft(secondCanvas, 0);
                Canvas.SetTop(secondCanvas, Height + modelWideD + 60);
                // Both size assignments replace any width or height set earlier, including growth
                // from the upper legend. The extra 100 over the single-drawing width leaves room
                // for the lower legend.
                canvas.Width = Width + modelLengthB + 180;
                // The canvas holds two drawings stacked vertically, so its height is doubled and
                // its width grows to leave room for the second legend.
                canvas.Height = (Height + modelWideD + 90) * 2;
                canvas.Children.Add(secondCanvas);
            }
            return canvas;
        }

        /// <summary>
        /// Vytvoření modelu se šípkou
        /// </summary>
        public override Canvas GetRotateModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            // Unlike GetModel, the reference size here is min(2 × ridge height, D). Example: ridge
            // height 5000 and D = 8000 give 8000, so h2 = 4000, h4 = 2000 and h10 = 800.
            double MaxHeight = Math.Min(model.RefHeightRidge * 2, model.WideD);

            double Width = 75;
            double Height = 40;
            Canvas canvas = new Canvas();
            double modelLengthB = model.LengthB;
            double modelWideD = model.WideD;
            Extensions.CheckSizeMinMaxLimit(ref modelLengthB, ref modelWideD);

            var h = MaxHeight;
            var h2 = h / 2;
            var h4 = h / 4;
            var h10 = h / 10;
            // Unlike GetModel, the scaled size here has only a lower limit of 150 and no clamp to
            // maxModelWidth.
            MaxHeight = modelWideD * MaxHeight / model.WideD;
            MaxHeight = Math.Max(MaxHeight, 150);
            // Three drawn lengths: height_10 is the strip width along the left edge, height_4 the
            // corner height, and height_2 the width of the second area.
            var height_4 = MaxHeight / 4;
            var height_10 = MaxHeight / 10;
            var height_2 = MaxHeight / 2;

            // Same roof outline as GetModel with a different fill.
            Rectangle rectangle = new Rectangle
            {
                Width = modelLengthB,
                Height = modelWideD,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#dceced")),
                StrokeThickness = 1,
            };

            Panel.SetZIndex(rectangle, 1);
            Canvas.SetLeft(rectangle, Width);
            Canvas.SetTop(rectangle, Height);
            canvas.Children.Add(rectangle);

            AddTextTo(this, "B=" + model.LengthB.ToString() + " mm", Width, Height - 15, modelLengthB, ref canvas);
            AddTextTo(this, "D=" + model.WideD.ToString() + " mm", Width + modelLengthB + 20, Height, modelWideD, ref canvas, true);


            // The upper left corner, height_10 wide and height_4 tall, lies over the top of the
            // left strip.
            Rectangle rect = new Rectangle
            {
                Width = height_10,
                Height = height_4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#d7e9ec")),
                StrokeThickness = 1
            };


            TextBlock tbF = SetPhiText(this, ZonesPhiTypes.Vc);
            tbF.FontSize = 12;

            // Prime marks tell the two Vc corner areas apart: one prime for the upper corner and
            // two for the lower one.
            tbF.Inlines.Add(new Run("'")
            {
                BaselineAlignment = BaselineAlignment.TextBottom,
                FontSize = 9,

            });
            Panel.SetZIndex(tbF, 20);
            // Centred in the corner: horizontally within height_10 and vertically within height_4
            // below the roof's top edge.
            Canvas.SetLeft(tbF, Width + (height_10 - tbF.ActualWidth) / 2);
            Canvas.SetTop(tbF, Height + (height_4 - tbF.ActualHeight) / 2);
            canvas.Children.Add(tbF);

            // Stacking depends on the Z index alone, so the text (20) stays above the corner (10)
            // whatever order they are added in.
            Panel.SetZIndex(rect, 10);
            Canvas.SetLeft(rect, Width);
            Canvas.SetTop(rect, Height);
            canvas.Children.Add(rect);

            Rectangle rect2 = new Rectangle
            {
                Width = height_10,
                Height = height_4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#d7e9ec")),
                StrokeThickness = 1
            };

            TextBlock tbF2 = SetPhiText(this, ZonesPhiTypes.Vc);
            tbF2.FontSize = 12;
            tbF2.Inlines.Add(new Run("''")
            {
                BaselineAlignment = BaselineAlignment.TextBottom,
                FontSize = 9,

            });
            Panel.SetZIndex(tbF2, 20);
            Canvas.SetLeft(tbF2, Width + (height_10 - tbF2.ActualWidth) / 2);
            // The lower corner ends on the roof's lower edge: its top is Height + D - height_4,
            // and the text is centred inside it.
            Canvas.SetTop(tbF2, Height + modelWideD - height_4 + (height_4 - tbF2.ActualHeight) / 2);
            canvas.Children.Add(tbF2);

            Panel.SetZIndex(rect2, 10);
            Canvas.SetLeft(rect2, Width);
            Canvas.SetTop(rect2, Height + modelWideD - height_4);
            canvas.Children.Add(rect2);

            // A strip height_10 wide runs over the full depth along the left edge. At Z 9 it lies
            // under both corners (Z 10), so only its middle part shows the Vb fill.
            Rectangle rect3 = new Rectangle
            {
                Width = height_10,
                Height = modelWideD,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e9edd7")),
                StrokeThickness = 1
            };

            // The Vb text sits at Z 15, above the strip and corners but below the Z 20 texts,
            // centred in the strip over the whole depth.
            TextBlock tbF3 = SetPhiText(this, ZonesPhiTypes.Vb);

            Panel.SetZIndex(tbF3, 15);
            Canvas.SetLeft(tbF3, Width + (height_10 - tbF3.ActualWidth) / 2);
            Canvas.SetTop(tbF3, Height + (modelWideD - tbF3.ActualHeight) / 2);
            canvas.Children.Add(tbF3);

            Panel.SetZIndex(rect3, 9);
            Canvas.SetLeft(rect3, Width);
            Canvas.SetTop(rect3, Height);
            canvas.Children.Add(rect3);

            // The second area is height_2 wide from the left edge and covers the full depth. At Z
            // 5 it lies under the strip, so the visible part is height_2 - height_10 wide.
            Rectangle rect4 = new Rectangle
            {
                Width = height_2,
                Height = modelWideD,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e1eecd")),
                StrokeThickness = 1
            };

            // Centred in the visible part of the second area, between Width + height_10 and Width
            // + height_2. Example: height_10 = 15, height_2 = 75 and a text 30 wide give left = 75
            // + 15 + 15 = 105.
            var tb11V = SetPhiText(this, CenterPhiTypes.Hodnota);
            Panel.SetZIndex(tb11V, 8);
            Canvas.SetLeft(tb11V, Width + height_10 + (height_2 - height_10 - tb11V.ActualWidth) / 2);
            Canvas.SetTop(tb11V, Height + (modelWideD - tb11V.ActualHeight) / 2);
            canvas.Children.Add(tb11V);

            Panel.SetZIndex(rect4, 5);
            Canvas.SetLeft(rect4, Width);
            Canvas.SetTop(rect4, Height);
            canvas.Children.Add(rect4);

            // Centred in the rest of the roof to the right of the second area, over the width B -
            // height_2.
            var tb11F = SetPhiText(this, CenterPhiTypes.Uhel);
            Canvas.SetLeft(tb11F, Width + height_2 + (modelLengthB - height_2 - tb11F.ActualWidth) / 2);
            Canvas.SetTop(tb11F, Height + (modelWideD - tb11F.ActualHeight) / 2);
            Panel.SetZIndex(tb11F, 20);
            canvas.Children.Add(tb11F);



            // The margins are smaller than in GetModel: 50 to the right of the roof and 80 below
            // it.
            canvas.Width = Width + modelLengthB + 50;
            canvas.Height = Height + modelWideD + 80;

            if (!disableLegend)
            {
                // The C and 3/8L1 labels go below the roof at 20 and 45 under its lower edge. The
                // two corner labels go 15 left of the roof, beside each corner.
                AddTextTo(this, "C=" + h10.ToString() + " mm", Width, Height + modelWideD + 20, height_10, ref canvas);
                // The labels show real-millimetre values (h10, h2, h4), while the drawn spans use
                // the scaled sizes.
                AddTextTo(this, "3/8L1=" + h2.ToString() + " mm", Width, Height + modelWideD + 45, height_2, ref canvas);
                AddTextTo(this, "C=" + h4.ToString() + " mm", Width - 15, Height, height_4, ref canvas, true);
                AddTextTo(this, "C'=" + h4.ToString() + " mm", Width - 15, Height + modelWideD - height_4, height_4 - 1, ref canvas, true);
                // The arrow is placed 20 left of the roof at half its drawn depth.
                AddRotateWindArrow(Width - 20, Height + modelWideD / 2, ref canvas);
                AddLegend(model, legend, Width + modelLengthB + 40, 0, ref canvas);
            }

            // Unlike GetModel, no second drawing is nested here, whatever the legend type.
            return canvas;
        }
        /// <summary>
        /// Builds the zone picker for the first plan. It draws the GetModel plan without a legend,
        /// repeats the corner and band shapes along the top edge, and adds three half-transparent
        /// rectangles: zone A (lower band), B (middle) and C (upper band). Each rectangle forwards
        /// left clicks to eventZ1 with its zone in Tag. openFromModule changes nothing in this
        /// method, so all three zones react to clicks.
        /// </summary>
        public override Canvas GetZoneModel(MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            // The scale is recomputed exactly as in GetModel so that the overlays line up with the
            // base drawing. A change to one calculation must be made in both.
            double MaxHeight = Math.Min(model.RefHeightRidge * 2, model.LengthB);
            double Width = 75;
            double Height = 40;
            double modelLengthB = model.LengthB;
            double modelWideD = model.WideD;
            Extensions.CheckSizeMinMaxLimit(ref modelLengthB, ref modelWideD);

            MaxHeight = modelWideD * MaxHeight / model.WideD;
            MaxHeight = Math.Max(MaxHeight, 150);
            MaxHeight = Math.Min(MaxHeight, maxModelWidth);
            var height_4 = MaxHeight / 4;
            var height_10 = MaxHeight / 10;
            // The base drawing is requested with NotLegend, so it carries no legend and no nested
            // second drawing. The clickable zone overlays are then added on top.
            Canvas canvas = GetModel(model, TypeModelLegend.NotLegend);
            // The upper left corner repeats GetModel's lower corners along the top edge, with the
            // roof's own fill.
            Rectangle rect = new Rectangle
            {
                Width = height_4,
                Height = height_10,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f9feff")),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            TextBlock tb = SetPhiText(this, ZonesPhiTypes.S);
            Panel.SetZIndex(tb, 20);
            // Placed like GetModel's lower corner texts, measured from the top edge instead:
            // Height plus the centring offset, minus 2.
            Canvas.SetLeft(tb, Width + (height_4 - tb.ActualWidth) / 2);
            Canvas.SetTop(tb, Height + (height_10 - tb.ActualHeight) / 2 - 2);
            canvas.Children.Add(tb);

            Canvas.SetLeft(rect, Width);
            Canvas.SetTop(rect, Height);
            Panel.SetZIndex(rect, 10);
            canvas.Children.Add(rect);

            Rectangle rect2 = new Rectangle
            {
                Width = height_4 + 1,
                Height = height_10,
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f9feff")),
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1
            };

            TextBlock tb1 = SetPhiText(this, ZonesPhiTypes.S);
            Panel.SetZIndex(tb1, 20);
            Canvas.SetLeft(tb1, Width + modelLengthB - height_4 + (height_4 - tb1.ActualWidth) / 2);
            Canvas.SetTop(tb1, Height + (height_10 - tb.ActualHeight) / 2 - 2);
            canvas.Children.Add(tb1);

            // Shifted left and widened by one like GetModel's lower right corner, so that it ends
            // on the roof edge.
            Canvas.SetLeft(rect2, Width + modelLengthB - height_4 - 1);
            Canvas.SetTop(rect2, Height);
            Panel.SetZIndex(rect2, 10);
            canvas.Children.Add(rect2);

            // The upper band uses the fill that GetModel gives its corners.
            Rectangle rect3 = new Rectangle
            {
                Width = modelLengthB,
                Height = height_10,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#d7e9ec")),
                StrokeThickness = 1
            };

            TextBlock tbF3 = SetPhiText(this, ZonesPhiTypes.Ef);
            Panel.SetZIndex(tbF3, 20);
            Canvas.SetLeft(tbF3, Width + (modelLengthB - tbF3.ActualWidth) / 2);
            Canvas.SetTop(tbF3, Height + (height_10 - tb.ActualHeight) / 2 - 2);
            canvas.Children.Add(tbF3);

            Panel.SetZIndex(rect3, 8);
            Canvas.SetLeft(rect3, Width);
            Canvas.SetTop(rect3, Height);
            canvas.Children.Add(rect3);

            // Half the drawn width. Each zone label starts 30 left of this point instead of being
            // centred on its measured width.
            var modelLengthB2 = modelLengthB / 2;

            Rectangle tRect1 = new Rectangle
            {
                Width = modelLengthB,
                Height = height_10,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f4fffd")),
                StrokeThickness = 1,
                Opacity = 0.5,

            };
            // The zone overlays sit at Z 24 to 26, above every element of the base drawing. Their
            // partial opacity lets the base drawing show through.
            Panel.SetZIndex(tRect1, 25);
            // Zone A covers the lower band, in the same place as the base drawing's band.
            Canvas.SetLeft(tRect1, Width);
            Canvas.SetTop(tRect1, Height + modelWideD - height_10);
            canvas.Children.Add(tRect1);

            // registrace handleru
            tRect1.MouseLeftButtonDown += eventZ1;
            // The Tag holds the zone that the click handler receives through the sender.
            tRect1.Tag = ZoneTypes.A;
            // The hover handlers are inherited and are attached to every zone rectangle in this
            // method.
            tRect1.MouseEnter += OnRectangleMouseEnter;
            tRect1.MouseLeave += OnRectangleMouseLeave;
            // Only the rectangle matching the current selection gets the selected border.
            if (SelectedZone == ZoneTypes.A)
                SetSelectedBorder(this, tRect1);
            // Zone labels are 2 points larger than the default Phi text, bold, and at Z 26 above
            // every overlay.
            TextBlock ztb1 = SetPhiText(this, ZonesPhiTypes.NasavekUpper);
            ztb1.FontSize = ztb1.FontSize + 2;
            ztb1.FontWeight = FontWeights.Bold;


            Panel.SetZIndex(ztb1, 26);
            Canvas.SetLeft(ztb1, Width - 30 + modelLengthB2);
            // Vertically centred in the lower band and lifted by 3 units.
            Canvas.SetTop(ztb1, Height + modelWideD - height_10 - 3 + (height_10 - ztb1.ActualHeight) / 2);
            canvas.Children.Add(ztb1);

            // The middle zone is one unit taller than the gap between the two bands (D - 2 ×
            // height_10 + 1), so its border overlaps the neighbouring bands instead of leaving a
            // gap.
            Rectangle tRect2 = new Rectangle
            {
                Width = modelLengthB,
                Height = modelWideD - (height_10 * 2) + 1,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc")),
                StrokeThickness = 1,
                Opacity = 0.2
            };
            Panel.SetZIndex(tRect2, 24);
            Canvas.SetLeft(tRect2, Width);
            // Starts right under the upper band at Height + height_10.
            Canvas.SetTop(tRect2, Height + height_10);
            canvas.Children.Add(tRect2);

            // registrace handleru
            tRect2.MouseLeftButtonDown += eventZ1;
            tRect2.Tag = ZoneTypes.B;
            tRect2.MouseEnter += OnRectangleMouseEnter;
            tRect2.MouseLeave += OnRectangleMouseLeave;
            if (SelectedZone == ZoneTypes.B)
                SetSelectedBorder(this, tRect2);

            TextBlock ztb2 = SetPhiText(this, ZonesPhiTypes.NasavekLower);
            ztb2.FontSize = ztb2.FontSize + 2;
            ztb2.FontWeight = FontWeights.Bold;

            Panel.SetZIndex(ztb2, 26);
            Canvas.SetLeft(ztb2, Width - 30 + modelLengthB2);
            // Centred vertically in the middle area between the two bands.
            Canvas.SetTop(ztb2, Height + height_10 + (modelWideD - (height_10 * 2) - ztb2.ActualHeight) / 2);
            canvas.Children.Add(ztb2);

            Rectangle tRect3 = new Rectangle
            {
                Width = modelLengthB,
                Height = height_10,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc")),
                StrokeThickness = 1,
                Opacity = 0.5
            };

            Panel.SetZIndex(tRect3, 25);
            Canvas.SetLeft(tRect3, Width);
            // Zone C covers the upper band, over the shapes repeated there above.
            Canvas.SetTop(tRect3, Height);
            canvas.Children.Add(tRect3);

            // registrace handleru
            tRect3.MouseLeftButtonDown += eventZ1;
            tRect3.Tag = ZoneTypes.C;
            tRect3.MouseEnter += OnRectangleMouseEnter;
            tRect3.MouseLeave += OnRectangleMouseLeave;
            if (SelectedZone == ZoneTypes.C)
                SetSelectedBorder(this, tRect3);
            TextBlock ztb3 = SetPhiText(this, ZonesPhiTypes.NasavekUpper2);
            ztb3.FontSize = ztb3.FontSize + 2;
            ztb3.FontWeight = FontWeights.Bold;

            Panel.SetZIndex(ztb3, 26);
            Canvas.SetLeft(ztb3, Width - 30 + modelLengthB2);
            Canvas.SetTop(ztb3, Height - 2 + (height_10 - ztb1.ActualHeight) / 2);
            canvas.Children.Add(ztb3);

            return canvas;
        }

        /// <summary>
        /// Builds the zone picker for the rotated plan on top of GetRotateModel without a legend.
        /// Zone A is a band of height height_4 along the lower edge, C a band of the same height
        /// along the top edge, and B the area between them, all spanning the full drawn width. The
        /// A and C bands line up vertically with the two Vc corners of the base drawing.
        /// </summary>
        public override Canvas GetZoneModelCross(MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            // The scale is recomputed as in GetRotateModel, with only the lower bound. The bands
            // need only height_4.
            double MaxHeight = Math.Min(model.RefHeightRidge * 2, model.WideD);
            double Width = 75;
            double Height = 40;
            double modelLengthB = model.LengthB;
            double modelWideD = model.WideD;
            Extensions.CheckSizeMinMaxLimit(ref modelLengthB, ref modelWideD);
            MaxHeight = modelWideD * MaxHeight / model.WideD;
            MaxHeight = Math.Max(MaxHeight, 150);
            var height_4 = MaxHeight / 4;
            Canvas canvas = GetRotateModel(model, TypeModelLegend.NotLegend);
            var modelLengthB2 = modelLengthB / 2;
            Rectangle tRect1 = new Rectangle
            {
                Width = modelLengthB,
                Height = height_4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f4fffd")),
                StrokeThickness = 1,
                Opacity = 0.5,

            };
            Panel.SetZIndex(tRect1, 25);
            Canvas.SetLeft(tRect1, Width);
            // Zone A's band ends on the roof's lower edge, over the lower Vc corner and the strip
            // beneath it.
            Canvas.SetTop(tRect1, Height + modelWideD - height_4);
            canvas.Children.Add(tRect1);

            // registrace handleru
            tRect1.MouseLeftButtonDown += eventZ1;
            // Zone A always gets the click and hover handlers, whatever openFromModule is.
            tRect1.Tag = ZoneTypes.A;
            tRect1.MouseEnter += OnRectangleMouseEnter;
            tRect1.MouseLeave += OnRectangleMouseLeave;
            if (SelectedZone == ZoneTypes.A)
                SetSelectedBorder(this, tRect1);

            TextBlock ztb1 = SetPhiText(this, ZonesPhiTypes.NasavekUpper);
            ztb1.FontSize = ztb1.FontSize + 2;
            ztb1.FontWeight = FontWeights.Bold;


            Panel.SetZIndex(ztb1, 26);
            Canvas.SetLeft(ztb1, Width - 30 + modelLengthB2);
            // Centred in the lower band and lifted by 1 unit.
            Canvas.SetTop(ztb1, Height + modelWideD - height_4 - 1 + (height_4 - ztb1.ActualHeight) / 2);
            canvas.Children.Add(ztb1);

            // Two units taller and started one unit higher, so it overlaps both edge bands.
            // Example: D = 400 and height_4 = 50 give a height of 302 starting at Height + 49.
            Rectangle tRect2 = new Rectangle
            {
                Width = modelLengthB,
                Height = modelWideD - (height_4 * 2) + 2,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc")),
                StrokeThickness = 1,
                Opacity = 0.2
            };
            Panel.SetZIndex(tRect2, 24);
            Canvas.SetLeft(tRect2, Width);
            Canvas.SetTop(tRect2, Height + height_4 - 1);
            canvas.Children.Add(tRect2);
            // The Tag and the selected border are set in every view; only the handlers depend on
            // openFromModule.
            tRect2.Tag = ZoneTypes.B;
            // From the calculation menu, only zone A receives mouse handlers. B and C are drawn
            // and can show the selection but do not react to clicks.
            if (openFromModule != ViewState.CalculationMenu)
            {
                tRect2.MouseLeftButtonDown += eventZ1;
                tRect2.MouseEnter += OnRectangleMouseEnter;
                tRect2.MouseLeave += OnRectangleMouseLeave;
            }
            if (SelectedZone == ZoneTypes.B)
                SetSelectedBorder(this, tRect2);

            TextBlock ztb2 = SetPhiText(this, ZonesPhiTypes.NasavekLower);
            ztb2.FontSize = ztb2.FontSize + 2;
            ztb2.FontWeight = FontWeights.Bold;

            Panel.SetZIndex(ztb2, 26);
            Canvas.SetLeft(ztb2, Width - 30 + modelLengthB2);
            Canvas.SetTop(ztb2, Height + height_4 + (modelWideD - (height_4 * 2) - ztb2.ActualHeight) / 2);
            canvas.Children.Add(ztb2);

            Rectangle tRect3 = new Rectangle
            {
                Width = modelLengthB,
                Height = height_4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc")),
                StrokeThickness = 1,
                Opacity = 0.5
            };

            Panel.SetZIndex(tRect3, 25);
            Canvas.SetLeft(tRect3, Width);
            // Zone C's band lies along the top edge, over the upper Vc corner.
            Canvas.SetTop(tRect3, Height);
            canvas.Children.Add(tRect3);

            // registrace handleru
            tRect3.Tag = ZoneTypes.C;
            if (openFromModule != ViewState.CalculationMenu)
            {
                tRect3.MouseEnter += OnRectangleMouseEnter;
                tRect3.MouseLeave += OnRectangleMouseLeave;
                tRect3.MouseLeftButtonDown += eventZ1;
            }
            if (SelectedZone == ZoneTypes.C)
                SetSelectedBorder(this, tRect3);
            TextBlock ztb3 = SetPhiText(this, ZonesPhiTypes.NasavekUpper2);
            ztb3.FontSize = ztb3.FontSize + 2;
            ztb3.FontWeight = FontWeights.Bold;

            Panel.SetZIndex(ztb3, 26);
            Canvas.SetLeft(ztb3, Width - 30 + modelLengthB2);
            // Centred vertically in the upper band.
            Canvas.SetTop(ztb3, Height + (height_4 - ztb3.ActualHeight) / 2);
            canvas.Children.Add(ztb3);

            return canvas;
        }

        /// <summary>
        /// Writes Cpe10 for the 22 regions that CalulateCpi10, CalulateW10 and the legends read,
        /// looking the values up at the roof angle AngleAlpha. Only Cpe10 is touched, so the Cpi10,
        /// Cp10 and W10 of existing entries keep their old values until the later steps run again.
        /// </summary>
        public override void CalulateCpe10(ref WindLoad model)
        {
            // Slovak projects read coefficients from the SK table variant, and every other country
            // uses the default table. Both share the base type, so the lookups below are the same
            // calls.
            WindLoadTableExternalPressureCoefficientForTheCountertopRoofBase PressureCoefficientForTheCountertopRoof = null;
            if (model.CountryCode == CountryCode.SK)
            {
                PressureCoefficientForTheCountertopRoof = new WindLoadTableExternalPressureCoefficientForTheCountertopRoofSk();
            }
            else
            {
                PressureCoefficientForTheCountertopRoof = new WindLoadTableExternalPressureCoefficientForTheCountertopRoof();
            }

            // Every region follows the same pattern: overwrite Cpe10 if the key exists, otherwise
            // add a new result. Recalculating therefore never throws on a duplicate key. The table
            // rows are the zones of EN 1991-1-4 Tables 7.3a/7.3b: A/D, J/J_1 and N_1/N_2 are the
            // pressure/suction of F, G and H at 0 degrees; F, K and N_3 are F, G and H at 180; the
            // cross-wind strips H and I are Fup and Flow, J_2 is G, N_5 is H and O_1 is I at 90.
            // A row the table lacks (the 90 degree pressures) gives 0, as EN gives none.
            if (model.RegionResults.ContainsKey(TypeRegion.A))
                model.RegionResults[TypeRegion.A].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.F, model.AngleAlpha);
            else
            {
                double d = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.F, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.A, new WLTRegionResult() { Cpe10 = d });
            }
            // D reads row Fminus of the Phi0 table. In CalulateEvlatra, A is the pressure and D
            // the suction of the end strips of longitudinal zone A.
            if (model.RegionResults.ContainsKey(TypeRegion.D))
                model.RegionResults[TypeRegion.D].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.Fminus, model.AngleAlpha);
            else
            {
                double d = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.Fminus, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.D, new WLTRegionResult() { Cpe10 = d });
            }
            // F is scaled by the span factor from GetSpanKoeficientPhi180 and read from the Phi180
            // table with row F. K (row G) and N_3 (row H) are built the same way.
            if (model.RegionResults.ContainsKey(TypeRegion.F))
                model.RegionResults[TypeRegion.F].Cpe10 = GetSpanKoeficientPhi180(model) * PressureCoefficientForTheCountertopRoof.Phi180.GetValue(TypeRegion.F, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.F, new WLTRegionResult() { Cpe10 = GetSpanKoeficientPhi180(model) * PressureCoefficientForTheCountertopRoof.Phi180.GetValue(TypeRegion.F, model.AngleAlpha) });

            // G, L and N_4 are fixed at zero and never read from a table.
            if (model.RegionResults.ContainsKey(TypeRegion.G))
                model.RegionResults[TypeRegion.G].Cpe10 = 0;
            else
                model.RegionResults.Add(TypeRegion.G, new WLTRegionResult() { Cpe10 = 0 });

            if (model.RegionResults.ContainsKey(TypeRegion.H))
                model.RegionResults[TypeRegion.H].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.Fup, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.H, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.Fup, model.AngleAlpha) });

            if (model.RegionResults.ContainsKey(TypeRegion.I))
                model.RegionResults[TypeRegion.I].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.Flow, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.I, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.Flow, model.AngleAlpha) });

            if (model.RegionResults.ContainsKey(TypeRegion.I_1))
                model.RegionResults[TypeRegion.I_1].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.Fupminus, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.I_1, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.Fupminus, model.AngleAlpha) });

            if (model.RegionResults.ContainsKey(TypeRegion.I_2))
                model.RegionResults[TypeRegion.I_2].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.Flowminus, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.I_2, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.Flowminus, model.AngleAlpha) });

            // J and J_1 read rows G and Gminus of Phi0. They give the pressure and suction of the
            // middle strip in longitudinal zone A.
            if (model.RegionResults.ContainsKey(TypeRegion.J))
                model.RegionResults[TypeRegion.J].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.G, model.AngleAlpha);
            else
            {
                double d = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.G, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.J, new WLTRegionResult() { Cpe10 = d });
            }
            if (model.RegionResults.ContainsKey(TypeRegion.J_1))
                model.RegionResults[TypeRegion.J_1].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.Gminus, model.AngleAlpha);
            else
            {
                double d = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.Gminus, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.J_1, new WLTRegionResult() { Cpe10 = d });
            }
            // J_2 takes its value from the Phi90 table using row G, not a row of its own.
            if (model.RegionResults.ContainsKey(TypeRegion.J_2))
                model.RegionResults[TypeRegion.J_2].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.G, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.J_2, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.G, model.AngleAlpha) });
            // J_x reads row GRminus and is the pressure partner of J_2 in the first strip of cross
            // zone B.
            if (model.RegionResults.ContainsKey(TypeRegion.J_x))
                model.RegionResults[TypeRegion.J_x].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.GRminus, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.J_x, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.GRminus, model.AngleAlpha) });
            // K is the suction of the middle strip in longitudinal zone C and is scaled by the
            // span factor like F.
            if (model.RegionResults.ContainsKey(TypeRegion.K))
                model.RegionResults[TypeRegion.K].Cpe10 = GetSpanKoeficientPhi180(model) * PressureCoefficientForTheCountertopRoof.Phi180.GetValue(TypeRegion.G, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.K, new WLTRegionResult() { Cpe10 = GetSpanKoeficientPhi180(model) * PressureCoefficientForTheCountertopRoof.Phi180.GetValue(TypeRegion.G, model.AngleAlpha) });
            // With Cpe10 = 0, L's W10 comes from the internal coefficient alone. It is the
            // pressure of the middle strip in longitudinal zone C, so that pressure equals qp ×
            // |CpiInternalSuction|.
            if (model.RegionResults.ContainsKey(TypeRegion.L))
                model.RegionResults[TypeRegion.L].Cpe10 = 0;
            else
                model.RegionResults.Add(TypeRegion.L, new WLTRegionResult() { Cpe10 = 0 });
            // N_1 and N_2 read rows H and Hminus of Phi0. Longitudinal zone B compares N_1 with
            // N_4 for pressure and N_2 with N_3 for suction.
            if (model.RegionResults.ContainsKey(TypeRegion.N_1))
                model.RegionResults[TypeRegion.N_1].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.H, model.AngleAlpha);
            else
            {
                double d = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.H, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.N_1, new WLTRegionResult() { Cpe10 = d });
            }
            if (model.RegionResults.ContainsKey(TypeRegion.N_2))
                model.RegionResults[TypeRegion.N_2].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.Hminus, model.AngleAlpha);
            else
            {
                double d = PressureCoefficientForTheCountertopRoof.Phi0.GetValue(TypeRegion.Hminus, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.N_2, new WLTRegionResult() { Cpe10 = d });
            }
            if (model.RegionResults.ContainsKey(TypeRegion.N_3))
                model.RegionResults[TypeRegion.N_3].Cpe10 = GetSpanKoeficientPhi180(model) * PressureCoefficientForTheCountertopRoof.Phi180.GetValue(TypeRegion.H, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.N_3, new WLTRegionResult() { Cpe10 = GetSpanKoeficientPhi180(model) * PressureCoefficientForTheCountertopRoof.Phi180.GetValue(TypeRegion.H, model.AngleAlpha) });
            // N_4 stays 0, so in longitudinal zone B the pressure is never less than N_4's W10,
            // which is qp × |CpiInternalSuction|.
            if (model.RegionResults.ContainsKey(TypeRegion.N_4))
                model.RegionResults[TypeRegion.N_4].Cpe10 = 0;
            else
                model.RegionResults.Add(TypeRegion.N_4, new WLTRegionResult() { Cpe10 = 0 });
            // N_5 reads the Phi90 table with row H.
            if (model.RegionResults.ContainsKey(TypeRegion.N_5))
                model.RegionResults[TypeRegion.N_5].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.H, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.N_5, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.H, model.AngleAlpha) });
            // O_y reads row HRminus and is the pressure paired with N_5's suction in the second
            // strip of every cross zone.
            if (model.RegionResults.ContainsKey(TypeRegion.O_y))
                model.RegionResults[TypeRegion.O_y].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.HRminus, model.AngleAlpha);
            else
                model.RegionResults.Add(TypeRegion.O_y, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.HRminus, model.AngleAlpha) });

            // The country switch changes only O_1. SK reads row IR, and other countries read row
            // I. P_x is handled the same way in both branches.
            if (model.CountryCode == CountryCode.SK)
            {
                // Both branches read P_x from row IRminus. O_1 and P_x give the suction and
                // pressure of the third cross strip.
                if (model.RegionResults.ContainsKey(TypeRegion.O_1))
                    model.RegionResults[TypeRegion.O_1].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.IR, model.AngleAlpha);
                else
                    model.RegionResults.Add(TypeRegion.O_1, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.IR, model.AngleAlpha) });

                if (model.RegionResults.ContainsKey(TypeRegion.P_x))
                    model.RegionResults[TypeRegion.P_x].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.IRminus, model.AngleAlpha);
                else
                    model.RegionResults.Add(TypeRegion.P_x, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.IRminus, model.AngleAlpha) });
            }
            else
            {
                if (model.RegionResults.ContainsKey(TypeRegion.O_1))
                    model.RegionResults[TypeRegion.O_1].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.I, model.AngleAlpha);
                else
                    model.RegionResults.Add(TypeRegion.O_1, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.I, model.AngleAlpha) });

                if (model.RegionResults.ContainsKey(TypeRegion.P_x))
                    model.RegionResults[TypeRegion.P_x].Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.IRminus, model.AngleAlpha);
                else
                    model.RegionResults.Add(TypeRegion.P_x, new WLTRegionResult() { Cpe10 = PressureCoefficientForTheCountertopRoof.Phi90.GetValue(TypeRegion.IRminus, model.AngleAlpha) });
            }
        }

        /// <summary>
        /// CalulateCpe10 must have run on the same model first. Cpi10 and Cp10 are rebuilt from
        /// Cpe10 on each call, so repeated calls give the same result.
        /// </summary>
        public override void CalulateCpi10(ref WindLoad model)
        {
            foreach (TypeRegion reg in loadRegionsW10)
            {
                // The indexer throws KeyNotFoundException for a missing region, so CalulateCpe10
                // must run first. It adds every region of loadRegionsW10 to RegionResults.
                WLTRegionResult Region = model.RegionResults[reg];
                // Sign rule for the internal coefficient. A non-negative Cpe10 (zero included)
                // gets +|CpiInternalSuction|, and a negative one gets -|CpiInternalPressure|. Cp10
                // is then Cpi10 + Cpe10. Example: Cpe10 = -0.8 with CpiInternalPressure = 0.2
                // gives Cpi10 = -0.2 and Cp10 = -1.0.
                double dblCpi10 = model.RegionResults[reg].Cpe10 >= 0 ? Math.Abs(model.CpiInternalSuction) : -Math.Abs(model.CpiInternalPressure);
                // Region and model.RegionResults[reg] are the same object, because WLTRegionResult
                // entries are modified through the indexer elsewhere, so Cp10 below reads the
                // Cpi10 just set.
                Region.Cpi10 = dblCpi10;
                // Example: Cpe10 = 0 (G, L and N_4) with CpiInternalSuction = -0.3 gives Cpi10 =
                // 0.3 and Cp10 = 0.3.
                model.RegionResults[reg].Cp10 = model.RegionResults[reg].Cpi10 + model.RegionResults[reg].Cpe10;

            }
        }

        public override void CalulateW10(ref WindLoad model)
        {
            // Needs CalulateCpi10 first, since W10 is built from Cp10. Example:
            // MaximumDynamicPressureRoof = 0.8 and Cp10 = -1.0 give W10 = -0.8, in the unit of the
            // dynamic pressure.
            foreach (TypeRegion reg in loadRegionsW10)
                model.RegionResults[reg].W10 = model.MaximumDynamicPressureRoof * model.RegionResults[reg].Cp10;
        }


        /// <summary>
        /// Výpočet tlaků a sání
        /// </summary>
        public override void CalulateEvlatra(ref WindLoad model)
        {
            // Both result lists are replaced on every call, so repeated calculations never pile up
            // rows. A selected zone outside A, B and C leaves the list empty.
            model.Evlatra.LongitudinalWind?.Clear();
            // Clear runs on the old list before the reference is replaced, so any other holder of
            // that old list sees it emptied too.
            model.Evlatra.LongitudinalWind = new List<EvlatraZoneResult>();
            model.Evlatra.CrossWind?.Clear();
            model.Evlatra.CrossWind = new List<EvlatraZoneResult>();

            // l_4 is a quarter of min(2 × RefHeightRidge, LengthB). Example: ridge height 5000 and
            // B = 30000 give min(10000, 30000) / 4 = 2500. The two end strips are 2500 each and
            // the middle strip is 30000 - 5000 = 25000. The three lengths always add up to
            // LengthB.
            double l_4 = Math.Min(model.RefHeightRidge * 2, model.LengthB) / 4;
            // The rows read W10, so CalulateW10 must run first for them to be current.
            switch (model.SelectedZoneLongitudinal)
            {
                // Zone A is split into end strip, middle strip and end strip. The two end strips
                // both use regions A and D, and the middle one uses J and J_1.
                case ZoneTypes.A:
                    // End strip: A's W10 is the pressure and D's the suction. With the example
                    // above it is 2500 long.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.A,
                        Length = l_4,
                        Pressure = model.RegionResults[TypeRegion.A].W10,
                        Sucction = model.RegionResults[TypeRegion.D].W10
                    });
                    // When 2 × ridge height exceeds B, l_4 becomes B / 4 and this strip is half of
                    // B. Example: B = 8000 with ridge height 5000 gives 2000, 4000 and 2000.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.J,
                        Length = model.LengthB - 2 * l_4,
                        Pressure = model.RegionResults[TypeRegion.J].W10,
                        Sucction = model.RegionResults[TypeRegion.J_1].W10
                    });

                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.A,
                        Length = l_4,
                        Pressure = model.RegionResults[TypeRegion.A].W10,
                        Sucction = model.RegionResults[TypeRegion.D].W10
                    });
                    break;

                // Zone B is one strip over the full LengthB. Pressure is the larger W10 of N_1 and
                // N_4, and suction the smaller of N_2 and N_3.
                case ZoneTypes.B:
                    // Math.Max and Math.Min keep the larger pressure and the more negative suction
                    // of each region pair.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.N_1,
                        Length = model.LengthB,
                        Pressure = Math.Max(model.RegionResults[TypeRegion.N_1].W10, model.RegionResults[TypeRegion.N_4].W10),
                        Sucction = Math.Min(model.RegionResults[TypeRegion.N_2].W10, model.RegionResults[TypeRegion.N_3].W10)
                    });
                    break;

                // Zone C uses the same end, middle, end split as zone A, built from regions G/F
                // and L/K.
                case ZoneTypes.C:

                    // G and L have Cpe10 = 0, so the pressures of zone C come from the internal
                    // coefficient only. Example: qp = 0.8 and CpiInternalSuction = 0.3 give 0.24.
                    // The suctions come from F and K, the Phi180 regions scaled by the span
                    // factor.
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.G,
                        Length = l_4,
                        Pressure = model.RegionResults[TypeRegion.G].W10,
                        Sucction = model.RegionResults[TypeRegion.F].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.L,
                        Length = model.LengthB - 2 * l_4,
                        Pressure = model.RegionResults[TypeRegion.L].W10,
                        Sucction = model.RegionResults[TypeRegion.K].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.G,
                        Length = l_4,
                        Pressure = model.RegionResults[TypeRegion.G].W10,
                        Sucction = model.RegionResults[TypeRegion.F].W10
                    });
                    break;
            }


            // w_2 is min(2 × RefHeightRidge, WideD), w_4 is half of it and w_10 a tenth. Example:
            // ridge height 5000 and D = 20000 give w_2 = 10000, w_4 = 5000 and w_10 = 1000. The
            // second strip is then 5000 - 1000 = 4000.
            double w_2 = Math.Min(model.RefHeightRidge * 2, model.WideD);
            var w_4 = w_2 / 2;
            var w_10 = w_2 / 10;

            // Region records the suction region of each cross row, while in the longitudinal rows
            // above it records the pressure region.
            switch (model.SelectedZoneCross)
            {
                // All three cross zones share the second and third strips (O_y/N_5 and P_x/O_1).
                // They differ only in the first strip: I_2/I for A, J_x/J_2 for B, I_1/H for C.
                case ZoneTypes.A:
                    // First strip of width w_10. With the example above it is 1000 long.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.I,
                        Length = w_10,
                        Pressure = model.RegionResults[TypeRegion.I_2].W10,
                        Sucction = model.RegionResults[TypeRegion.I].W10
                    });

                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.N_5,
                        Length = w_4 - w_10,
                        Pressure = model.RegionResults[TypeRegion.O_y].W10,
                        Sucction = model.RegionResults[TypeRegion.N_5].W10
                    });


                    // The three lengths w_10, w_4 - w_10 and LengthB - w_4 add up to LengthB.
                    // Example: w_2 = 10000 and LengthB = 30000 give 1000, 4000 and 25000.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.O_1,
                        Length = model.LengthB - w_4,
                        Pressure = model.RegionResults[TypeRegion.P_x].W10,
                        Sucction = model.RegionResults[TypeRegion.O_1].W10
                    });

                    break;

                case ZoneTypes.B:
                    // J_2 reads row G of Phi90 and J_x row GRminus; see CalulateCpe10.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.J_2,
                        Length = w_10,
                        Pressure = model.RegionResults[TypeRegion.J_x].W10,
                        Sucction = model.RegionResults[TypeRegion.J_2].W10
                    });

                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.N_5,
                        Length = w_4 - w_10,
                        Pressure = model.RegionResults[TypeRegion.O_y].W10,
                        Sucction = model.RegionResults[TypeRegion.N_5].W10
                    });

                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.O_1,
                        Length = model.LengthB - w_4,
                        Pressure = model.RegionResults[TypeRegion.P_x].W10,
                        Sucction = model.RegionResults[TypeRegion.O_1].W10
                    });
                    break;

                case ZoneTypes.C:
                    // I_1 comes from row Fupminus and H from row Fup of the Phi90 table.
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.H,
                        Length = w_10,
                        Pressure = model.RegionResults[TypeRegion.I_1].W10,
                        Sucction = model.RegionResults[TypeRegion.H].W10
                    });

                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.N_5,
                        Length = w_4 - w_10,
                        Pressure = model.RegionResults[TypeRegion.O_y].W10,
                        Sucction = model.RegionResults[TypeRegion.N_5].W10
                    });

                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.O_1,
                        Length = model.LengthB - w_4,
                        Pressure = model.RegionResults[TypeRegion.P_x].W10,
                        Sucction = model.RegionResults[TypeRegion.O_1].W10
                    });
                    break;
            }
        }

        /// <summary>
        /// Vkládání legendy
        /// </summary>
        public override void AddLegend(WindLoad model, TypeModelLegend legend, double StartX, double StartY, ref Canvas canvasPanel)
        {

            // Each legend type maps to one table. Any type not listed here adds no legend at all.
            switch (legend)
            {

                // The Sec layout (F, G, K, L, N_3, N_4) serves PhiRackRoof, PhiRackWallZ and
                // PhiRackWallY. The Model layout (D, A, J_1, J, N_2, N_1) serves PhiFrame and the
                // two wall halves. The R layout (the cross regions) serves PhiRackRoofOnModel and
                // the two ForcesAndReinforcement types.
                case TypeModelLegend.PhiRackRoof:
                    AddLegendCPE10(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.PhiRackWallZ:
                    AddLegendCPI10(model, StartX, StartY, ref canvasPanel);
                    break;

                case TypeModelLegend.PhiRackWallY:
                    AddLegendW10(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.PhiFrame:
                    AddLegendCPE10Sec(model, StartX, StartY, ref canvasPanel);
                    break;


                // In GetModel's stacked pairs, PhiRackRoof puts Cpe10 over Cpe10, PhiRackWallZ
                // Cpi10 over Cpi10, and PhiRackWallY W10 over W10, with the Sec regions on top and
                // the Model regions below.
                case TypeModelLegend.PhiRackRoofOnModel:
                    AddLegendCPE10R(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.ForcesAndReinforcementCountertop:
                    AddLegendCPI10R(model, StartX, StartY, ref canvasPanel);
                    break;

                case TypeModelLegend.ForcesAndReinforcementSymmetricFinish:
                    AddLegendW10R(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.PhiRackWallFirstHalf:
                    AddLegendCPI10Sec(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.PhiRackWallSecondHalf:
                    AddLegendW10Sec(model, StartX, StartY, ref canvasPanel);
                    break;
            }
        }
        /// <summary>
        /// Tableau Z zatížení větrem 10
        /// </summary>
        public void AddLegendCPE10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            // The title is "CPE" with a smaller, lowered "10" as subscript.
            List<Run> unit = new List<Run>()
            {
                new Run("CPE"),
                new Run("10")
                {
                BaselineAlignment = BaselineAlignment.TextBottom,
                FontSize= 9
                }

            };
            // The property name string selects which field each legend row reads from a region
            // result. Coefficient legends pass CoeffConverter, and the W10 legends pass
            // SurfaceLoadConverter2.
            AddLegendSec("CPE10", model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, title: unit);
        }

        public void AddLegendCPE10Sec(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            List<Run> unit = new List<Run>()
            {
                new Run("CPE"),
                new Run("10")
                {
                    BaselineAlignment = BaselineAlignment.TextBottom,
                    FontSize = 9
                }

            };
            // Same title as AddLegendCPE10, laid out with the Model regions.
            AddLegendModel("CPE10", model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, title: unit);
        }
        /// <summary>
        /// Tableau R zatížení větrem 10
        /// </summary>
        public void AddLegendCPE10R(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            List<Run> unit = new List<Run>()
            {
                new Run("CPE"),
                new Run("10")
                {
                BaselineAlignment = BaselineAlignment.TextBottom,
                FontSize= 9
                }

            };
            // Same title, laid out with the cross regions of AddLegendR.
            AddLegendR("CPE10", model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, title: unit);
        }

        /// <summary>
        /// Tableau Z zatížení větrem 
        /// </summary>
        public void AddLegendCPI10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            List<Run> unit = new List<Run>()
            {
                new Run("CPI"),
                new Run("10")
                {
                BaselineAlignment = BaselineAlignment.TextBottom,
                FontSize= 9
                }
            };
            // Cpi10 in the Sec layout; this is the upper legend for PhiRackWallZ.
            AddLegendSec("CPI10", model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, title: unit);
        }

        public void AddLegendCPI10Sec(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            List<Run> unit = new List<Run>()
            {
                new Run("CPI"),
                new Run("10")
                {
                    BaselineAlignment = BaselineAlignment.TextBottom,
                    FontSize = 9
                }

            };
            // Cpi10 in the Model layout; this is the lower legend for PhiRackWallZ.
            AddLegendModel("CPI10", model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, title: unit);
        }

        /// <summary>
        /// Tableau R zatížení větrem
        /// </summary>
        public void AddLegendCPI10R(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            List<Run> unit = new List<Run>()
            {
                new Run("CPI"),
                new Run("10")
                {
                    BaselineAlignment = BaselineAlignment.TextBottom,
                    FontSize = 9
                }
            };
            // Cpi10 in the R layout for the cross regions.
            AddLegendR("CPI10", model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, title: unit);
        }

        /// <summary>
        /// Tableau W zatížení větrem
        /// </summary>
        public void AddLegendW10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            // The unit shows "q" with a smaller, raised "p/s".
            List<Run> unit = new List<Run>()
            {
                new Run("q"),
                new Run("p/s")
                {
                  BaselineAlignment = BaselineAlignment.TextTop,
                  FontSize= 9
                }
            };
            // The W10 legends pass both lists: the title inlines form the heading, and the unit
            // inlines follow each value.
            List<Run> title = new List<Run>()
            {
                new Run("W"),
                new Run("10")
                {
                BaselineAlignment = BaselineAlignment.TextBottom,
                FontSize= 9
                }
            };
            // W10 is a load (qp × Cp10), so the W10 legends use SurfaceLoadConverter2 instead of
            // CoeffConverter.
            AddLegendSec("W10", model, StartX, StartY, UnitConverters.SurfaceLoadConverter2, ref canvasPanel, unit, title);
        }



        /// <summary>
        /// Tableau W zatížení větrem
        /// </summary>
        public void AddLegendW10Sec(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            List<Run> unit = new List<Run>()
            {
                new Run("q"),
                new Run("p/s")
                {
                  BaselineAlignment = BaselineAlignment.TextTop,
                  FontSize= 9
                }
            };
            List<Run> title = new List<Run>()
            {
                new Run("W"),
                new Run("10")
                {
                BaselineAlignment = BaselineAlignment.TextBottom,
                FontSize= 9
                }
            };

            // W10 in the Model layout; this is the lower legend for PhiRackWallY.
            AddLegendModel("W10", model, StartX, StartY, UnitConverters.SurfaceLoadConverter2, ref canvasPanel, unit, title);
        }

        /// <summary>
        /// Tableau repeat W zatížení větrem
        /// </summary>
        public void AddLegendW10R(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            List<Run> unit = new List<Run>()
            {
                new Run("q"),
                new Run("p/s")
                {
                  BaselineAlignment = BaselineAlignment.TextTop,
                  FontSize= 9
                }
            };
            List<Run> title = new List<Run>()
            {
                new Run("W"),
                new Run("10")
                {
                  BaselineAlignment = BaselineAlignment.TextBottom,
                  FontSize= 9
                }
            };

            // W10 in the R layout for the cross regions.
            AddLegendR("W10", model, StartX, StartY, UnitConverters.SurfaceLoadConverter2, ref canvasPanel, unit, title);
        }

        /// <summary>
        /// Rows are drawn in pairs for regions F, K and N_3. Each row shows the GetPropValue text
        /// for the region, then the converted value. The panel is added to the canvas, which is
        /// made taller if needed but not wider.
        /// </summary>
        public virtual void AddLegendSec(string proterty, WindLoad model, double StartX, double StartY, IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            // A vertical stack: the title, then six rows in three coloured pairs.
            StackPanel panel = new StackPanel();
            Panel.SetZIndex(panel, 20);
            Canvas.SetLeft(panel, StartX);
            Canvas.SetTop(panel, StartY);

            // The title block stays empty when title is null.
            TextBlock textBlockTitle = GetNewTextModel();
            if (title != null)
            {
                SetTextInlineModel(this, ref textBlockTitle, title);
            }

            panel.Children.Add(textBlockTitle);
            TextBlock rowF = GetNewTextModel();
            // Values are read by property name from each region result and cast to double. If the
            // converter gives null, ?.ToString() yields null and the row ends after " - ".
            rowF.Text = GetPropValue((double)model.RegionResults[TypeRegion.F][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.F][proterty], converter)?.ToString();
            // Unit inlines are appended after the text, so they follow the value on the same line.
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowF, unit);
            }
            rowF.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f4fffd"));
            panel.Children.Add(rowF);

            TextBlock rowG = GetNewTextModel();
            // The second row of each pair takes its label from GetPropValueSecond applied to the
            // first region's value (F here) and its number from the partner region (G).
            rowG.Text = GetPropValueSecond((double)model.RegionResults[TypeRegion.F][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.G][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowG, unit);
            }
            rowG.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f4fffd"));
            panel.Children.Add(rowG);

            TextBlock rowK = GetNewTextModel();
            // K and L form the second pair, on the #e4e3cc background that the zone B and C
            // overlays also use.
            rowK.Text = GetPropValue((double)model.RegionResults[TypeRegion.K][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.K][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowK, unit);
            }
            rowK.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc"));
            panel.Children.Add(rowK);

            TextBlock rowL = GetNewTextModel();
            rowL.Text = GetPropValueSecond((double)model.RegionResults[TypeRegion.K][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.L][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowL, unit);
            }
            rowL.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc"));
            panel.Children.Add(rowL);

            // N_3 and N_4 form the last pair, with the same label pattern as the first two.
            TextBlock rowN3 = GetNewTextModel();
            rowN3.Text = GetPropValue((double)model.RegionResults[TypeRegion.N_3][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.N_3][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowN3, unit);
            }
            rowN3.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e9edd7"));
            panel.Children.Add(rowN3);

            TextBlock rowN4 = GetNewTextModel();
            rowN4.Text = GetPropValueSecond((double)model.RegionResults[TypeRegion.N_3][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.N_4][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowN4, unit);
            }
            rowN4.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e9edd7"));
            panel.Children.Add(rowN4);
            canvasPanel.Children.Add(panel);
            // Measure and Arrange make ActualHeight and ActualWidth valid right away. Without
            // them, both would read zero before the first layout pass and the canvas would not
            // grow.
            panel.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            panel.Arrange(new Rect(panel.DesiredSize));
            // The canvas only ever grows: a shorter panel leaves the height as it is.
            if (panel.ActualHeight > canvasPanel.Height)
                canvasPanel.Height = panel.ActualHeight + StartY;
        }
        /// <summary>
        /// Rows for D, A, J_1, J, N_2 and N_1 in that order. The canvas is widened by the panel
        /// width after layout.
        /// </summary>
        public virtual void AddLegendModel(string proterty, WindLoad model, double StartX, double StartY, IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            StackPanel panel = new StackPanel();
            Panel.SetZIndex(panel, 20);
            Canvas.SetLeft(panel, StartX);
            Canvas.SetTop(panel, StartY);
            TextBlock textBlockTitle = GetNewTextModel();
            if (title != null)
            {
                SetTextInlineModel(this, ref textBlockTitle, title);
            }


            panel.Children.Add(textBlockTitle);
            TextBlock rowD = GetNewTextModel();
            // The rows list, for each longitudinal strip of CalulateEvlatra, the suction region
            // before the pressure region: D then A, J_1 then J, N_2 then N_1.
            rowD.Text = GetPropValue((double)model.RegionResults[TypeRegion.D][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.D][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowD, unit);
            }
            // Unlike AddLegendSec, every row here uses GetPropValue for both parts.
            rowD.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f4fffd"));
            panel.Children.Add(rowD);
            TextBlock rowA = GetNewTextModel();
            rowA.Text = GetPropValue((double)model.RegionResults[TypeRegion.A][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.A][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowA, unit);
            }
            rowA.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f4fffd"));
            panel.Children.Add(rowA);
            TextBlock rowJ1 = GetNewTextModel();
            rowJ1.Text = GetPropValue((double)model.RegionResults[TypeRegion.J_1][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.J_1][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowJ1, unit);
            }
            // From J_1 on, the rows share the #e4e3cc background; only D and A use #f4fffd.
            rowJ1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc"));
            panel.Children.Add(rowJ1);
            TextBlock rowJ = GetNewTextModel();
            rowJ.Text = GetPropValue((double)model.RegionResults[TypeRegion.J][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.J][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowJ, unit);
            }
            rowJ.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc"));
            panel.Children.Add(rowJ);
            TextBlock rowN2 = GetNewTextModel();
            rowN2.Text = GetPropValue((double)model.RegionResults[TypeRegion.N_2][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.N_2][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowN2, unit);
            }
            rowN2.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc"));
            panel.Children.Add(rowN2);
            TextBlock rowN1 = GetNewTextModel();
            rowN1.Text = GetPropValue((double)model.RegionResults[TypeRegion.N_1][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.N_1][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowN1, unit);
            }
            rowN1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc"));
            panel.Children.Add(rowN1);
            canvasPanel.Children.Add(panel);
            panel.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            panel.Arrange(new Rect(panel.DesiredSize));
            if (panel.ActualHeight > canvasPanel.Height)
                canvasPanel.Height = panel.ActualHeight + StartY;
            // Unlike AddLegendSec, the canvas is also widened, by adding the panel width to its
            // current width.
            canvasPanel.Width += panel.ActualWidth;
        }

        /// <summary>
        /// Legend for the cross-wind regions in five pairs: H/I_1, I/I_2, J_2/J_x, N_5/O_y and
        /// O_1/P_x. Each pair is the suction and pressure of one cross strip in CalulateEvlatra.
        /// Height and width grow as in AddLegendModel.
        /// </summary>
        public void AddLegendR(string proterty, WindLoad model, double StartX, double StartY, IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            StackPanel panel = new StackPanel();
            Panel.SetZIndex(panel, 20);
            Canvas.SetLeft(panel, StartX);
            Canvas.SetTop(panel, StartY);

            TextBlock textBlockTitle = GetNewTextModel();
            if (title != null)
            {
                SetTextInlineModel(this, ref textBlockTitle, title);
            }

            panel.Children.Add(textBlockTitle);
            TextBlock rowH = GetNewTextModel();
            // Setting Text first and then adding to Inlines keeps the order: label, prime mark,
            // value, then any unit.
            rowH.Text = GetPropValue((double)model.RegionResults[TypeRegion.H][proterty]) + " - ";
            rowH.Inlines.Add(new Run("'") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 8 });

            rowH.Inlines.Add("  - " + GetPropValue((double)model.RegionResults[TypeRegion.H][proterty], converter)?.ToString());
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowH, unit);
            }
            rowH.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f4fffd"));
            panel.Children.Add(rowH);
            TextBlock rowI1 = GetNewTextModel();
            rowI1.Text = GetPropValueSecond((double)model.RegionResults[TypeRegion.H][proterty]) + " - ";
            rowI1.Inlines.Add(new Run("'") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 8 });
            rowI1.Inlines.Add("  - " + GetPropValue((double)model.RegionResults[TypeRegion.I_1][proterty], converter)?.ToString());
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowI1, unit);
            }
            rowI1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f4fffd"));
            panel.Children.Add(rowI1);
            TextBlock rowI = GetNewTextModel();
            rowI.Text = GetPropValue((double)model.RegionResults[TypeRegion.I][proterty]) + " - ";
            rowI.Inlines.Add(new Run("''") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 8 });
            rowI.Inlines.Add("  - " + GetPropValue((double)model.RegionResults[TypeRegion.I][proterty], converter)?.ToString());
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowI, unit);
            }
            rowI.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f4fffd"));
            panel.Children.Add(rowI);
            TextBlock rowI2 = GetNewTextModel();
            rowI2.Text = GetPropValueSecond((double)model.RegionResults[TypeRegion.I][proterty]) + " - ";
            rowI2.Inlines.Add(new Run("''") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 8 });
            rowI2.Inlines.Add("  - " + GetPropValue((double)model.RegionResults[TypeRegion.I_2][proterty], converter)?.ToString());
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowI2, unit);
            }
            rowI2.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#f4fffd"));
            panel.Children.Add(rowI2);
            TextBlock rowJ2 = GetNewTextModel();
            // From J_2 on, the rows have no prime mark and use the plain label - value form of the
            // other legends.
            rowJ2.Text = GetPropValue((double)model.RegionResults[TypeRegion.J_2][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.J_2][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowJ2, unit);
            }
            rowJ2.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc"));
            panel.Children.Add(rowJ2);
            TextBlock rowJx = GetNewTextModel();
            rowJx.Text = GetPropValueSecond((double)model.RegionResults[TypeRegion.J_2][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.J_x][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowJx, unit);
            }
            rowJx.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc"));
            panel.Children.Add(rowJx);
            TextBlock rowN5 = GetNewTextModel();
            rowN5.Text = GetPropValue((double)model.RegionResults[TypeRegion.N_5][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.N_5][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowN5, unit);
            }
            rowN5.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc"));
            panel.Children.Add(rowN5);
            TextBlock rowOy = GetNewTextModel();
            rowOy.Text = GetPropValueSecond((double)model.RegionResults[TypeRegion.N_5][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.O_y][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowOy, unit);
            }
            rowOy.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e4e3cc"));
            panel.Children.Add(rowOy);
            TextBlock rowO1 = GetNewTextModel();
            rowO1.Text = GetPropValue((double)model.RegionResults[TypeRegion.O_1][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.O_1][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowO1, unit);
            }
            // The last pair uses #e9edd7; the first four rows use #f4fffd and the middle four
            // #e4e3cc.
            rowO1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e9edd7"));
            panel.Children.Add(rowO1);
            TextBlock rowPx = GetNewTextModel();
            rowPx.Text = GetPropValueSecond((double)model.RegionResults[TypeRegion.O_1][proterty]) + " - " + GetPropValue((double)model.RegionResults[TypeRegion.P_x][proterty], converter)?.ToString();
            if (unit != null)
            {
                SetTextInlineModel(this, ref rowPx, unit);
            }
            rowPx.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e9edd7"));
            panel.Children.Add(rowPx);

            int idx = canvasPanel.Children.Add(panel);
            // Measured after being added, as in the other two legend builders, so that
            // ActualHeight and ActualWidth are valid for the resizing below.
            panel.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            panel.Arrange(new Rect(panel.DesiredSize));
            if (panel.ActualHeight > canvasPanel.Height)
                canvasPanel.Height = panel.ActualHeight + StartY;
            canvasPanel.Width += panel.ActualWidth;
        }

        /// <summary>
        /// Builds the choices for the longitudinal zone box. Each item uses the zone value alike
        /// for Value, DisplayValue and ToolTip.
        /// </summary>
        public override List<ListItemData> GetZoneLongitudinalForSelectBox(ViewState openFromModule, WindLoad model = null)
        {
            // The calculation menu offers only zone A, and other views offer A, B and C.
            if (openFromModule == ViewState.CalculationMenu)
            {
                // GetZoneModelCross makes the same restriction for clicks when opened from the
                // calculation menu.
                return new List<ListItemData>()
                {
                    {
                        new ListItemData()
                        {
                            Value = ZoneTypes.A,
                            DisplayValue = ZoneTypes.A,
                            ToolTip = ZoneTypes.A
                        }
                    }
                };

            }
            else
            {
                // Outside the calculation menu, all three zones that CalulateEvlatra handles for
                // longitudinal wind are offered.
                return new List<ListItemData>()
                {
                    {
                        new ListItemData()
                        {
                            Value = ZoneTypes.A,
                            DisplayValue = ZoneTypes.A,
                            ToolTip = ZoneTypes.A
                        }
                    },
                    {
                        new ListItemData()
                        {
                            Value = ZoneTypes.B,
                            DisplayValue = ZoneTypes.B,
                            ToolTip = ZoneTypes.B
                        }
                    },
                    {
                        new ListItemData()
                        {
                            Value =ZoneTypes.C,
                            DisplayValue = ZoneTypes.C,
                            ToolTip = ZoneTypes.C
                        }
                    }
                };
            }
        }


    }
}
