/*
 * Computes wall wind zones and builds colour-coded WPF legend panels for wall wind results.
 * CalulateEvlatraCross splits the wall width into lengthwise zones from d_min, then stores each
 * zone's length with pressure and suction values taken from the model's region results. AddLegend
 * dispatches by legend type to helpers that call the base class legend builders. AddLegendModel
 * and AddLegendR in this file draw the panels themselves, showing the B and C rows only when the
 * wall is long enough, and they grow the canvas to fit.
 */
using Pelvilor.CalcController.Extensions;
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Pelvilor.CalcController.Wind
{
    public partial class WindCalcWall : WindCalcBase
    {
        /// <summary>
        /// Rebuilds both result lists from scratch on every call, so calling it twice does not
        /// duplicate entries. All pressure and suction values are read from the W10 entries of
        /// RegionResults, so those region results must already be filled in.
        /// </summary>
        public void CalulateEvlatraCross(ref WindLoad model)
        {
            // Clear empties the old list object itself, so any other code still holding that list
            // also sees it emptied; a fresh list is then assigned.
            model.Evlatra.LongitudinalWallWind?.Clear();
            model.Evlatra.LongitudinalWallWind = new List<EvlatraZoneResult>();
            model.Evlatra.CrossWallWind?.Clear();
            model.Evlatra.CrossWallWind = new List<EvlatraZoneResult>();
            var B = model.WideWallD;
            // Example: LengthWallB 20, RefHeightWall 6 and RefHeightShiel 8 give d_min = min(20,
            // 2*8) = 16, e = 3.2 and d = 12.8.
            var d_min = Math.Min(model.LengthWallB, 2 * Math.Max(model.RefHeightWall, model.RefHeightShiel));
            var e = d_min / 5;
            var d = 4 * d_min / 5;
            // For these roof types the shield height is left out, so with the same numbers d_min =
            // min(20, 12) = 12. B is reassigned to the same value it already held.
            if (model.RoofType == RadioButtonsRoofType.Vertical_with_Overhang || model.RoofType == RadioButtonsRoofType.Vertical_without_Overhang)
            {
                B = model.WideWallD;
                d_min = Math.Min(model.LengthWallB, 2 * model.RefHeightWall);
                e = d_min / 5;
                d = 4 * d_min / 5;
            }
            // The first zone always has length e, whatever the width.
            model.Evlatra.LongitudinalWallWind.Add(
                new EvlatraZoneResult()
                {
                    Zone = ZoneTypes.Zone_I,
                    Region = TypeRegion.Region_A,
                    Length = e,
                    Pressure = model.RegionResults[TypeRegion.Region_B].W10,
                    Sucction = model.RegionResults[TypeRegion.Region_D].W10,
                });

            // If d_min exceeds the width, the B zone takes the rest of the width after e. With
            // WideWallD 10 and d_min 16, its length is 10 - 3.2 = 6.8. Otherwise its length is d.
            model.Evlatra.LongitudinalWallWind.Add(
                new EvlatraZoneResult()
                {
                    Zone = ZoneTypes.Zone_I,
                    Region = TypeRegion.Region_B,
                    Length = d_min > B ? B - e : d,
                    Pressure = model.RegionResults[TypeRegion.Region_B].W10,
                    Sucction = model.RegionResults[TypeRegion.Region_E].W10,
                });
            // The C zone exists only when d_min is below the width. With WideWallD 30 and d_min
            // 16, it gets 30 - 16 = 14, and 3.2 + 12.8 + 14 adds up to the full 30. When d_min
            // equals the width, e + d already covers it and no C zone is added.
            if (d_min < B)
            {
                model.Evlatra.LongitudinalWallWind.Add(new EvlatraZoneResult()
                {
                    Zone = ZoneTypes.Zone_I,
                    Region = TypeRegion.Region_C,
                    Length = B - d_min,
                    Pressure = model.RegionResults[TypeRegion.Region_B].W10,
                    Sucction = model.RegionResults[TypeRegion.Region_F].W10,
                });
            }
            // The cross wall gets a single Zone II entry spanning the full width B.
            model.Evlatra.CrossWallWind.Add(
                  new EvlatraZoneResult()
                  {
                      Zone = ZoneTypes.Zone_II,
                      Region = TypeRegion.Region_D,
                      Length = B,
                      Pressure = model.RegionResults[TypeRegion.Region_B].W10,
                      Sucction = model.RegionResults[TypeRegion.Region_D].W10,
                  });
        }

        /// <summary>
        /// Only the six CPE/CPI/W10 legend types draw anything. Friction and side pressure or
        /// suction types, and any other value, leave the canvas unchanged.
        /// </summary>
        public override void AddLegend(WindLoad model, TypeModelLegend legend, double StartX, double StartY, ref Canvas canvasPanel)
        {
            switch (legend)
            {
                case TypeModelLegend.CPI10:
                    AddLegendCPI10(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.CPE10:
                    AddLegendCPE10(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.W10:
                    AddLegendW10(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.CPE10_Rotate:
                    AddLegendCPE10Rotate(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.CPI10_Rotate:
                    AddLegendCPI10Rotate(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.W10_Rotate:
                    AddLegendW10Rotate(model, StartX, StartY, ref canvasPanel);
                    break;
                case TypeModelLegend.WFriction:
                case TypeModelLegend.W_Side_Pressure:
                case TypeModelLegend.CPE_Side_Pressure:
                case TypeModelLegend.CPE_Side_Pressure_Rotate:
                case TypeModelLegend.W_Side_Suction:
                case TypeModelLegend.CPE_Side_Suction:
                default:
                    break;
            }
        }

        /// <summary>
        /// Calls the base class AddLegendModel explicitly, not the method of that name in this
        /// file. "CPE,10" is passed both as the property key and as the title, with the title
        /// followed by a 9-point "10" run at the text bottom.
        /// </summary>
        public void AddLegendCPE10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            var titleText = "CPE,10";
            base.AddLegendModel(titleText, model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, null, new List<System.Windows.Documents.Run> { new System.Windows.Documents.Run(titleText), new System.Windows.Documents.Run("10") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 } });
        }
        public void AddLegendCPE10Rotate(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            var titleText = "CPE,10";

            base.AddLegendModelR(titleText, model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, null, new List<System.Windows.Documents.Run> { new System.Windows.Documents.Run(titleText), new System.Windows.Documents.Run("10") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 } });
        }

        /// <summary>
        /// Same as the CPE variant, except the small bottom-aligned run is "i".
        /// </summary>
        public void AddLegendCPI10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            var titleText = "CPI,10";
            base.AddLegendModel(titleText, model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, null, new List<System.Windows.Documents.Run> { new System.Windows.Documents.Run(titleText), new System.Windows.Documents.Run("i") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 } });

        }
        public void AddLegendCPI10Rotate(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            var titleText = "CPI,10";
            base.AddLegendModelR(titleText, model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel, null, new List<System.Windows.Documents.Run> { new System.Windows.Documents.Run(titleText), new System.Windows.Documents.Run("i") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 } });
        }

        /// <summary>
        /// The property key "w10" differs from the displayed title "w" plus a small "10". The unit
        /// runs put a small top-aligned "e" after "10", and values go through SurfaceLoadConverter2
        /// instead of the coefficient converter.
        /// </summary>
        public void AddLegendW10(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            var titleText = "w";
            base.AddLegendModel("w10", model, StartX, StartY, UnitConverters.SurfaceLoadConverter2, ref canvasPanel,
                new List<Run> { new Run("10"), new Run("e") { BaselineAlignment = BaselineAlignment.TextTop, FontSize = 9 } },
                new List<Run> { new Run(titleText) , new Run("10") {  BaselineAlignment = BaselineAlignment.TextBottom,FontSize = 9 }});

        }
        /// <summary>
        /// Rotated counterpart of AddLegendW10, using the same key, runs and converter but going
        /// through the base AddLegendModelR.
        /// </summary>
        public void AddLegendW10Rotate(WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            var titleText = "w";


            base.AddLegendModelR("w10", model, StartX, StartY, UnitConverters.SurfaceLoadConverter2, ref canvasPanel,
                 new List<Run> { new Run("10"), new Run("e") { BaselineAlignment = BaselineAlignment.TextTop, FontSize = 9 } },
                 new List<Run> { new Run(titleText), new Run("10") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 } });
        }

        /// <summary>
        /// Builds a vertical panel with one coloured row per region. Each row shows the value
        /// stored under the given property key for that region, passed through the converter. Rows
        /// A, D and E always appear, while rows B and C depend on LengthWallB.
        /// </summary>
        public void AddLegendModel(string proterty, WindLoad model, double StartX, double StartY, System.Windows.Data.IValueConverter converter, ref Canvas canvasPanel,
            List<Run> unit = null, List<Run> title = null)
        {
            // This d_min uses WideWallD and the shield height, not the values CalulateEvlatraCross
            // uses.
            var d_min = Math.Min(model.WideWallD, 2 * model.RefHeightShiel);
            var e = d_min / 5;
            var StackPanel = new StackPanel();
            Canvas.SetZIndex(StackPanel, 20);
            Canvas.SetLeft(StackPanel, StartX);
            Canvas.SetTop(StackPanel, StartY);

            var Txt0 = new TextBlock();
            // The title TextBlock is added even when title is null, so the first row is then an
            // empty line.
            if (title != null)
                Txt0.AddText(title);
            StackPanel.Children.Add(Txt0);

            var Txt1 = new TextBlock();
            // If AsMultiBinding returns null, the ?. yields null and the row shows just "A: "
            // followed by any unit runs.
            Txt1.Text = "A: " + model.RegionResults[TypeRegion.Region_A][proterty].AsMultiBinding(converter, "c", false)?.ToString();

            if (unit != null)
                Txt1.AddText(unit);
            Txt1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00A9E0"));
            StackPanel.Children.Add(Txt1);
            // Example: WideWallD 30 and RefHeightShiel 8 give d_min 16 and e 3.2. A LengthWallB of
            // 10 shows rows A, B, D and E, while 20 also shows C.
            if (model.LengthWallB > e)
            {
                var Txt2 = new TextBlock();
                Txt2.Text = "B: " + model.RegionResults[TypeRegion.Region_B][proterty].AsMultiBinding(converter, "c", false)?.ToString();
                if (unit != null)
                    Txt2.AddText(unit);
                Txt2.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FEDF7A"));
                StackPanel.Children.Add(Txt2);
                if (model.LengthWallB > d_min)
                {
                    var Txt2b = new TextBlock();
                    Txt2b.Text = "C: " + model.RegionResults[TypeRegion.Region_C][proterty].AsMultiBinding(converter, "c", false)?.ToString();
                    if (unit != null)
                        Txt2b.AddText(unit);
                    Txt2b.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7DE2B8"));
                    StackPanel.Children.Add(Txt2b);
                }
            }
            var Txt3 = new TextBlock();
            Txt3.Text = "D: " + model.RegionResults[TypeRegion.Region_D][proterty].AsMultiBinding(converter, "c", false)?.ToString();
            if (unit != null)
                Txt3.AddText(unit);
            Txt3.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DA627D"));
            StackPanel.Children.Add(Txt3);

            var Txt4 = new TextBlock();
            Txt4.Text = "E: " + model.RegionResults[TypeRegion.Region_E][proterty].AsMultiBinding(converter, "c", false)?.ToString();
            if (unit != null)
                Txt4.AddText(unit);
            Txt4.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A288E3"));
            StackPanel.Children.Add(Txt4);

            // Measuring with unlimited space and arranging at the desired size fills ActualHeight
            // and ActualWidth before the panel joins the canvas. Without this both would still be
            // 0 for the size checks below.
            StackPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            StackPanel.Arrange(new Rect(StackPanel.DesiredSize));
            // The canvas height is only ever raised. It becomes the panel height plus StartY, so
            // the panel fits below its top offset.
            if (StackPanel.ActualHeight > canvasPanel.Height)
            {
                canvasPanel.Height = StackPanel.ActualHeight + StartY;
            }
            // Width is added each time, so every legend placed on the same canvas widens it by
            // that legend's width.
            canvasPanel.Width += StackPanel.ActualWidth;
            canvasPanel.Children.Add(StackPanel);
        }


        /// <summary>
        /// Rotated counterpart of AddLegendModel. It reads the _Rotate region entries, and the
        /// roles of length and width are swapped: d_min comes from LengthWallB, and the row checks
        /// test WideWallD.
        /// </summary>
        public void AddLegendR(string proterty, WindLoad model, double StartX, double StartY, System.Windows.Data.IValueConverter converter, ref Canvas canvasPanel,
         List<Run> unit = null, List<Run> title = null)
        {
            var B = model.LengthWallB;
            var H = model.RefHeightShiel;
            EditcanvasInLoad(ref B, ref H);


            // Example: LengthWallB 20 and RefHeightWall 6 give d_min = min(20, 12) = 12, e = 2.4
            // and d = 9.6.
            var d_min = Math.Min(model.LengthWallB, 2 * model.RefHeightWall);
            var e = d_min / 5;
            var d = 4 * d_min / 5;


            var StackPanel = new StackPanel();
            Canvas.SetZIndex(StackPanel, 20);
            Canvas.SetLeft(StackPanel, StartX);
            Canvas.SetTop(StackPanel, StartY);
            var Txt0 = new TextBlock();
            if (title != null)
                Txt0.AddText(title);
            StackPanel.Children.Add(Txt0);

            var Txt1 = new TextBlock();
            Txt1.Text = "A: " + model.RegionResults[TypeRegion.Region_A_Rotate][proterty].AsMultiBinding(converter, "c", false)?.ToString();
            if (unit != null)
                Txt1.AddText(unit);
            Txt1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00A9E0"));
            StackPanel.Children.Add(Txt1);

            // With those numbers, a WideWallD of 10 shows row B but not C. Row C needs WideWallD
            // above d + e, which equals d_min (12), so a width of 15 shows it.
            if (model.WideWallD > e)
            {
                var Txt2 = new TextBlock();
                Txt2.Text = "B: " + model.RegionResults[TypeRegion.Region_B_Rotate][proterty].AsMultiBinding(converter, "c", false)?.ToString();
                if (unit != null)
                    Txt2.AddText(unit);
                Txt2.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FEDF7A"));
                StackPanel.Children.Add(Txt2);
                if (model.WideWallD > d + e)
                {
                    var Txt2b = new TextBlock();
                    Txt2b.Text = "C: " + model.RegionResults[TypeRegion.Region_C_Rotate][proterty].AsMultiBinding(converter, "c", false)?.ToString();
                    if (unit != null)
                        Txt2b.AddText(unit);
                    Txt2b.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7DE2B8"));
                    StackPanel.Children.Add(Txt2b);
                }
            }

            var Txt3 = new TextBlock();
            Txt3.Text = "D: " + model.RegionResults[TypeRegion.Region_D_Rotate][proterty].AsMultiBinding(converter, "c", false)?.ToString();
            if (unit != null)
                Txt3.AddText(unit);
            Txt3.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DA627D"));
            StackPanel.Children.Add(Txt3);

            var Txt4 = new TextBlock();
            Txt4.Text = "E: " + model.RegionResults[TypeRegion.Region_E_Rotate][proterty].AsMultiBinding(converter, "c", false)?.ToString();
            if (unit != null)
                Txt4.AddText(unit);
            Txt4.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A288E3"));
            StackPanel.Children.Add(Txt4);

            // Same sizing as in AddLegendModel: layout is forced so ActualHeight and ActualWidth
            // are valid, the canvas height is only raised, and the width accumulates across
            // legends.
            StackPanel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            StackPanel.Arrange(new Rect(StackPanel.DesiredSize));
            if (StackPanel.ActualHeight > canvasPanel.Height)
            {
                canvasPanel.Height = StackPanel.ActualHeight + StartY;
            }
            canvasPanel.Width += StackPanel.ActualWidth;
            canvasPanel.Children.Add(StackPanel);
        }


    }
}
