/*
 * Builds a wind load dialog view model from fixed defaults and one model fetched through
 * GetModel(). It creates the calculators, seeds inputs and empty results, and draws the zone
 * canvases from the flat roof and wall calculators. Depending on IndexNavigator, some canvases are
 * then swapped for other variants. Only after that does it create the navigator pages and
 * commands, register error messages, call AcceptChanges, and attach the PropertyChanged handler,
 * so none of the setup assignments pass through that handler.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using PrideZa.Diagnostics;
using MyToolkit;
using Pelvilor.ClimaLoads.Views.Wind;
using Pelvilor.CalcController.Wind;
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using Unity;
using Resource = Pelvilor.ClimaLoads.Properties.Resources;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadViewModel : ModuleViewModel<WindLoad>, IDialogWindowViewModel
    {
        /// <summary>
        /// Takes no arguments and passes null to the ModuleViewModel base, so every value comes
        /// from the calls and constants below.
        /// </summary>
        public WindLoadViewModel()
             : base(null)
        {
            logger = IdeaDiagnostics.GetLogger("ClimaLoads");

            // Results start as empty containers rather than null, so code and views that read them
            // before any calculation find zero entries.
            ResultMap = new Dictionary<TypeRegion, WLTRegionResult> { };
            GrutterOverhang = new GrutterOverhangResult() { };
            windCalcRoofTypes = new WindCalcRoofTypes();
            // This single model instance is shared by the roof type, gutter overhang and atic
            // calculators; the zone-drawing calls further down call GetModel() again instead of
            // reusing it.
            var model = GetModel();
            windCalcRoofTypes.Model = model;
            GrutterOverhangCalc = new WindCalcGrutterOverhang { Model = model };
            // All four lists start empty; they are handed to GetEvlatraModel further down, so the
            // first EVLATRA models are built from no zones.
            EvlatraResult = new EvlatraResult
            {
                LongitudinalWind = new List<EvlatraZoneResult> { },
                CrossWind = new List<EvlatraZoneResult> { },
                LongitudinalWallWind = new List<EvlatraZoneResult> { },
                CrossWallWind = new List<EvlatraZoneResult> { }
            };
            // Both selections must be None before the GetZoneModel calls below, which receive
            // them; they are reset to None again near the end.
            SelectedZoneCross = ZoneTypes.None;
            SelectedZoneLongitudinal = ZoneTypes.None;
            IsChecked = true; 
            IsChecked2 = false; 
            IsCheckedWallHorizontal = false; 
            IsCheckedWallPositive = false; 
            IsCheckedWallNegative = false; 
            IsCheckedOne = false; 
            IsCheckedTwo = false; 
            IsCheckedThree = false; 
            IsCheckedDragForce = false; 
            
            AticCalc = new WindCalcAtic { Model = model };
            // Copied from the roof type calculator created above, so it takes whatever value that
            // object holds after construction.
            AticWith = windCalcRoofTypes.AticWith; 					
            OverhangWith = 444; 							
            OverhangDepth = 24; 						
            OverhangHeight = 1.0;				
            OverhangHeight1 = 1.0; 				
            BottomBeamEavesHeight = 1.0; 		
            BottomBeamEavesHeight1 = 10.0;
            BottomBeamEavesHeight2 = 10.0;
            BottomBeamEavesHeight3 = 10.0;
            BeamEavesHeight = 1.0;
            // Copies the 1.0 just assigned to BeamEavesHeight rather than a separate literal.
            BeamEavesHeight1 = BeamEavesHeight;
            // Neither AticHeight nor FixingHeight is assigned earlier in this constructor, so the
            // sum uses the values they hold at this point.
            AticTotalHeight = AticHeight + FixingHeight;
            Pitch = 20; 						
            Pitch1 = 60; 						
            Pitch2 = 0.2; 						
            Pitch3 = -0.3; 						
            VoltDistance = 5; 					
            VoltDistance1 = 10; 					
            // Depth and Height are not assigned earlier in this constructor either, so the ratio
            // is taken from their values at this point.
            HeightToDepth = Depth / Height;					
            ReferenceCoefficient = 5; 		
            TerrainCategory = TypeTerrain.T1; 		
            WindSpeed = 4.5; 						
            TypeRoofMultiSpan = RadioButtonsMultiSpanRoof.SingleSlopedRoof; 	
            RoofType = RadioButtonsRoofType.FlatRoof; 				
            IsChecked5 = false; 
            IsChecked7 = true; 
            Pitch4 = 20;						
            Pitch5 = 60;						
            Pitch6 = 0.2;					
            Pitch7 = -0.3;					
            FrictionForce = 1;
            CanvasRoofFloorplanWind = new Canvas();
            CanvasRoofFloorplanWind1 = new Canvas();
            CanvasRoofFloorplanWind2 = new Canvas();
            CanvasRoofFloorplanWind3 = new Canvas();
            CanvasRoofFloorplanWind4 = new Canvas();
            CanvasRoofFloorplanWind5 = new Canvas();
            CanvasRoofFloorplanWind6 = new Canvas();
            CanvasRoofFloorplanWind7 = new Canvas();
            CanvasRoofFloorplanWind8 = new Canvas();
            CanvasRoofFloorplanWind9 = new Canvas();
            CanvasRoofFloorplanWind10 = new Canvas();
            CanvasRoofFloorplanWind11 = new Canvas();
            CanvasRoofFloorplanWind12 = new Canvas();
            CanvasRoofFloorplanWind13 = new Canvas();
            HasErrorFloorPlanGutterOverhangWith = false;
            CanvasBuildingFromSide = new Canvas();
            CanvasBuildingLongitudinalFromSide = new Canvas();

            // The longitudinal floor plan binds OnRectangleMouseLeftButtonDown and the cross plan
            // binds OnRectangleMouseLeftButtonDown2. Both use the current Width and a selected
            // zone of None.
            Calc = new WindCalcFlatRoof();
            ZoneFloorPlanWind = Calc.GetZoneModel(OnRectangleMouseLeftButtonDown, GetModel(), SelectedZoneLongitudinal, Width);
            ZoneFloorPlanWind2 = Calc.GetZoneModelCross(OnRectangleMouseLeftButtonDown2, GetModel(), SelectedZoneCross, Width);
            // The wall side views follow the same pattern as the flat roof plans, with the same
            // click handlers and selections.
            CalcWall = new WindCalcWall();
            ZoneBuildingFromSide = CalcWall.GetZoneModel(OnRectangleMouseLeftButtonDown, GetModel(), SelectedZoneLongitudinal, Width);
            ZoneBuildingLongitudinalFromSide = CalcWall.GetZoneModelCross(OnRectangleMouseLeftButtonDown2, GetModel(), SelectedZoneCross, Width);

            // Each EVLATRA model is built from one of the empty result lists created above.
            ModelEVLATRALongitudinalWind = Calc.GetEvlatraModel(EvlatraResult.LongitudinalWind);	
            ModelEVLATRACrossWind = Calc.GetEvlatraModel(EvlatraResult.CrossWind);
            ModelEVLATRALongitudinalWallWind = Calc.GetEvlatraModel(EvlatraResult.LongitudinalWallWind);
            ModelEVLATRACrossWallWind = Calc.GetEvlatraModel(EvlatraResult.CrossWallWind);
            
            SetBuildingInputTabVisibility();
            
            IsFrictionForce = false; 
            AddedHeightToAtic = false; 
            AddedHeightToStructure = false; 
            IsHeightToVisible = false;
            IsHeightToAticVisible = false;
            IsHeightToStructureVisible = false;

            // These items come from the flat roof calculator and are replaced when IndexNavigator
            // is Roof.
            SelectBoxLongitudinalItems = Calc.GetZoneLongitudinalForSelectBox(Width, GetModel());
            SelectBoxCrossItems = Calc.GetZoneCrossForSelectBox(Width);

            // CalcWall was just assigned a WindCalcWall, so this test holds and only gives typed
            // access through sw.
            if (CalcWall is WindCalcWall sw)
            {
                // IndexNavigator is not set in this constructor, so its current value picks the
                // variant. Other replaces the two side views and Rotated replaces the two floor
                // plans, and neither variant is given click handlers.
                if (IndexNavigator == RadioButtonZoneData.Other)
                {
                    ZoneBuildingFromSide = sw.GetZoneModel(model);
                    ZoneBuildingLongitudinalFromSide = sw.GetZoneModelCross(model);
                }
                else if (IndexNavigator == RadioButtonZoneData.Rotated)
                {
                    ZoneFloorPlanWind = sw.GetZoneRotateModel(model);
                    ZoneFloorPlanWind2 = sw.GetZoneRotateModelCross(model);
                }                
            }

            if (IndexNavigator == RadioButtonZoneData.Roof)
            {
                // The gutter overhang calculator supplies the longitudinal items here with a null
                // model. The cross items keep the flat roof values.
                SelectBoxLongitudinalItems = GrutterOverhangCalc.GetZoneLongitudinalForSelectBox(Width, null);
                // The existing flat roof canvas is emptied before ZoneFloorPlanWind is pointed at
                // the gutter overhang drawing.
                this.ZoneFloorPlanWind.Children.Clear();

                // The last argument is true only when OverhangWithIndex is CalculateWith. The
                // cross plan becomes a blank canvas.
                ZoneFloorPlanWind = this.GrutterOverhangCalc.ZoneFloorPlanGutterOverhang(OnRectangleMouseLeftButtonDown, SelectedZoneLongitudinal, OverhangWithIndex == RadioButtonsOverhang.CalculateWith);
                ZoneFloorPlanWind2 = new Canvas();
            }
                        
            // default indexes
            SelectedZoneCross = ZoneTypes.None;
            SelectedZoneLongitudinal = ZoneTypes.None;
            // Raised explicitly for the cross select box items after the selections are reset.
            RaisePropertyChanged(() => SelectBoxCrossItems);

            // These read members of the WindCalcRoofTypes type itself, not of the
            // windCalcRoofTypes instance created above.
            FlatRoofWithDimension = WindCalcRoofTypes.FlatRoofWithDimension;
            Title = Resource.WindLoadTitle;
            CanvasRoofFloorplanWindContent = WindCalcRoofTypes.CanvasRoofFloorplan;
            CanvasRoofFloorplanWindRotateContent = WindCalcRoofTypes.CanvasRoofFloorplanRotate;

            // Eleven pages, ids 0 to 10, each active and enabled from the current MenuEnabled
            // value, with every view created eagerly here. HasResult is true for ids 3, 4, 5 and
            // 9. IsOptional is true for ids 6, 7, 8 and 10.
            Navigator = new ObservableCollection<NavigatorItemViewModel>()
            {
                new NavigatorItemViewModel { Id = 0, Header = Resource.CommonInput, IsActive = true, Page = new CommonDataInputView(), HasResult = false, IsOptional = false, IsEnabled = MenuEnabled },
                new NavigatorItemViewModel { Id = 1, Header = Resource.RoofType, IsActive = true, Page = new RoofTypeView(), HasResult = false, IsOptional = false, IsEnabled = MenuEnabled },
                new NavigatorItemViewModel { Id = 2, Header = Resource.MultiSpanRoofType, IsActive = true, Page = new MultiSpanRoofType(), HasResult = false, IsOptional = false, IsEnabled = MenuEnabled },
                new NavigatorItemViewModel { Id = 3, Header = Resource.FlatRoofCpe, IsActive = true, Page = new FlatRoofCpe(), HasResult = true, IsOptional = false, IsEnabled = MenuEnabled },
                new NavigatorItemViewModel { Id = 4, Header = Resource.RoofCpi, IsActive = true, Page = new RoofCpi(), HasResult = true, IsOptional = false, IsEnabled = MenuEnabled },
                new NavigatorItemViewModel { Id = 5, Header = Resource.RoofW10, IsActive = true, Page = new RoofW10(), HasResult = true, IsOptional = false, IsEnabled = MenuEnabled },
                new NavigatorItemViewModel { Id = 6, Header = Resource.WallCpe, IsActive = true, Page = new WallCpe(), HasResult = false, IsOptional = true, IsEnabled = MenuEnabled },
                new NavigatorItemViewModel { Id = 7, Header = Resource.WallCpi, IsActive = true, Page = new WallCpi(), HasResult = false, IsOptional = true, IsEnabled = MenuEnabled },
                new NavigatorItemViewModel { Id = 8, Header = Resource.WallW10, IsActive = true, Page = new WallW10(), HasResult = false, IsOptional = true, IsEnabled = MenuEnabled },
                new NavigatorItemViewModel { Id = 9, Header = Resource.GutterOverhang, IsActive = true, Page = new GutterOverhang(), HasResult = true, IsOptional = false, IsEnabled = MenuEnabled },
                new NavigatorItemViewModel { Id = 10, Header = Resource.Atic, IsActive = true, Page = new Atic(), HasResult = false, IsOptional = true, IsEnabled = MenuEnabled }
            };
            // The common input page, id 0, is selected first.
            CurrentNavigatorItem = Navigator[0];
            // The three Prism commands pair a handler with a can-execute check, while
            // WindMapCommand uses the unqualified DelegateCommand with no check.
            ActionCommand = new Prism.Commands.DelegateCommand<ActionType>(OnAction, CanAction);
            NavigationCommand = new Prism.Commands.DelegateCommand<NavigatorAction>(HandleNavigatorAction, CanExecuteNavigatorAction);
            NextPrevStepCommand = new Prism.Commands.DelegateCommand<int>(MoveSelection, CanSelectIndex);
            WindMapCommand = new DelegateCommand(ShowCountryImage);
            
            // Registered after every property has its default, so the messages attach to the
            // initial values.
            RegisterPropertyErrorMessage();

            // Called after all defaults, pages and commands exist, so whatever it records reflects
            // the finished initial state.
            AcceptChanges();

            // Attached last, so no assignment in this constructor reaches OnModelPropertyChanged
            // through this subscription.
            this.PropertyChanged += this.OnModelPropertyChanged;
        }
    }
}
