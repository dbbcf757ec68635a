/*
 * Runs the wind-load calculations for the view model and turns their results into WPF canvases
 * that the view binds to. Each step reads the current model with GetModel, passes it by ref
 * through a calculator (Calc for the roof, CalcWall for cuboid walls, GrutterOverhangCalc and
 * AticCalc for gutters, overhangs and attics), and stores the normal and rotated drawings in
 * properties. Some steps write the model back with SetModel. Coefficients are chained in the order
 * Cpe10, Cpi10, W10, and the roof chain starts at Cpi10. Clean resets results from a given stage
 * onward, and the rectangle handlers record which zone the user picked on the Evlatra zone plans.
 */
namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    using PrideZa.Diagnostics;
    using Pelvilor.CalcController.Wind;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Shapes;

    using Pelvilor.Common;
    using Pelvilor.DataModel.Wind;
    using Pelvilor.DataModel;
    using Pelvilor.Resources;

    public partial class WindLoadViewModel : ModuleViewModel<WindLoad>, IDialogWindowViewModel
    {
        #region Calculate

        /// <summary>
        /// Wywołuje generowanie schematu CPi
        /// </summary>
        protected virtual void OnCalculateCpi(bool Empty = false)
        {
            var Model = this.GetModel();
            // PrepareToCalculate returns a new model. It is stored with SetModel before Cpi10
            // runs, so the rest of the view model sees the prepared input.
            Model = this.Calc.PrepareToCalculate(Model);
            this.SetModel(Model);
            this.Calc.CalulateCpi10(ref Model);

            // Empty is passed through to the drawing so the same call can produce a blank schema;
            // Clean calls this method with true.
            Canvas CanvasCpi = this.Calc.GetModel(Model, TypeModelLegend.CPI10, Empty);
            this.CanvasWindResultCpi10 = CanvasCpi;

            Canvas CanvasRCpi = this.Calc.GetRotateModel(Model, TypeModelLegend.CPI10R, Empty);
            this.CanvasWindResultRCpi10 = CanvasRCpi;
        }

        /// <summary>
        /// Wywołuje generowanie schematu W10
        /// </summary>
        protected virtual void OnCalculateW10(bool Empty = false)
        {
            // For a flat roof the wall Cpe schemas are redrawn first. That step may ask the user
            // about the roof height (see OnCalculateWallCpe).
            if (this.RoofType == RadioButtonsRoofType.FlatRoof)
            {
                this.OnCalculateWallCpe();
            }

            var Model = this.GetModel();
            Model = this.Calc.PrepareToCalculate(Model);
            this.SetModel(Model);
            // Cpi10 is computed again here rather than taken from OnCalculateCpi, so W10 is always
            // derived from coefficients of the just-prepared model.
            this.Calc.CalulateCpi10(ref Model);
            this.Calc.CalulateW10(ref Model);

            Canvas CanvasW10 = this.Calc.GetModel(Model, TypeModelLegend.W10, Empty);
            this.CanvasWindResultW10 = CanvasW10;

            Canvas CanvasRW10 = this.Calc.GetRotateModel(Model, TypeModelLegend.W10R, Empty);
            this.CanvasWindResultRW10 = CanvasRW10;
            // Stored a second time so the W10 values written through the ref calls reach the
            // model.
            this.SetModel(Model);
        }

        /// <summary>
        /// Wywołuje generowanie schematu Cpe prostopadłościennego budynku
        /// </summary>
        protected void OnCalculateWallCpe(bool Empty = false)
        {
            // Asks only for a roof type other than flat with a slope of at least 3. Example:
            // Height10 = 12, Wall10 = 8, Roof10 = 3 gives 11 ≠ 12, and answering Yes sets Roof10
            // to 4.
            if (this.RoofType == RadioButtonsRoofType.notnull && this.AngleAlpha >= 3 && this.Wall10 + this.Roof10 != this.Height10)
            {
                if (Pelvilor.Common.MessageBox.Show(Resource.BuildingHasEntireUniformCrossSection, null, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    this.Roof10 = this.Height10 - this.Wall10;
                }
                else
                {
                    // On No nothing is calculated and the previous wall canvases stay as they
                    // were.
                    return;
                }
            }

            var model = this.GetModel();

            // The model from GetModel is used as is, with no PrepareToCalculate step, and it is
            // not stored back afterwards.
            this.CalcWall.CalulateCpe10(ref model);

            var CanvasCpe = this.CalcWall.GetModel(model, TypeModelLegend.CPE10, Empty);
            this.CanvasWindResultCpeWall = CanvasCpe;

            var CanvasRCpe = this.CalcWall.GetRotateModel(model, TypeModelLegend.CPE10R, Empty);
            this.CanvasWindResultRCpeWall = CanvasRCpe;

            // These come from static properties of WindCalcRoofTypes, so they show whatever that
            // class last drew.
            this.CanvasRoofFloorplan = WindCalcRoofTypes.CanvasRoofFloorplan;
            this.CanvasRoofFloorplanRotate = WindCalcRoofTypes.CanvasRoofFloorplanRotate;
        }

        /// <summary>
        /// Wywołuje generowanie schematu Cpi prostopadłościennego budynku
        /// </summary>
        protected void OnCalculateWallCpi(bool Empty = false)
        {
            var Model = this.GetModel();

            // Cpe10 is computed before Cpi10 on every call. The results live only in the canvases,
            // because the model is not written back.
            this.CalcWall.CalulateCpe10(ref Model);
            this.CalcWall.CalulateCpi10(ref Model);

            var CanvasCpi = this.CalcWall.GetModel(Model, TypeModelLegend.CPI10, Empty);
            this.CanvasWindResultCpiWall = CanvasCpi;

            var CanvasRCpi = this.CalcWall.GetRotateModel(Model, TypeModelLegend.CPI10R, Empty);
            this.CanvasWindResultRCpiWall = CanvasRCpi;
        }

        /// <summary>
        /// Wywołuje generowanie schematu W10 prostopadłościennego budynku
        /// </summary>
        protected void OnCalculateWallW10(bool Empty = false)
        {
            var Model = this.GetModel();

            // The full wall chain runs again, Cpe10 then Cpi10 then W10, so this method does not
            // depend on the two above having run.
            this.CalcWall.CalulateCpe10(ref Model);
            this.CalcWall.CalulateCpi10(ref Model);
            this.CalcWall.CalulateW10(ref Model);

            var CanvasW10 = this.CalcWall.GetModel(Model, TypeModelLegend.W10, Empty);
            this.CanvasWindResultW10Wall = CanvasW10;

            var CanvasRW10 = this.CalcWall.GetRotateModel(Model, TypeModelLegend.W10R, Empty);
            this.CanvasWindResultRW10Wall = CanvasRW10;
        }

        /// <summary>
        /// Calc gutter, overhang
        /// </summary>
        private void CalculateGutterOverhang()
        {
            var model = this.GetModel();

            // The calculator works on the model assigned to it, and that model is then stored with
            // SetModel.
            this.GrutterOverhangCalc.Model = model;
            this.GrutterOverhangCalc.Calulate();
            this.SetModel(model);

            // The flag chooses the overhang drawing over the gutter drawing for both the front and
            // the back side.
            this.CanvasGutterOverhangFront = this.GrutterOverhangCalc.FloorPlanGutterOverhang(this.OverhangType == RadioButtonsOverhang.Overhang);
            this.CanvasGutterOverhangBack = this.GrutterOverhangCalc.FloorPlanGutterOverhangBackSide(this.OverhangType == RadioButtonsOverhang.Overhang);
            // Marks the gutter results as available to the view.
            this.GutterResultCheck = true;
            this.CanvasGutterOverhang = this.GrutterOverhangCalc.CanvasGutterOverhang();
        }

        /// <summary>
        /// Calc atic
        /// </summary>
        private void CalculateAtic()
        {
            var Model = this.GetModel();

            this.AticCalc.Model = Model;
            // SelectedAtic chooses which attic variant is calculated.
            this.AticCalc.Calulate(this.SelectedAtic);
            this.SetModel(Model);

            this.CanvasAtic = this.AticCalc.CanvasAtic();
            this.CanvasAticPlan = this.AticCalc.CanvasAticPlan();
        }

        protected void OnRectangleMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The casts throw InvalidCastException if the sender is not a Rectangle, if its Tag is
            // not a boxed ZoneTypes, or if its parent is not a Canvas.
            Rectangle rectangle = (Rectangle)sender;
            this.SelectedZoneLongitudinal = (ZoneTypes)rectangle.Tag;
            Canvas canvas = (Canvas)rectangle.Parent;
            // All zones on the canvas are unmarked before this one is marked, so at most one zone
            // per plan shows as picked.
            this.Calc.UnPickZones(canvas);
            this.Calc.MarkRectangle(rectangle);
        }

        /// <summary>
        /// Same as the handler above, but it records the pick for the cross-wind plan.
        /// </summary>
        protected void OnRectangleMouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            Rectangle rectangle = (Rectangle)sender;
            this.SelectedZoneCross = (ZoneTypes)rectangle.Tag;
            Canvas canvas = (Canvas)rectangle.Parent;
            this.Calc.UnPickZones(canvas);
            this.Calc.MarkRectangle(rectangle);
        }

        protected virtual void OnCalculateEvlatra()
        {
            var model = this.GetModel();

            // The zone-data mode chooses the calculator: Border uses the gutter calculator, WallAB
            // and WallCD use the wall calculator, and any other mode uses the roof calculator.
            if (this.RadioButtonZoneDataCheck == RadioButtonZoneData.Border)
            {
                this.GrutterOverhangCalc.CalulateEvlatra(ref model, this.OverhangType == RadioButtonsOverhang.Overhang);
            }
            else if (this.RadioButtonZoneDataCheck == RadioButtonZoneData.WallAB)
            {
                // If CalcWall is not a WindCalcWall, the wall branches leave the model unchanged.
                if (this.CalcWall is WindCalcWall)
                {
                    this.CalcWall.CalulateEvlatra(ref model);
                }
            }
            else if (this.RadioButtonZoneDataCheck == RadioButtonZoneData.WallCD)
            {
                if (this.CalcWall is WindCalcWall wallCalc)
                {
                    wallCalc.CalulateEvlatraCross(ref model);
                }
            }
            else
            {
                this.Calc.CalulateEvlatra(ref model);
            }

            this.SetModel(model);
            // The Evlatra result lists are read through the Model property after SetModel.
            this.CanvasEvlatra = this.Calc.GetEvlatraModel(Model.Evlatra.LongitudinalWind);
            // Set in every mode, while CrossWindCheck below depends on the mode.
            this.LongitudinalWindCheck = true;
            this.CanvasEvlatraWall = this.Calc.GetEvlatraModel(Model.Evlatra.LongitudinalWallWind);
            this.CanvasEvlatraWallCross = this.Calc.GetEvlatraModel(Model.Evlatra.CrossWallWind);

            // The wall zone plans are rebuilt only in the WallAB and WallCD modes. WallCD uses the
            // rotated drawings.
            if (this.CalcWall is WindCalcWall wallCalc2)
            {
                if (this.RadioButtonZoneDataCheck == RadioButtonZoneData.WallAB)
                {
                    this.ShowZone = wallCalc2.GetZoneModel(model);
                    this.ShowZoneCross = wallCalc2.GetZoneModelCross(model);
                }
                else if (this.RadioButtonZoneDataCheck == RadioButtonZoneData.WallCD)
                {
                    this.ShowZone = wallCalc2.GetZoneRotateModel(model);
                    this.ShowZoneCross = wallCalc2.GetZoneRotateModelCross(model);
                }
            }

            if (this.RadioButtonZoneDataCheck == RadioButtonZoneData.Border)
            {
                this.GrutterOverhangCalc.Model = model;
                this.CanvasZone = this.GrutterOverhangCalc.ZoneFloorPlanGutterOverhang(this.OnRectangleMouseLeftButtonDown, this.SelectedZoneLongitudinal, this.OverhangType == RadioButtonsOverhang.Overhang);
                // Border mode has no cross-wind plan, so an empty canvas replaces it.
                this.CanvasZoneCross = new Canvas();
                this.CrossWindCheck = false;
            }
            else
            {
                // The cross-wind plan is hidden for arched and nearly flat roofs. For example, a
                // nearly flat roof gives false.
                this.CrossWindCheck = this.RoofType != RadioButtonsRoofType.ArchedRoof && !(this.RoofType == RadioButtonsRoofType.nearlyflat);
                // The click handlers are wired into the plans here, so a pick updates
                // SelectedZoneLongitudinal or SelectedZoneCross, and the current pick is redrawn
                // as marked.
                this.CanvasZone = this.Calc.GetZoneModel(this.OnRectangleMouseLeftButtonDown, model, this.SelectedZoneLongitudinal, this.ViewState);
                this.CanvasZoneCross = this.Calc.GetZoneModelCross(this.OnRectangleMouseLeftButtonDown2, model, this.SelectedZoneCross, this.ViewState);
                this.CanvasEvlatraCross = this.Calc.GetEvlatraModel(Model.Evlatra.CrossWind);
            }
        }

        /// <summary>
        /// Each block runs for every index up to its threshold, so a lower index resets more
        /// stages. A negative index acts like 0, and index 2 acts like 3. Example: Clean(9) resets
        /// the gutter, attic, longitudinal and cross Evlatra results but leaves the schemas.
        /// </summary>
        protected void Clean(int index = 0)
        {
            if (index <= 0)
            {
                this.WindResultW10Check = false;
                // Called without Empty, so it calculates real results and may show the roof-height
                // question.
                this.OnCalculateWallCpe();
            }

            if (index <= 1)
            {
                this.OnCalculateW10();
            }

            if (index <= 3)
            {
                // From index 3 on, the schemas are redrawn blank by passing true.
                this.OnDrawModel(true);
            }

            if (index <= 4)
            {
                this.OnCalculateCpi(true);
            }

            if (index <= 5)
            {
                this.OnCalculateW10(true);
            }

            if (index <= 6)
            {
                this.OnCalculateWallCpe(true);
            }

            if (index <= 7)
            {
                this.OnCalculateWallCpi(true);
            }

            if (index <= 8)
            {
                this.OnCalculateWallW10(true);
            }
            
            if (index <= 9)
            {
                this.GrutterOverhang = new GrutterOverhangResult();
                this.CanvasGutterOverhangFront = new Canvas();
                this.CanvasGutterOverhangBack = new Canvas();
                this.GutterResultCheck = false;
                this.CanvasGutterOverhang = new Canvas();
            }

            if (index <= 10)
            {
                this.CanvasAtic = new Canvas();
                this.CanvasAticPlan = new Canvas();
                this.FloorPlanLongitudinalWindZw = 0;
                this.FloorPlanLongitudinalWindZcp = 0;
                this.FloorPlanCrossWindZw = 0;
                this.FloorPlanCrossWindZcp = 0;
            }
            
            if (index <= 11)
            {
                this.CanvasEvlatra = new Canvas();
                // The stored result list is replaced only in the Calculation view state. Other
                // states keep their lists and lose only the canvas.
                if (this.ViewState == ViewState.Calculation)
                {
                    Model.Evlatra.LongitudinalWind = new List<EvlatraZoneResult>();
                }

                this.LongitudinalWindCheck = false;
            }

            // Clean(11) skips the cross-wind reset, so Clean(11) clears only the longitudinal
            // results. Clean(12) clears only the cross-wind results, and a higher index clears
            // nothing.
            if (index <= 12 && index != 11)
            {
                // In Border mode the cross Evlatra canvas is not set by OnCalculateEvlatra, so it
                // is left alone here.
                if (this.RadioButtonZoneDataCheck != RadioButtonZoneData.Border)
                {
                    this.CanvasEvlatraCross = new Canvas();
                    if (this.ViewState == ViewState.Calculation)
                    {
                        Model.Evlatra.CrossWind = new List<EvlatraZoneResult>();
                    }

                    this.CrossWindCheck = false;
                }
            }

            // Runs on every call, even when the index clears nothing, and forces a full garbage
            // collection.
            GC.Collect();
        }

        protected void OnChangeView()
        {
        }

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        #endregion
    }
}
