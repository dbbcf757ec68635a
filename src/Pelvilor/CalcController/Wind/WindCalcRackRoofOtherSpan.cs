/*
 * Draws a plan of a rectangular roof on WPF canvases, fills external pressure coefficients for a
 * fixed set of roof regions, and turns region results into strip results for longitudinal and
 * cross wind. CalulateCpe10 adds or updates one WLTRegionResult per region in model.RegionResults,
 * mixing Phi0 values adjusted by ApplySpanKoeficientPhi0, Phi180 values scaled by
 * GetSpanKoeficientPhi180, Phi90 values taken as they are, and fixed zeros. CalulateEvlatra and
 * both legend methods then look those entries up by key and read W10 or a named property from
 * them. GetModel and GetZoneModel share the same padding and scaled sizes, so the clickable zone
 * overlay lands exactly on the drawn roof.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using Pelvilor.Resources.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Roof variant whose region set, coefficient sources and strip layout are fixed in the
    /// overrides below; drawing helpers, the span coefficients and CalculateDimensions come from
    /// the WindCalcRackRoof base.
    /// </summary>
    public class WindCalcRackRoofOtherSpan : WindCalcRackRoof
    {

        /// <summary>
        /// Holds the same 22 regions that CalulateCpe10 writes, one entry each; a region added to
        /// or removed from one of the two should be changed in the other too.
        /// </summary>
        private readonly List<TypeRegion> enabledRegionsZ2 = new List<TypeRegion>() {
            TypeRegion.H, TypeRegion.Z1R, TypeRegion.Z3R, TypeRegion.Z4R, TypeRegion.Z2R, TypeRegion.Z5, TypeRegion.Z5LIZR, TypeRegion.Z5PZR, TypeRegion.Z1LZ, TypeRegion.Z1PZ, TypeRegion.Z2Z, TypeRegion.Z5LZ, TypeRegion.Z5L, TypeRegion.Z5P, TypeRegion.Z1PZR, TypeRegion.Z2ZR, TypeRegion.Z1LZR, TypeRegion.Z4, TypeRegion.Z3, TypeRegion.Z5LR, TypeRegion.Z2ZZR, TypeRegion.Z5PR
        };

        /// <summary>
        /// Builds the plan view: a white roof rectangle with length and width labels, a centred
        /// caption and, unless disableLegend is set, a wind-type marker and the load legend to the
        /// right. For every legend type other than WholeBuilding, Local, WallZones and
        /// FlatRoofZones, it also places a zone canvas below the plan, chosen by legend:
        /// BasicWindSpeed pairs with WallZones, A with FlatRoofZones, and all others with Local.
        /// </summary>
        public override Canvas GetModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            // Every position in this method is measured from these offsets; GetZoneModel uses the
            // same two values, so its overlay rectangle covers this roof exactly.
            var mainPadding_x = 75;
            var mainPadding_z = 40;
            var canvasModel = new Canvas();
            var with_h = model.LengthB;
            var with_d = model.WideD;
            // Both sizes are passed by ref, so from here on with_h and with_d may be drawing sizes
            // rather than model sizes; the labels below still print model.LengthB and model.WideD.
            CalculateDimensions(ref with_h, ref with_d);
            var rectRoof = new Rectangle
            {
                Width = with_h,
                Height = with_d,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonPelvilor.Color.Wind.White)),
                StrokeThickness = 1
            };
            // Z-index 1 keeps the roof under the caption and legend text, which use 20.
            Panel.SetZIndex(rectRoof, 1);
            Canvas.SetLeft(rectRoof, mainPadding_x);
            Canvas.SetTop(rectRoof, mainPadding_z);
            canvasModel.Children.Add(rectRoof);

            // The length label sits 15 above the top edge and spans the drawn width; the width
            // label sits 20 to the right of the rectangle and is drawn with the vertical flag set.
            AddDimension($"{ResourceDrawingBoard.WindDimensionLength}{model.LengthB}{CommonPelvilor.DigitsSeqparatorDecimal}{ResourcesCommon.Current.MilimeterForResults}", mainPadding_x, mainPadding_z - 15, with_h, ref canvasModel);
            AddDimension($"{ResourceDrawingBoard.WindDimensionWide}{model.WideD}{CommonPelvilor.DigitsSeqparatorDecimal}{ResourcesCommon.Current.MilimeterForResults}", mainPadding_x + with_h + 20, mainPadding_z, with_d, ref canvasModel, true);

            var tbResource_Plan = CreateTextBlock(ResourceDrawingBoard.WindCrossSectionModelRepresentation);
            // Centres the caption on the rectangle by subtracting its actual width and height from
            // the drawn sizes and halving the remainder.
            Canvas.SetLeft(tbResource_Plan, mainPadding_x + (with_h - tbResource_Plan.ActualWidth) / 2);
            Panel.SetZIndex(tbResource_Plan, 20);
            Canvas.SetTop(tbResource_Plan, mainPadding_z + (with_d - tbResource_Plan.ActualHeight) / 2);
            canvasModel.Children.Add(tbResource_Plan);

            // This size covers only the padding and the roof; legend items placed further right or
            // below lie outside it unless something enlarges the canvas.
            canvasModel.Width = mainPadding_x + with_h;
            canvasModel.Height = mainPadding_z + with_d;
            if (!disableLegend)
            {
                // The wind-type marker is centred horizontally under the roof, 15 below its bottom
                // edge, and the legend starts 40 right of the roof at the top of the canvas.
                AddTypeOfWind(mainPadding_x + with_h / 2, mainPadding_z + with_d + 15, ref canvasModel);
                AddWindLoadLegend(model, legend, mainPadding_x + with_h + 40, 0, ref canvasModel);
            }
            // The four excluded types are the zone views themselves, which GetZoneCanvas receives
            // directly, so only the other legend types get a second drawing.
            if (legend != TypeModelLegend.WholeBuilding && legend != TypeModelLegend.Local && legend != TypeModelLegend.WallZones && legend != TypeModelLegend.FlatRoofZones)
            {
                Canvas secLegend;
                switch (legend)
                {
                    case TypeModelLegend.BasicWindSpeed:
                        secLegend = GetZoneCanvas(model, TypeModelLegend.WallZones, disableLegend);
                        break;
                    case TypeModelLegend.A:
                        secLegend = GetZoneCanvas(model, TypeModelLegend.FlatRoofZones, disableLegend);
                        break;
                    default:
                        secLegend = GetZoneCanvas(model, TypeModelLegend.Local, disableLegend);
                        break;
                }
                // The second canvas starts at the left edge, 60 below the roof. Example: with a
                // drawn depth of 200 its top is 40 + 200 + 60 = 300.
                Canvas.SetLeft(secLegend, 0);
                Canvas.SetTop(secLegend, mainPadding_z + with_d + 60);
                // Both sizes are overwritten here, discarding any earlier change to them. Width
                // gains 180 for the legend column, and height doubles the first block's height so
                // a block of the same height fits below: with a depth of 200 that gives (40 + 200
                // + 60) * 2 = 600.
                canvasModel.Width = mainPadding_x + with_h + 180;
                canvasModel.Height = (mainPadding_z + with_d + 60) * 2;
                canvasModel.Children.Add(secLegend);
            }
            return canvasModel;
        }

        /// <summary>
        /// Builds the clickable zone view: it starts from the WholeBuilding zone canvas and lays
        /// one half-transparent rectangle over the roof, tagged with zone F, which forwards left
        /// clicks to eventZ1 and reacts to the mouse entering and leaving. F is the only zone
        /// offered here, matching GetZoneLongitudinalForSelectBox.
        /// </summary>
        public override Canvas GetZoneModel(System.Windows.Input.MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            var mainPadding_x = 75;
            var mainPadding_z = 40;
            var with_h = model.LengthB;
            var with_d = model.WideD;
            // Sizes are scaled exactly as in GetModel so the overlay matches the roof drawn by
            // GetZoneCanvas.
            CalculateDimensions(ref with_h, ref with_d);

            var canvasModel = GetZoneCanvas(model, TypeModelLegend.WholeBuilding);
            var rectL = new Rectangle
            {
                Width = with_h,
                Height = with_d,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonPelvilor.Color.Wind.BlackTransparent)),
                StrokeThickness = 1,
                Opacity = 0.5
            };
            // Z-index 25 puts the overlay above the roof (1) and the captions (20) so it receives
            // the mouse; the bold caption below uses 26 to stay readable on top of it.
            Panel.SetZIndex(rectL, 25);
            Canvas.SetLeft(rectL, mainPadding_x);
            Canvas.SetTop(rectL, mainPadding_z);
            canvasModel.Children.Add(rectL);
            rectL.MouseLeftButtonDown += eventZ1;
            // The tag lets the shared click and hover handlers tell which zone the rectangle
            // stands for.
            rectL.Tag = ZoneTypes.F;
            rectL.MouseEnter += OnRectangleMouseEnter;
            rectL.MouseLeave += OnRectangleMouseLeave;
            // The extra roof handler is attached only when F is already the selected zone.
            if (SelectedZone == ZoneTypes.F)
            {
                AddHandlerZoneRoof(rectL);
            }

            var tbResource_Plan = CreateTextBlock(ResourceDrawingBoard.WindLongitudinalSectionModelRepresentation);
            tbResource_Plan.FontSize += 2;
            tbResource_Plan.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(tbResource_Plan, 26);
            // The caption is shifted left by a fixed 30 from the roof's centre rather than by its
            // measured width, while its vertical position uses the measured height.
            Canvas.SetLeft(tbResource_Plan, mainPadding_x - 30 + with_h / 2);
            Canvas.SetTop(tbResource_Plan, mainPadding_z + (with_d - tbResource_Plan.ActualHeight) / 2);
            canvasModel.Children.Add(tbResource_Plan);
            return canvasModel;
        }

        /// <summary>
        /// Fills in Cpe10 for every region this span uses. For each region the entry is updated if
        /// it exists and added if it doesn't, so other fields already stored on an entry are kept.
        /// CalulateEvlatra reads W10 through the dictionary indexer, which throws KeyNotFoundException
        /// for a missing key, so this method has to have run first. The table rows are the zones of
        /// EN 1991-1-4 Tables 7.3a/7.3b: H/Z1R, Z1LZ/Z1PZ and Z1PZR/Z2ZR are the pressure/suction of
        /// F, G and H at 0 degrees, Z3R, Z5L and Z1LZR F, G and H at 180, Z2R and Z5 Fup and Flow,
        /// Z2Z G, Z3 H and Z5LR I at 90.
        /// </summary>
        public override void CalulateCpe10(ref WindLoad model)
        {
            // A fresh table object is created on every call; the Phi0, Phi90 and Phi180 lookups
            // below all read it using model.AngleAlpha.
            var table = new WindLoadTableExternalPressureCoefficientForTheCountertopRoof();
            if (model.RegionResults.ContainsKey(TypeRegion.H))
            {
                // Regions read from the Phi0 table are the only ones passed through
                // ApplySpanKoeficientPhi0. The raw value is stored first and then overwritten with
                // the adjusted one, so the adjustment happens exactly once per call.
                model.RegionResults[TypeRegion.H].Cpe10 = table.Phi0.GetValue(TypeRegion.F, model.AngleAlpha);
                model.RegionResults[TypeRegion.H].Cpe10 = ApplySpanKoeficientPhi0(model, model.RegionResults[TypeRegion.H].Cpe10);
            }
            else
            {
                // When the entry is missing, the table value is adjusted before the new entry is
                // built, so a new entry ends with the same Cpe10 as an updated one; its other
                // fields keep their defaults.
                var value = table.Phi0.GetValue(TypeRegion.F, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.H, new WLTRegionResult
                {
                    Cpe10 = ApplySpanKoeficientPhi0(model, value)
                });
            }

            // Z1R is the partner of H and reads the Fminus value from the same Phi0 table,
            // adjusted the same way.
            if (model.RegionResults.ContainsKey(TypeRegion.Z1R))
            {
                model.RegionResults[TypeRegion.Z1R].Cpe10 = table.Phi0.GetValue(TypeRegion.Fminus, model.AngleAlpha);
                model.RegionResults[TypeRegion.Z1R].Cpe10 = ApplySpanKoeficientPhi0(model, model.RegionResults[TypeRegion.Z1R].Cpe10);
            }
            else
            {
                var value = table.Phi0.GetValue(TypeRegion.Fminus, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.Z1R, new WLTRegionResult
                {
                    Cpe10 = ApplySpanKoeficientPhi0(model, value)
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.Z3R))
            {
                // Regions read from the Phi180 table are multiplied by GetSpanKoeficientPhi180(model)
                // and are not adjusted. Z3R takes the value looked up under F, not under its own
                // key.
                model.RegionResults[TypeRegion.Z3R].Cpe10 = GetSpanKoeficientPhi180(model) * table.Phi180.GetValue(TypeRegion.F, model.AngleAlpha);
            }
            else
            {
                // Example of the Phi180 scaling: a table value of -1.2 with a span coefficient of
                // 0.5 stores -0.6.
                model.RegionResults.Add(TypeRegion.Z3R, new WLTRegionResult
                {
                    Cpe10 = GetSpanKoeficientPhi180(model) * table.Phi180.GetValue(TypeRegion.F, model.AngleAlpha)
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.Z4R))
            {
                // Regions set to 0 here still need their entries, because CalulateEvlatra and the
                // legends read them by key.
                model.RegionResults[TypeRegion.Z4R].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z4R, new WLTRegionResult
                {
                    Cpe10 = 0
                });
            }

            // Phi90 regions store the table value unchanged, with neither span coefficient
            // applied.
            if (model.RegionResults.ContainsKey(TypeRegion.Z2R))
            {
                model.RegionResults[TypeRegion.Z2R].Cpe10 = table.Phi90.GetValue(TypeRegion.Fup, model.AngleAlpha);
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z2R, new WLTRegionResult
                {
                    Cpe10 = table.Phi90.GetValue(TypeRegion.Fup, model.AngleAlpha)
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.Z5))
            {
                model.RegionResults[TypeRegion.Z5].Cpe10 = table.Phi90.GetValue(TypeRegion.Flow, model.AngleAlpha);
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z5, new WLTRegionResult
                {
                    Cpe10 = table.Phi90.GetValue(TypeRegion.Flow, model.AngleAlpha)
                });
            }

            // Z5LIZR stays at 0; CalulateEvlatra uses its W10 as the pressure of the first cross
            // strip for zone I.
            if (model.RegionResults.ContainsKey(TypeRegion.Z5LIZR))
            {
                model.RegionResults[TypeRegion.Z5LIZR].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z5LIZR, new WLTRegionResult
                {
                    Cpe10 = 0
                });
            }

            // Z5PZR stays at 0; it gives the pressure of the first cross strip for zone F.
            if (model.RegionResults.ContainsKey(TypeRegion.Z5PZR))
            {
                model.RegionResults[TypeRegion.Z5PZR].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z5PZR, new WLTRegionResult
                {
                    Cpe10 = 0
                });
            }

            // Z1LZ and Z1PZ read the G and Gminus values from the Phi0 table and are adjusted like
            // H and Z1R.
            if (model.RegionResults.ContainsKey(TypeRegion.Z1LZ))
            {
                model.RegionResults[TypeRegion.Z1LZ].Cpe10 = table.Phi0.GetValue(TypeRegion.G, model.AngleAlpha);
                model.RegionResults[TypeRegion.Z1LZ].Cpe10 = ApplySpanKoeficientPhi0(model, model.RegionResults[TypeRegion.Z1LZ].Cpe10);
            }
            else
            {
                var value = table.Phi0.GetValue(TypeRegion.G, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.Z1LZ, new WLTRegionResult
                {
                    Cpe10 = ApplySpanKoeficientPhi0(model, value)
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.Z1PZ))
            {
                model.RegionResults[TypeRegion.Z1PZ].Cpe10 = table.Phi0.GetValue(TypeRegion.Gminus, model.AngleAlpha);
                model.RegionResults[TypeRegion.Z1PZ].Cpe10 = ApplySpanKoeficientPhi0(model, model.RegionResults[TypeRegion.Z1PZ].Cpe10);
            }
            else
            {
                var value = table.Phi0.GetValue(TypeRegion.Gminus, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.Z1PZ, new WLTRegionResult
                {
                    Cpe10 = ApplySpanKoeficientPhi0(model, value)
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.Z2Z))
            {
                // Z2Z uses the Phi90 value looked up under G, not under its own key.
                model.RegionResults[TypeRegion.Z2Z].Cpe10 = table.Phi90.GetValue(TypeRegion.G, model.AngleAlpha);
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z2Z, new WLTRegionResult
                {
                    Cpe10 = table.Phi90.GetValue(TypeRegion.G, model.AngleAlpha)
                });
            }

            // Z5LZ stays at 0; it gives the pressure of the first cross strip for zone E.
            if (model.RegionResults.ContainsKey(TypeRegion.Z5LZ))
            {
                model.RegionResults[TypeRegion.Z5LZ].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z5LZ, new WLTRegionResult
                {
                    Cpe10 = 0
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.Z5L))
            {
                // Z5L takes the Phi180 value looked up under G, scaled by GetSpanKoeficientPhi180.
                model.RegionResults[TypeRegion.Z5L].Cpe10 = GetSpanKoeficientPhi180(model) * table.Phi180.GetValue(TypeRegion.G, model.AngleAlpha);
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z5L, new WLTRegionResult
                {
                    Cpe10 = GetSpanKoeficientPhi180(model) * table.Phi180.GetValue(TypeRegion.G, model.AngleAlpha)
                });
            }

            // Z5P is set to 0 only here; none of the other methods shown read it.
            if (model.RegionResults.ContainsKey(TypeRegion.Z5P))
            {
                model.RegionResults[TypeRegion.Z5P].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z5P, new WLTRegionResult
                {
                    Cpe10 = 0
                });
            }

            // Z1PZR and Z2ZR read the H and Hminus values from the Phi0 table and are adjusted;
            // CalulateEvlatra uses them for longitudinal pressure and suction, and AddLegendModel
            // prints them.
            if (model.RegionResults.ContainsKey(TypeRegion.Z1PZR))
            {
                model.RegionResults[TypeRegion.Z1PZR].Cpe10 = table.Phi0.GetValue(TypeRegion.H, model.AngleAlpha);
                model.RegionResults[TypeRegion.Z1PZR].Cpe10 = ApplySpanKoeficientPhi0(model, model.RegionResults[TypeRegion.Z1PZR].Cpe10);
            }
            else
            {
                var value = table.Phi0.GetValue(TypeRegion.H, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.Z1PZR, new WLTRegionResult
                {
                    Cpe10 = ApplySpanKoeficientPhi0(model, value)
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.Z2ZR))
            {
                model.RegionResults[TypeRegion.Z2ZR].Cpe10 = table.Phi0.GetValue(TypeRegion.Hminus, model.AngleAlpha);
                model.RegionResults[TypeRegion.Z2ZR].Cpe10 = ApplySpanKoeficientPhi0(model, model.RegionResults[TypeRegion.Z2ZR].Cpe10);
            }
            else
            {
                var value = table.Phi0.GetValue(TypeRegion.Hminus, model.AngleAlpha);
                model.RegionResults.Add(TypeRegion.Z2ZR, new WLTRegionResult
                {
                    Cpe10 = ApplySpanKoeficientPhi0(model, value)
                });
            }

            // Z4 stays at 0; the longitudinal pressure is the larger of the W10 values of Z1PZR
            // and Z4, and AddLegendSec prints it.
            if (model.RegionResults.ContainsKey(TypeRegion.Z4))
            {
                model.RegionResults[TypeRegion.Z4].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z4, new WLTRegionResult
                {
                    Cpe10 = 0
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.Z1LZR))
            {
                // Z1LZR takes the Phi180 value looked up under H, scaled by
                // GetSpanKoeficientPhi180.
                model.RegionResults[TypeRegion.Z1LZR].Cpe10 = GetSpanKoeficientPhi180(model) * table.Phi180.GetValue(TypeRegion.H, model.AngleAlpha);
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z1LZR, new WLTRegionResult
                {
                    Cpe10 = GetSpanKoeficientPhi180(model) * table.Phi180.GetValue(TypeRegion.H, model.AngleAlpha)
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.Z3))
            {
                // Z3 uses the Phi90 value looked up under H.
                model.RegionResults[TypeRegion.Z3].Cpe10 = table.Phi90.GetValue(TypeRegion.H, model.AngleAlpha);
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z3, new WLTRegionResult
                {
                    Cpe10 = table.Phi90.GetValue(TypeRegion.H, model.AngleAlpha)
                });
            }

            // Z2ZZR stays at 0; it gives the pressure of the middle cross strip for all three
            // cross zones.
            if (model.RegionResults.ContainsKey(TypeRegion.Z2ZZR))
            {
                model.RegionResults[TypeRegion.Z2ZZR].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z2ZZR, new WLTRegionResult
                {
                    Cpe10 = 0
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.Z5LR))
            {
                // Z5LR uses the Phi90 value looked up under I.
                model.RegionResults[TypeRegion.Z5LR].Cpe10 = table.Phi90.GetValue(TypeRegion.I, model.AngleAlpha);
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z5LR, new WLTRegionResult
                {
                    Cpe10 = table.Phi90.GetValue(TypeRegion.I, model.AngleAlpha)
                });
            }

            // Z5PR stays at 0; it gives the pressure of the last cross strip for all three cross
            // zones.
            if (model.RegionResults.ContainsKey(TypeRegion.Z5PR))
            {
                model.RegionResults[TypeRegion.Z5PR].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.Z5PR, new WLTRegionResult
                {
                    Cpe10 = 0
                });
            }
        }

        public override void CalulateEvlatra(ref WindLoad model)
        {
            // The old list is cleared before it is replaced, so any other holder of a reference to
            // it sees it empty rather than with stale strips.
            model.Evlatra.LongitudinalWind?.Clear();
            model.Evlatra.LongitudinalWind = new List<EvlatraZoneResult>();

            model.Evlatra.CrossWind?.Clear();
            model.Evlatra.CrossWind = new List<EvlatraZoneResult>();

            // The strip scale is twice the ridge reference height capped by LengthB. Example:
            // RefHeightRidge 6 and LengthB 20 give 12, half 6, tenth 1.2. The longitudinal entry
            // below still covers the whole LengthB.
            var calculatedHeight = Math.Min(model.RefHeightRidge * 2, model.LengthB);
            var HalfL = calculatedHeight / 2;
            var step_z1_1 = calculatedHeight / 10;

            // The single longitudinal entry takes the more positive of two pressures and the more
            // negative of two suctions, so each side is the governing value of its pair.
            if (model.SelectedZoneLongitudinal == ZoneTypes.F)
            {
                model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                {
                    Zone = model.SelectedZoneLongitudinal,
                    Region = TypeRegion.Z1PZR,
                    Length = model.LengthB,
                    Pressure = Math.Max(model.RegionResults[TypeRegion.Z1PZR].W10, model.RegionResults[TypeRegion.Z4].W10),
                    Sucction = Math.Min(model.RegionResults[TypeRegion.Z2ZR].W10, model.RegionResults[TypeRegion.Z1LZR].W10)
                });
            }

            // The cross strips are scaled from WideD instead. Example: RefHeightRidge 6 and WideD
            // 10 give min(12, 10) = 10, half 5, tenth 1.
            calculatedHeight = Math.Min(model.RefHeightRidge * 2, model.WideD);
            HalfL = calculatedHeight / 2;
            step_z1_1 = calculatedHeight / 10;

            // For each cross zone the three strips are a tenth of the scale, the rest of its half,
            // and LengthB minus the half, so their lengths always add up to LengthB. Example: with
            // scale 10 and LengthB 20 they are 1, 4 and 15.
            switch (model.SelectedZoneCross)
            {
                // Zone E starts with the Z2Z suction and the Z5LZ pressure; the middle and last
                // strips are the same for E, F and I.
                case ZoneTypes.E:
                    {
                        model.Evlatra.CrossWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = TypeRegion.Z2Z,
                            Length = step_z1_1,
                            Pressure = model.RegionResults[TypeRegion.Z5LZ].W10,
                            Sucction = model.RegionResults[TypeRegion.Z2Z].W10
                        });
                        model.Evlatra.CrossWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = TypeRegion.Z3,
                            Length = HalfL - step_z1_1,
                            Pressure = model.RegionResults[TypeRegion.Z2ZZR].W10,
                            Sucction = model.RegionResults[TypeRegion.Z3].W10
                        });
                        model.Evlatra.CrossWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = TypeRegion.Z5LR,
                            Length = model.LengthB - HalfL,
                            Pressure = model.RegionResults[TypeRegion.Z5PR].W10,
                            Sucction = model.RegionResults[TypeRegion.Z5LR].W10
                        });
                        break;
                    }
                // Zone F starts with the Z5 suction and the Z5PZR pressure.
                case ZoneTypes.F:
                    {
                        model.Evlatra.CrossWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = TypeRegion.Z5,
                            Length = step_z1_1,
                            Pressure = model.RegionResults[TypeRegion.Z5PZR].W10,
                            Sucction = model.RegionResults[TypeRegion.Z5].W10
                        });
                        model.Evlatra.CrossWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = TypeRegion.Z3,
                            Length = HalfL - step_z1_1,
                            Pressure = model.RegionResults[TypeRegion.Z2ZZR].W10,
                            Sucction = model.RegionResults[TypeRegion.Z3].W10
                        });
                        model.Evlatra.CrossWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = TypeRegion.Z5LR,
                            Length = model.LengthB - HalfL,
                            Pressure = model.RegionResults[TypeRegion.Z5PR].W10,
                            Sucction = model.RegionResults[TypeRegion.Z5LR].W10
                        });
                        break;
                    }

                case ZoneTypes.I:
                    {
                        model.Evlatra.CrossWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = TypeRegion.Z2R,
                            Length = step_z1_1,
                            Pressure = model.RegionResults[TypeRegion.Z5LIZR].W10,
                            Sucction = model.RegionResults[TypeRegion.Z2R].W10
                        });
                        model.Evlatra.CrossWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = TypeRegion.Z3,
                            Length = HalfL - step_z1_1,
                            Pressure = model.RegionResults[TypeRegion.Z2ZZR].W10,
                            Sucction = model.RegionResults[TypeRegion.Z3].W10
                        });
                        model.Evlatra.CrossWind.Add(new EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = TypeRegion.Z5LR,
                            Length = model.LengthB - HalfL,
                            Pressure = model.RegionResults[TypeRegion.Z5PR].W10,
                            Sucction = model.RegionResults[TypeRegion.Z5LR].W10
                        });
                        break;
                    }
                // Any other cross zone leaves CrossWind as the new empty list.
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds a title plus two value lines to the canvas. The first line reads Z1LZR and the
        /// second reads Z4, so both regions must exist in RegionResults.
        /// </summary>
        public override void AddLegendSec(string proterty, WindLoad model, double StartX, double StartY, System.Windows.Data.IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            // The stack of text blocks is positioned at the given start point and drawn above the
            // roof at z-index 20.
            var stackpanel = new StackPanel();
            Panel.SetZIndex(stackpanel, 20);
            Canvas.SetLeft(stackpanel, StartX);
            Canvas.SetTop(stackpanel, StartY);

            // The title line is always added, and stays empty when no title runs are passed.
            var tb = CreateTextBlock();
            if (title != null)
            {
                AddRunToTextBlockWind(ref tb, title);
            }
            stackpanel.Children.Add(tb);

            var tb1 = CreateTextBlock();
            // The region entry is read through a string indexer using the property name, converted
            // to double, and printed raw, then after the XSlashY separator a second time through
            // converter with format N2; unit runs, if given, are appended after the text.
            tb1.Text = $"{Convert.ToDouble(model.RegionResults[TypeRegion.Z1LZR][proterty])}{CommonPelvilor.Wind.XSlashY}{Convert.ToDouble(model.RegionResults[TypeRegion.Z1LZR][proterty]).ToString(converter, "N2")}";
            if (unit != null)
            {
                AddRunToTextBlockWind(ref tb1, unit);
            }
            tb1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonPelvilor.Color.Wind.White));
            stackpanel.Children.Add(tb1);

            var tb2 = CreateTextBlock();
            tb2.Text = $"{Convert.ToDouble(model.RegionResults[TypeRegion.Z4][proterty])}{CommonPelvilor.Wind.XSlashY}{Convert.ToDouble(model.RegionResults[TypeRegion.Z4][proterty]).ToString(converter, "N2")}";
            if (unit != null)
            {
                AddRunToTextBlockWind(ref tb2, unit);
            }

            tb2.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonPelvilor.Color.Wind.White));
            stackpanel.Children.Add(tb2);

            canvasPanel.Children.Add(stackpanel);
            // Measure and Arrange force a layout pass right away so ActualHeight is valid before
            // the canvas size check below.
            stackpanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            stackpanel.Arrange(new Rect(stackpanel.DesiredSize));
            // The canvas only grows: if the stack is taller than the canvas, the new height is the
            // stack height plus StartY. Example: stack 300, StartY 0, canvas 240 gives 300.
            if (stackpanel.ActualHeight > canvasPanel.Height)
            {
                canvasPanel.Height = stackpanel.ActualHeight + StartY;
            }
        }

        /// <summary>
        /// Works like AddLegendSec but prints the Z2ZR and Z1PZR entries, the same two regions that
        /// feed the longitudinal suction and pressure, and widens the canvas by the legend's width.
        /// </summary>
        public override void AddLegendModel(string proterty, WindLoad model, double StartX, double StartY, System.Windows.Data.IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            var stackpanel = new StackPanel();
            Panel.SetZIndex(stackpanel, 20);
            Canvas.SetLeft(stackpanel, StartX);
            Canvas.SetTop(stackpanel, StartY);

            var tb = CreateTextBlock();
            if (title != null)
            {
                AddRunToTextBlockWind(ref tb, title);
            }
            stackpanel.Children.Add(tb);

            var tb1 = CreateTextBlock();
            // Each line reads its entry by key, so CalulateCpe10 must already have added Z2ZR and
            // Z1PZR or the lookup throws.
            tb1.Text = $"{Convert.ToDouble(model.RegionResults[TypeRegion.Z2ZR][proterty])}{CommonPelvilor.Wind.XSlashY}{Convert.ToDouble(model.RegionResults[TypeRegion.Z2ZR][proterty]).ToString(converter, "N2")}";
            if (unit != null)
            {
                AddRunToTextBlockWind(ref tb1, unit);
            }
            tb1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonPelvilor.Color.Wind.White));
            stackpanel.Children.Add(tb1);

            var tb2 = CreateTextBlock();
            tb2.Text = $"{Convert.ToDouble(model.RegionResults[TypeRegion.Z1PZR][proterty])}{CommonPelvilor.Wind.XSlashY}{Convert.ToDouble(model.RegionResults[TypeRegion.Z1PZR][proterty]).ToString(converter, "N2")}";
            if (unit != null)
            {
                AddRunToTextBlockWind(ref tb2, unit);
            }

            tb2.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CommonPelvilor.Color.Wind.White));
            stackpanel.Children.Add(tb2);

            canvasPanel.Children.Add(stackpanel);
            stackpanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            stackpanel.Arrange(new Rect(stackpanel.DesiredSize));
            if (stackpanel.ActualHeight > canvasPanel.Height)
            {
                canvasPanel.Height = stackpanel.ActualHeight + StartY;
            }
            // The width is increased on every call without a check, so calling this twice on one
            // canvas widens it twice.
            canvasPanel.Width += stackpanel.ActualWidth;
        }

        /// <summary>
        /// Offers F as the only longitudinal zone, whatever the module or model. This matches the
        /// single F branch in CalulateEvlatra.
        /// </summary>
        public override List<ListItemData> GetZoneLongitudinalForSelectBox(ViewState openFromModule, WindLoad model = null)
        {
            // A new list is built on every call, so a caller may change the returned list without
            // affecting later calls.
            return new List<ListItemData>() {
               new ListItemData() {
                    // Value, display text and tooltip all carry the same enum value, F.
                    Value = ZoneTypes.F,
                    DisplayValue = ZoneTypes.F,
                    ToolTip = ZoneTypes.F
                }
            };
        }


    }
}
