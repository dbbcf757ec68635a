/*
 * Computes wind net pressure coefficients and design pressures for a roof split into eight
 * regions, and draws its plan view as WPF canvases. CalulateCpe10 fills model.RegionResults with
 * Cpnet values: it looks them up in pressure and suction tables and scales them by a span-type
 * factor. CalulateW10 then turns each Cpnet into W10 using the roof's peak dynamic pressure, and
 * CalulateEvlatra reads those W10 values to split the roof length into edge and middle strips for
 * the selected zone. The three must run in that order, because later steps index dictionary keys
 * that earlier ones create. GetModel draws the outline with its edge strips, and GetZoneModel lays
 * clickable zone bands over that drawing; cross-wind views return empty results.
 */
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using Pelvilor.DataModel;
using Pelvilor.Resources.ResourceManagers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Calbr = Pelvilor.Resources.ResourceManagers.TextResourceReader;

namespace Pelvilor.CalcController.Wind
{
    public class WindCalcCountertop : WindCalcBase
    {
        /// <summary>
        /// Regions 31, 40 and 41 take pressure-table values with the pressure span factor, and
        /// CalulateEvlatra reads their W10 as Pressure.
        /// </summary>
        private List<TypeRegion> _windowRegionsLongitudinal;
        /// <summary>
        /// Regions 46, 47 and 48 take suction-table values. Each is paired with a pressure region
        /// through GetEkvivalentType (46 with 31, 47 with 40, 48 with 41), and reads that region's
        /// table zone.
        /// </summary>
        private List<TypeRegion> _windowRegionCross;

        public WindCalcCountertop() : base()
        {
            _windowRegionsLongitudinal = new List<TypeRegion>() { TypeRegion.region31, TypeRegion.region40, TypeRegion.region41 };
            _windowRegionCross = new List<TypeRegion>() { TypeRegion.region46, TypeRegion.region47, TypeRegion.region48 };
        }

        /// <summary>
        /// Factor applied in CalulateCpe10 to every pressure-side Cpnet (regions 31, 40, 41 and
        /// 42). AdditionalSystems scales the table value to 0.9 and BjoltBeamed to 0.7;
        /// RollerBearing, Double and any unlisted span type leave it unchanged. E.g. a table value
        /// of 0.8 under BjoltBeamed becomes 0.56.
        /// </summary>
        public double GetSpanKoeficientPressure(WindLoad model)
        {
            switch (model.SpanType)
            {
                case RadioButtonsMultiSpanRoof.AdditionalSystems:
                    return 0.9;
                case RadioButtonsMultiSpanRoof.BjoltBeamed:
                    return 0.7;
                case RadioButtonsMultiSpanRoof.RollerBearing:
                case RadioButtonsMultiSpanRoof.Double:
                default:
                    return 1.0;
            }
        }

        /// <summary>
        /// Suction-side counterpart, used for regions 46, 47, 48 and 43. It differs from the
        /// pressure factor: RollerBearing reduces suction to 0.8 but leaves pressure at 1.0, and
        /// AdditionalSystems gives 0.7 here against 0.9 for pressure.
        /// </summary>
        public double GetSpanKoeficientSuctions(WindLoad model)
        {
            switch (model.SpanType)
            {
                case RadioButtonsMultiSpanRoof.RollerBearing:
                    return 0.8;
                case RadioButtonsMultiSpanRoof.AdditionalSystems:
                case RadioButtonsMultiSpanRoof.BjoltBeamed:
                    return 0.7;
                case RadioButtonsMultiSpanRoof.Double:
                default:
                    return 1.0;
            }
        }

        /// <summary>
        /// Maps each suction region to the pressure region whose table zone it shares, so the
        /// suction table is read with the same zone letters. Any other input, including the
        /// pressure regions themselves, falls back to region31.
        /// </summary>
        public TypeRegion GetEkvivalentType(TypeRegion type)
        {
            switch (type)
            {
                case TypeRegion.region46:
                    return TypeRegion.region31;
                case TypeRegion.region47:
                    return TypeRegion.region40;
                case TypeRegion.region48:
                    return TypeRegion.region41;
            }
            return TypeRegion.region31;
        }

        /// <summary>
        /// Zone of the monopitch canopy tables (EN 1991-1-4 Table 7.6) for a roof region: 31 is
        /// A, 41 is B, 40 is C and 42 takes the overall coefficient CF.
        /// </summary>
        private static TypeRegion GetTableType(TypeRegion type)
        {
            // Every region other than 40, 41 and 42 lands on A. That includes 43 and the suction
            // regions, so suction regions must pass through GetEkvivalentType first, or 47 and 48
            // would also read zone A.
            switch (type)
            {
                case TypeRegion.region41:
                    return TypeRegion.B;
                case TypeRegion.region40:
                    return TypeRegion.C;
                case TypeRegion.region42:
                    return TypeRegion.CF;
                default:
                    return TypeRegion.A;
            }
        }

        /// <summary>
        /// Returns the field's list itself rather than a copy, so a caller that changes it also
        /// changes the regions CalulateCpe10 iterates.
        /// </summary>
        private List<TypeRegion> GetWRecalulationCross()
        {
            return this._windowRegionCross;
        }

        /// <summary>
        /// Draws the plan at a fixed 60 px offset: a light-blue outline, orange top and bottom
        /// strips a tenth of the drawn width high, green left and right strips a tenth of the drawn
        /// length wide, and their labels. The top-view legend type returns an empty canvas. Unless
        /// disableLegend is set, it also adds dimension labels, the wind marker and whatever
        /// AddLegend draws for the legend type.
        /// </summary>
        public override Canvas GetModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            if (legend == TypeModelLegend.AerodynamicTopView)
            {
                return new System.Windows.Controls.Canvas();
            }
            double h = Math.Min(model.RefHeightRidge * 2, model.LengthB);

            double StartX = 60;
            double StartY = 60;

            double k_D = 0.1;

            System.Windows.Controls.Canvas canvasPanel = new Canvas();

            // L and W start as the model's length and width and are passed by ref to
            // EditcanvasInLoad, which may rewrite them; all shapes use these canvas values.
            double L = model.LengthB;
            double W = model.WideD;
            EditcanvasInLoad(ref L, ref W);
            // lengDelta and wideDelta stay tenths of the model's own dimensions, for the printed
            // labels only. E.g. a LengthB of 30 prints 3 in both deltaL labels whatever size is
            // drawn.
            double lengDelta = model.LengthB / 10;
            double wideDelta = model.WideD / 10;

            // Strip thickness in canvas units: if the drawn size were 400 by 200, the side strips
            // are 40 wide and the top and bottom strips 20 high.
            double deltaH = W / 10;
            double deltaL = L / 10;

            Rectangle rectCountur = new Rectangle
            {
                Width = L,
                Height = W,
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
            };

            // Z order is outline 1, strips 10, texts 20, so labels stay visible over the filled
            // strips whatever order the children are added in.
            System.Windows.Controls.Panel.SetZIndex(rectCountur, 1);
            rectCountur.Fill = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lightBlue")));
            System.Windows.Controls.Canvas.SetLeft(rectCountur, StartX);
            System.Windows.Controls.Canvas.SetTop(rectCountur, StartY);

            canvasPanel.Children.Add(rectCountur);

            appendText(Calbr.Resource("wind.zone.length") + model.LengthB.ToString() + Calbr.Resource("general.multiply.m"), StartX, StartY - 15, L, ref canvasPanel, hasMore: false);
            // The length label sits 15 px above the outline; the width label sits 20 px to the
            // right of its right edge.
            appendText(Calbr.Resource("wind.zone.width") + model.WideD.ToString() + Calbr.Resource("general.multiply.m"), StartX + L + 20, StartY, W, ref canvasPanel, hasMore: true);

            // UP
            Rectangle recUp = new Rectangle
            {
                Width = L,
                Height = deltaH,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill =new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lightOrange"))),
                StrokeThickness = 1,
            };

            TextBlock content = TextBlockCreate(Calbr.Resource("wind.zone.UP"));
            System.Windows.Controls.Panel.SetZIndex(content, 20);
            // Centring subtracts ActualWidth and ActualHeight, which are non-zero only if the
            // TextBlock has already been measured. Otherwise the text's left edge lands at the
            // centre.
            Canvas.SetLeft(content, StartX + (L - content.ActualWidth) / 2);
            Canvas.SetTop(content, StartY + W - deltaH + (deltaH - content.ActualHeight) / 2 - 2);

            int contentIndex = canvasPanel.Children.Add(content);

            System.Windows.Controls.Canvas.SetLeft(recUp, StartX);
            // The strip's top is W − deltaH below the outline's top, so its lower edge coincides
            // with the outline's lower edge.
            System.Windows.Controls.Canvas.SetTop(recUp, StartY + W - deltaH);
            System.Windows.Controls.Panel.SetZIndex(recUp, 10);

            int recUpIndex = canvasPanel.Children.Add(recUp);
            // DOWN
            Rectangle recDown = new Rectangle
            {
                Width = L,
                Height = deltaH,
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                Fill = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lightOrange")))
            };

            TextBlock contentDown = TextBlockCreate(Calbr.Resource("wind.zone.DOWN"));
            System.Windows.Controls.Panel.SetZIndex(contentDown, 20);
            Canvas.SetLeft(contentDown, StartX + (L - content.ActualWidth) / 2);
            Canvas.SetTop(contentDown, StartY + (deltaH - contentDown.ActualHeight) / 2 - 2);
            canvasPanel.Children.Add(contentDown);

            System.Windows.Controls.Canvas.SetLeft(recDown, StartX);
            // This strip sits at the outline's top edge, so the two horizontal strips cover the
            // first and last tenth of the width.
            System.Windows.Controls.Canvas.SetTop(recDown, StartY);
            System.Windows.Controls.Panel.SetZIndex(recDown, 10);
            canvasPanel.Children.Add(recDown);

            //CENTER
            TextBlock contentCenter = TextBlockCreate(Calbr.Resource("wind.zone.centerZone"));
            System.Windows.Controls.Panel.SetZIndex(contentCenter, 20);
            System.Windows.Controls.Canvas.SetLeft(contentCenter, StartX + (L - contentCenter.ActualWidth) / 2);
            // The middle label is centred on the whole outline; the side strips drawn next add
            // their own labels with the same resource text.
            System.Windows.Controls.Canvas.SetTop(contentCenter, StartY + (W - contentCenter.ActualHeight) / 2);
            int indx = canvasPanel.Children.Add(contentCenter);

            //LEFT
            Rectangle recLeft = new Rectangle
            {
                Width = deltaL,
                Height = W,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.olivaGreen"))),
                StrokeThickness = 1,
            };

            TextBlock contentLeft = TextBlockCreate(Calbr.Resource("wind.zone.centerZone"));
            System.Windows.Controls.Panel.SetZIndex(contentLeft, 20);
            System.Windows.Controls.Canvas.SetLeft(contentLeft, StartX + (deltaL - contentLeft.ActualWidth) / 2);
            System.Windows.Controls.Canvas.SetTop(contentLeft, StartY + (W - contentLeft.ActualHeight) / 2);
            canvasPanel.Children.Add(contentLeft);
            System.Windows.Controls.Canvas.SetLeft(recLeft, StartX);
            System.Windows.Controls.Canvas.SetTop(recLeft, StartY);
            System.Windows.Controls.Panel.SetZIndex(recLeft, 10);
            canvasPanel.Children.Add(recLeft);

            //RIGHT
            Rectangle recRight = new Rectangle
            {
                Width = deltaL,
                Height = W,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.olivaGreen"))),
                StrokeThickness = 1,
            };

            TextBlock contentRight = TextBlockCreate(Calbr.Resource("wind.zone.centerZone"));
            System.Windows.Controls.Panel.SetZIndex(contentRight, 20);
            // The right strip starts at StartX + L − deltaL so that its right edge meets the
            // outline's right edge.
            System.Windows.Controls.Canvas.SetLeft(contentRight, StartX + L - deltaL + (deltaL - contentRight.ActualWidth) / 2);
            System.Windows.Controls.Canvas.SetTop(contentRight, StartY + (W - contentRight.ActualHeight) / 2);
            
            int contentRightIndex = canvasPanel.Children.Add(contentRight);

            System.Windows.Controls.Canvas.SetLeft(recRight, StartX + L - deltaL);
            System.Windows.Controls.Canvas.SetTop(recRight, StartY);
            System.Windows.Controls.Panel.SetZIndex(recRight, 10);
            canvasPanel.Children.Add(recRight);

            // Leaves 80 px to the right and 60 px below the outline for labels; AddLegendModel
            // widens this further by the legend's width. E.g. a drawn size of 400 by 200 gives a
            // canvas of 540 by 320.
            canvasPanel.Width = StartX + L + 80;
            canvasPanel.Height = StartY + W + 60;

            if (!disableLegend)
            {
                // Vertical labels beside the top and bottom strips print wideDelta; horizontal
                // labels 20 px under the outline print lengDelta for the left and right strips.
                appendText(Calbr.Resource("wind.zone.deltaH") + wideDelta.ToString() + Calbr.Resource("general.multiply.m"), StartX - 15, StartY + W - deltaH, deltaH, ref canvasPanel, hasMore: true);
                appendText(Calbr.Resource("wind.zone.deltaH") + wideDelta.ToString() + Calbr.Resource("general.multiply.m"), StartX - 15, StartY, deltaH, ref canvasPanel, hasMore: true);
                appendText(Calbr.Resource("wind.zone.deltaL") + lengDelta.ToString() + Calbr.Resource("general.multiply.m"), StartX, StartY + W + 20, deltaL, ref canvasPanel, hasMore: false);
                appendText(Calbr.Resource("wind.zone.deltaL") + lengDelta.ToString() + Calbr.Resource("general.multiply.m"), StartX + L - deltaL, StartY + W + 20, deltaL, ref canvasPanel, hasMore: false);

                // The wind marker is centred horizontally 20 px below the outline. The legend goes
                // 40 px right of the outline, at half the top offset (y 30).
                this.AddWind(StartX + L / 2, StartY + W + 20, ref canvasPanel);
                this.AddLegend(model, legend, StartX + L + 40, StartY * 0.5, ref canvasPanel);
            }

            return canvasPanel;
        }

        /// <summary>
        /// Lays three translucent green bands over GetModel's drawing: the bottom strip tagged
        /// DownZone, the middle tagged Center and the top strip tagged UpZone. Each band's Tag
        /// carries its ZoneTypes, so the shared eventZ1 handler can tell which band was clicked.
        /// The band matching SelectedZone gets DrawSelectedBorder. Bands sit at Z 24–25 and their
        /// labels at 26, above every layer of the base drawing.
        /// </summary>
        public override Canvas GetZoneModel(MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            double h = Math.Min(model.RefHeightRidge * 2, model.LengthB);

            double StartX = 60;
            double StartY = 60;

            double L = model.LengthB;
            double W = model.WideD;
            // Uses the same scaling call as GetModel, so the bands line up exactly with the strips
            // drawn there.
            EditcanvasInLoad(ref L, ref W);

            double deltaH = W / 10;
            double deltaH2 = W / 5;
            double deltaL = L / 10;
            double halfL = L / 2;


            // TypeModelLegend.Undefine matches no case in this class's AddLegend, so the base
            // drawing gets dimension labels and the wind marker but no value legend.
            System.Windows.Controls.Canvas cross = this.GetModel(model, TypeModelLegend.Undefine, false);

            Rectangle rec = new Rectangle
            {
                Width = L,
                Height = deltaH,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.olivaGreen"))),
                StrokeThickness = 1,
                Opacity = 0.5,
            };

            System.Windows.Controls.Panel.SetZIndex(rec, 25);
            System.Windows.Controls.Canvas.SetLeft(rec, StartX);
            System.Windows.Controls.Canvas.SetTop(rec, StartY + W - deltaH);
            int recIndex = cross.Children.Add(rec);

            rec.MouseLeftButtonDown += eventZ1;
            // The handlers read this Tag to know which zone was clicked.
            rec.Tag = ZoneTypes.DownZone;
            rec.MouseEnter += OnRectangleMouseEnter;
            rec.MouseLeave += OnRectangleMouseLeave;


            if (SelectedZone == ZoneTypes.DownZone)
            {
                DrawSelectedBorder(rec);
            }
            
            TextBlock content = TextBlockCreate(Calbr.Resource("wind.zone.UpMin"));
            content.FontSize += 2;
            content.FontWeight = FontWeights.Bold;
            System.Windows.Controls.Panel.SetZIndex(content, 26);
            // Labels start 30 px left of the band's middle instead of being centred by their
            // measured width.
            System.Windows.Controls.Canvas.SetLeft(content, StartX - 30 + halfL);
            System.Windows.Controls.Canvas.SetTop(content, StartY + W - deltaH - 3 + (deltaH - content.ActualHeight) / 2);

            int contentIndex = cross.Children.Add(content);

            // The middle band runs from StartY + deltaH − 1 to StartY + W − deltaH + 1,
            // overlapping each outer band by one pixel. With W 200 and deltaH 20 it spans 79 to
            // 241, while the outer bands end at 80 and start at 240. Its Z of 24 keeps the outer
            // bands' borders on top.
            Rectangle recCenter = new Rectangle
            {
                Width = L,
                Height = W - (deltaH * 2) + 2, //!Added 2px
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.olivaGreen"))),
                StrokeThickness = 1,
                Opacity = 0.2,
            };


            System.Windows.Controls.Panel.SetZIndex(recCenter, 24);
            System.Windows.Controls.Canvas.SetLeft(recCenter, StartX);
            System.Windows.Controls.Canvas.SetTop(recCenter, StartY + deltaH - 1); //!Added 1px
            int recCenterIndex = cross.Children.Add(recCenter);
            recCenter.Tag = ZoneTypes.Center;

            // In the CompareWithIdealizedState view the middle band gets no hover or click
            // handlers; it can only show a border when it is already the selected zone.
            if (openFromModule != ViewState.CompareWithIdealizedState)
            {
                recCenter.MouseEnter += OnRectangleMouseEnter;
                recCenter.MouseLeave += OnRectangleMouseLeave;
                recCenter.MouseLeftButtonDown += eventZ1;
            }

            if (SelectedZone == ZoneTypes.Center)
            {
                DrawSelectedBorder(recCenter);
            }


            TextBlock contentCenter = TextBlockCreate(Calbr.Resource("wind.zone.zoneH"));
            contentCenter.FontSize += 2;
            contentCenter.FontWeight = FontWeights.Bold;

            System.Windows.Controls.Panel.SetZIndex(contentCenter, 26);
            System.Windows.Controls.Canvas.SetLeft(contentCenter, StartX - 30 + halfL);
            // Vertical centring uses the band's actual height, which includes the extra 2 px.
            System.Windows.Controls.Canvas.SetTop(contentCenter, StartY + deltaH - 1 + (recCenter.Height - contentCenter.ActualHeight) / 2);
            int contentCenterIndex = cross.Children.Add(contentCenter);

            Rectangle recUp = new Rectangle
            {
                Width = L,
                Height = deltaH,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.olivaGreen"))),
                StrokeThickness = 1,
                 Opacity = 0.5,
            };
            System.Windows.Controls.Panel.SetZIndex(recUp, 25);
            System.Windows.Controls.Canvas.SetLeft(recUp, StartX);
            System.Windows.Controls.Canvas.SetTop(recUp, StartY);
            int recUpIndex = cross.Children.Add(recUp);

            recUp.Tag = ZoneTypes.UpZone;

            // The top band follows the same rule as the middle band: no handlers in the
            // CompareWithIdealizedState view.
            if (openFromModule != ViewState.CompareWithIdealizedState)
            {
                recUp.MouseLeftButtonDown += eventZ1;
                recUp.MouseEnter += OnRectangleMouseEnter;
                recUp.MouseLeave += OnRectangleMouseLeave;
            }

            if (SelectedZone == ZoneTypes.UpZone)
            {
                DrawSelectedBorder(recUp);
            }


            // The top band uses the same resource text as the bottom band, because both edge
            // strips share one pair of results in CalulateEvlatra.
            TextBlock contentUpMin = TextBlockCreate(Calbr.Resource("wind.zone.UpMin"));
            contentUpMin.FontSize += 2;
            contentUpMin.FontWeight = FontWeights.Bold;

            System.Windows.Controls.Panel.SetZIndex(contentUpMin, 26);
            System.Windows.Controls.Canvas.SetLeft(contentUpMin, StartX - 30 + halfL);
            System.Windows.Controls.Canvas.SetTop(contentUpMin, StartY - 2 + (deltaH - contentUpMin.ActualHeight) / 2);
            int contentUpMinIndex = cross.Children.Add(contentUpMin);

            return cross;
        }

        /// <summary>
        /// Cross-wind zones are not offered for this roof: this returns an empty canvas and
        /// GetZoneCrossForSelectBox returns an empty list.
        /// </summary>
        public override Canvas GetZoneModelCross(MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            return new Canvas();
        }


        /// <summary>
        /// Fills Cpnet for all eight regions (31, 40, 41, 42 with the pressure factor; 46, 47, 48,
        /// 43 with the suction factor). Existing entries are updated in place so other fields on
        /// them survive; missing ones are created. CalulateW10, CalulateEvlatra and AddLegendModel
        /// index these keys directly, so this must run first.
        /// </summary>
        public override void CalulateCpe10(ref WindLoad model)
        {
            // Both tables are created again on each call, and every lookup passes a table zone and
            // AngleAlpha.
            WindLoadTableShedCounterPressure pressure = new WindLoadTableShedCounterPressure();
            WindLoadTableShedCounterSuction suction = new WindLoadTableShedCounterSuction();

            // Height ratio passed only to the suction lookups. It is a double division, so a
            // HeightH2 of zero gives infinity or NaN rather than throwing.
            var ro = model.HeightH1 / model.HeightH2;


            foreach (var reg in this._windowRegionsLongitudinal)
            {
                if (model.RegionResults.ContainsKey(reg))
                {
                    // E.g. with SpanType AdditionalSystems, a table value of −0.6 for zone C gives
                    // region40 a Cpnet of −0.54.
                    model.RegionResults[reg].Cpnet = this.GetSpanKoeficientPressure(model) * pressure.Data.GetValue(GetTableType(reg), model.AngleAlpha);
                }
                else
                { 
                    model.RegionResults.Add(reg, new WLTRegionResult
                    {
                        Cpnet = this.GetSpanKoeficientPressure(model) * pressure.Data.GetValue(GetTableType(reg), model.AngleAlpha)
                    });
                }
            }

            foreach (var reg in this._windowRegionCross)
            {
                if (model.RegionResults.ContainsKey(reg))
                {
                    // The lookup goes region, then pressure equivalent, then table zone: 46 reads
                    // A, 47 reads C and 48 reads B from the suction table.
                    model.RegionResults[reg].Cpnet = this.GetSpanKoeficientSuctions(model) * suction.Data.GetValue(GetTableType(this.GetEkvivalentType(reg)), model.AngleAlpha, ro);
                }
                else
                {
                    model.RegionResults.Add(reg, new WLTRegionResult
                    {
                        Cpnet = this.GetSpanKoeficientSuctions(model) * suction.Data.GetValue(GetTableType(this.GetEkvivalentType(reg)), model.AngleAlpha, ro)
                    });
                }
            }

            if (model.RegionResults.ContainsKey(TypeRegion.region42))
            {
                // region42 maps to CF, so it reads the pressure table's overall coefficient.
                model.RegionResults[TypeRegion.region42].Cpnet = this.GetSpanKoeficientPressure(model) * pressure.Data.GetValue(GetTableType(TypeRegion.region42), model.AngleAlpha);
            }
            else
            {
                model.RegionResults.Add(TypeRegion.region42, new WLTRegionResult
                {
                    Cpnet = this.GetSpanKoeficientPressure(model) * pressure.Data.GetValue(GetTableType(TypeRegion.region42), model.AngleAlpha)
                });
            }
               
            if (model.RegionResults.ContainsKey(TypeRegion.region43))
            {
                // region43 passes region42's table type, so it reads CF from the suction table.
                model.RegionResults[TypeRegion.region43].Cpnet =  this.GetSpanKoeficientSuctions(model) * suction.Data.GetValue(GetTableType(TypeRegion.region42), model.AngleAlpha, ro);
            }
            else
            {
                model.RegionResults.Add(TypeRegion.region43, new WLTRegionResult
                {
                    Cpnet = this.GetSpanKoeficientSuctions(model) * suction.Data.GetValue(GetTableType(TypeRegion.region42), model.AngleAlpha, ro)
                });
            }
        }

        /// <summary>
        /// Sets W10 to MaximumDynamicPressureRoof × Cpnet for every entry in RegionResults,
        /// including any that CalulateCpe10 did not write; e.g. 0.8 × −1.2 gives −0.96. Only
        /// properties of the values change, not the dictionary, so the loop can run while
        /// enumerating it. It must follow CalulateCpe10 and the setting of
        /// MaximumDynamicPressureRoof.
        /// </summary>
        public override void CalulateW10(ref WindLoad model)
        {

            foreach (var reg in model.RegionResults)
            {
                reg.Value.W10 = model.MaximumDynamicPressureRoof * reg.Value.Cpnet;
            }
        }

        /// <summary>
        /// Splits the roof length into three segments for the selected longitudinal zone, each
        /// carrying a pressure and a suction W10. The regions are read through the dictionary
        /// indexer, so a missing key throws KeyNotFoundException; CalulateCpe10 and CalulateW10
        /// must run first. CrossWind is always left empty.
        /// </summary>
        public override void CalulateEvlatra(ref WindLoad model)
        {
            // Clear empties the old list before it is replaced, so any other holder of that list
            // also sees it empty.
            model.Evlatra.LongitudinalWind?.Clear();
            model.Evlatra.LongitudinalWind = new List<EvlatraZoneResult>();

            model.Evlatra.CrossWind?.Clear();
            model.Evlatra.CrossWind = new List<EvlatraZoneResult>();

            // The two end segments are each a tenth of the length and the middle takes the rest.
            // E.g. a LengthB of 30 gives segments of 3, 24 and 3.
            var edgeStripLength = model.LengthB / 10;

            // UpZone and DownZone use region41 (suction 48) for the middle, while Center uses
            // region31 (suction 46). Both use region40 (suction 47) at the two ends. Any other
            // zone value leaves the list empty.
            switch (model.SelectedZoneLongitudinal)
            {
                case ZoneTypes.DownZone:
                case ZoneTypes.UpZone:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.region40,
                        Length = edgeStripLength,
                        Pressure = model.RegionResults[TypeRegion.region40].W10,
                        Sucction = model.RegionResults[TypeRegion.region47].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.region41,
                        Length = model.LengthB - 2 * edgeStripLength,
                        Pressure = model.RegionResults[TypeRegion.region41].W10,
                        Sucction = model.RegionResults[TypeRegion.region48].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.region40,
                        Length = edgeStripLength,
                        Pressure = model.RegionResults[TypeRegion.region40].W10,
                        Sucction = model.RegionResults[TypeRegion.region47].W10
                    });
                    break;
                case ZoneTypes.Center:
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.region40,
                        Length = edgeStripLength,
                        Pressure = model.RegionResults[TypeRegion.region40].W10,
                        Sucction = model.RegionResults[TypeRegion.region47].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.region31,
                        Length = model.LengthB - 2 * edgeStripLength,
                        Pressure = model.RegionResults[TypeRegion.region31].W10,
                        Sucction = model.RegionResults[TypeRegion.region46].W10
                    });
                    model.Evlatra.LongitudinalWind.Add(new EvlatraZoneResult
                    {
                        Zone = model.SelectedZoneLongitudinal,
                        Region = TypeRegion.region40,
                        Length = edgeStripLength,
                        Pressure = model.RegionResults[TypeRegion.region40].W10,
                        Sucction = model.RegionResults[TypeRegion.region47].W10
                    });
                    break;

            }
        }

        /// <summary>
        /// Only the two side-view legend types draw anything; every other type, including Undefine,
        /// leaves the canvas unchanged.
        /// </summary>
        public override void AddLegend(WindLoad model, TypeModelLegend legend, double StartX, double StartY, ref Canvas canvasPanel)
        {
            switch (legend)
            {
                case TypeModelLegend.AerodynamicSideView:
                    this.AddLegendCPE10(model, StartX, StartY, ref canvasPanel);

                    break;
                case TypeModelLegend.AerodynamicSideViewLegend2:
                    this.AddLegendW10(model, StartX, StartY, ref canvasPanel);
                    break;
            }

        }

        public void AddLegendCPE10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            // The resource text is passed to AddLegendModel as the key for each region result's
            // string indexer. The title is "cpnet" with a smaller "zone10" subscript.
            this.AddLegendModel(Calbr.Resource("wind.loadBrowser.properties.CPe10"),
                model, 
                StartX, 
                StartY, 
                UnitConverters.CoeffConverter, 
                ref canvasPanel,title: 
                new List<Run>() { 
                    new Run(Calbr.Resource("valueType.cpnet")) , 
                    new Run(Calbr.Resource("valueType.zone10")) 
                { 
                    BaselineAlignment = 
                    BaselineAlignment.TextBottom, FontSize = 9 
                } });
        }

        public void AddLegendW10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            // Same legend showing W10 values through the surface-load converter. The unit runs put
            // a raised, smaller "kN/m" after an opening bracket, and the title is w with a
            // subscript "e,10".
            this.AddLegendModel(Calbr.Resource("wind.wind.wePernamentValue"),
                model,
                StartX,
                StartY,
                UnitConverters.SurfaceLoadConverter2,
                ref canvasPanel,
                unit: new List<Run>() 
                { 
                    new Run("["), 
                    new Run("kN/m") 
                { 
                    BaselineAlignment = BaselineAlignment.TextTop, 
                    FontSize = 9 
                } }, 
                title: new List<Run>() { 
                    new Run("w") , 
                    new Run("e,10") 
                { 
                    BaselineAlignment = 
                    BaselineAlignment.TextBottom, FontSize = 9 
                }});
        }

        /// <summary>
        /// Stacks eight rows in a fixed order: 31, 46, 40, 47, 41, 48, 42, 43, reading each value
        /// as RegionResults[region][proterty]. All eight keys must exist, which CalulateCpe10
        /// ensures. The stack is then measured, added to the canvas and the canvas resized to fit.
        /// </summary>
        public void AddLegendModel(string proterty, WindLoad model, double StartX, double StartY, System.Windows.Data.IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            StackPanel container = new StackPanel();
            Panel.SetZIndex(container, 20);
            Canvas.SetLeft(container, StartX);
            Canvas.SetTop(container, StartY);

            TextBlock cpnCaption = GetLegendBlock();

            if (title != null)
            {
                AddRunsToTextBlock(ref cpnCaption, title);
            }

            container.Children.Add(cpnCaption);

            TextBlock cpnPolu1Zone = GetLegendBlock();
            // Each row shows ToPrecisionWithLeadingZeros of the value, a separator resource and
            // the converter's output. If ConvertValueGetString returns null, the ?. and string
            // concatenation leave nothing after the separator.
            cpnPolu1Zone.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.region31][proterty]) + Calbr.Resource("symbol.table.division") + ConvertValueGetString((double)model.RegionResults[TypeRegion.region31][proterty], converter)?.ToString();

            if (unit != null)
            {
                AddRunsToTextBlock(ref cpnPolu1Zone, unit);
            }

            cpnPolu1Zone.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lightBlue")));

            int cpnPolu1ZoneIndex = container.Children.Add(cpnPolu1Zone);

            TextBlock cpnPolu1ZoneMin = GetLegendBlock();
            cpnPolu1ZoneMin.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.region46][proterty]) + Calbr.Resource("symbol.table.division") + ConvertValueGetString((double)model.RegionResults[TypeRegion.region46][proterty], converter)?.ToString();

            if (unit != null)
            {
                AddRunsToTextBlock(ref cpnPolu1ZoneMin, unit);
            }

            cpnPolu1ZoneMin.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lightBlue")));
            int cpnPolu1ZoneMinIndex = container.Children.Add(cpnPolu1ZoneMin);

            TextBlock cpnPolu1Zone1 = GetLegendBlock();
            // The 40 and 47 rows use the "dot" separator and a lowBlue background. The 31/46 rows
            // use "division" and the 41/48 rows use "start", both on lightBlue.
            cpnPolu1Zone1.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.region40][proterty]) + Calbr.Resource("symbol.table.dot") + ConvertValueGetString((double)model.RegionResults[TypeRegion.region40][proterty], converter)?.ToString();

            if (unit != null)
            {
                AddRunsToTextBlock(ref cpnPolu1Zone1, unit);
            }
            cpnPolu1Zone1.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lowBlue")));
            container.Children.Add(cpnPolu1Zone1);

            TextBlock cpnPolu1Zone1min = GetLegendBlock();
            cpnPolu1Zone1min.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.region47][proterty]) + Calbr.Resource("symbol.table.dot") + ConvertValueGetString((double)model.RegionResults[TypeRegion.region47][proterty], converter)?.ToString();

            if (unit != null)
            {
                AddRunsToTextBlock(ref cpnPolu1Zone1min, unit);
            }
            cpnPolu1Zone1min.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lowBlue")));
            container.Children.Add(cpnPolu1Zone1min);


            TextBlock cpnPolu1Zone2 = GetLegendBlock();
            cpnPolu1Zone2.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.region41][proterty]) + Calbr.Resource("symbol.table.start") + ConvertValueGetString((double)model.RegionResults[TypeRegion.region41][proterty], converter)?.ToString();

            if (unit != null)
            {
                AddRunsToTextBlock(ref cpnPolu1Zone2, unit);
            }
            cpnPolu1Zone2.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lightBlue")));

            int cpnPolu1Zone2Index = container.Children.Add(cpnPolu1Zone2);

            TextBlock cpnPolu1Zone2min = GetLegendBlock();
            cpnPolu1Zone2min.Text = ToPrecisionWithLeadingZeros((double)model.RegionResults[TypeRegion.region48][proterty]) + Calbr.Resource("symbol.table.start") + ConvertValueGetString((double)model.RegionResults[TypeRegion.region48][proterty], converter)?.ToString();

            if (unit != null)
            {
                AddRunsToTextBlock(ref cpnPolu1Zone2min, unit);
            }
            cpnPolu1Zone2min.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lightBlue")));
            container.Children.Add(cpnPolu1Zone2min);

            TextBlock cpnPolu1Zone3 = GetLegendBlock();
            // The 42 and 43 rows show a fixed caption plus the converted value only, on a lowGray
            // background.
            cpnPolu1Zone3.Text = Calbr.Resource("valueType.cpnet10Param") + ConvertValueGetString((double)model.RegionResults[TypeRegion.region42][proterty], converter)?.ToString();

            if (unit != null)
            {
                AddRunsToTextBlock(ref cpnPolu1Zone3, unit);
            }
            cpnPolu1Zone3.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lowGray")));

            container.Children.Add(cpnPolu1Zone3);

            TextBlock cpnPolu1Zone31 = GetLegendBlock();
            cpnPolu1Zone31.Text = Calbr.Resource("valueType.cpnet10Param") + ConvertValueGetString((double)model.RegionResults[TypeRegion.region43][proterty], converter)?.ToString();

            if (unit != null)
            {
                AddRunsToTextBlock(ref cpnPolu1Zone31, unit);
            }
            cpnPolu1Zone31.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(Calbr.Resource("valueColor.valueColor.lowGray")));

            int cpnPolu1Zone31Index = container.Children.Add(cpnPolu1Zone31);

            int indexContainer = canvasPanel.Children.Add(container);

            // Measuring with unlimited size and arranging at the desired size sets ActualWidth and
            // ActualHeight before the canvas lays out, so the resize below can read them.
            container.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
            container.Arrange(new System.Windows.Rect(container.DesiredSize));

            // E.g. a 320 px canvas and a 350 px legend give a new height of 350 + StartY, which is
            // 380 when called with the offset from GetModel.
            if (container.ActualHeight > canvasPanel.Height)
                canvasPanel.Height = container.ActualHeight + StartY;

            // The width grows by the full legend width on every call. Calling this twice on one
            // canvas widens it twice.
            canvasPanel.Width = canvasPanel.Width + container.ActualWidth;


        }

        /// <summary>
        /// Kept empty to match GetZoneModelCross, which also offers no cross-wind zones.
        /// </summary>
        public override List<ListItemData> GetZoneCrossForSelectBox(ViewState OpenFromModule)
        {
            return new List<ListItemData>();
        }
    }
}
