/*
 * Computes wind pressure coefficients and loads for a roof given by slope angle AngleAlpha, depth
 * WideD and length LengthB, and builds the WPF canvases that show them. The calculation steps all
 * work on one shared WindLoad: PrepareToCalculate sets IsError from the geometry, CalulateCpe10
 * creates or updates the eight region entries D to K, CalulateCpi10 derives Cp10 from them,
 * CalulateW10 scales Cp10 by the roof dynamic pressures, and CalulateEvlatra copies the W10 pair
 * for the selected zones. Each step reads what the step before it wrote, so they must run in that
 * order. The drawing methods render the roof, overlay clickable zone halves on it, and add a
 * four-region legend with arrow diagrams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Shapes;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using static Pelvilor.Common.UnitConverters;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Pelvilor.DataModel;
using Pelvilor.CalcController.Wind;
using PrideZa.Diagnostics;

namespace Pelvilor.CalcController.Wind.BR
{
    public class WindCalcMonopitchCanopy : WindCalcBase
    {
        /// <summary>
        /// Regions D, E, F and G. CalulateW10 scales these by DynamicWindPressureq0Roof, and
        /// CalulateCpi10 walks them together with the second group.
        /// </summary>
        readonly List<TypeRegion> groupPressure = new List<TypeRegion>()
        {
            TypeRegion.WLTmoduleD,
            TypeRegion.WLTmoduleE,
            TypeRegion.WLTmoduleF,
            TypeRegion.WLTmoduleG,

        };
        /// <summary>
        /// Regions H, I, J and K. CalulateW10 scales these by DynamicWindPressureq90Roof instead of
        /// the q0 value.
        /// </summary>
        readonly List<TypeRegion> groupsuccion = new List<TypeRegion>()
        {
            TypeRegion.WLTmoduleH,
            TypeRegion.WLTmoduleI,
            TypeRegion.WLTmoduleJ,
            TypeRegion.WLTmoduleK,
        };
        public WindCalcMonopitchCanopy() : base()
        {
        }

        /// <summary>
        /// Sets IsError when the ridge height, reduced by the rise over the depth, is less than
        /// half the depth. It updates the model passed in and returns that same instance.
        /// </summary>
        public override WindLoad PrepareToCalculate(WindLoad model)
        {
            // AngleAlpha is in degrees, so it is turned into radians before Math.Tan is called.
            double tanA = Math.Tan((model.AngleAlpha * Math.PI) / 180);
            double H_P = model.RefHeightRidge - tanA * model.WideD;
            double H_P1 = model.WideD / 2;
            // Example: ridge 5, depth 10 and 10 degrees give tanA ≈ 0.176 and H_P = 5 − 1.76 =
            // 3.24, which is below 5, so IsError is true. With ridge 8, H_P = 6.24 and IsError is
            // false.
            model.IsError = H_P < H_P1;
            return model;
        }

        public override void CalulateCpe10(ref WindLoad model)
        {
            // Slope bands: tanA ≤ 0.2, then tanA ≤ 0.3, then above 0.3. At 10 degrees, tanA ≈
            // 0.176 gives F = 2.0, G = 0.176, J = −0.176 and K = −2.0. At 15 degrees, tanA ≈ 0.268
            // gives F = 6 − 5.36 = 0.64, G = 0.6 − 0.536 = 0.064, J = −0.064 and K = −0.64. The
            // bands meet without jumps: at 0.2 both F formulas give 2.0 and both G formulas give
            // 0.2, and at 0.3 F and G reach 0.0, the value of the last band.
            double tanA = Math.Tan((model.AngleAlpha * Math.PI) / 180);
            // RdPo_y, RdPo_x and H_P are assigned here, but no Cpe10 value below reads them.
            double RdPo_y = model.RefHeightRidge;
            double RdPo_x = model.WideD;
            double H_P = model.WideD;
            //D
            if (model.RegionResults.ContainsKey(TypeRegion.WLTmoduleD))
                model.RegionResults[TypeRegion.WLTmoduleD].Cpe10 = -2.0;
            else
                model.RegionResults.Add(TypeRegion.WLTmoduleD, new WLTRegionResult()
                {
                    Cpe10 = -2.0,
                });

            //E
            if (model.RegionResults.ContainsKey(TypeRegion.WLTmoduleE))
                model.RegionResults[TypeRegion.WLTmoduleE].Cpe10 = -tanA;
            else
                model.RegionResults.Add(TypeRegion.WLTmoduleE, new WLTRegionResult()
                {
                    Cpe10 = -tanA,
                });

            //F
            if (model.RegionResults.ContainsKey(TypeRegion.WLTmoduleF))
                model.RegionResults[TypeRegion.WLTmoduleF].Cpe10 = tanA <= 0.2 ? 2.0
                                                : tanA <= 0.3 ? 6 - 20 * tanA
                                                : 0.0;
            else
                model.RegionResults.Add(TypeRegion.WLTmoduleF, new WLTRegionResult()
                {
                    Cpe10 = tanA <= 0.2 ? 2.0
                            : tanA <= 0.3 ? 6 - 20 * tanA
                            : 0.0,
                });

            //G
            if (model.RegionResults.ContainsKey(TypeRegion.WLTmoduleG))
                model.RegionResults[TypeRegion.WLTmoduleG].Cpe10 = tanA <= 0.2 ? tanA
                                                : tanA <= 0.3 ? 0.6 - 2 * tanA
                                                : 0.0;
            else
                model.RegionResults.Add(TypeRegion.WLTmoduleG, new WLTRegionResult()
                {
                    Cpe10 = tanA <= 0.2 ? tanA
                            : tanA <= 0.3 ? 0.6 - 2 * tanA
                            : 0.0,
                });

            //H
            if (model.RegionResults.ContainsKey(TypeRegion.WLTmoduleH))
                model.RegionResults[TypeRegion.WLTmoduleH].Cpe10 = tanA;
            else
                model.RegionResults.Add(TypeRegion.WLTmoduleH, new WLTRegionResult()
                {
                    Cpe10 = tanA,
                });

            //I
            if (model.RegionResults.ContainsKey(TypeRegion.WLTmoduleI))
                model.RegionResults[TypeRegion.WLTmoduleI].Cpe10 = 2.0;
            else
                model.RegionResults.Add(TypeRegion.WLTmoduleI, new WLTRegionResult()
                {
                    Cpe10 = 2.0,
                });

            //J
            if (model.RegionResults.ContainsKey(TypeRegion.WLTmoduleJ))
                model.RegionResults[TypeRegion.WLTmoduleJ].Cpe10 = tanA <= 0.2 ? -tanA
                                    : tanA <= 0.3 ? -(0.6 - 2 * tanA)
                                    : 0.0;
            else
                model.RegionResults.Add(TypeRegion.WLTmoduleJ, new WLTRegionResult()
                {
                    Cpe10 = tanA <= 0.2 ? -tanA
                            : tanA <= 0.3 ? -(0.6 - 2 * tanA)
                            : 0.0,
                });

            //K
            if (model.RegionResults.ContainsKey(TypeRegion.WLTmoduleK))
                model.RegionResults[TypeRegion.WLTmoduleK].Cpe10 = tanA <= 0.2 ? -2.0
                                            : tanA <= 0.3 ? -(6 - 20 * tanA)
                                            : 0.0;
            else
                model.RegionResults.Add(TypeRegion.WLTmoduleK, new WLTRegionResult()
                {
                    Cpe10 = tanA <= 0.2 ? -2.0
                            : tanA <= 0.3 ? -(6 - 20 * tanA)
                            : 0.0,
                });
        }

        /// <summary>
        /// Derives Cp10 for all eight regions. It reads RegionResults by indexer without checking
        /// the key first, so CalulateCpe10 must already have created every entry.
        /// </summary>
        public override void CalulateCpi10(ref WindLoad model)
        {
            List<TypeRegion> regions = new List<TypeRegion>();
            regions.AddRange(groupPressure);
            regions.AddRange(groupsuccion);
            foreach (TypeRegion item in regions)
            {
                // Cpi10 is fixed at zero for every region, so Cp10 below ends up equal to Cpe10.
                model.RegionResults[item].Cpi10 = 0;

                // A Cpe10 of exactly zero gives a Cp10 of 0.0. This includes F, G, J and K once
                // tanA is above 0.3. Any other value gives Cpe10 − Cpi10.
                model.RegionResults[item].Cp10 = model.RegionResults[item].Cpe10 != 0 ? model.RegionResults[item].Cpe10 - model.RegionResults[item].Cpi10 : 0.0;
            }
        }


        /// <summary>
        /// Requires Cp10 from CalulateCpi10. Each region's W10 is its group's roof dynamic pressure
        /// × Cp10 × 1000.
        /// </summary>
        public override void CalulateW10(ref WindLoad model)
        {
            // Example: q0 roof 0.5 and F's Cp10 of 2.0 give W10 = 0.5 × 2.0 × 1000 = 1000.
            foreach (TypeRegion item in groupPressure)
                model.RegionResults[item].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[item].Cp10 * 1000;
            // Same formula, but H to K use the q90 roof pressure.
            foreach (TypeRegion item in groupsuccion)
                model.RegionResults[item].W10 = model.DynamicWindPressureq90Roof * model.RegionResults[item].Cp10 * 1000;
        }
        /// <summary>
        /// Rebuilds both Evlatra lists from the W10 values, so CalulateW10 must run first. At most
        /// one entry is added to each list.
        /// </summary>
        public override void CalulateEvlatra(ref WindLoad model)
        {
            // The old list is cleared before it is replaced. Any other holder of the old reference
            // therefore also sees it empty.
            model.Evlatra.LongitudinalWind?.Clear();            
            model.Evlatra.LongitudinalWind = new List<EvlatraZoneResult>();

            model.Evlatra.CrossWind?.Clear();            
            model.Evlatra.CrossWind = new List<EvlatraZoneResult>();

            // A longitudinal zone other than Big or Small matches no case and leaves
            // LongitudinalWind empty.
            switch (model.SelectedZoneLongitudinal)
            {
                // Big takes F as Pressure and D as Sucction. Length is WideD for every entry built
                // here, the cross ones included.
                case ZoneTypes.Big:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.ZoneBig,
                        Length = model.WideD,
                        Pressure = model.RegionResults[TypeRegion.WLTmoduleF].W10,
                        Sucction = model.RegionResults[TypeRegion.WLTmoduleD].W10
                    });
                    break;
                // Small takes G as Pressure and E as Sucction.
                case ZoneTypes.Small:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.ZoneSmall,
                        Length = model.WideD,
                        Pressure = model.RegionResults[TypeRegion.WLTmoduleG].W10,
                        Sucction = model.RegionResults[TypeRegion.WLTmoduleE].W10
                    });
                    break;
            }

            // A cross zone other than Big or Small leaves CrossWind empty.
            switch (model.SelectedZoneCross)
            {
                // Cross Big uses H as pressure and J as suction. Small uses I and K.
                case ZoneTypes.Big:
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.ZoneBig,
                        Length = model.WideD,
                        Pressure = model.RegionResults[TypeRegion.WLTmoduleH].W10,
                        Sucction = model.RegionResults[TypeRegion.WLTmoduleJ].W10
                    });
                    break;
                case ZoneTypes.Small:
                    model.Evlatra.CrossWind.Add(new EvlatraZoneResult()
                    {
                        Zone = model.SelectedZoneCross,
                        Region = TypeRegion.ZoneSmall,
                        Length = model.WideD,
                        Pressure = model.RegionResults[TypeRegion.WLTmoduleI].W10,
                        Sucction = model.RegionResults[TypeRegion.WLTmoduleK].W10
                    });
                    break;
            }
        }

        /// <summary>
        /// Draws the roof rectangle at canvas offset (90, 40), with two dimension labels, a wind
        /// arrow below and an optional legend to the right. Example: a drawn size of 200 × 100
        /// places the roof at x 90–290 and y 40–140 and makes the canvas 370 × 260 before the
        /// legend widens it.
        /// </summary>
        public override Canvas GetModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            Canvas mainPanel = new Canvas();
            double widthD = model.WideD;
            double lengthB = model.LengthB;
            // From here on, lengthB is the drawn width and widthD the drawn height. Dimension
            // labels still print the unrotated model values.
            UIComponents.Rotate(ref lengthB, ref widthD);

            // Filled roof outline. GetZoneModel and GetZoneModelCross place their overlays over
            // this same rectangle.
            Rectangle rr = new Rectangle()
            {
                Width = lengthB,
                Height = widthD,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFC000")),
                StrokeThickness = 1,
            };

            // Z-index 1 keeps the roof under the zone overlays (24–26) and the legend (20).
            Panel.SetZIndex(rr, 1);
            Canvas.SetLeft(rr, 90);
            Canvas.SetTop(rr, 40d);

            // Nothing below reads roofIndex.
            int roofIndex = mainPanel.Children.Add(rr);

            // The length label runs horizontally 20 units below the roof and spans the drawn
            // width. Its text uses model.LengthB rounded to two decimals, not the drawn value.
            Add2D(Ps.Get("207") + Math.Round(model.LengthB, 2).ToString() + Ps.Get("61"), 90, 40 + widthD + 20, lengthB, ref mainPanel, false);
            // The depth label runs vertically at x 70, just left of the roof, and spans the drawn
            // height.
            Add2D(Ps.Get("208") + Math.Round(model.WideD, 2).ToString() + Ps.Get("61"), 70, 40, widthD, ref mainPanel, true);

            // Arrow centred under the roof, 40 units below its bottom edge and 20 below the length
            // label.
            AddArrow(90 + lengthB / 2, 40 + widthD + 40, ref mainPanel);

            // Leaves 80 units to the right of the roof and 120 below its top offset plus height,
            // room for the label and the arrow.
            mainPanel.Width = 90 + lengthB + 80;
            mainPanel.Height = 40 + widthD + 120;

            // The zone views pass noLegend through this path. This early exit returns before
            // AddLegend can widen the canvas.
            if (disableLegend)
                return mainPanel;

            // The legend starts 20 units right of the roof at the top of the canvas. AddLegend
            // then grows the canvas width and, if needed, its height.
            AddLegend(model, legend, 90 + lengthB + 20, 0, ref mainPanel);

            return mainPanel;
        }

        /// <summary>
        /// Same layout as GetModel, but the roof sits 30 units lower at y 70 so the arrow fits
        /// above it, pointing from the top. GetZoneModelCross adds the same 30 to its overlay
        /// positions.
        /// </summary>
        public override Canvas GetRotateModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            Canvas mainPanel = new Canvas();
            double widthD = model.WideD;
            double lengthB = model.LengthB;
            UIComponents.Rotate(ref lengthB, ref widthD);

            Rectangle rr = new Rectangle()
            {
                Width = lengthB,
                Height = widthD,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFC000")),
                StrokeThickness = 1,
            };

            Panel.SetZIndex(rr, 1);
            Canvas.SetLeft(rr, 90);
            // This 70 is the 40 of GetModel plus 30 of headroom for the arrow at y 10.
            Canvas.SetTop(rr, 70d);

            int roofIndex = mainPanel.Children.Add(rr);

            Add2D(Ps.Get("207") + Math.Round(model.LengthB, 2).ToString() + Ps.Get("61"), 90, 70 + widthD + 20, lengthB, ref mainPanel, false);
            Add2D(Ps.Get("208") + Math.Round(model.WideD, 2).ToString() + Ps.Get("61"), 70, 70, widthD, ref mainPanel, true);

            // The rotated arrow sits at y 10, above the roof instead of below it.
            AddArrowRotate(90 + lengthB / 2, 10, ref mainPanel);

            mainPanel.Width = 90 + lengthB + 80;
            // Height is 70 + drawn height + 90, so the total stays near GetModel's, with the arrow
            // space moved to the top.
            mainPanel.Height = 70 + widthD + 90;

            if (disableLegend)
                return mainPanel;

            AddLegend(model, legend, 90 + lengthB + 20, 10, ref mainPanel);

            return mainPanel;
        }

        /// <summary>
        /// Draws GetModel without a legend and covers the roof with two half-height rectangles,
        /// Small on the upper half and Big on the lower. Each carries its ZoneTypes in Tag so the
        /// shared eventZ1 handler can tell which was clicked. The rectangle matching SelectedZone
        /// is marked through SetSelectedZone.
        /// </summary>
        public override Canvas GetZoneModel(MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            double width = model.WideD;
            double height = model.LengthB;
            // width and height are set up in the same order as lengthB and widthD in GetModel, so
            // the overlays cover the drawn roof exactly.
            UIComponents.Rotate(ref height, ref width);

            // The base canvas must be built without a legend. The overlays are placed from x 90
            // and y 40, the same roof position GetModel uses.
            Canvas mainPanel = GetModel(model, TypeModelLegend.noLegend);

            // newHeight is half the drawn roof height and newWith is half the drawn width.
            // Example: a drawn size of 200 × 100 gives Big at y 90–140 and Small at y 40–92.
            double newHeight = width / 2;
            double newWith = height / 2;

            Rectangle rBig = new Rectangle()
            {
                Width = height,
                Height = newHeight,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFF7F0E")),
                StrokeThickness = 1,
                Opacity = 0.5,
            };

            // Big (25) is drawn above Small (24), so the 2-unit overlap Small adds at the midline
            // falls under Big.
            Panel.SetZIndex(rBig, 25);
            Canvas.SetLeft(rBig, 90);
            Canvas.SetTop(rBig, 40 + newHeight);

            int index = mainPanel.Children.Add(rBig);

            // Big always gets the click and hover handlers. Small gets them only outside
            // BasicMaterials.
            rBig.MouseLeftButtonDown += eventZ1;
            rBig.Tag = ZoneTypes.Big;
            rBig.MouseEnter += OnRectangleMouseEnter;
            rBig.MouseLeave += OnRectangleMouseLeave;

            // Selection is marked even on a rectangle that takes no clicks, so a Small selection
            // still shows when opened from BasicMaterials.
            if (SelectedZone == ZoneTypes.Big)
                SetSelectedZone(rBig);

            // The labels are at z-index 26, above both rectangles, and stay in place whichever
            // zone is selected.
            TextBlock l = GetLabel(Ps.Get("198"));
            l.FontSize = l.FontSize + 2d;
            l.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(l, 26);

            Canvas.SetLeft(l, 60 + newWith);
            // The label x is 60 + half the drawn width, so with a width of 200 it starts at 160,
            // 30 units left of the roof's centre at 190. The y centres the label in the lower
            // half, with a 3-unit upward nudge.
            Canvas.SetTop(l, 40 + newHeight - 3 + (newHeight - l.ActualHeight) / 2);

            int labelIndex = mainPanel.Children.Add(l);

            // Small is 2 units taller than half the roof so it meets Big at the midline without a
            // gap.
            Rectangle rSmall = new Rectangle()
            {
                Width = height,
                Height = newHeight + 2,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF7F0E")),
                StrokeThickness = 1,
                Opacity = 0.2,
            };

            Panel.SetZIndex(rSmall, 24);
            Canvas.SetLeft(rSmall, 90);
            Canvas.SetTop(rSmall, 40);

            int smallRectangleIndex = mainPanel.Children.Add(rSmall);

            rSmall.Tag = ZoneTypes.Small;
            // From BasicMaterials, Small is drawn but not interactive. This matches the select
            // boxes below, which offer only Big there.
            if (openFromModule != ViewState.BasicMaterials)
            {
                rSmall.MouseLeftButtonDown += eventZ1;
                rSmall.MouseEnter += OnRectangleMouseEnter;
                rSmall.MouseLeave += OnRectangleMouseLeave;
            }


            if (SelectedZone == ZoneTypes.Small)
                SetSelectedZone(rSmall);

            TextBlock smallLabel = GetLabel(Ps.Get("199"));
            smallLabel.FontSize = smallLabel.FontSize + 2d;
            smallLabel.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(smallLabel, 26);

            // The label is centred vertically in the Small rectangle, using its height including
            // the extra 2 units.
            Canvas.SetLeft(smallLabel, 60 + newWith);
            Canvas.SetTop(smallLabel, 40 + (rSmall.Height - smallLabel.ActualHeight) / 2);

            int secondLabelIndex = mainPanel.Children.Add(smallLabel);

            return mainPanel;
        }
        /// <summary>
        /// Cross-wind counterpart of GetZoneModel. It builds on GetRotateModel, so each overlay and
        /// label y carries the extra 30 units the rotated layout adds above the roof.
        /// </summary>
        public override Canvas GetZoneModelCross(MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            double width = model.WideD;
            double height = model.LengthB;
            UIComponents.Rotate(ref height, ref width);

            // GetRotateModel puts the roof top at y 70. The 40 + 30 offsets below line the
            // overlays up with it.
            Canvas mainPanel = GetRotateModel(model, TypeModelLegend.noLegend);

            double newHeight = width / 2;
            double newWith = height / 2;

            Rectangle rBig = new Rectangle()
            {
                Width = height,
                Height = newHeight,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF7F0E")),
                StrokeThickness = 1,
                Opacity = 0.5,
            };

            Panel.SetZIndex(rBig, 25);
            Canvas.SetLeft(rBig, 90);
            // Big covers the lower half: 70 + newHeight down to the roof bottom.
            Canvas.SetTop(rBig, 40 + newHeight + 30);

            int index = mainPanel.Children.Add(rBig);

            rBig.MouseLeftButtonDown += eventZ1;
            rBig.Tag = ZoneTypes.Big;
            rBig.MouseEnter += OnRectangleMouseEnter;
            rBig.MouseLeave += OnRectangleMouseLeave;

            if (SelectedZone == ZoneTypes.Big)
            {
                SetSelectedZone(rBig);
            }

            TextBlock l = GetLabel(Ps.Get("198"));
            l.FontSize = l.FontSize + 2d;
            l.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(l, 26);

            Canvas.SetLeft(l, 60 + newWith);
            // Same centring as in GetZoneModel, moved down by 30.
            Canvas.SetTop(l, 40 + newHeight + 30 - 3 + (newHeight - l.ActualHeight) / 2);

            int labelIndex = mainPanel.Children.Add(l);

            Rectangle rSmall = new Rectangle()
            {
                Width = height,
                Height = newHeight + 2,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF7F0E")),
                StrokeThickness = 1,
                Opacity = 0.2,
            };

            Panel.SetZIndex(rSmall, 24);
            Canvas.SetLeft(rSmall, 90);
            // Small starts at the roof top, y 70.
            Canvas.SetTop(rSmall, 40 + 30);

            mainPanel.Children.Add(rSmall);

            rSmall.Tag = ZoneTypes.Small;
            // As in the longitudinal view, Small takes no input from BasicMaterials, while its
            // selection can still be marked below.
            if (openFromModule != ViewState.BasicMaterials)
            {
                rSmall.MouseLeftButtonDown += eventZ1;
                rSmall.MouseEnter += OnRectangleMouseEnter;
                rSmall.MouseLeave += OnRectangleMouseLeave;
            }

            if (SelectedZone == ZoneTypes.Small)
            {
                SetSelectedZone(rSmall);
            }

            TextBlock smallLabel = GetLabel(Ps.Get("199"));
            smallLabel.FontSize = smallLabel.FontSize + 2d;
            smallLabel.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(smallLabel, 26);

            Canvas.SetLeft(smallLabel, 60 + newWith);
            Canvas.SetTop(smallLabel, 40 + 30 + (rSmall.Height - smallLabel.ActualHeight) / 2);

            int secondLabelIndex = mainPanel.Children.Add(smallLabel);

            return mainPanel;
        }

        /// <summary>
        /// Selects the legend builder for the legend type. Any other value, such as noLegend, adds
        /// nothing and leaves the canvas size as it is.
        /// </summary>
        public override void AddLegend(WindLoad model, TypeModelLegend legend, double StartX, double StartY, ref Canvas canvasPanel)
        {
            // The R variants show regions H to K with narrowing arrows. The plain variants show D
            // to G.
            switch (legend)
            {
                case TypeModelLegend.cpeTop10:
                    AddLegendCPE10(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.cpeTop10R:
                    AddLegendCPE10R(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.W10:
                    AddLegendW10(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.W10R:
                    AddLegendW10R(model, StartX, StartY, ref canvasPanel);
                    break;

            }
        }

        /// <summary>
        /// Coefficient legend for D to G. It passes no unit runs, so the region labels keep the
        /// plain converted text. The title runs put the second part in small subscript style
        /// (TextBottom, size 9).
        /// </summary>
        public void AddLegendCPE10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            AddLegendModel(Ps.Get("210"), model, StartX, StartY, CoeffConverter, ref canvasPanel, null, new List<Run>() {
                new Run(Ps.Get("201")),
                new Run(Ps.Get("212")){ BaselineAlignment = BaselineAlignment.TextBottom,
                    FontSize = 9 }
            });
        }

        public void AddLegendCPE10R(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            AddLegendR(Ps.Get("210"), model, StartX, StartY, CoeffConverter, ref canvasPanel, null, new List<Run>() {
                new Run(Ps.Get("201")),
                new Run(Ps.Get("212")){ BaselineAlignment = BaselineAlignment.TextBottom,
                    FontSize = 9 }
            });
        }
        
        /// <summary>
        /// Load legend for D to G, converted with SurfaceLoadConverter2. Its unit runs put the
        /// second part in superscript style (TextTop, size 9), and
        /// SetLabelContentWithBaselineAlignment applies them to each region label.
        /// </summary>
        public void AddLegendW10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            AddLegendModel(Ps.Get("200"), model, StartX, StartY, SurfaceLoadConverter2, ref canvasPanel, new List<Run>()
            {
                new Run(Ps.Get("205")),
                new Run(Ps.Get("216")){ BaselineAlignment = BaselineAlignment.TextTop,
                    FontSize = 9 }
            }, new List<Run>() {
                new Run(Ps.Get("215")),
                new Run(Ps.Get("212")){ BaselineAlignment = BaselineAlignment.TextBottom,
                    FontSize = 9 }
            });
        }

        public void AddLegendW10R(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            AddLegendR(Ps.Get("200"), model, StartX, StartY, SurfaceLoadConverter2, ref canvasPanel, new List<Run>()
            {
                new Run(Ps.Get("205")),
                new Run(Ps.Get("216")){ BaselineAlignment = BaselineAlignment.TextTop,
                    FontSize = 9 }
            }, new List<Run>() {
                new Run(Ps.Get("215")),
                new Run(Ps.Get("212")){ BaselineAlignment = BaselineAlignment.TextBottom,
                    FontSize = 9 }
            });
        }
        /// <summary>
        /// Builds a two-column legend at (StartX, StartY): E, an arrow diagram and D on the left,
        /// and G, an arrow diagram and F on the right. Each region label shows the region result's
        /// value for the property name in proterty, formatted by the converter. It then measures
        /// the panel so the canvas can be enlarged to fit it.
        /// </summary>
        public virtual void AddLegendModel(string proterty, WindLoad model, double StartX, double StartY, IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            // Horizontal orientation places the two column panels side by side. Each column stacks
            // its children vertically.
            StackPanel panel = new StackPanel();
            Panel.SetZIndex(panel, 20);
            Canvas.SetLeft(panel, StartX);
            Canvas.SetTop(panel, StartY);
            panel.Orientation = Orientation.Horizontal;

            StackPanel leftColumn = new StackPanel();

            // The title label in each column is added with no text, as a top spacer above the
            // first region label.
            TextBlock legendTitle = GetLabel();
            leftColumn.Children.Add(legendTitle);

            //modul E
            TextBlock regionELabel = GetLabel();
            // The string indexer on the region result picks the value named by proterty, such as
            // the coefficient or the load, so one layout serves both legends.
            regionELabel.Text = GetModelValue(model.RegionResults[TypeRegion.WLTmoduleE][proterty], converter);
            if (unit != null)
                UIComponents.SetLabelContentWithBaselineAlignment(this, ref regionELabel, unit);
            regionELabel.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFEBCD"));
            leftColumn.Children.Add(regionELabel);


            // Called with pointsLeft false, 20 at the top and 50 at the bottom, so the heads sit
            // on the slanted right edge and the diagram widens downward.
            Canvas rightArrows = GetArrowsModel(model, false, 20.0, 50.0);
            Canvas.SetTop(panel, StartY);
            leftColumn.Children.Add(rightArrows);

            //modul D
            TextBlock regionDLabel = GetLabel();
            regionDLabel.Text = GetModelValue(model.RegionResults[TypeRegion.WLTmoduleD][proterty], converter);
            if (unit != null)
                UIComponents.SetLabelContentWithBaselineAlignment(this, ref regionDLabel, unit);
            regionDLabel.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFF0F5"));

            leftColumn.Children.Add(regionDLabel);

            panel.Children.Add(leftColumn);

            StackPanel rightColumn = new StackPanel();

            TextBlock rightLegendTitle = GetLabel();
            rightColumn.Children.Add(rightLegendTitle);

            //modul G
            TextBlock regionGLabel = GetLabel();
            regionGLabel.Text = GetModelValue(model.RegionResults[TypeRegion.WLTmoduleG][proterty], converter);
            if (unit != null)
                UIComponents.SetLabelContentWithBaselineAlignment(this, ref regionGLabel, unit);

            regionGLabel.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFEBCD"));
            rightColumn.Children.Add(regionGLabel);

            // Called with pointsLeft true, so each head sits on the vertical left edge at x 0.
            Canvas leftArrows = GetArrowsModel(model, true, 20.0, 50.0);
            Canvas.SetTop(panel, StartY);
            rightColumn.Children.Add(leftArrows);

            //modul F
            TextBlock regionFLabel = GetLabel();
            regionFLabel.Text = GetModelValue(model.RegionResults[TypeRegion.WLTmoduleF][proterty], converter);
            if (unit != null)
                UIComponents.SetLabelContentWithBaselineAlignment(this, ref regionFLabel, unit);
            regionFLabel.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFF0F5"));
            rightColumn.Children.Add(regionFLabel);

            panel.Children.Add(rightColumn);

            int canvasChildIndex = canvasPanel.Children.Add(panel);

            // Measure and Arrange with unbounded size fill ActualWidth and ActualHeight now,
            // before any layout pass, so the canvas can be resized from them.
            panel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            panel.Arrange(new Rect(panel.DesiredSize));

            // The canvas height grows to the panel height plus StartY only when the panel alone is
            // taller than the current canvas. Otherwise the height is left unchanged.
            if (panel.ActualHeight > canvasPanel.Height)
                canvasPanel.Height = panel.ActualHeight + StartY;

            // The width always grows by the full panel width, added to the width the caller
            // already set.
            canvasPanel.Width = canvasPanel.Width + panel.ActualWidth;
        }

        /// <summary>
        /// Filled triangle with its tip at (x, y) and a base 8 units tall, 4 units behind the tip.
        /// With pointsLeft the base is to the right, so the tip points left.
        /// </summary>
        private static Polygon GetArrowHead(bool pointsLeft = true, double x = 0.0, double y = 0.0)
        {
            Polygon polygon = new Polygon()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush(Colors.Black)
            };
            polygon.Points.Add(new Point(x, y));
            if (pointsLeft)
            {
                polygon.Points.Add(new Point(x + 4.0, y - 4.0));
                polygon.Points.Add(new Point(x + 4.0, y + 4.0));
            }
            else
            {
                polygon.Points.Add(new Point(x - 4f, y - 4f));
                polygon.Points.Add(new Point(x - 4f, y + 4f));
            }
            return polygon;
        }

        /// <summary>
        /// Draws a wind-arrow diagram as tall as the drawn roof. It has a vertical left edge, a
        /// slanted right edge from topWidth at the top to bottomWidth at the bottom, and five
        /// horizontal arrows at 0, ¼, ½, ¾ and the full height. Each arrow ends on the slanted
        /// edge.
        /// </summary>
        private static Canvas GetArrowsModel(WindLoad model, bool pointsLeft, double topWidth = 20.0, double bottomWidth = 50.0)
        {            
            Canvas canvas = new Canvas();
            double h = model.LengthB;
            double b = model.WideD;
            // Rotate is called in the same argument order as in GetModel, so b ends up as the
            // drawn roof height and the diagram matches the roof beside it.
            UIComponents.Rotate(ref h, ref b);

            Line leftEdge = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1.0,
                X1 = 0.0,
                X2 = 0.0,
                Y1 = 0.0,
                Y2 = 0.0 + b
            };
            Panel.SetZIndex(leftEdge, 20);
            canvas.Children.Add(leftEdge);

            // The slanted edge runs from (topWidth, 0) to (bottomWidth, b). Every arrow length
            // below is this edge's x at that arrow's y.
            Line slantedEdge = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1.0,
                X1 = 0.0 + topWidth,
                X2 = 0.0 + bottomWidth,
                Y1 = 0.0,
                Y2 = 0.0 + b
            };
            Panel.SetZIndex(slantedEdge, 20);
            int slantedEdgeIndex = canvas.Children.Add(slantedEdge);
            
            Line topLine = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1.0,
                X1 = 0.0,
                X2 = 0.0 + topWidth,
                Y1 = 0.0,
                Y2 = 0.0
            };
            Panel.SetZIndex(topLine, 20);
            int topLineIndex = canvas.Children.Add(topLine);
            // With pointsLeft the head goes at x 0. Otherwise it goes at the right end of the
            // arrow, on the slanted edge.
            if (pointsLeft)
                canvas.Children.Add(GetArrowHead(pointsLeft));
            else
                canvas.Children.Add(GetArrowHead(pointsLeft, (0.0 + topWidth)));
            
            Line bottomLine = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1.0,
                X1 = 0.0,
                X2 = 0.0 + bottomWidth,
                Y1 = 0.0 + b,
                Y2 = 0.0 + b
            };
            Panel.SetZIndex(bottomLine, 20);
            int bottomLineIndex = canvas.Children.Add(bottomLine); 
            if (pointsLeft)
            {
                canvas.Children.Add(GetArrowHead(pointsLeft, 0.0, 0.0 + b));
            }
            else
            {
                int bottomHeadIndex = canvas.Children.Add(GetArrowHead(pointsLeft, (0.0 + bottomWidth), (0.0 + b)));
            }

            // The middle arrow ends at the average of the two widths: with 20 and 50 that is 35.
            Line middleLine = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1.0,
                X1 = 0.0,
                X2 = 0.0 + (bottomWidth + topWidth) / 2,
                Y1 = 0.0 + b / 2,
                Y2 = 0.0 + b / 2
            };
            Panel.SetZIndex(middleLine, 20);
            int middleLineIndex = canvas.Children.Add(middleLine);
            if (pointsLeft)
            {
                int middleHeadIndex = canvas.Children.Add(GetArrowHead(pointsLeft, 0.0, 0.0 + b / 2));
            }
            else
            {
                int middleHeadIndex = canvas.Children.Add(GetArrowHead(pointsLeft, (0.0 + (bottomWidth + topWidth) / 2), (0.0 + b / 2)));
            }
            
            // The factors turn minWidth + factor × difference ÷ 4 into the slanted edge's x at
            // each quarter height. With top 20 and bottom 50, the difference is 30, so the upper
            // arrow is 20 + 7.5 = 27.5 and the lower is 20 + 22.5 = 42.5. With top 50 and bottom
            // 20 the factors swap, giving 42.5 on top and 27.5 below.
            int upperFactor = topWidth > bottomWidth ? 3 : 1;
            int lowerFactor = topWidth > bottomWidth ? 1 : 3;
            double widthDiff = Math.Abs(bottomWidth - topWidth);
            double minWidth = Math.Min(topWidth, bottomWidth);
            Line upperQuarterLine = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1.0,
                X1 = 0.0,
                X2 = 0.0 + minWidth + upperFactor * widthDiff / 4.0,
                Y1 = 0.0 + b / 4.0,
                Y2 = 0.0 + b / 4.0
            };
            Panel.SetZIndex(upperQuarterLine, 20);
            int upperQuarterLineIndex = canvas.Children.Add(upperQuarterLine);
            if (pointsLeft)
            {
                canvas.Children.Add(GetArrowHead(pointsLeft, 0.0, 0.0 + b / 4.0));
            }
            else
            {
                int upperQuarterHeadIndex = canvas.Children.Add(GetArrowHead(pointsLeft, (minWidth + upperFactor * widthDiff / 4.0), (0.0 + b / 4.0)));
            }
            Line lowerQuarterLine = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1.0,
                X1 = 0.0,
                X2 = 0.0 + minWidth + lowerFactor * widthDiff / 4.0,
                Y1 = 0.0 + 3.0 * b / 4.0,
                Y2 = 0.0 + 3.0 * b / 4.0
            };
            Panel.SetZIndex(lowerQuarterLine, 20);
            int lowerQuarterLineIndex = canvas.Children.Add(lowerQuarterLine);
            if (pointsLeft)
            {
                int lowerQuarterHeadIndex = canvas.Children.Add(GetArrowHead(pointsLeft, 0.0, 0.0 + 3.0 * b / 4.0));
            }
            else
            {
                int lowerQuarterHeadIndex = canvas.Children.Add(GetArrowHead(pointsLeft, (minWidth + lowerFactor * widthDiff / 4.0), (0.0 + 3.0 * b / 4.0)));
            }
            // The width topWidth + bottomWidth leaves room past the widest arrow. The extra 10 in
            // height leaves room for the half-height of the bottom arrowhead.
            canvas.Width = 0.0 + topWidth + bottomWidth;
            canvas.Height = 0.0 + b + 10.0;
            return canvas;
        }

        /// <summary>
        /// Same two-column layout as AddLegendModel, for the cross-wind regions: I, an arrow
        /// diagram and H on the left, and K, an arrow diagram and J on the right.
        /// </summary>
        public void AddLegendR(string proterty, WindLoad model, double StartX, double StartY, IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            StackPanel panel = new StackPanel();
            Panel.SetZIndex(panel, 20);
            Canvas.SetLeft(panel, StartX);
            Canvas.SetTop(panel, StartY);
            panel.Orientation = Orientation.Horizontal;

            StackPanel leftColumn = new StackPanel();

            TextBlock legendTitle = GetLabel();
            leftColumn.Children.Add(legendTitle);
            
            //modul I
            TextBlock regionILabel = GetLabel();
            regionILabel.Text = GetModelValue(model.RegionResults[TypeRegion.WLTmoduleI][proterty], converter);
            if (unit!=null)
                UIComponents.SetLabelContentWithBaselineAlignment(this, ref regionILabel, unit);
            regionILabel.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFEBCD"));
            leftColumn.Children.Add(regionILabel);

            // The widths are reversed (50 at the top, 20 at the bottom), so these diagrams narrow
            // downward. The heads sit on the vertical left edge.
            Canvas leftArrows = GetArrowsModel(model, true, 50.0, 20.0);
            Canvas.SetTop(panel, StartY);
            leftColumn.Children.Add(leftArrows);

            //modul H
            TextBlock regionHLabel = GetLabel();
            regionHLabel.Text = GetModelValue(model.RegionResults[TypeRegion.WLTmoduleH][proterty], converter);
            if (unit != null)
                UIComponents.SetLabelContentWithBaselineAlignment(this, ref regionHLabel, unit);
            regionHLabel.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFF0F5"));
            leftColumn.Children.Add(regionHLabel);

            panel.Children.Add(leftColumn);

            StackPanel rightColumn = new StackPanel();

            TextBlock rightLegendTitle = GetLabel();
            rightColumn.Children.Add(rightLegendTitle);

            //modul K
            TextBlock regionKLabel = GetLabel();
            regionKLabel.Text = GetModelValue(model.RegionResults[TypeRegion.WLTmoduleK][proterty], converter);
            if (unit != null)
                UIComponents.SetLabelContentWithBaselineAlignment(this, ref regionKLabel, unit);
            regionKLabel.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFEBCD"));
            rightColumn.Children.Add(regionKLabel);

            // pointsLeft false puts the heads on the slanted edge, at the right end of each arrow.
            Canvas rightArrows = GetArrowsModel(model, false, 50.0, 20.0);
            Canvas.SetTop(panel, StartY);
            rightColumn.Children.Add(rightArrows);

            //modul J
            TextBlock regionJLabel = GetLabel();
            regionJLabel.Text = GetModelValue(model.RegionResults[TypeRegion.WLTmoduleJ][proterty], converter);
            if (unit != null)
                UIComponents.SetLabelContentWithBaselineAlignment(this, ref regionJLabel, unit);
            regionJLabel.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFF0F5"));
            rightColumn.Children.Add(regionJLabel);

            panel.Children.Add(rightColumn);

            int canvasChildIndex = canvasPanel.Children.Add(panel);

            panel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            panel.Arrange(new Rect(panel.DesiredSize));

            if (panel.ActualHeight > canvasPanel.Height)
                canvasPanel.Height = panel.ActualHeight + StartY;

            canvasPanel.Width = canvasPanel.Width + panel.ActualWidth;
        }

        /// <summary>
        /// From BasicMaterials only Big is offered. Elsewhere both Big and Small are offered, in
        /// that order. Value, DisplayValue and ToolTip all hold the same ZoneTypes value.
        /// </summary>
        public override List<ListItemData> GetZoneLongitudinalForSelectBox(ViewState openFromModule, WindLoad model = null)
        {
            if (openFromModule == ViewState.BasicMaterials)
                return new List<ListItemData>() {
                    new ListItemData
                    {
                        Value = ZoneTypes.Big,
                        DisplayValue = ZoneTypes.Big,
                        ToolTip = ZoneTypes.Big
                    }
                };
            else
                return new List<ListItemData>() {
                    new ListItemData
                    {
                        Value = ZoneTypes.Big,
                        DisplayValue = ZoneTypes.Big,
                        ToolTip = ZoneTypes.Big
                    },
                    new ListItemData
                    {
                        Value = ZoneTypes.Small,
                        DisplayValue = ZoneTypes.Small,
                        ToolTip = ZoneTypes.Small
                    }
                };
        }

        /// <summary>
        /// Gives the cross-wind choices with the same rule: Big alone from BasicMaterials, and Big
        /// and Small elsewhere. This matches GetZoneModelCross, which makes Small clickable only
        /// outside BasicMaterials.
        /// </summary>
        public override List<ListItemData> GetZoneCrossForSelectBox(ViewState OpenFromModule)
        {
            if (OpenFromModule == ViewState.BasicMaterials)
                return new List<ListItemData>() {
                    new ListItemData
                    {
                        Value = ZoneTypes.Big,
                        DisplayValue = ZoneTypes.Big,
                        ToolTip = ZoneTypes.Big
                    }
                };
            else
                return new List<ListItemData>()
                {
                    new ListItemData
                    {
                        Value = ZoneTypes.Big,
                        DisplayValue = ZoneTypes.Big,
                        ToolTip = ZoneTypes.Big
                    },
                    new ListItemData
                    {
                        Value = ZoneTypes.Small,
                        DisplayValue = ZoneTypes.Small,
                        ToolTip = ZoneTypes.Small
                    }
                };
        }
    }
}
