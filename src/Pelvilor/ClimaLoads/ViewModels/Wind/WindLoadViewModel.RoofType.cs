/*
 * ChangeRoofType rebuilds the wind-load screen after the roof type radio selection changes. It
 * first switches every optional input off, then the switch turns back on the inputs for the chosen
 * roof, puts the matching page into navigator slot 3 and sets Calc to the matching calculator
 * type. The rest of the method runs after the switch and depends on that order: it reads Calc to
 * rebuild the floor-plan canvases, the building height and depth models, the model's CpnetShow
 * flag and both zone select boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Pelvilor.CalcController.Wind;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using Prism.Commands;
using Pelvilor.ClimaLoads.Views.Wind;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadViewModel : ModuleViewModel<WindLoad>, IDialogWindowViewModel
    {
        public WindCalcFlatRoof WindCalcFlatRoof = new WindCalcFlatRoof();

        public virtual void ChangeRoofType()
        {
            #region Change roof type

            WindCalcFlatRoof windCalcFlatRoof = new WindCalcFlatRoof();


            // Passing false hides each optional input, so only the inputs that the chosen switch
            // case passes true for stay active.
            SetSelectStates();
            SetBuildingHeight();
            SetBuildingHipHeight();
            SetRoofPitch();
            SetRoofPitchSaddleShed(false);
            SetShield(false);
            SetRoofPitch2(false);
            SetBuildingDepthFlat(false);
            SetBuildingOverhang(false);
            // True only for a rack roof; the selection is then moved to item 2 while slot 3 is
            // replaced, and to the new slot 3 item after the switch.
            bool CpnetBuild = GetRadioButtonsRoofTypeValue() == RadioButtonsRoofType.RackRoof;

            if (CpnetBuild)
            {
                SetSelectedItem(GetImages()[2]);
            }

            NavigatorItemViewModel images = GetImages()[3];
            // GetImages must hold at least four items, since slot 3 is read and written by index
            // throughout this method.
            IList<NavigatorItemViewModel> newImages_1 = GetImages();
            var index = 3;

            // Slot 3 is reset to an enabled item with a FlatRoofCpe page before the switch, so
            // each case starts from that page.
            NavigatorItemViewModel newImages_2 = new NavigatorItemViewModel
            {
                Id = 3,
                ToolTip = ClimaLoads.Properties.Resources.Vertical,
                Page = new FlatRoofCpe(),
                IsEnabled = true,
                IsSelected = false,
                GroupTab = SelectedTabIndex
            };

            newImages_1[index] = newImages_2;


            switch (GetRadioButtonsRoofTypeValue())
            {
                case RadioButtonsRoofType.FlatRoof:
                    SetBuildingDepthFlat(true);
                    SetRadioButtonsMultiSpanRoofCount(RadioButtonsMultiSpanRoof.RoofMultiSpan110);

                    // Slot 3 was just given a FlatRoofCpe page, so for a flat roof this test is
                    // false and the small load canvases are kept; for the other roof types the
                    // page type differs, so a new page and empty canvases are set.
                    if (GetImages()[3].Page == null || GetImages()[3].Page.GetType() != typeof(FlatRoofCpe))
                    {
                        GetImages()[3].Page = new FlatRoofCpe();
                        SmallLoadView = new Canvas();
                        SmallLoadViewRotate = new Canvas();
                    }

                    // Exact type comparison: a calculator is only recreated when the roof type
                    // changes, and an instance of any other type, subclass included, is replaced.
                    if (Calc == null || Calc.GetType() != typeof(WindCalcFlatRoof))
                        Calc = new WindCalcFlatRoof();
                    break;
                case RadioButtonsRoofType.FlatRoofAtic:
                    SetShield(true);
                    SetBuildingDepthFlat(true);
                    SetBuildingOverhang(true);
                    // The attic roof enables the same depth input and multi-span count as the flat
                    // roof, plus the shield and overhang inputs.
                    SetRadioButtonsMultiSpanRoofCount(RadioButtonsMultiSpanRoof.RoofMultiSpan110);

                    if (GetImages()[3].Page == null || GetImages()[3].Page.GetType() != typeof(FlatRoofAticCpe))
                    {
                        GetImages()[3].Page = new FlatRoofAticCpe();
                        SmallLoadView = new Canvas();
                        SmallLoadViewRotate = new Canvas();
                    }

                    if (Calc == null || Calc.GetType() != typeof(WindCalcFlatRoofAtic))
                    {
                        Calc = new WindCalcFlatRoofAtic();
                    }


                    // Passes the gutter/overhang type to SetWallType after Calc has been set for
                    // this roof type.
                    SetWallType(typeof(GutterOverhang));
                    break;
                case RadioButtonsRoofType.SaddleRoof:
                    SetRoofPitchSaddleShed(true);

                    if (GetImages()[3].Page == null || GetImages()[3].Page.GetType() != typeof(SaddleRoofCpe))
                    {
                        GetImages()[3].Page = new SaddleRoofCpe();
                        SmallLoadView = new Canvas();
                        SmallLoadViewRotate = new Canvas();
                    }

                    if (Calc == null || Calc.GetType() != typeof(WindCalcSaddleRoof))
                    {
                        Calc = new WindCalcSaddleRoof();
                    }

                    break;
                case RadioButtonsRoofType.RackRoof:
                    SetRoofPitchSaddleShed(true);

                    if (GetImages()[3].Page == null || GetImages()[3].Page.GetType() != typeof(RackRoofCpe))
                    {
                        GetImages()[3].Page = new RackRoofCpe();
                        SmallLoadView = new Canvas();
                        SmallLoadViewRotate = new Canvas();
                    }

                    if (Calc == null || Calc.GetType() != typeof(WindCalcRackRoof))
                        Calc = new WindCalcRackRoof();
                    break;
                case RadioButtonsRoofType.ArchedRoof:
                    SetBuildingDepthFlat(true);
                    SetRadioButtonsMultiSpanRoofCount(RadioButtonsMultiSpanRoof.RoofMultiSpan110);

                    if (GetImages()[3].Page == null || GetImages()[3].Page.GetType() != typeof(ArchedRoofCpe))
                    {
                        GetImages()[3].Page = new ArchedRoofCpe();
                        SmallLoadView = new Canvas();
                        SmallLoadViewRotate = new Canvas();
                    }

                    if (Calc == null || Calc.GetType() != typeof(WindCalcArchedRoof))
                        Calc = new WindCalcArchedRoof();
                    break;
                case RadioButtonsRoofType.SaddleShed:
                    SetRoofPitchSaddleShed(true);
                    SetRoofPitch2(true);
                    SetBuildingOverhang(true);

                    // The zone type is set to Zones here, but after the switch it becomes
                    // SlopedULS in the two local-construction view states.
                    SetRadioButtonZoneWType(RadioButtonZoneData.Zones);
                    var images_1 = GetImages();
                    var index_1 = 3;

                    // Slot 3 is replaced a second time, now disabled and with the SaddleShedCpe
                    // tooltip; its FlatRoofCpe page fails the test below and is swapped for a
                    // SaddleShedCpe page with empty canvases.
                    NavigatorItemViewModel newImages_1_1 = new NavigatorItemViewModel
                    {
                        Id = 3,
                        ToolTip = ClimaLoads.Properties.Resources.SaddleShedCpe,
                        Page = new FlatRoofCpe(),
                        IsEnabled = false,
                        IsSelected = false,
                        GroupTab = SelectedTabIndex
                    };

                    images_1[index_1] = newImages_1_1;
                    if (GetImages()[3].Page == null || GetImages()[3].Page.GetType() != typeof(SaddleShedCpe))
                    {
                        GetImages()[3].Page = new SaddleShedCpe();
                        SmallLoadView = new Canvas();
                        SmallLoadViewRotate = new Canvas();
                    }

                    if (Calc == null || Calc.GetType() != typeof(WindCalcSaddleShed))
                    {
                        Calc = new WindCalcSaddleShed();
                    }


                    GetImages()[3].ToolTip = ClimaLoads.Properties.Resources.SaddleShedCpe;
                    // The same six page types are passed to SetWallType in the Countertop case.
                    SetWallType(typeof(RoofCpi));
                    SetWallType(typeof(WallCpe));
                    SetWallType(typeof(WallCpi));
                    SetWallType(typeof(WallW10));
                    SetWallType(typeof(GutterOverhang));
                    SetWallType(typeof(Atic));
                    break;
                case RadioButtonsRoofType.Countertop:
                    SetRoofPitchSaddleShed(true);
                    SetRoofPitch2(true);
                    SetBuildingOverhang(true);

                    SetRadioButtonZoneWType(RadioButtonZoneData.Zones);

                    var images_2 = GetImages();
                    var index_2 = 3;

                    // Same disabled slot 3 item as the saddle shed case, so Countertop also
                    // carries the SaddleShedCpe tooltip.
                    NavigatorItemViewModel newImages_1_2 = new NavigatorItemViewModel
                    {
                        Id = 3,
                        ToolTip = ClimaLoads.Properties.Resources.SaddleShedCpe,
                        Page = new FlatRoofCpe(),
                        IsEnabled = false,
                        IsSelected = false,
                        GroupTab = SelectedTabIndex
                    };

                    images_2[index_2] = newImages_1_2;
                    if (GetImages()[3].Page == null || GetImages()[3].Page.GetType() != typeof(CountertopCpe))
                    {
                        GetImages()[3].Page = new CountertopCpe();
                        SmallLoadView = new Canvas();
                        SmallLoadViewRotate = new Canvas();
                    }

                    if (Calc == null || Calc.GetType() != typeof(WindCalcCountertop))
                    {
                        Calc = new WindCalcCountertop();
                    }

                    SetWallType(typeof(RoofCpi));
                    SetWallType(typeof(WallCpe));
                    SetWallType(typeof(WallCpi));
                    SetWallType(typeof(WallW10));
                    SetWallType(typeof(GutterOverhang));
                    SetWallType(typeof(Atic));
                    break;
            }

            // Completes the rack-roof selection: the item replaced in slot 3 is selected only
            // after its new page is in place.
            if (CpnetBuild)
            {
                SetSelectedItem(GetImages()[3]);
            }

            // Example: a SaddleShed roof sets Zones; in either view state listed here Zones is
            // changed to SlopedULS before the floor plans are built.
            if (GetViewState() == ViewState.Wind_NormalWallLocalContruction01 ||
                GetViewState() == ViewState.Wind_NormalWallLocalContruction02)
            {
                if (GetRadioButtonZoneWType() == RadioButtonZoneData.Zones ||
                    GetRadioButtonZoneWType() == RadioButtonZoneData.ClosedULS)
                {
                    SetRadioButtonZoneWType(RadioButtonZoneData.SlopedULS);
                }
            }

            //Update model to recalculate calc
            WindLoad tmpModel = GetModel();
            // Calc is only assigned inside the switch, so when the roof type matches no case, the
            // value Calc had before is used here.
            SetFloorPlanUi(Calc.GetZoneModel(OnRectangleMouseLeftButtonDown, tmpModel,
                GetSelectBoxLongitudinalSelectedItem(), GetViewState()));
            SetFloorPlanCrossUi(Calc.GetZoneModelCross(OnRectangleMouseLeftButtonDown2, tmpModel,
                GetSelectBoxCrossSelectedItem(), GetViewState()));

            // Both models come from the same calculator, one for the longitudinal wall wind and
            // one for the cross wall wind.
            SetBuildingHeightModel(
                Calc.GetEvlatraModel(GetModel().Evlatra.LongitudinalWallWind));
            SetBuildingDepthModel(
                Calc.GetEvlatraModel(GetModel().Evlatra.CrossWallWind));

            // With ZoneF, the rotated wall models overwrite the floor-plan canvases built from
            // Calc just above; with SlopedULS they go to the calculation floor plans instead, and
            // the UI canvases stay as built.
            if (CalcWall is WindCalcWall)
            {
                if (GetRadioButtonZoneWType() == RadioButtonZoneData.SlopedULS)
                {
                    SetFloorPlanForCalc(((WindCalcWall)CalcWall).GetZoneModel(tmpModel));
                    SetFloorPlanCrossForCalc(((WindCalcWall)CalcWall).GetZoneModelCross(tmpModel));
                }
                else if (GetRadioButtonZoneWType() == RadioButtonZoneData.ZoneF)
                {
                    SetFloorPlanUi(((WindCalcWall)CalcWall).GetZoneRotateModel(tmpModel));
                    SetFloorPlanCrossUi(((WindCalcWall)CalcWall).GetZoneRotateModelCross(tmpModel));
                }
            }

            // CpnetShow is true only for the SaddleShed and Countertop roofs.
            tmpModel.CpnetShow = GetRadioButtonsRoofTypeValue() == RadioButtonsRoofType.SaddleShed ||
                                 GetRadioButtonsRoofTypeValue() == RadioButtonsRoofType.Countertop;

            // Stored before the select boxes are built, because the steps below read GetModel
            // again.
            SetModel(tmpModel);


            // ClosedULS cannot be the zone type here when the view state is one of the two
            // local-construction states, since those were changed to SlopedULS.
            if (GetRadioButtonZoneWType() == RadioButtonZoneData.ClosedULS)
            {
                // In this branch the longitudinal items get a null model, and the cross box is
                // emptied and shown as a blank canvas.
                SetSelectBoxLongitudinalItems(Calc.GetZoneLongitudinalForSelectBox(
                    GetViewState(),
                    null));
                SelectBoxCrossItems.Clear();
                // Calc.Model is assigned right before ZoneFloorPlanGutterOverhang, which gets no
                // model argument.
                Calc.Model = GetModel();
                // The last argument is true only when the overhang radio button is on
                // OverhangDisplayY.
                SetFloorPlanUi(Calc.ZoneFloorPlanGutterOverhang(OnRectangleMouseLeftButtonDown,
                    GetSelectBoxLongitudinalSelectedItem(),
                    GetRadioButtonsOverhangValue() == RadioButtonsOverhang.OverhangDisplayY));

                SetFloorPlanCrossUi(new Canvas());
            }
            else
            {
                SetSelectBoxLongitudinalItems(Calc.GetZoneLongitudinalForSelectBox(
                    GetViewState(), GetModel()));
                SetSelectBoxCrossItems(
                    Calc.GetZoneCrossForSelectBox(GetViewState()));
                // A change notification for SelectBoxCrossItems is raised here, but not in the
                // ClosedULS branch, where the collection is cleared in place.
                RaisePropertyChanged(() => SelectBoxCrossItems);
            }

            // Each roof type change selects the first longitudinal zone again, whichever branch
            // filled the list.
            SetSelectBoxLongitudinalSelectedIndex(0);

            #endregion
        }
    }
}
