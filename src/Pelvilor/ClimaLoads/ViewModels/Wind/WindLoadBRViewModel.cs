/*
 * Runs the BR wind-load pages: it holds the inputs, keeps a navigator of pages whose Id decides
 * how far a Calculate cascades, and picks the calculator Calc to fit RoofType and WindModelBR.
 * ChangeRoofType rebuilds navigator slot 3, and both it and ChangeSpanType choose Calc and rebuild
 * the zone canvases. OnAction then runs OnCalculate for factors and pressures, followed by the
 * Cpe, Cpi, W10, wall and Evlatra steps that the selected page reaches. The drawing steps read the
 * stored model with GetModel, let Calc or CalcWall work on it and store it back with SetModel. A
 * PropertyChanged handler derives BuildingClass from the plan size.
 */
using PrideZa.Diagnostics;
using Pelvilor.Common;
using Pelvilor.Common.Report.Language;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using static Pelvilor.Common.ViewModelBase;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadBRViewModel : WindLoadViewModel
    {
        /// <summary>
        /// Debug sink used only by OnAction, which logs each action and each calculation step it
        /// reaches, so the log shows how far a Calculate cascade went.
        /// </summary>
        private readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger("Pelvilor.ClimaLoads");

        /// <summary>
        /// Defaults are assigned before the PropertyChanged handler is attached, so none of them
        /// reach Wall_PropertyChanged. After construction the view model holds a saddle-roof
        /// calculator of the kind WindModelBR selects, and zone canvases built from the default
        /// model.
        /// </summary>
        public WindLoadBRViewModel()
        {
            // The zone blocks here, in ChangeRoofType, ChangeSpanType and OnCalculateEvlatra, use
            // the wall zone methods only when CalcWall is a WindCalcWallBR, which this assignment
            // makes true until something else replaces it.
            CalcWall = new Pelvilor.CalcController.Wind.BR.WindCalcWallBR();

            // Nastaví výchozhí parametry.
            this.Ro = 35d;
            this.Cdir = 12d;
            this.Cseason = 12d;
            this.Co = 11d;
            this.CpiWallInternalSuction = 20d;
            this.CpiWallInternalPressure = 60d;
            this.CpiInternalSuction = 20d;
            this.CpiInternalPressure = 60d;
            this.TTerrain = TypeTerrain.T3;
            this.BuildingGroup = BuildingGroup.BG2;
            // Set before the handler is attached, so class C stays as given here instead of being
            // derived from the plan size. Only a later change of a dimension or reference height
            // re-derives it.
            this.BuildingClass = BuildingClass.C;
            this.Season = 1d;
            this.RoofType = RadioButtonsRoofType.SaddleRoof;
            // For the same reason, setting GabledRoof here does not trigger ChangeRoofType through
            // the handler; the explicit call at the end of the constructor does that work.
            this.GabledRoof = true;

            this.windCalcRoofTypes = new Pelvilor.CalcController.Wind.WindCalcRoofTypesBR();
            var model = this.GetModel();
            // The roof-type helper gets the model as it stands after the defaults above; this is
            // the only place in this class where it is given one.
            this.windCalcRoofTypes.Model = model;

            // inicializace jednotlivých pohledů
            Navigator = new ObservableCollection<NavigatorItemViewModel>()
            {
                new NavigatorItemViewModel()
                {
                    // Each Id equals the page's starting position and is what OnAction compares
                    // against. A Calculate issued from a page with Id n runs every step whose
                    // threshold is at most n. The roof Cpe, Cpi and W10 pages (Ids 3 to 5) start
                    // ticked for printing, and the three wall pages (Ids 6 to 8) are shown as
                    // sub-captions.
                    Id = 0,
                    Header = Properties.Resources.CommonInput,
                    Page = new Views.Wind.CommonDataInputBRView(),
                    PrintChecked = false,
                    SubCaption = false,
                    OpenFromModule = this.ViewState,
                },
                new NavigatorItemViewModel()
                {
                    Id = 1,
                    Header = Properties.Resources.RoofType,
                    Page = new Views.Wind.RoofTypeBRView(),
                    PrintChecked = false,
                    SubCaption = false,
                    OpenFromModule = this.ViewState,
                },
                new NavigatorItemViewModel()
                {
                    Id = 2,
                    Header = Properties.Resources.MultiSpanRoofType,
                    Page = new Views.Wind.MultiSpanRoofBRType(),
                    PrintChecked = false,
                    SubCaption = false,
                    OpenFromModule = this.ViewState,
                },
                new NavigatorItemViewModel()
                {
                    Id = 3,
                    Header = Properties.Resources.FlatRoofCpe,
                    Page = new Views.Wind.FlatRoofCpe(),
                    PrintChecked = true,
                    SubCaption = false,
                    OpenFromModule = this.ViewState,
                },
                new NavigatorItemViewModel()
                {
                    Id = 4,
                    Header = Properties.Resources.RoofCpi,
                    Page = new Views.Wind.RoofCpi(),
                    PrintChecked = true,
                    SubCaption = false,
                    OpenFromModule = this.ViewState,
                },
                new NavigatorItemViewModel()
                {
                    Id = 5,
                    Header = Properties.Resources.RoofW10,
                    Page = new Views.Wind.RoofW10BR(),
                    PrintChecked = true,
                    SubCaption = false,
                    OpenFromModule = this.ViewState,
                },
                new NavigatorItemViewModel()
                {
                    Id = 6,
                    Header = Properties.Resources.WallCpe,
                    Page = new Views.Wind.WallCpeBR(),
                    PrintChecked = false,
                    SubCaption = true,
                    OpenFromModule = this.ViewState,
                },
                new NavigatorItemViewModel()
                {
                    Id = 7,
                    Header = Properties.Resources.WallCpi,
                    Page = new Views.Wind.WallCpiBR(),
                    PrintChecked = false,
                    SubCaption = true,
                    OpenFromModule = this.ViewState,
                },
                new NavigatorItemViewModel()
                {
                    Id = 8,
                    Header = Properties.Resources.WallW10,
                    Page = new Views.Wind.WallW10BR(),
                    PrintChecked = false,
                    SubCaption = true,
                    OpenFromModule = this.ViewState,
                }

            };

            // nastavíme zóny
            if (CalcWall is Pelvilor.CalcController.Wind.BR.WindCalcWallBR calcBRWall)
            {
                // Only the Wall and WallTransverse zone tabs get wall zone canvases. Wall fills
                // ZoneModel and ZoneModelCross, while WallTransverse fills the floor plans with
                // the rotated wall zones. Any other IndexNavigator value leaves both untouched.
                if (IndexNavigator == RadioButtonZoneData.Wall)
                {
                    this.ZoneModel = calcBRWall.GetZoneModel(model);
                    this.ZoneModelCross = calcBRWall.GetZoneModelCross(model);
                }
                else if (IndexNavigator == RadioButtonZoneData.WallTransverse)
                {
                    this.FloorPlan = calcBRWall.GetZoneRotateModel(model);
                    this.FloorPlanCross = calcBRWall.GetZoneRotateModelCross(model);
                }
            }

            // Attached only now, so the default assignments above never passed through this
            // handler.
            this.PropertyChanged += Wall_PropertyChanged;

            // ChangeRoofType indexes Navigator[2] and [3], so it must run after the page
            // list is built. It runs before ChangeSpanType, which calls Calc.GetType() without a
            // null check and relies on Calc being assigned by then.
            this.ChangeRoofType();

            // Nastaví počáteční náhled a příslušný objekt "Calc"
            this.ChangeSpanType();
        }


        /// <summary>
        /// Reacts to input changes. Dimension or reference-height edits re-derive BuildingClass,
        /// atic-height and dimension edits reset the longitudinal zone selection, and a GabledRoof
        /// change rebuilds the roof setup. It runs for every property change this object raises,
        /// including changes made by its own code, such as the BuildingClass assignment below,
        /// which matches none of the branches.
        /// </summary>
        private void Wall_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(LengthB) || e.PropertyName == nameof(WideD) || e.PropertyName == nameof(RefHeightRidge) || e.PropertyName == nameof(RefHeightWall))
            {
                // The larger plan dimension decides the class: up to 20 gives A, above 20 up to 50
                // gives B, and above 50 gives C. For WideD 12 and LengthB 30 the width is 30, so
                // the class becomes B; a width of exactly 20 still gives A. A change to
                // RefHeightRidge or RefHeightWall reapplies the same rule, although the heights
                // take no part in it.
                double width = Math.Max(this.WideD, this.LengthB); // šířka chaty
                if (width <= 20)
                {
                    this.BuildingClass = BuildingClass.A;
                }
                else if (width <= 50)
                {
                    this.BuildingClass = BuildingClass.B;
                }
                else
                {
                    this.BuildingClass = BuildingClass.C;
                }

                // The zone combo items depend on the dimensions, so the selection goes back to the
                // first entry.
                this.SetSelectBoxLongitudinalSelectedIndex(0);
            }

            else if (e.PropertyName == nameof(HeightAtic))
            {
                this.SetSelectBoxLongitudinalSelectedIndex(0);
            }

            // A separate if rather than part of the chain above, so it is tested on every change.
            // ChangeRoofType rebuilds slot 3, Calc and the zone lists from the current settings,
            // and resets the zone selection once more itself.
            if (e.PropertyName == nameof(GabledRoof))
            {
                this.SetSelectBoxLongitudinalSelectedIndex(0);
                this.ChangeRoofType();
            }

            // Použití aktuálního zobrazení Světa. Není to ideální,
            // ale bez toho se nezobrazují uvnitř textboxu aktuální vstupní hodnoty.
            System.Windows.Application.Current.MainWindow.UpdateLayout();
        }


        /// <summary>
        /// Reports that this BR view model offers no combination settings, whatever the inputs.
        /// </summary>
        public override bool CanCombinationSettings()
        {
            return false;
        }

        /// <summary>
        /// Computes the wind factors and pressures only from view-model properties, in dependency
        /// order: terrain coefficient and meteorological parameter from TTerrain and BuildingClass,
        /// then six S2 factors, one shared S3, six characteristic velocities and six dynamic
        /// pressures. It neither reads nor writes the stored model or Calc, and OnCalculateW10
        /// calls it again for FlatRoofAtic.
        /// </summary>
        protected override void OnCalculate()
        {
            this.TypeTerrainCoefficient = Pelvilor.CalcController.Wind.WindCalcBase.SetTerainBR(this.TTerrain, this.BuildingClass);
            this.MeteorologicalParameter = Pelvilor.CalcController.Wind.WindCalcBase.MeteorologicalParameterBR(this.TTerrain, this.BuildingClass);
            // Roof factors pair RefHeightRidge with each plan direction: WideD for the 0 factor
            // and LengthB for the 90 factor. The fourth argument is true only for a gabled roof
            // whose dimension in that direction exceeds 80. With GabledRoof true, WideD 100 and
            // LengthB 60, the first call gets true and the second false.
            this.FactorS20Roof = Pelvilor.CalcController.Wind.WindCalcBase.FactorS20(
                this.MeteorologicalParameter,
                this.RefHeightRidge,
                this.WideD,
                this.GabledRoof && this.WideD > 80,
                this.OrographyCoefficient,
                this.DefaultBaseWindSpeed);
            this.FactorS290Roof = Pelvilor.CalcController.Wind.WindCalcBase.FactorS20(
                this.MeteorologicalParameter,
                this.RefHeightRidge,
                this.LengthB,
                this.GabledRoof && this.LengthB > 80,
                this.OrographyCoefficient,
                this.DefaultBaseWindSpeed);
            // Wall factors use RefHeightWall with the wall plan sizes WideWallD and LengthWallB,
            // not the roof dimensions, under the same over-80 rule.
            this.FactorS20Wall = Pelvilor.CalcController.Wind.WindCalcBase.FactorS20(
                this.MeteorologicalParameter,
                this.RefHeightWall,
                this.WideWallD,
                this.GabledRoof && this.WideWallD > 80,
                this.OrographyCoefficient,
                this.DefaultBaseWindSpeed);
            this.FactorS290Wall = Pelvilor.CalcController.Wind.WindCalcBase.FactorS20(
                this.MeteorologicalParameter,
                this.RefHeightWall,
                this.LengthWallB,
                this.GabledRoof && this.LengthWallB > 80,
                this.OrographyCoefficient,
                this.DefaultBaseWindSpeed);
            // Gable factors reuse the wall plan sizes but take RefHeightShiel as the height, so
            // only the height differs from the wall pair.
            this.FactorS20Gable = Pelvilor.CalcController.Wind.WindCalcBase.FactorS20(
                this.MeteorologicalParameter,
                this.RefHeightShiel,
                this.WideWallD,
                this.GabledRoof && this.WideWallD > 80,
                this.OrographyCoefficient,
                this.DefaultBaseWindSpeed);
            this.FactorS290Gable = Pelvilor.CalcController.Wind.WindCalcBase.FactorS20(
                this.MeteorologicalParameter,
                this.RefHeightShiel,
                this.LengthWallB,
                this.GabledRoof && this.LengthWallB > 80,
                this.OrographyCoefficient,
                this.DefaultBaseWindSpeed);
            // S3 depends only on BuildingGroup and LifeTime, so one value is computed and assigned
            // to all three parts.
            this.FactorS3Roof = this.FactorS3Gable = this.FactorS3Wall = Pelvilor.CalcController.Wind.WindCalcBase.FactorS3(
                this.BuildingGroup,
                this.LifeTime);

            // Velocity = DefaultBaseWindSpeed × OrographyCoefficient × S2 × S3. With speed 35,
            // orography 1, S2 0.9 and S3 1 the result is 31.5. The 0 and 90 variants differ only
            // through their S2 factor.
            this.CharakteristicVelocityVk0Roof = this.DefaultBaseWindSpeed * this.OrographyCoefficient * this.FactorS20Roof * this.FactorS3Roof;
            this.CharakteristicVelocityVk90Roof = this.DefaultBaseWindSpeed * this.OrographyCoefficient * this.FactorS290Roof * this.FactorS3Roof;
            this.CharakteristicVelocityVk0Wall = this.DefaultBaseWindSpeed * this.OrographyCoefficient * this.FactorS20Wall * this.FactorS3Wall;
            this.CharakteristicVelocityVk90Wall = this.DefaultBaseWindSpeed * this.OrographyCoefficient * this.FactorS290Wall * this.FactorS3Wall;
            this.CharakteristicVelocityVk0Gable = this.DefaultBaseWindSpeed * this.OrographyCoefficient * this.FactorS20Gable * this.FactorS3Gable;
            this.CharakteristicVelocityVk90Gable = this.DefaultBaseWindSpeed * this.OrographyCoefficient * this.FactorS290Gable * this.FactorS3Gable;

            // Pressure = 0.613 × velocity² / 1000. For a velocity of 31.5 this gives 0.613 ×
            // 992.25 / 1000 ≈ 0.608. Each pressure reads the velocity set just above, so these
            // lines must stay after the velocity lines.
            this.DynamicWindPressureq0Roof = 0.613 * Math.Pow(this.CharakteristicVelocityVk0Roof, 2) / 1000;
            this.DynamicWindPressureq90Roof = 0.613 * Math.Pow(this.CharakteristicVelocityVk90Roof, 2) / 1000;
            this.DynamicWindPressureq0Wall = 0.613 * Math.Pow(this.CharakteristicVelocityVk0Wall, 2) / 1000;
            this.DynamicWindPressureq90Wall = 0.613 * Math.Pow(this.CharakteristicVelocityVk90Wall, 2) / 1000;
            this.DynamicWindPressureq0Gable = 0.613 * Math.Pow(this.CharakteristicVelocityVk0Gable, 2) / 1000;
            this.DynamicWindPressureq90Gable = 0.613 * Math.Pow(this.CharakteristicVelocityVk90Gable, 2) / 1000;
        }

        /// <summary>
        /// Builds the roof Cpe canvases, and does nothing unless both LengthB and WideD of the
        /// stored model are nonzero. In automatic mode, or when Empty is requested, Cpe10 is
        /// computed and both canvases are drawn. In manual mode only the two canopy calculators
        /// react, by offering to switch to the matching closed roof.
        /// </summary>
        protected override void OnDrawModel(bool Empty = false)
        {
            var model = this.GetModel();
            if (model.LengthB != 0)
            {
                if (model.WideD != 0)
                {
                    // The prepared model is stored before any branch, so even the manual-mode
                    // paths that draw nothing leave the prepared values in place.
                    model = Calc.PrepareToCalculate(model);
                    this.SetModel(model);

                    // Nastavíme vykreslovací model.
                    if (this.ManualCalculation == false || Empty == true)
                    {
                        // Empty forces this branch even in manual mode and is also passed on to
                        // GetModel and GetRotateModel. The return keeps the canopy checks below
                        // from running.
                        Calc.CalulateCpe10(ref model);
                        this.CanvasModel = Calc.GetModel(model, TypeModelLegend.CPE10, Empty);
                        this.CanvasModelRotate = Calc.GetRotateModel(model, TypeModelLegend.CPE10R, Empty);
                        return;
                    }

                    // Manual mode with a monopitch canopy: any answer other than Yes leaves the
                    // canvases as they were. Yes sets the coefficients to 0.8 and -0.3, switches
                    // RoofType to MonoPitched, turns manual mode off and rebuilds through
                    // ChangeRoofType. No canvas is drawn in this call.
                    if (Calc?.GetType() == typeof(Pelvilor.CalcController.Wind.BR.WindCalcMonopitchCanopy))
                    {
                        // otázka to na true aby se změnil model
                        if (Common.MessageBox.Show(Resources.Properties.Resources.WarningCanopy, null, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) != System.Windows.MessageBoxResult.Yes)
                        {
                            return;
                        }
                        else
                        {
                            this.CanopyExternalCoefficent = 0.8;
                            this.CanopyInternalCoefficent = -0.3;
                            this.RoofType = RadioButtonsRoofType.MonoPitched;
                            this.ManualCalculation = false;
                            this.ChangeRoofType();
                            return;
                        }

                    }

                    // The same question for a duopitch canopy, which picks a saddle variant by the
                    // sign of Azimuth10ddX: above 0 gives SaddleRoof, and 0 or below gives
                    // SaddleRoofNegative. A No answer, or any other calculator type in manual
                    // mode, draws nothing.
                    if (Calc?.GetType() == typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchCanopy))
                    {
                        // otázka to na true aby se změnil model
                        if (Common.MessageBox.Show(Resources.Properties.Resources.WarningCanopy, null, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                        {
                            this.CanopyExternalCoefficent = 0.8;
                            this.CanopyInternalCoefficent = -0.3;
                            if (this.Azimuth10ddX > 0)
                            {
                                this.RoofType = RadioButtonsRoofType.SaddleRoof;
                            }
                            else
                            {
                                this.RoofType = RadioButtonsRoofType.SaddleRoofNegative;
                            }
                            this.ManualCalculation = false;
                            this.ChangeRoofType();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the Cpi canvases in the same way OnDrawModel builds the Cpe ones, but without the
        /// dimension check. In manual mode, unless Empty is set, both canvases are replaced with
        /// blank ones, which clears any earlier Cpi drawing.
        /// </summary>
        protected override void OnCalculateCpi(bool Empty = false)
        {
            // CPi value
            if (this.ManualCalculation == false || Empty == true)
            {
                var model = this.GetModel();
                // The prepared model is stored before CalulateCpi10 works on the local variable by
                // reference; the canvases are then drawn from that local model.
                model = Calc.PrepareToCalculate(model);
                this.SetModel(model);
                Calc.CalulateCpi10(ref model);
                this.CanvasModelCpi = Calc.GetModel(model, TypeModelLegend.CPI10, Empty);
                this.CanvasModelRotateCpi = Calc.GetRotateModel(model, TypeModelLegend.CPI10R, Empty);
            }
            else
            {
                this.CanvasModelCpi = new Canvas();
                this.CanvasModelRotateCpi = new Canvas();
            }
        }

        /// <summary>
        /// Builds the W10 canvases. In manual mode without Empty, both canvases are blanked, as for
        /// Cpi.
        /// </summary>
        protected override void OnCalculateW10(bool Empty = false)
        {
            if (this.ManualCalculation == false || Empty == true)
            {
                // For a flat roof with atic, the wind factors and pressures are recomputed before
                // the W10 step.
                if (this.RoofType == RadioButtonsRoofType.FlatRoofAtic)
                {
                    this.OnCalculate();
                }

                var model = this.GetModel();
                model = Calc.PrepareToCalculate(model);
                this.SetModel(model);
                // Cpi10 and then W10 run on the same model in this order, and the second SetModel
                // stores what both wrote to it.
                Calc.CalulateCpi10(ref model);
                Calc.CalulateW10(ref model);
                this.CanvasModelW10 = Calc.GetModel(model, TypeModelLegend.W10, Empty);
                this.CanvasModelRotateW10 = Calc.GetRotateModel(model, TypeModelLegend.W10R, Empty);
                this.SetModel(model);

            }
            else
            {
                this.CanvasModelW10 = new Canvas();
                this.CanvasModelRotateW10 = new Canvas();
            }
        }

        /// <summary>
        /// Resets the page list and calculator for the current RoofType. Wall and Evlatra pages are
        /// removed and the visibility flags return to their defaults. Slot 3 is rebuilt as a
        /// flat-roof Cpe item and then set up per roof type, and Calc is replaced when its type
        /// does not fit. The zone canvases, Evlatra canvases and zone combo items are then rebuilt
        /// from the stored model. Removed pages are not added back here.
        /// </summary>
        public override void ChangeRoofType()
        {
            this.RemoveWallPages();
            this.RemoveEvlatraPage();

            // Prepare calc.
            this.FlatRoof = false;
            // Each flag is cleared here and set again only by the roof types that need it.
            // SeparateCanopyElementsCpn starts as true; ChangeSpanType later sets it to false
            // except for FlatRoofAtic.
            this.CpiTotalForced = false;
            this.TheWindwardSlope = false;
            this.GutterOverhangVisibility = false;
            this.SeparateCanopyElementsCpn = true;
            this.MonopitchCanopyVisibility = false;
            this.InternalCornerVisibility = false;

            // Slot 3 is about to be replaced. If it is the selected page, the selection is parked
            // on item 2 and restored to the new slot 3 after the switch, so it never points at the
            // discarded item. CurrentNavigatorItem must already be set when this method runs.
            var cpePageSelected = this.CurrentNavigatorItem.Id == 3;
            if (cpePageSelected)
            {
                this.CurrentNavigatorItem = this.Navigator[2];
            }

            // Flat roof type.
            (this.Navigator as IList<NavigatorItemViewModel>)[3] = new NavigatorItemViewModel()
            {
                Id = 3,
                Header = Properties.Resources.FlatRoofCpe,
                Page = new Views.Wind.FlatRoofCpe(),
                PrintChecked = true,
                SubCaption = false,
                OpenFromModule = this.ViewState,
            };

            // Each case picks the Cpe page for slot 3 and the calculator. Slot 3 was just rebuilt
            // with a FlatRoofCpe page, so the page-type tests below pass on each call: the case's
            // Cpe page is installed, the roof canvases are blanked, and the roof-type page
            // defaults apply when that page (Id 1) is current. The default case, reached by
            // FlatRoofAtic, keeps slot 3 as FlatRoofCpe and Calc as it was.
            switch (RoofType)
            {
                case RadioButtonsRoofType.SaddleRoof:

                    // První zóna je stejná pro pultou chatu a sedlovou chatu.
                    this.FlatRoof = true;
                    this.InternalCornerVisibility = true;

                    if (((Navigator as IList<NavigatorItemViewModel>)[3].Page == null) || ((Navigator as IList<NavigatorItemViewModel>)[3].Page.GetType() != typeof(Pelvilor.ClimaLoads.Views.Wind.DuopitchPositiveCpe)))
                    {
                        (Navigator as IList<NavigatorItemViewModel>)[3].Page = new Pelvilor.ClimaLoads.Views.Wind.DuopitchPositiveCpe();
                        this.CanvasModel = new System.Windows.Controls.Canvas();
                        this.CanvasModelRotate = new System.Windows.Controls.Canvas();

                        if (this.CurrentNavigatorItem.Id == 1)
                        {
                            // The pitch is reset to 5 only while the roof-type page is the current
                            // item.
                            this.AngleAlpha = 5; // Value.
                        }
                    }

                    // WindModelBR chooses between the simplified and the full calculator. Calc is
                    // replaced only when its type differs, so an existing instance of the right
                    // type is reused.
                    if (this.WindModelBR == WindModelBR.Simple)
                    {
                        if (Calc?.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchPositiveSimple))
                        {
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcDuopitchPositiveSimple();
                        }
                    }
                    else
                    {
                        if (Calc?.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchPositive))
                        {
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcDuopitchPositive();
                        }
                    }

                    break;

                // The negative saddle roof follows the positive case, with its own Cpe page and
                // calculators; its starting pitch on the roof-type page is -5.
                case RadioButtonsRoofType.SaddleRoofNegative:

                    // První zóna je stejná pro pultou chatu a sedlovou chatu.
                    this.FlatRoof = true;
                    this.InternalCornerVisibility = true;

                    if (((Navigator as IList<NavigatorItemViewModel>)[3].Page == null) || ((Navigator as IList<NavigatorItemViewModel>)[3].Page.GetType() != typeof(Pelvilor.ClimaLoads.Views.Wind.DuopitchNegativeCpeBR)))
                    {
                        (Navigator as IList<NavigatorItemViewModel>)[3].Page = new Pelvilor.ClimaLoads.Views.Wind.DuopitchNegativeCpeBR();
                        this.CanvasModel = new System.Windows.Controls.Canvas();
                        this.CanvasModelRotate = new System.Windows.Controls.Canvas();

                        if (this.CurrentNavigatorItem.Id == 1)
                        {
                            this.AngleAlpha = -5; // Value.
                        }
                    }

                    if (this.WindModelBR == WindModelBR.Simple)
                    {
                        if (Calc?.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchNegativeSimple))
                        {
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcDuopitchNegativeSimple();
                        }
                    }
                    else
                    {
                        if (Calc?.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchNegative))
                        {
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcDuopitchNegative();
                        }
                    }

                    break;

                // Mono-pitched roofs also set FlatRoof but, unlike the saddle variants, leave
                // InternalCornerVisibility off.
                case RadioButtonsRoofType.MonoPitched:

                    // První zóna je stejná pro pultou chatu a sedlovou chatu.
                    this.FlatRoof = true;

                    if (((Navigator as IList<NavigatorItemViewModel>)[3].Page == null) || ((Navigator as IList<NavigatorItemViewModel>)[3].Page.GetType() != typeof(Pelvilor.ClimaLoads.Views.Wind.RackRoofCpe)))
                    {
                        (Navigator as IList<NavigatorItemViewModel>)[3].Page = new Pelvilor.ClimaLoads.Views.Wind.RackRoofCpe();
                        this.CanvasModel = new System.Windows.Controls.Canvas();
                        this.CanvasModelRotate = new System.Windows.Controls.Canvas();

                        if (this.CurrentNavigatorItem.Id == 1)
                        {
                            this.AngleAlpha = 5; // Value.
                        }
                    }

                    if (this.WindModelBR == WindModelBR.Simple)
                    {
                        if (Calc?.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcMonopitchSimple))
                        {
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcMonopitchSimple();
                        }
                    }
                    else
                    {
                        if (Calc?.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcMonopitch))
                        {
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcMonopitch();
                        }
                    }

                    break;

                // SaddleShed uses the duopitch canopy calculator whatever WindModelBR says. It
                // switches the zone tab to Overhang, relabels slot 3 as Canopy_Cpnet and disables
                // the roof Cpi, wall, gutter-overhang and atic pages.
                case RadioButtonsRoofType.SaddleShed:

                    // První zóna je stejná pro pultou chatu a sedlovou chatu.
                    this.FlatRoof = true;
                    this.IndexNavigator = RadioButtonZoneData.Overhang;

                    (Navigator as IList<NavigatorItemViewModel>)[3] = new NavigatorItemViewModel()
                    {
                        Id = 3,
                        Header = Resources.Properties.Resources.Canopy_Cpnet,
                        Page = new Views.Wind.FlatRoofCpe(),
                        PrintChecked = true,
                        SubCaption = false,
                        OpenFromModule = this.ViewState,
                    };

                    // The item placed just above still holds FlatRoofCpe, so this test passes and
                    // the canopy Cpe page replaces it.
                    if (((Navigator as IList<NavigatorItemViewModel>)[3].Page == null) || ((Navigator as IList<NavigatorItemViewModel>)[3].Page.GetType() != typeof(Pelvilor.ClimaLoads.Views.Wind.DuopitchCanopyCpeBR)))
                    {
                        (Navigator as IList<NavigatorItemViewModel>)[3].Page = new Pelvilor.ClimaLoads.Views.Wind.DuopitchCanopyCpeBR();
                        this.CanvasModel = new System.Windows.Controls.Canvas();
                        this.CanvasModelRotate = new System.Windows.Controls.Canvas();

                        if (this.CurrentNavigatorItem.Id == 1)
                        {
                            this.AngleAlpha = 5; // Value.
                        }
                    }

                    if (Calc?.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchCanopy))
                    {
                        Calc = new Pelvilor.CalcController.Wind.BR.WindCalcDuopitchCanopy();
                    }

                    (Navigator as IList<NavigatorItemViewModel>)[3].Header = Resources.Properties.Resources.Canopy_Cpnet;
                    // Both the general wall views and their BR variants are disabled, along with
                    // roof Cpi, gutter overhang and atic.
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.RoofCpi));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallCpe));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallCpi));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallW10));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallCpeBR));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallCpiBR));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallW10BR));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.GutterOverhang));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.Atic));

                    break;

                // Countertop uses the monopitch canopy calculator whatever WindModelBR says, and
                // turns on the canopy and windward-slope options. On the roof-type page its
                // starting values are coefficients 0.2 and -0.3 and pitch 5. OnDrawModel instead
                // sets 0.8 and -0.3 when it switches a canopy to a closed roof.
                case RadioButtonsRoofType.Countertop:
                    // První zóna je stejná pro pultou chatu a sedlovou chatu.
                    this.MonopitchCanopyVisibility = true;
                    this.FlatRoof = true;
                    this.TheWindwardSlope = true;
                    this.SeparateCanopyElementsCpn = true;
                    this.IndexNavigator = RadioButtonZoneData.Overhang;

                    (Navigator as IList<NavigatorItemViewModel>)[3] = new NavigatorItemViewModel()
                    {
                        Id = 3,
                        Header = Resources.Properties.Resources.Canopy_Cpnet,
                        Page = new Views.Wind.FlatRoofCpe(),
                        PrintChecked = true,
                        SubCaption = false,
                        OpenFromModule = this.ViewState,
                    };

                    if (((Navigator as IList<NavigatorItemViewModel>)[3].Page == null) || ((Navigator as IList<NavigatorItemViewModel>)[3].Page.GetType() != typeof(Pelvilor.ClimaLoads.Views.Wind.MonopitchCanopyBRCpe)))
                    {
                        (Navigator as IList<NavigatorItemViewModel>)[3].Page = new Pelvilor.ClimaLoads.Views.Wind.MonopitchCanopyBRCpe();
                        this.CanvasModel = new System.Windows.Controls.Canvas();
                        this.CanvasModelRotate = new System.Windows.Controls.Canvas();

                        if (this.CurrentNavigatorItem.Id == 1)
                        {
                            this.CanopyExternalCoefficent = 0.2;
                            this.CanopyInternalCoefficent = -0.3;
                            this.AngleAlpha = 5; // Value.
                        }
                    }

                    if (Calc?.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcMonopitchCanopy))
                    {
                        Calc = new Pelvilor.CalcController.Wind.BR.WindCalcMonopitchCanopy();
                    }

                    // Unlike SaddleShed, only the BR wall views are disabled here; the general
                    // WallCpe, WallCpi and WallW10 views are left as they are.
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.RoofCpi));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallCpeBR));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallCpiBR));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallW10BR));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.GutterOverhang));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.Atic));

                    break;

                // Any other RoofType, FlatRoofAtic included, keeps the current Calc and disables
                // roof Cpi, the BR wall pages, gutter overhang and atic.
                default:

                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.RoofCpi));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallCpeBR));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallCpeBR));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallCpiBR));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.WallW10BR));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.GutterOverhang));
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.Atic));

                    break;
            }

            if (cpePageSelected)
            {
                this.CurrentNavigatorItem = this.Navigator[3];
            }

            // Prepare zone tab.
            if (ViewState == ViewState.WindEvlatra || ViewState == ViewState.CpiEvlatra)
            {
                // In the WindEvlatra and CpiEvlatra view states, the Overhang and Roof zone tabs
                // are moved to Wall. For SaddleShed or Countertop this overrides the Overhang
                // choice made in the switch, so in those states these roofs open on the Wall tab.
                if (this.IndexNavigator == RadioButtonZoneData.Overhang || this.IndexNavigator == RadioButtonZoneData.Roof)
                {
                    this.IndexNavigator = RadioButtonZoneData.Wall;
                }
            }

            var model = GetModel();
            //// Longitudinal zone.
            this.FloorPlan = Calc.GetZoneModel(this.OnRectangleMouseLeftButtonDown, model, this.EaveZoneShape, this.ViewState);
            //// Cross zone.
            this.FloorPlanCross = Calc.GetZoneModelCross(this.OnRectangleMouseLeftButtonDown2, model, this.EaveZoneShapeCross, this.ViewState);

            //// Longitudinal Wind pressure.
            this.ModelEVLATRALongitudinalWallWind = Calc.GetEvlatraModel(this.EvlatraResult.LongitudinalWallWind);

            //// Longitudinal Cross Wind pressure.
            this.ModelEVLATRACrossWallWind = Calc.GetEvlatraModel(this.EvlatraResult.CrossWallWind);
            // Zone canvases come from the new Calc first; this block then overrides them for the
            // wall tabs. Wall sets ZoneModel and ZoneModelCross, and WallTransverse replaces
            // FloorPlan and FloorPlanCross with the rotated wall zones.
            if (this.CalcWall is Pelvilor.CalcController.Wind.BR.WindCalcWallBR calcWall)
            {
                if (IndexNavigator == RadioButtonZoneData.Wall)
                {
                    this.ZoneModel = calcWall.GetZoneModel(model);
                    this.ZoneModelCross = calcWall.GetZoneModelCross(model);
                }
                else if (IndexNavigator == RadioButtonZoneData.WallTransverse)
                {
                    this.FloorPlan = calcWall.GetZoneRotateModel(model);
                    this.FloorPlanCross = calcWall.GetZoneRotateModelCross(model);
                }
            }

            // CpnetShow is true only for the two canopy roofs. It is stored with the model before
            // the combo items are requested through GetModel.
            model.CpnetShow = (RoofType == RadioButtonsRoofType.SaddleShed) || (RoofType == RadioButtonsRoofType.Countertop);

            this.SetModel(model);

            // Penetrate zone to combo box.
            this.SelectBoxItems = Calc.GetZoneLongitudinalForSelectBox(this.ViewState, this.GetModel());
            // The longitudinal items take the current model, while the cross items take only the
            // view state. The explicit RaisePropertyChanged lets the bound cross combo refresh.
            this.SelectBoxCrossItems = Calc.GetZoneCrossForSelectBox(this.ViewState);
            this.RaisePropertyChanged(() => this.SelectBoxCrossItems);

            // Reset zone combo box item index pro refresh.
            this.SetSelectBoxLongitudinalSelectedIndex(0);
        }

        /// <summary>
        /// All pages are disabled first, then Calc is rechosen for the type, and the zone canvases,
        /// pressure canvases and combo items are rebuilt from the stored model. The calculator and its
        /// canvases are replaced only when the required type differs.
        /// </summary>
        public override void ChangeSpanType()
        {
            this.DisableAllPages();

            // Cleared for every roof type, then set back to true only in the FlatRoofAtic case.
            this.SeparateCanopyElementsCpn = false;

            // Uses the same type selection as ChangeRoofType, but replacing the calculator here
            // also blanks CanvasModel and CanvasModelRotate. FlatRoofAtic keeps its calculator and
            // disables the gutter-overhang page. Any RoofType not listed keeps Calc and leaves the
            // flag false.
            switch (RoofType)
            {
                case RadioButtonsRoofType.SaddleRoof:
                    if (WindModelBR == WindModelBR.Simple)
                    {
                        if (this.Calc.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchPositiveSimple))
                        {
                            this.CanvasModel = new System.Windows.Controls.Canvas();
                            this.CanvasModelRotate = new System.Windows.Controls.Canvas();
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcDuopitchPositiveSimple();
                        }
                    }
                    else
                    {
                        if (this.Calc.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchPositive))
                        {
                            this.CanvasModel = new System.Windows.Controls.Canvas();
                            this.CanvasModelRotate = new System.Windows.Controls.Canvas();
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcDuopitchPositive();
                        }
                    }
                    break;
                case RadioButtonsRoofType.SaddleRoofNegative:
                    if (WindModelBR == WindModelBR.Simple)
                    {
                        if (this.Calc.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchNegativeSimple))
                        {
                            this.CanvasModel = new System.Windows.Controls.Canvas();
                            this.CanvasModelRotate = new System.Windows.Controls.Canvas();
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcDuopitchNegativeSimple();
                        }
                    }
                    else
                    {
                        if (this.Calc.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchNegative))
                        {
                            this.CanvasModel = new System.Windows.Controls.Canvas();
                            this.CanvasModelRotate = new System.Windows.Controls.Canvas();
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcDuopitchNegative();
                        }
                    }
                    break;
                case RadioButtonsRoofType.MonoPitched:
                    if (WindModelBR == WindModelBR.Simple)
                    {
                        if (this.Calc.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcMonopitchSimple))
                        {
                            this.CanvasModel = new System.Windows.Controls.Canvas();
                            this.CanvasModelRotate = new System.Windows.Controls.Canvas();
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcMonopitchSimple();
                        }
                    }
                    else
                    {
                        if (this.Calc.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcMonopitch))
                        {
                            this.CanvasModel = new System.Windows.Controls.Canvas();
                            this.CanvasModelRotate = new System.Windows.Controls.Canvas();
                            Calc = new Pelvilor.CalcController.Wind.BR.WindCalcMonopitch();
                        }
                    }
                    break;
                case RadioButtonsRoofType.Countertop:

                    if (this.Calc.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcMonopitchCanopy))
                    {
                        this.CanvasModel = new System.Windows.Controls.Canvas();
                        this.CanvasModelRotate = new System.Windows.Controls.Canvas();
                        Calc = new Pelvilor.CalcController.Wind.BR.WindCalcMonopitchCanopy();
                    }

                    break;
                case RadioButtonsRoofType.SaddleShed:

                    if (this.Calc.GetType() != typeof(Pelvilor.CalcController.Wind.BR.WindCalcDuopitchCanopy))
                    {
                        this.CanvasModel = new System.Windows.Controls.Canvas();
                        this.CanvasModelRotate = new System.Windows.Controls.Canvas();
                        Calc = new Pelvilor.CalcController.Wind.BR.WindCalcDuopitchCanopy();
                    }

                    break;
                case RadioButtonsRoofType.FlatRoofAtic:

                    this.SeparateCanopyElementsCpn = true;
                    this.DisableActions(typeof(Pelvilor.ClimaLoads.Views.Wind.GutterOverhang));

                    break;
            }

            WindLoad model = this.GetModel();

            // Rebuilt on every call, whether or not Calc was replaced.
            this.FloorPlan = Calc.GetZoneModel(this.OnRectangleMouseLeftButtonDown, model, this.EaveZoneShape, this.ViewState);
            this.FloorPlanCross = Calc.GetZoneModelCross(this.OnRectangleMouseLeftButtonDown2, model, this.EaveZoneShapeCross, this.ViewState);
            this.ModelEVLATRALongitudinalWallWind = Calc.GetEvlatraModel(this.EvlatraResult.LongitudinalWallWind);
            this.ModelEVLATRACrossWallWind = Calc.GetEvlatraModel(this.EvlatraResult.CrossWallWind);
            // The same wall-tab override as in ChangeRoofType: Wall sets the zone models,
            // WallTransverse replaces the floor plans.
            if (this.CalcWall is Pelvilor.CalcController.Wind.BR.WindCalcWallBR calcWall)
            {
                if (IndexNavigator == RadioButtonZoneData.Wall)
                {
                    this.ZoneModel = calcWall.GetZoneModel(model);
                    this.ZoneModelCross = calcWall.GetZoneModelCross(model);
                }
                else if (IndexNavigator == RadioButtonZoneData.WallTransverse)
                {
                    this.FloorPlan = calcWall.GetZoneRotateModel(model);
                    this.FloorPlanCross = calcWall.GetZoneRotateModelCross(model);
                }
            }

            // Zobrazení tlaku na štít nebo střechu v závislosti na stavech. Bez toho se vypočtou dva modely a pak se nastaví ten, který je potřeba.
            model.CpnetShow = (RoofType == RadioButtonsRoofType.SaddleShed) || (RoofType == RadioButtonsRoofType.Countertop);
            this.SetModel(model);

            // On the Roof tab the gutter-overhang floor plan from CalcWall replaces the
            // longitudinal plan. Its combo items are requested without a model, the longitudinal
            // zone list is emptied, and CalcWall gets the stored model, CpnetShow included, before
            // drawing. The cross plan is blanked. The last argument is true only for
            // OverhangWithOutputOfFlatSandLoad.
            if (this.IndexNavigator == RadioButtonZoneData.Roof)
            {
                this.SelectBoxItems = CalcWall.GetZoneLongitudinalForSelectBox(this.ViewState, null);
                this.LongitudinalZones.Clear();
                this.CalcWall.Model = this.GetModel();
                this.FloorPlan = this.CalcWall.ZoneFloorPlanGutterOverhang(this.OnRectangleMouseLeftButtonDown, this.EaveZoneShape, this.OverhangType == RadioButtonsOverhang.OverhangWithOutputOfFlatSandLoad);
                this.FloorPlanCross = new System.Windows.Controls.Canvas();
            }

            // Longitudinal
            else
            {
                // Other tabs take both combo lists from Calc, as ChangeRoofType does.
                this.SelectBoxItems = Calc.GetZoneLongitudinalForSelectBox(this.ViewState, this.GetModel());
                this.SelectBoxCrossItems = Calc.GetZoneCrossForSelectBox(this.ViewState);
                this.RaisePropertyChanged(() => this.SelectBoxCrossItems);
            }
            // Both branches end with the first zone entry selected.
            this.SetSelectBoxLongitudinalSelectedIndex(0);
        }

        /// <summary>
        /// ShelterSettings is allowed even with validation errors. Calculating, changing view,
        /// printing and both confirms need HasError to be false, and any other action is refused.
        /// </summary>
        protected override bool CanAction(ActionType obj)
        {
            switch (obj)
            {
                case ActionType.ShelterSettings:
                    return true;
                case ActionType.Calculate:
                    return !HasError;

                case ActionType.ChangeView:
                    return !HasError;

                case ActionType.Print:
                    return !HasError;

                case ActionType.Confirm:
                case ActionType.ConfirmCross:
                    return !HasError;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Puts the three BR wall pages back in Cpe, Cpi, W10 order, after the index
        /// FindPrevPageIndex returns for WallCpeBR and RoofW10BR. The pre-increment moves each
        /// insert one place further: for index 5 they land at 6, 7 and 8, with Ids 6 to 8. A
        /// negative index inserts nothing.
        /// </summary>
        public override void AddWallPages()
        {
            var index = this.FindPrevPageIndex(typeof(Pelvilor.ClimaLoads.Views.Wind.WallCpeBR), typeof(Pelvilor.ClimaLoads.Views.Wind.RoofW10BR));
            if (index >= 0)
            {

                (this.Navigator as IList<NavigatorItemViewModel>).Insert(++index, new NavigatorItemViewModel()
                {
                    Id = 6,
                    Header = Properties.Resources.WallCpe,
                    Page = new Views.Wind.WallCpeBR(),
                    PrintChecked = false,
                    SubCaption = true,
                    OpenFromModule = this.ViewState,
                });
                (this.Navigator as IList<NavigatorItemViewModel>).Insert(++index, new NavigatorItemViewModel()
                {
                    Id = 7,
                    Header = Properties.Resources.WallCpi,
                    Page = new Views.Wind.WallCpiBR(),
                    PrintChecked = false,
                    SubCaption = true,
                    OpenFromModule = this.ViewState,
                });
                (this.Navigator as IList<NavigatorItemViewModel>).Insert(++index, new NavigatorItemViewModel()
                {
                    Id = 8,
                    Header = Properties.Resources.WallW10,
                    Page = new Views.Wind.WallW10BR(),
                    PrintChecked = false,
                    SubCaption = true,
                    OpenFromModule = this.ViewState,
                });
            }
        }

        /// <summary>
        /// Validates one property and returns a PropertyError for it, or null. The registered
        /// actions are triggered for propertyName, and each writes result only when its rule fails,
        /// so an empty result means no error. Lower bounds allow 0.001 of slack: SeasonCoefficient
        /// 0.0095 passes because the value compared is 0.009, while 0.008 fails with a message
        /// naming 0.01.
        /// </summary>
        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            var result = string.Empty;

            // item is shared by the lower-bound actions. Each sets it to its own limit before
            // comparing, and the message shows that limit.
            double item = 0;
            Validator
                .GetEmpty()
                .AddAction(() => DefaultBaseWindSpeed, () =>
                 {
                     item = 0d;
                     if (this.DefaultBaseWindSpeed < item - 0.001)
                     {
                         result = string.Format(Pelvilor.Resources.Properties.Resources.ErrMsgValueIsLessThan, item, string.Empty);
                     }
                 })
                .AddAction(() => SeasonCoefficient, () =>
                 {
                     item = 0.01;
                     if (this.SeasonCoefficient < item - 0.001)
                     {
                         result = string.Format(Pelvilor.Resources.Properties.Resources.ErrMsgValueIsLessThan, item, string.Empty);
                     }
                 })
                .AddAction(() => WindDirectionCoefficient, () =>
                 {
                     item = 0.01;
                     if (this.WindDirectionCoefficient < item - 0.001)
                     {
                         result = string.Format(Pelvilor.Resources.Properties.Resources.ErrMsgValueIsLessThan, item, string.Empty);
                     }
                 })
                .AddAction(() => OrographyCoefficient, () =>
                 {
                     item = 0.01;
                     if (this.OrographyCoefficient < item - 0.001)
                     {
                         result = string.Format(Pelvilor.Resources.Properties.Resources.ErrMsgValueIsLessThan, item, string.Empty);
                     }
                 })
                .AddAction(() => CpiWallInternalSuction, () =>
                 {
                     // Internal suction must be at most 0 and internal pressure at least 0, for
                     // both walls and roof, with 0.001 passed as the tolerance argument.
                     result = Validator.ValidateMinMaxValue(this.CpiWallInternalSuction, double.NegativeInfinity, 0d, 0.001);
                 })
                .AddAction(() => CpiWallInternalPressure, () =>
                 {
                     result = Validator.ValidateMinMaxValue(this.CpiWallInternalPressure, 0d, double.PositiveInfinity, 0.001);
                 })
                .AddAction(() => CpiInternalSuction, () =>
                 {
                     result = Validator.ValidateMinMaxValue(this.CpiInternalSuction, double.NegativeInfinity, 0d, 0.001);
                 })
                .AddAction(() => CpiInternalPressure, () =>
                 {
                     result = Validator.ValidateMinMaxValue(this.CpiInternalPressure, 0d, double.PositiveInfinity, 0.001);
                 })
            .AddAction(() => RefHeightRidge, () =>
            {
                // Reference heights are limited to the range 0 to 50; HeightAtic has only a lower
                // bound of 0.
                result = Validator.ValidateMinMaxValue(this.RefHeightRidge, 0d, 50d, 0.001);
            })
            .AddAction(() => RefHeightShiel, () =>
            {
                result = Validator.ValidateMinMaxValue(this.RefHeightShiel, 0d, 50d, 0.001);
            })
            .AddAction(() => RefHeightWall, () =>
            {
                result = Validator.ValidateMinMaxValue(this.RefHeightWall, 0d, 50d, 0.001);
            })
            .AddAction(() => HeightAtic, () =>
            {
                result = Validator.ValidateMinMaxValue(this.HeightAtic, 0d, double.PositiveInfinity, 0.001);
            })
                .AddAction(() => WideD, () =>
                {
                    item = 0d;
                    if (this.WideD < item - 0.001)
                    {
                        result = string.Format(Pelvilor.Resources.Properties.Resources.ErrMsgValueIsLessThan, item, string.Empty);
                    }
                })
                .AddAction(() => LengthB, () =>
                {
                    item = 0d;
                    if (this.LengthB < item - 0.001)
                    {
                        result = string.Format(Pelvilor.Resources.Properties.Resources.ErrMsgValueIsLessThan, item, string.Empty);
                    }
                })
                .AddAction(() => HeightArc, () =>
                {
                    item = 0d;
                    if (this.HeightArc < item - 0.001)
                    {
                        result = string.Format(Pelvilor.Resources.Properties.Resources.ErrMsgValueIsLessThan, item, string.Empty);
                    }
                })
                .AddAction(() => Phi, () =>
                {
                    // Phi must lie between 0 and 1.
                    result = Validator.ValidateMinMaxValue(this.Phi, 0d, 1d, 0.001);
                })
                .AddAction(() => WideWallD, () =>
                {
                    // The height-to-width check reports on whichever wall side is smaller, and
                    // WideWallD takes ties. For WideWallD 4, LengthWallB 10 and RefHeightWall 30,
                    // 30 / 4 = 7.5 exceeds 6, so WideWallD gets WarningLengthWallBMax6 and
                    // LengthWallB gets none. A zero smaller side with a positive height divides to
                    // infinity and warns; if both are zero the result is NaN and no warning is
                    // given.
                    if (this.WideWallD <= this.LengthWallB)
                    {
                        var valueMin = Math.Min(this.WideWallD, this.LengthWallB);

                        if (this.RefHeightWall / valueMin > 6)
                        {
                            result = Resources.Properties.Resources.WarningLengthWallBMax6;
                        }
                    }
                })
                .AddAction(() => LengthWallB, () =>
                {
                    if (this.LengthWallB < this.WideWallD)
                    {
                        var valueMin = Math.Min(this.WideWallD, this.LengthWallB);

                        if (this.RefHeightWall / valueMin > 6)
                        {
                            result = Resources.Properties.Resources.WarningLengthWallBMax6;
                        }
                    }
                })
                .AddAction(() => LengthOverhang, () =>
                {
                    // The overhang limit reads RefHeightRidge, WideD and LengthB from Model rather
                    // than from the view-model properties. It is a tenth of the smaller of twice
                    // the ridge height and the plan length chosen by OverhangType. With
                    // RefHeightRidge 6 and WideD 20 under OverhangWithOutputOfFlatSandLoad,
                    // min(12, 20) = 12 gives a limit of 1.2, so an overhang of 1.5 warns.
                    double valueMin;

                    if (this.OverhangType == RadioButtonsOverhang.OverhangWithOutputOfFlatSandLoad)
                    {
                        valueMin = Math.Min(this.Model.RefHeightRidge * 2, this.Model.WideD);
                    }
                    else
                    {
                        valueMin = Math.Min(this.Model.RefHeightRidge * 2, this.Model.LengthB);
                    }

                    if (this.LengthOverhang > valueMin / 10)
                    {
                        result = Resources.Properties.Resources.WarningOverhangMax10;
                    }
                })
                .TriggerActionOnProperty(propertyName);

            // PresentInList is false for every error returned here.
            if (!string.IsNullOrEmpty(result))
            {
                return new PropertyError()
                {
                    PropertyName = propertyName,
                    Error = result,
                    PresentInList = false
                };
            }

            return null;
        }

        /// <summary>
        /// Asks for print options and, on OK, recalculates, stores the chosen options and shows the
        /// generated report. Sections for pages beyond the last one visited are switched off before
        /// the dialog opens. With LastViewIndex 5 or less, the wall, atic and overhang sections are
        /// off; from 6 to 8, atic and overhang are off and the wall flags stay as they were.
        /// </summary>
        internal override void PrintReport()
        {
            var model = this.GetModel();

            if (this.LastViewIndex <= 8)
            {
                model.PrintAtic = false;
                model.PrintOverhang = false;
            }

            if (this.LastViewIndex <= 5)
            {
                model.PrintWallCpe = false;
                model.PrintWallCpi = false;
                model.PrintWallW10 = false;
            }

            // The dialog's DataContext is the model adjusted above, so these flags are what it
            // starts with.
            var contentPrintSetting = new Views.Wind.PrintSettingBRView() { DataContext = model };

            contentPrintSetting.SetVisibityOfItems(this.ViewState);

            var dialogWindow = new DialogWindow(true, false)
            {
                Title = Resources.Properties.Resources.ShelterDetermination,
                Button = System.Windows.MessageBoxButton.OK,
                Content = contentPrintSetting
            };

            if (dialogWindow.ShowDialog().GetValueOrDefault())
            {
                // Calculate goes through OnAction, so the calculation cascade depends on the
                // current page, just as for any Calculate action.
                this.OnAction(ActionType.Calculate);

                var contentPrintSettingView = dialogWindow.Content as Views.Wind.PrintSettingBRView;

                this.PrintCpnetTable = contentPrintSettingView.FirstItemCheckBox.IsChecked.Value;

                // For the two canopy roofs the plan-roof Cpnet table is not printed, whatever its
                // checkbox says.
                if (this.RoofType == RadioButtonsRoofType.SaddleShed || this.RoofType == RadioButtonsRoofType.Countertop)
                {
                    this.PrintCpnetTablePlanRoof = false;
                }
                else
                {
                    this.PrintCpnetTablePlanRoof = contentPrintSettingView.ThirdItemCheckBox.IsChecked.Value;
                }

                this.PrintCpi = contentPrintSettingView.FourthItemCheckBox.IsChecked.Value;
                this.PrintPlanRoofW10 = contentPrintSettingView.FifthItemCheckBox.IsChecked.Value;
                this.PrintEvlatra = contentPrintSettingView.SixthItemCheckBox.IsChecked.Value;
                this.PrintDistribution = contentPrintSettingView.SeventhItemCheckBox.IsChecked.Value;

                // The language file is Wind.Styles.xml in the project working directory, named
                // from the enum member names, and it is read with the report culture. The formula
                // entries are passed under fixed keys. GetReportPath receives a new model from
                // GetModel together with user, project-item and project data, and returns the file
                // that ShowReport opens.
                string fileName = new ReportLanguage(Path.Combine(this.GetProjectItem().WorkingDir, $"{nameof(Prefix.Wind)}.{nameof(Prefix.Styles)}.xml"), this.GetReportCulture())
                {
                    Formulas =
                    {
                        { "errMsgDummy", this.Season },
                        { "path", this.FormulaKZ },
                        { "path2", this.FormulaKS },
                        { "path3", this.FormulaKV },
                        { "path4", this.FormulaKz },
                        { "path5", this.FormulaKr },
                        { "path6", this.FormulaKl },
                        { "path7", this.FormulaLambda },
                        { "path8", this.FormulaCse },
                        { "path9", this.FormulaCsc },
                        { "path10", this.FormulaCpi },
                        { "path11", this.FormulaZg },
                        { "path12", this.FormulaTabulka },
                        { "path13", this.FormulaKp },
                        { "path14", this.FormulaTabulka2 },
                        { "path15", this.FormulaTabulka3 },
                        { "path16", this.FormulaTabulka4 },
                    }
                }.GetReportPath(this.GetModel(), this.AppSettings.UserInfo, this.GetProjectItem().Info, this.ProjectController.Project);

                this.ShowReport(fileName, DateTime.Now, null);
            }
        }
        /// <summary>
        /// Pressure-distribution views insert the wall page EvlatraWallBR; other views insert EvlatraBR.
        /// The fallback lookup runs only if the first one returned a negative index, because a
        /// successful insert leaves index at 1 or more. If the fallback also returns -1, the page
        /// goes in at position 0.
        /// </summary>
        public override void AddEvlatraPage()
        {
            // In WindEvlatra and CpiEvlatra the inserted page is EvlatraWallBR, not ticked for
            // print and shown as a sub-caption. Other view states get EvlatraBR, ticked for print
            // and shown as a main entry.
            if (ViewState == ViewState.WindEvlatra || ViewState == ViewState.CpiEvlatra)
            {
                var index = this.FindPrevPageIndex(typeof(Pelvilor.ClimaLoads.Views.Wind.EvlatraBR), typeof(Pelvilor.ClimaLoads.Views.Wind.WallW10BR));
                // After the pre-increment the new page's Id equals its position: for index 8 it
                // goes in at 9 with Id 9.
                if (index >= 0)
                {
                    (this.Navigator as IList<NavigatorItemViewModel>).Insert(++index, new NavigatorItemViewModel()
                    {
                        Id = index,
                        Header = Properties.Resources.Evlatra,
                        Page = new Views.Wind.EvlatraWallBR(),
                        PrintChecked = false,
                        SubCaption = true,
                        OpenFromModule = this.ViewState,
                    });
                }

                if (index < 0)
                {
                    index = this.FindPrevPageIndex(typeof(Pelvilor.ClimaLoads.Views.Wind.Evlatra), typeof(Pelvilor.ClimaLoads.Views.Wind.RoofW10BR));
                    // The fallback Id is fixed, 11 here and 9 in the other branch, whatever
                    // position the page takes.
                    index++;
                    (this.Navigator as IList<NavigatorItemViewModel>).Insert(index, new NavigatorItemViewModel()
                    {
                        Id = 11,
                        Header = Properties.Resources.Evlatra,
                        Page = new Views.Wind.EvlatraWallBR(),
                        PrintChecked = false,
                        SubCaption = true,
                        OpenFromModule = this.ViewState,
                    });
                }
            }
            else
            {
                var index = this.FindPrevPageIndex(typeof(Pelvilor.ClimaLoads.Views.Wind.EvlatraBR), typeof(Pelvilor.ClimaLoads.Views.Wind.WallW10BR));
                if (index >= 0)
                {
                    (this.Navigator as IList<NavigatorItemViewModel>).Insert(++index, new NavigatorItemViewModel()
                    {
                        Id = index,
                        Header = Properties.Resources.Evlatra,
                        Page = new Views.Wind.EvlatraBR(),
                        PrintChecked = true,
                        SubCaption = false,
                        OpenFromModule = this.ViewState,
                    });
                }

                if (index < 0)
                {
                    index = this.FindPrevPageIndex(typeof(Pelvilor.ClimaLoads.Views.Wind.Evlatra), typeof(Pelvilor.ClimaLoads.Views.Wind.RoofW10BR));
                    index++;
                    (this.Navigator as IList<NavigatorItemViewModel>).Insert(index, new NavigatorItemViewModel()
                    {
                        Id = 9,
                        Header = Properties.Resources.Evlatra,
                        Page = new Views.Wind.EvlatraBR(),
                        PrintChecked = true,
                        SubCaption = false,
                        OpenFromModule = this.ViewState,
                    });
                }
            }
        }

        /// <summary>
        /// For Calculate, each step runs when CurrentNavigatorItem.Id reaches its threshold, so a
        /// Calculate from a later page also reruns every earlier step in order. Id 0 runs only
        /// OnCalculate; Id 5 runs OnCalculate, ChangeRoofType, ChangeSpanType, OnDrawModel,
        /// OnCalculateCpi and OnCalculateW10. ChangeView only rebuilds through ChangeSpanType,
        /// Confirm and ConfirmCross do nothing here, and any action not listed throws
        /// NotImplementedException.
        /// </summary>
        protected override void OnAction(ActionType obj)
        {
            Logger.LogDebug("WindLoadBRViewModel OnAction " + obj.ToString(), null);

            switch (obj)
            {
                case ActionType.Calculate:
                    Logger.LogDebug(string.Format("ViewState {0}", this.CurrentNavigatorItem.Id), null);

                    // Every page built in this class has an Id of 0 or more, so OnCalculate runs
                    // from each of them.
                    if (this.CurrentNavigatorItem.Id >= 0)
                    {
                        Logger.LogDebug("ViewIndex >= 0: OnCalculate", null);
                        OnCalculate();
                        this.AutoCalculation = true;
                    }

                    if (this.CurrentNavigatorItem.Id >= 1)
                    {
                        Logger.LogDebug("ViewIndex >= 1: ChangeRoofType", null);
                        // ChangeRoofType runs before ChangeSpanType, and both run before the
                        // drawing steps, so Calc matches RoofType when OnDrawModel, OnCalculateCpi
                        // and OnCalculateW10 use it.
                        this.ChangeRoofType();
                        Logger.LogDebug("ViewIndex >= 1: ChangeSpanType", null);
                        this.ChangeSpanType();
                    }

                    if (this.CurrentNavigatorItem.Id >= 3)
                    {
                        Logger.LogDebug("ViewIndex >= 3: OnDrawModel", null);
                        OnDrawModel(false);
                    }

                    if (this.CurrentNavigatorItem.Id >= 4)
                    {
                        Logger.LogDebug("ViewIndex >= 4: OnCalculateCpi", null);
                        OnCalculateCpi(false);
                    }

                    if (this.CurrentNavigatorItem.Id >= 5)
                    {
                        Logger.LogDebug("ViewIndex >= 5: OnCalculateW10", null);
                        this.OnCalculateW10(false);
                    }

                    if (this.CurrentNavigatorItem.Id >= 6)
                    {
                        Logger.LogDebug("ViewIndex >= 6: OnCalculateWallCpe", null);
                        // The wall steps run in Cpe, Cpi, W10 order, like the roof steps.
                        this.OnCalculateWallCpe(false);
                    }

                    if (this.CurrentNavigatorItem.Id >= 7)
                    {
                        Logger.LogDebug("ViewIndex >= 7: OnCalculateWallCpi", null);
                        this.OnCalculateWallCpi(false);
                    }

                    if (this.CurrentNavigatorItem.Id >= 8)
                    {
                        Logger.LogDebug("ViewIndex >= 8: OnCalculateWallW10", null);
                        this.OnCalculateWallW10(false);
                    }

                    if (this.CurrentNavigatorItem.Id >= 9)
                    {
                        Logger.LogDebug("ViewIndex >= 9: OnCalculateEvlatra", null);
                        OnCalculateEvlatra();
                    }

                    // && binds tighter than ||, so this reads as ViewIndex >= 9, or ViewIndex >= 8
                    // with the EvlatraWallBR page selected. For ViewIndex 9 and above, this block and
                    // the one before it both run OnCalculateEvlatra.
                    if (this.CurrentNavigatorItem.Id >= 9 || this.CurrentNavigatorItem.Id >= 8 && this.CurrentNavigatorItem.Page is Views.Wind.EvlatraWallBR)
                    {
                        Logger.LogDebug("ViewIndex >= 9: OnCalculateEvlatra", null);
                        OnCalculateEvlatra();
                    }

                    // A full garbage collection is forced after every Calculate, even when no step
                    // ran.
                    GC.Collect();
                    break;

                case ActionType.ChangeView:
                    Logger.LogDebug("case ActionType.ChangeView:", null);
                    this.ChangeSpanType();
                    break;

                case ActionType.Print:
                    Logger.LogDebug("case ActionType.Print:", null);
                    PrintReport();
                    break;

                case ActionType.ShelterSettings:
                    Logger.LogDebug("case ActionType.ShelterSettings:", null);
                    OnShowShelterSettings();
                    break;

                case ActionType.Confirm:
                case ActionType.ConfirmCross:
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Computes the Evlatra results for the current zone tab and redraws from them. Roof uses
        /// CalcWall as it is, Wall and WallTransverse use the longitudinal and cross methods of
        /// WindCalcWallBR, and any other tab, Overhang for example, uses Calc. If CalcWall is not a
        /// WindCalcWallBR on a wall tab, no calculation runs and the model is stored unchanged.
        /// </summary>
        protected override void OnCalculateEvlatra()
        {
            var model = GetModel();

            if (this.IndexNavigator == RadioButtonZoneData.Roof)
            {
                this.CalcWall.CalulateEvlatra(ref model);
            }
            else if (this.IndexNavigator == RadioButtonZoneData.Wall)
            {
                if (this.CalcWall is Pelvilor.CalcController.Wind.BR.WindCalcWallBR calcWall)
                {
                    calcWall.CalulateEvlatra(ref model);
                }
            }
            else if (this.IndexNavigator == RadioButtonZoneData.WallTransverse)
            {
                if (this.CalcWall is Pelvilor.CalcController.Wind.BR.WindCalcWallBR calcWallCross)
                {
                    calcWallCross.CalulateEvlatraCross(ref model);
                }
            }
            else
            {
                Calc.CalulateEvlatra(ref model);
            }
            this.SetModel(model);

            // The Evlatra canvases are built from EvlatraResult after the model is stored.
            // EvlatraCalculate is set even when the calculation for the tab was skipped.
            this.ModelEVLATRALongitudinalWind = Calc.GetEvlatraModel(this.EvlatraResult.LongitudinalWind);

            this.EvlatraCalculate = true;

            this.ModelEVLATRALongitudinalWallWind = Calc.GetEvlatraModel(this.EvlatraResult.LongitudinalWallWind);

            this.ModelEVLATRACrossWallWind = Calc.GetEvlatraModel(this.EvlatraResult.CrossWallWind);

            // Unlike ChangeRoofType and ChangeSpanType, WallTransverse here writes the rotated
            // wall zones into ZoneModel and ZoneModelCross and leaves the floor plans to the
            // branch below.
            if (this.CalcWall is Pelvilor.CalcController.Wind.BR.WindCalcWallBR calcWall2)
            {
                if (IndexNavigator == RadioButtonZoneData.Wall)
                {
                    this.ZoneModel = calcWall2.GetZoneModel(model);
                    this.ZoneModelCross = calcWall2.GetZoneModelCross(model);
                }
                else if (IndexNavigator == RadioButtonZoneData.WallTransverse)
                {
                    this.ZoneModel = calcWall2.GetZoneRotateModel(model);
                    this.ZoneModelCross = calcWall2.GetZoneRotateModelCross(model);
                }
            }

            // On the Roof tab the gutter-overhang plan replaces the floor plan, the cross plan is
            // blanked and the Evlatra model is hidden. On other tabs the Evlatra model is shown
            // except for SaddleShed, the floor plans come from Calc and the cross-wind canvas is
            // rebuilt; only this branch refreshes ModelEVLATRACrossWind.
            if (IndexNavigator == RadioButtonZoneData.Roof)
            {
                this.CalcWall.Model = model;
                this.FloorPlan = this.CalcWall.ZoneFloorPlanGutterOverhang(this.OnRectangleMouseLeftButtonDown, this.EaveZoneShape, this.OverhangType == RadioButtonsOverhang.OverhangWithOutputOfFlatSandLoad);
                this.FloorPlanCross = new System.Windows.Controls.Canvas();
                this.ModelEvlatraVisibility = false;
            }
            else
            {
                this.ModelEvlatraVisibility = RoofType != RadioButtonsRoofType.SaddleShed;

                this.FloorPlan = Calc.GetZoneModel(this.OnRectangleMouseLeftButtonDown, model, this.EaveZoneShape, this.ViewState);
                this.FloorPlanCross = Calc.GetZoneModelCross(this.OnRectangleMouseLeftButtonDown2, model, this.EaveZoneShapeCross, this.ViewState);
                this.ModelEVLATRACrossWind = Calc.GetEvlatraModel(this.EvlatraResult.CrossWind);
            }
        }

        /// <summary>
        /// Inserts the roof Cpi page, with Id 4, at the index returned for RoofCpi and RoofW10BR.
        /// Unlike AddWallPages and AddEvlatraPage, the index is not incremented, so the new page
        /// takes that position and the page already there moves down one. A negative index inserts
        /// nothing.
        /// </summary>
        public override void AddCpiPage()
        {
            var index = this.FindPrevPageIndex(typeof(Pelvilor.ClimaLoads.Views.Wind.RoofCpi), typeof(Pelvilor.ClimaLoads.Views.Wind.RoofW10BR));
            if (index >= 0)
            {
                (this.Navigator as IList<NavigatorItemViewModel>).Insert(index, new NavigatorItemViewModel()
                {
                    Id = 4,
                    Header = Properties.Resources.RoofCpi,
                    Page = new Views.Wind.RoofCpi(),
                    PrintChecked = true,
                    SubCaption = false,
                    OpenFromModule = this.ViewState,
                });
            }
        }
    }
}
