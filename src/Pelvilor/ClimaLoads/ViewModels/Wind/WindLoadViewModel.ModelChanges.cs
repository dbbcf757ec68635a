/*
 * Reacts to changes on the wind load model by recomputing the view model's derived values and
 * redrawing the zone floor plans. OnModelPropertyChanged first points all three calculators at the
 * current model. It then runs a chain of independent checks on the changed property name. A
 * property can match several checks, so later assignments to ZoneData overwrite earlier ones.
 * OnOpened re-raises notifications for the main bound values and calls RefreshZoneSelection. That
 * method re-highlights the chosen eave zones and records a calculate action under a fixed
 * script-log step.
 */
using Prism.Commands;
using Pelvilor.CalcController.Wind;
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Unity;
using Pelvilor.DataModel.ScriptLogging;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
  public partial class WindLoadViewModel : ModuleViewModel<WindLoad>, IDialogWindowViewModel
  {
    private void OnModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Every calculator is rebound before any check runs, so each block below reads values from
      // the current model rather than a stale one.
      WindLoad windLoad = GetModel();
      windCalcRoofTypes.Model = windLoad;
      Calc.Model = windLoad;
      CalcWall.Model = windLoad;

      if (e.PropertyName == nameof(RadioButtonZoneData))
      {
        // Only the listed country codes change the belt widths; any other code keeps its current
        // values.
        switch (CountryCode)
        {
          case Pelvilor.DataModel.CountryCode.EN:
            WallBeltWidth = 150;
            EdgeRidgeBeltWidth = 22;
            break;
          case Pelvilor.DataModel.CountryCode.GB:
          case Pelvilor.DataModel.CountryCode.NL:
            EdgeRidgeBeltWidth = 25;
            break;
        }
      }

      if (e.PropertyName == nameof(RadioButtonsSpan))
      {
        ChangeSpanType();
      }

      if (e.PropertyName == nameof(RadioButtonsRidge) || e.PropertyName == nameof(RadioButtonsEaves))
      {
        OnCalculateCpi();
      }

      if (e.PropertyName == nameof(RoofTilt) || e.PropertyName == nameof(RadioButtonsRoofType) || e.PropertyName == nameof(RidgeHeight) || e.PropertyName == nameof(AticHight) || e.PropertyName == nameof(RadioButtonsRidge) || e.PropertyName == nameof(RadioButtonsSpan))
      {
        RefHeightWall = CalculatedRefHeightWall;

        // For an isolated pitched roof the attic height is added on top of the calculated wall
        // reference height.
        if (RoofType == RadioButtonsRoofType.IsolatedPitchedRoof)
        {
          RefHeightWall = CalculatedRefHeightWall + AticHight;
        }

        Phi = EavesHeight + AticHight;
        ZoneData = (RadioButtonZoneData)0;
      }

      if (e.PropertyName == nameof(RoofSlopeDegree) || e.PropertyName == nameof(RoofSlopePercentage))
      {
        // The roof tilt is derived from the degree value even when the percentage changed, so the
        // degree property must already be current when this runs.
        RoofTilt = RoofSlopeDegree / AngleConversionFactor;
      }

      if (e.PropertyName == nameof(SpanType) || e.PropertyName == nameof(RidgeHeight) || e.PropertyName == nameof(RadioButtonsEaves) || e.PropertyName == nameof(RoofTilt) || e.PropertyName == nameof(RadioButtonsRoofType) || e.PropertyName == nameof(AticHight))
      {
        RefHeightWall = CalculatedRefHeightWall;

        if (RoofType == RadioButtonsRoofType.IsolatedPitchedRoof)
        {
          RefHeightWall = CalculatedRefHeightWall + AticHight;
        }

        ZoneData = (RadioButtonZoneData)3;
        Phi = EavesHeight + AticHight;
      }

      if (e.PropertyName == nameof(Zone))
      {
        ZoneData = (RadioButtonZoneData)4;
      }

      if (e.PropertyName == nameof(RadioButtonsEaves) || e.PropertyName == nameof(RadioButtonsRidge))
      {
        ZoneData = (RadioButtonZoneData)6;
      }

      if (e.PropertyName == nameof(RectWidth) || e.PropertyName == nameof(RectWidthCross))
      {
        ZoneData = (RadioButtonZoneData)7;
      }

      if (e.PropertyName == nameof(ZoneOverHang) || e.PropertyName == nameof(ZoneOverHang2) || e.PropertyName == nameof(ZoneOverhangTrig))
      {
        ZoneData = (RadioButtonZoneData)9;
      }

      if (e.PropertyName == nameof(SpanType) || e.PropertyName == nameof(RoofType))
      {
        ZoneData = (RadioButtonZoneData)10;
      }

      // A new reference height or opening option rebuilds the zone models, floor plan canvases and
      // select-box items from scratch.
      if (e.PropertyName == nameof(RefHeightWall) || e.PropertyName == nameof(StandartOrMapsOpening))
      {
        ZoneData = (RadioButtonZoneData)11;
        ZoneData = (RadioButtonZoneData)12;
        ZoneFloorPlanGutterOverhangModel = Calc.GetEvlatraModel(Model.Evlatra.LongitudinalWallWind);
        ZoneFloorPlanGutterOverhangModelCross = Calc.GetEvlatraModel(Model.Evlatra.CrossWallWind);

        // The type check guards the casts. If IndexNavigator is neither Standard nor Rotated,
        // ZoneModel and ZoneModelCross keep their previous values.
        if (CalcWall is WindCalcWall)
        {
          if (IndexNavigator == RadioButtonZoneData.Standard)
          {
            ZoneModel = (CalcWall as WindCalcWall).GetZoneModel(windLoad);
            ZoneModelCross = (CalcWall as WindCalcWall).GetZoneModelCross(windLoad);
          }
          if (IndexNavigator == RadioButtonZoneData.Rotated)
          {
            ZoneModel = (CalcWall as WindCalcWall).GetZoneRotateModel(windLoad);
            ZoneModelCross = (CalcWall as WindCalcWall).GetZoneRotateModelCross(windLoad);
          }
        }

        // In arbitrary mode the zone list is built without a model and any arbitrary zone picks
        // are cleared. Only the longitudinal plan is drawn, and the cross plan is replaced by an
        // empty canvas.
        if (IndexNavigator == RadioButtonZoneData.Arbitrary)
        {
          SelectBoxItems = Calc.GetZoneLongitudinalForSelectBox(Zone, null);
          RaisePropertyChanged(() => SelectBoxItems);
          SelectedZoneLongitudinal = ZoneTypes.None;

          ArbitraryZoneLongitudinals.Clear();
          Calc.Model = GetModel();

          FloorPlan = Calc.ZoneFloorPlanGutterOverhang(OnRectangleMouseLeftButtonDown, EaveZoneShape, OverhangWithIndex == RadioButtonsOverhang.Longitudinal);
          FloorPlanCross = new Canvas();
          ArbitraryZoneLongitudinalsButtonEnabled = false;
        }
        else
        {
          // The two plans use separate click handlers, so a click on the cross plan is handled
          // apart from one on the longitudinal plan.
          FloorPlan = Calc.GetZoneModel(OnRectangleMouseLeftButtonDown, GetModel(), EaveZoneShape, Zone);
          FloorPlanCross = Calc.GetZoneModelCross(OnRectangleMouseLeftButtonDown2, GetModel(), EaveZoneShapeCross, Zone);

          SelectBoxItems = Calc.GetZoneLongitudinalForSelectBox(Zone, GetModel());
          SelectedZoneLongitudinal = ZoneTypes.None;
          SelectedZoneCross = ZoneTypes.None;
          RaisePropertyChanged(() => SelectedZoneCross);
        }

        // These notifications are raised after either branch, so the view rereads the grids and
        // selections however they were built.
        RaisePropertyChanged(() => ShowZoneCrossGrid);
        RaisePropertyChanged(() => SelectBoxItems);
        RaisePropertyChanged(() => SelectBoxCrossItems);
        RaisePropertyChanged(() => SelectedZoneLongitudinal);
      }

      // Existing highlighting is cleared before the newly chosen eave shape is marked.
      if (e.PropertyName == nameof(EaveZone))
      {
        Calc.UnPickZones(FloorPlan);
        Calc.MarkRectangle(FloorPlan, EaveZoneShape);
        ZoneData = (RadioButtonZoneData)11;
      }

      if (e.PropertyName == nameof(EaveZoneCross))
      {
        Calc.UnPickZones(FloorPlanCross);
        Calc.MarkRectangle(FloorPlanCross, EaveZoneShapeCross);
        ZoneData = (RadioButtonZoneData)12;
      }

      if (e.PropertyName == nameof(RoofType))
      {
        // The attic height comes from the roof-type calculator, which was rebound to the current
        // model at the top of this handler.
        if (SelectedAtic == RadioButtonsAtic.WithOut)
        {
          AticHight = windCalcRoofTypes.AticWithOut;
        }
        else
        {
          AticHight = windCalcRoofTypes.AticWith;
        }
      }
    }

    protected override void OnOpened()
    {
      RaisePropertyChanged(() => CurrentNavigatorViewModelPage);
      RaisePropertyChanged(() => RefHeightWall);
      RaisePropertyChanged(() => RoofType);
      RaisePropertyChanged(() => SpanType);
      RaisePropertyChanged(() => Phi);
      RaisePropertyChanged(() => ZoneData);

      RefreshZoneSelection();
      ZoneData = (RadioButtonZoneData)0;
    }

    public IProjectItem ProjectItemPrint
    {
      get => projectItem;
      protected set
      {
        // Setting an equal value raises no notification.
        if (Equals(projectItem, value)) return;
        projectItem = value;
        RaisePropertyChanged(() => ProjectItemPrint);
      }
    }

    /// <summary>
    /// The search starts at the parent, so the child itself is never returned even if it is a T. It
    /// recurses once per level and returns null when it reaches the root.
    /// </summary>
    public static T FindParent<T>(DependencyObject child) where T : DependencyObject
    {
      DependencyObject parent = VisualTreeHelper.GetParent(child);

      //CHeck if this is the end of the tree  
      if (parent == null) return null;

      if (parent is T parentT)
      {
        return parentT;
      }
      else
      {
        return FindParent<T>(parent);
      }
    }

    private void RefreshZoneSelection()
    {
      Calc.UnPickZones(FloorPlan);
      Calc.MarkRectangle(FloorPlan, EaveZoneShape);
      Calc.UnPickZones(FloorPlanCross);
      Calc.MarkRectangle(FloorPlanCross, EaveZoneShapeCross);

      // The current script-log step is saved and restored around the recorded action, so only this
      // action is logged under step 12.
      int previousStep = ScriptLog.GetCurrentStep();
      ScriptLog.SetCurrentStep(12);
      RecordAction(ActionType.Calculate);
      ScriptLog.SetCurrentStep(previousStep);
    }
  }
}
