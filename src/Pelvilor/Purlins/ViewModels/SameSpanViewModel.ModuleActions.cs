/*
 * Handles the module-level actions of the same-span view model: the options dialog, storing
 * results, creating the project item, setting up state when the module opens, and deciding and
 * running each toolbar action. CanAction works out from the current state whether each ActionType
 * is available, and OptionsAction sends it to its handler. That state includes errors, the Results
 * type, Extend, roof type, fire resistance and purlin stability. Options and SetResults share
 * Results: accepting options clears it, while SetResults stores it and makes the message box
 * visible, and BriefReport availability depends on both. Options and OnOpened both keep
 * CalculationSettings.SelsalixElongation and Model.OverlapElongation equal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Pelvilor.Purlins.Views;
using Instances;
using Pelvilor.DataModel;
using Pelvilor.Common;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Purlins.Project;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Purlins.ViewModels
{
  public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
  {
    /// <summary>
    /// On OK, replaces CalculationSettings with the dialog values and stores the edited yield
    /// strength in the country's Z-profile material. It also copies the overlap elongation to both
    /// the settings and the model and clears Results. Cancel changes nothing.
    /// </summary>
    public override void Options()
    {
      base.Options();

      if (CalculationSettings == null)
        CalculationSettings = GetCalculationSettings(CountryCode);

      // The dialog edits the current CalculationSettings, so it is created first when missing; Fy comes from
      // the country's Z profile table.
      var dlgModel = new SameSpanSettingsViewModel(CalculationSettings) { YieldStrength = ProfilesZ.GetInstance(CountryCode).Fy };

      // The title reuses the menu caption without its "...", so a caption such as "Options..."
      // becomes "Options".
      var dlg = new DialogWindow(true) { Title = Resources.Properties.Resources.MenuOptions.Replace("...", string.Empty), Button = MessageBoxButton.OKCancel };
      dlg.Content = new SameSpanOptionsView() { DataContext = dlgModel };

      if (dlg.ShowDialog() == true)
      {
        CalculationSettings = dlgModel.ToSettings();
        var profilesInstance = ProfilesZ.GetInstance(CountryCode);
        // Passes the instance's current Fu back unchanged, so only the yield strength is altered.
        profilesInstance.SetMaterial(dlgModel.YieldStrength, profilesInstance.Fu);
        CalculationSettings.SelsalixElongation = Model.OverlapElongation = dlgModel.GetOverlapElongation();
        // With Results null, CanAction returns false for BriefReport, Cantilever and Eaves until a
        // new result is set.
        Results = null;
      }
    }

    /// <summary>
    /// May return null after Options has been accepted and before a new calculation.
    /// </summary>
    public override ICheckResults GetResults()
    {
      return Results;
    }

    public override void SetResults(ICheckResults results)
    {
      // Either extended result type switches to extended mode and cuts RoofTypes to the first
      // three characters of SameSpanType, which must have at least three characters or Substring
      // throws. Other result types leave IsExtended as it was.
      if (results is SameSpanResultsExtended || results is SameSpanResultsExtendedToBeOptimized)
      {
        IsExtended = true;
        RoofTypes = SameSpanType.Substring(0, 3);
      }
      Results = results;
      // CanAction requires this visibility before BriefReport is allowed.
      MsgBoxVisibility = Visibility.Visible;
    }
    protected override ProjectItemBase CreateProjectItem()
    {
      var module = Modules.SameSpans;
      var projectItem = new PurlinsProjectItem(module);
      // Info.Module holds the module as text from Modules.SameSpans.ToString().
      projectItem.Info = new ProjectInfo() { Module = module.ToString() };
      return projectItem;
    }

    protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
    {
      // Reapplies the current System when the tab page is created.
      SelectSystem(System);
    }

    protected override void OnOpened()
    {
      base.OnOpened();

      // Opening always starts in non-extended mode, and elongation is raised to at least 10.0: 6.5
      // becomes 10.0, while 12.0 stays 12.0.
      IsExtended = false;
      if (SelsalixElongation < 10.0)
        SelsalixElongation = 10.0;

      if (WindData != null)
      {
        if (IsWindLoadActive)
        {
          // BayLength and Distance are captured before the wind data is reapplied and written back
          // afterwards. The values present before this block are therefore what remain.
          var roofSpan = BayLength;
          var roofDistance = Distance;
          SelectedWindLoad = WindData;
          SelectZoneFromWindLoad(WindData);
          IsWindLoadDefined = true;
          IsDistance = true;
          RaisePropertyChanged(nameof(IsDistance));
          RaisePropertyChanged(nameof(RoofType));
          BayLength = roofSpan;
          Distance = roofDistance;
        }
      }

      RaisePropertiesChanged(new string[] { nameof(SnowLoad) });
      RaisePropertiesChanged(new string[] { nameof(SnowLoadMax) });

      // Copies the settings value into the model; unlike Options, there is no null check on
      // CalculationSettings here.
      Model.OverlapElongation = CalculationSettings.SelsalixElongation;
    }

    /// <summary>
    /// Matches either by last character or by exact name. "DW" returns true through its suffix and
    /// "DT" returns false. "DS" returns true, so it also counts as screeded. A null argument throws
    /// at EndsWith.
    /// </summary>
    private static bool IsSingleWidth(string standardLoadDistribution)
    {
      if (standardLoadDistribution.EndsWith("W") || standardLoadDistribution.EndsWith("S") || standardLoadDistribution.EndsWith("I"))
        return true;

      switch (standardLoadDistribution)
      {
        case "IndividualPurlins":
        case "SinglePurlins":
        case "SinglePurlins_Vitruvit":
        case "Individual":
        case "Single":
          return true;

        default:
          return false;
      }
    }

    /// <summary>
    /// Case-sensitive exact match; any other value, including null, reaches default and returns
    /// false.
    /// </summary>
    private static bool IsScreeded(string standardLoadDistribution)
    {
      switch (standardLoadDistribution)
      {
        case "PropPurlins":
        case "InnerBridgingPurlins":
        case "WR":
        case "Screeded":
        case "DT":
        case "DT_Skewed":
        case "DS":
        case "SD":
        case "DT_Vitruvit":
        case "DP":
        case "DPP":
        case "DPI":
        case "DF":
        case "DI":
        case "DL":
        case "Diagonal_45_2D_Vitruvit":
          return true;

        default:
          return false;
      }
    }

    private ICheckResults CreateResults(object parameters, CancellationToken cancellationToken, IProgress<ProgressChangedEventArgs> progress)
    {
      var projectItem = GetProjectItem();
      // Each call builds a new controller on the project's working directory. The using block
      // disposes it even when Calculate throws or the token cancels.
      using (var ctrl = new SameSpanController(cancellationToken, progress, projectItem.WorkingDir))
      {
        // A new FemService is created per calculation, femResultsService.Value is passed in, and
        // the fourth service is null.
        ctrl.SetServices(new SameSpanStructuralModelBuilder(), new FemService(), femResultsService.Value, null);
        return ctrl.Calculate(parameters);
      }
    }

    /// <summary>
    /// Unknown action types are disabled rather than rejected.
    /// </summary>
    private bool CanAction(ActionType actionType)
    {
      switch (actionType)
      {
        case ActionType.Calculate: return !HasError;
        case ActionType.BriefReport:
          if (Results == null || MsgBoxVisibility == Visibility.Collapsed)
            return false;

          // In Extend mode only the extended result types allow the report. Otherwise any result
          // except SameSpanResultsExtended does, so SameSpanResultsExtendedToBeOptimized passes in
          // both modes.
          if (Extend)
            return (Results is SameSpanResultsExtended || Results is SameSpanResultsExtendedToBeOptimized);
          else
            return !(Results is SameSpanResultsExtended);

        case ActionType.WindLoad:
        case ActionType.WindLoadBase:
          return CountryCode != CountryCode.EN;

        case ActionType.Cantilever:
          if (RoofType == RoofType.MonoPitchedRoof)
            return false;

          var canUseCantilever = true;
          if (FireResistanceData != null)
          {
            if (FireResistanceData.FireResistanceType != FireResistanceType.None)
              canUseCantilever = false;
          }

          // Cantilever needs a non-mono-pitched roof, no active fire resistance, a non-extended
          // result and Extend off.
          return (Results != null && !(Results is SameSpanResultsExtended) && !Extend) && canUseCantilever;

        case ActionType.Eaves:
          if (RoofType == RoofType.MonoPitchedRoof)
            return false;

          // Eaves has the same conditions as Cantilever except the fire resistance check.
          return (Results != null && !(Results is SameSpanResultsExtended) && !Extend);

        case ActionType.SandwichPanel:
          // Enabled for any stability other than Restrained and NonRestrained, for example
          // PanelsPUR_PIR or PanelsMW.
          return (PurlinStability != StabilityRestriction.Restrained && PurlinStability != StabilityRestriction.NonRestrained) ? true : false;

        case ActionType.FireResistance:
          return true;

        case ActionType.SnowLoad:
        case ActionType.SnowLoadBasic:
        case ActionType.PointLoad:
        case ActionType.DoubleBendingInfo:
          return true;

        default:
          return false;
      }
    }

    private int GetContactPatternDrawOrder()
    {
      // Any System other than these four throws, so the draw order exists only for IBeam, CBeam,
      // ZBeam and Sigma.
      switch (System)
      {
        case TalvedexSystem.IBeam: return 1;
        case TalvedexSystem.CBeam: return 2;
        case TalvedexSystem.ZBeam: return 4;
        case TalvedexSystem.Sigma: return 5;

        default: throw new NotImplementedException();
      }
    }

    #region Helper Methods
    private void PopulateStabilityRestrictionList()
    {
      // Rebuilt from scratch on each call. DE, FR, BE, NL or a "--ps" argument yields four
      // options; any other country yields two.
      listItems2 = new List<ListItemData>();
      if (CountryCode == CountryCode.DE || CountryCode == CountryCode.FR || CountryCode == CountryCode.BE || CountryCode == CountryCode.NL || CommandLineArgs.Contains("--ps"))
      {
        listItems2.Add(new ListItemData()
        {
          DisplayValue = Resources.Properties.Resources.Restrained,
          ToolTip = Resources.Properties.Resources.VS_PurlinStabilityRestrainedTT,
          Value = StabilityRestriction.Restrained
        });

        // NonRestrained and the panel options are disabled when fire resistance is active with the
        // NMin method. A "--ps" argument skips this check, so every option stays enabled.
        var isEn = true;
        if (!CommandLineArgs.Contains("--ps"))
        {
          if (FireResistanceData != null)
          {
            if (FireResistanceData.FireResistanceType != FireResistanceType.None && FireResistanceData.FireResistanceMethod == FireResistanceMethod.NMin)
              isEn = false;
          }
        }


        listItems2.Add(new ListItemData()
        {
          DisplayValue = Resources.Properties.Resources.NonRestrained,
          ToolTip = Resources.Properties.Resources.VS_PurlinStabilityNonRestrainedTT,
          Value = StabilityRestriction.NonRestrained,
          IsEnabled = isEn
        });

        listItems2.Add(new ListItemData()
        {
          DisplayValue = Resources.Properties.Resources.SP_PanelsPUR_PIR,
          ToolTip = Resources.Properties.Resources.SP_PanelsPUR_PIRTT,
          Value = StabilityRestriction.PanelsPUR_PIR,
          IsEnabled = isEn
        });

        listItems2.Add(new ListItemData()
        {
          DisplayValue = Resources.Properties.Resources.SP_PanelsMV,
          ToolTip = Resources.Properties.Resources.SP_PanelsMVTT,
          Value = StabilityRestriction.PanelsMW,
          IsEnabled = isEn
        });
      }
      else
      {
        listItems2.Add(new ListItemData()
        {
          DisplayValue = Resources.Properties.Resources.Restrained,
          ToolTip = Resources.Properties.Resources.VS_PurlinStabilityRestrainedTT,
          Value = StabilityRestriction.Restrained
        });

        // Same fire-resistance rule as above, applied here only to NonRestrained.
        var isEn = true;
        if (!CommandLineArgs.Contains("--ps"))
        {
          if (FireResistanceData != null)
          {
            if (FireResistanceData.FireResistanceType != FireResistanceType.None && FireResistanceData.FireResistanceMethod == FireResistanceMethod.NMin)
              isEn = false;
          }
        }

        listItems2.Add(new ListItemData()
        {
          DisplayValue = Resources.Properties.Resources.NonRestrained,
          ToolTip = Resources.Properties.Resources.VS_PurlinStabilityNonRestrainedTT,
          Value = StabilityRestriction.NonRestrained,
          IsEnabled = isEn
        });
      }
    }
    #endregion

    private void OptionsAction(ActionType actionType)
    {
      switch (actionType)
      {
        case ActionType.Calculate: CalculateAsync(null); break;
        case ActionType.BriefReport: ShowSameSpanReport(); break;
        case ActionType.WindLoad: ShowWindLoadDialog2(); break;
        case ActionType.WindLoadBase: ShowWindLoadDialog(); break;
        // Both snow load actions go to ApplySnowLoad, which receives the action type.
        case ActionType.SnowLoad:
          ApplySnowLoad(actionType);
          break;
        case ActionType.SnowLoadBasic:
          ApplySnowLoad(actionType);
          break;
        case ActionType.Cantilever: OpenCantileverTab(); break;
        case ActionType.Eaves: OpenEavesTab(); break;
        case ActionType.SandwichPanel: EditData(); break;
        case ActionType.FireResistance: EditFireResistance(); break;
        case ActionType.PointLoad: LoadForce(); break;
        case ActionType.DoubleBendingInfo: Help.ShowHelp("SameSpan.DoubleBendingInfo.htm"); break;

        // Unlike CanAction, which returns false, an unhandled action type throws here.
        default: throw new NotImplementedException();
      }
    }
  }
}
