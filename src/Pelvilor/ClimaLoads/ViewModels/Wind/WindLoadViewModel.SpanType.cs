/*
 * Reacts to a change of span type by saving the current input, choosing the wind calculator that
 * fits the roof type and span position, and redrawing the roof, Evlatra and wall zone canvases
 * from it. Calc is replaced only when its exact runtime type differs, and both roof canvases are
 * reset in that case. The model is then read with GetModel, passed to the drawing calls, adjusted
 * and written back with SetModel. Last, the select-box lists are refilled and the selected zone
 * indices are reset.
 */
using MyToolkit.Mvvm;
using Prism.Commands;
using System.Windows;
using System.Windows.Controls;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources.Properties;
using Prism.Ioc;
using Point = System.Windows.Point;

using Pelvilor.CalcController.Wind;
using Pelvilor.ClimaLoads.Views;
using Pelvilor.Resources;
using Unity;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadViewModel : ModuleViewModel<Pelvilor.DataModel.Wind.WindLoad>, IDialogWindowViewModel
    {
        public virtual void ChangeSpanType()
        {
            // Runs before Calc may be replaced below, while the calculator that was active during
            // input is still in place.
            this.Save(false);
            // Cleared first. Only the branches that need a gutter wall choice set it true again,
            // so saddle one-span, rack one-span and rack last-span leave it false.
            this.HasGutterSelectWall = false;

            if (this.Model.RoofType == RadioButtonsRoofType.SaddleRoof)
            {
                
                switch (this.Model.SpanType)
                {
                    case RadioButtonsMultiSpanRoof.OneSpan:

                        // This compares exact types, so an instance of a subclass counts as
                        // different. When the calculator stays the same, it and its canvases are
                        // kept rather than rebuilt.
                        if (Calc.GetType() != typeof(WindCalcSaddleRoof))
                        {
                            this.WindLoadViewModelLongitudinalCanvas = new Canvas();
                            this.WindLoadViewModelCrossCanvas = new Canvas();
                            Calc = new WindCalcSaddleRoof();
                        }

                        break;
                    case RadioButtonsMultiSpanRoof.LastSpan:

                        this.HasGutterSelectWall = true;
                        if (Calc.GetType() != typeof(WindCalcSaddleRoofLastSpan))
                        {
                            this.WindLoadViewModelLongitudinalCanvas = new Canvas();
                            this.WindLoadViewModelCrossCanvas = new Canvas();
                            Calc = new WindCalcSaddleRoofLastSpan();
                        }
                        // Gutter spans show the gutter overhang sub view. The OneSpan branches do
                        // not touch SubView, so it keeps its earlier value.
                        SubView = typeof(Views.Wind.GutterOverhang);
                        break;
                    case RadioButtonsMultiSpanRoof.PenultimateSpan:

                        this.HasGutterSelectWall = true;
                        if (Calc.GetType() != typeof(WindCalcSaddleRoofPenultimateSpan))
                        {
                            this.WindLoadViewModelLongitudinalCanvas = new Canvas();
                            this.WindLoadViewModelCrossCanvas = new Canvas();
                            Calc = new WindCalcSaddleRoofPenultimateSpan();
                        }
                        SubView = typeof(Views.Wind.GutterOverhang);
                        break;
                    case RadioButtonsMultiSpanRoof.OtherSpan:

                        this.HasGutterSelectWall = true;
                        if (Calc.GetType() != typeof(WindCalcSaddleRoofOtherSpan))
                        {
                            this.WindLoadViewModelLongitudinalCanvas = new Canvas();
                            this.WindLoadViewModelCrossCanvas = new Canvas();
                            Calc = new WindCalcSaddleRoofOtherSpan();
                        }
                        SubView = typeof(Views.Wind.GutterOverhang);
                        break;
                }
            }
            else if (this.Model.RoofType == RadioButtonsRoofType.RackRoof)
            {
                switch (this.Model.SpanType)
                {
                    // For a rack roof, one span and last span share the plain rack calculator and
                    // have no gutter wall choice.
                    case RadioButtonsMultiSpanRoof.OneSpan:
                    case RadioButtonsMultiSpanRoof.LastSpan:

                        if (Calc.GetType() != typeof(WindCalcRackRoof))
                        {
                            this.WindLoadViewModelLongitudinalCanvas = new Canvas();
                            this.WindLoadViewModelCrossCanvas = new Canvas();
                            Calc = new WindCalcRackRoof();
                        }
                        
                        break;
                    case RadioButtonsMultiSpanRoof.PenultimateSpan:

                        this.HasGutterSelectWall = true;
                        if (Calc.GetType() != typeof(WindCalcRackRoofPenultimateSpan))
                        {
                            this.WindLoadViewModelLongitudinalCanvas = new Canvas();
                            this.WindLoadViewModelCrossCanvas = new Canvas();
                            Calc = new WindCalcRackRoofPenultimateSpan();
                        }
                        SubView = typeof(Views.Wind.GutterOverhang);
                        break;
                    case RadioButtonsMultiSpanRoof.OtherSpan:

                        this.HasGutterSelectWall = true;
                        if (Calc.GetType() != typeof(WindCalcRackRoofOtherSpan))
                        {
                            this.WindLoadViewModelLongitudinalCanvas = new Canvas();
                            this.WindLoadViewModelCrossCanvas = new Canvas();
                            Calc = new WindCalcRackRoofOtherSpan();
                        }
                        SubView = typeof(Views.Wind.GutterOverhang);
                        break;
                }
            }
            else
            {
                // These roof types keep the current Calc and change only the gutter flag and sub
                // view. Any other roof type leaves all three as they are.
                if (this.Model.RoofType == RadioButtonsRoofType.CpnetRoof || this.Model.RoofType == RadioButtonsRoofType.FlatRoof || this.Model.RoofType == RadioButtonsRoofType.Countertop)
                {
                    this.HasGutterSelectWall = true;
                    SubView = typeof(Views.Wind.GutterOverhang);
                }
            }

            // One model instance feeds every drawing call below, gets CpnetShow set, and is
            // written back by SetModel.
            DataModel.Wind.WindLoad model = GetModel();

            /*** roof zones ***/
            WindLoadViewModelLongitudinalCanvas = Calc.GetZoneModel(OnRectangleMouseLeftButtonDown, model, WindLoadViewModelLongitudinalOverhang, WindLoadViewModelLongitudinalZone);
            WindLoadViewModelCrossCanvas = Calc.GetZoneModelCross(OnRectangleMouseLeftButtonDown2, model, WindLoadViewModelCrossOverhang, WindLoadViewModelLongitudinalZone);

            // Each Evlatra canvas is built from the matching wall wind data held on Model.
            WindLoadViewModelLongitudinalCanvasEVLATRA = Calc.GetEvlatraModel(this.Model.Evlatra.LongitudinalWallWind);
            WindLoadViewModelCrossCanvasEVLATRA = Calc.GetEvlatraModel(this.Model.Evlatra.CrossWallWind);

            /*** wall zones ***/
            if (CalcWall as WindCalcWall != null)
            {
                // Wall zones are drawn only when CalcWall is a WindCalcWall. In Custom mode the
                // rotated wall models overwrite the two roof canvases drawn just above, not the
                // wall canvases.
                if (this.Model.ZoneData == RadioButtonZoneData.CpeeValues)
                {
                    this.WindLoadViewModelLongitudinalCanvasWall = ((WindCalcWall)CalcWall).GetZoneModel(model);
                    this.WindLoadViewModelCrossCanvasWall = ((WindCalcWall)CalcWall).GetZoneModelCross(model);
                }
                else if (this.Model.ZoneData == RadioButtonZoneData.Custom)
                {
                    this.WindLoadViewModelLongitudinalCanvas = ((WindCalcWall)CalcWall).GetZoneRotateModel(model);
                    this.WindLoadViewModelCrossCanvas = ((WindCalcWall)CalcWall).GetZoneRotateModelCross(model);
                }
            }

            // Set to true only for the Cpnet and Countertop roof types and false for all others.
            model.CpnetShow = this.Model.RoofType == RadioButtonsRoofType.CpnetRoof || this.Model.RoofType == RadioButtonsRoofType.Countertop;
            SetModel(model);

            // Floor-plan mode passes no model to the select-box builder and clears the
            // CanvasSouhrnZat summary canvas. It then gives Calc the model that was just written
            // back, including CpnetShow. The longitudinal canvas becomes the floor-plan drawing,
            // with the gutter option on when the selected overhang is Gutter. The cross canvas is
            // left empty.
            if (this.Model.ZoneData == RadioButtonZoneData.FloorPlan)
            {
                this.SelectBoxCrossItems = Calc.GetZoneLongitudinalForSelectBox(WindLoadViewModelLongitudinalZone, null);
                this.CanvasSouhrnZat.Children.Clear();
                Calc.Model = GetModel();
                WindLoadViewModelLongitudinalCanvas = Calc.ZoneFloorPlanGutterOverhang(OnRectangleMouseLeftButtonDown, WindLoadViewModelLongitudinalOverhang, Model.SelectedRoofOverhang == RadioButtonsOverhang.Gutter);
                WindLoadViewModelCrossCanvas = new Canvas();
            }
            else
            {
                // Outside floor-plan mode both lists are filled, and a change notice is raised for
                // the cross list.
                SelectBoxCrossItems = Calc.GetZoneLongitudinalForSelectBox(WindLoadViewModelLongitudinalZone, GetModel());
                SelectBoxItems = Calc.GetZoneCrossForSelectBox(WindLoadViewModelLongitudinalZone);
                RaisePropertyChanged(() => SelectBoxCrossItems);
            }

            // The zone indices are read as inputs above, so resetting them here affects only the
            // next redraw. For example, if zone 3 was selected, this call draws with 3 and the
            // next call starts from 0.
            WindLoadViewModelLongitudinalZone = 0;
            WindLoadViewModelCrossZone = 0;
        }

    }
}
