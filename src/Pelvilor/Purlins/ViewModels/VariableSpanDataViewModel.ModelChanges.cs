/*
 * Keeps the variable-span purlin view model in step with edits to its model.
 * OnModelPropertyChanged2 filters each change by property name, drops stale check results, remaps
 * bay profiles when the country changes, and rebuilds or clears the two wind/snow scenes kept in
 * begWindSnowScene and endWindSnowScene, raising notifications so bindings refresh. The helpers
 * copy per-bay overlap and strut values from spanViewModels into the model, spread the first bay's
 * profile or strut count to the other bays, and turn a validation code into Message text. The copy
 * loops index spanViewModels by the model's bay index, so spanViewModels needs at least as many
 * entries as the model has bays.
 */
using Instances;
using MyToolkit.Utilities;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources.Properties;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Pelvilor.Purlins.ViewModels {
  #region Main objects 

  public sealed partial class VariableSpanDataViewModel : ModuleViewModel<VariableSpanData> {
    #region Methods 

    /// <summary>
    /// The early returns come before the results reset, so every name they catch leaves existing
    /// check results in place. An empty name, as raised for a whole-object refresh, does nothing
    /// here.
    /// </summary>
    void OnModelPropertyChanged2(object sender, PropertyChangedEventArgs e) {
      if(string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == StringTable.DecodeString(11236)) return;

      if(e.PropertyName == "IsExternalProfileNotSelected") {
        if(!IsChanged) return;
      }

      // Rebuilds both scenes and stops at once. The Primary scene is paired with the WindScene
      // notification and the Secondary scene with SnowScene, which is the same pairing used
      // further down.
      if(e.PropertyName == "IsLeeward") {
        begWindSnowScene = BuildWindSnowScene(CalculationMode.Primary);
        RaisePropertiesChanged("WindScene");
        endWindSnowScene = BuildWindSnowScene(CalculationMode.Secondary);
        RaisePropertiesChanged("SnowScene");
        return;
      }

      // Every name starting with IsExternalProfile stops here, including
      // IsExternalProfileNotSelected when IsChanged is true.
      if(e.PropertyName.StartsWith("IsExternalProfile")) return;

      // Names starting with Profile count as section changes. They keep the check results and
      // return at the next test, so none of the handling below applies to them.
      bool isSectionChanged = e.PropertyName.StartsWith("Profile");
      // Any other change invalidates the previous check. The results, the result message and the
      // result length are reset, and IsResultsEnabled is raised. This only happens when results
      // exist.
      if(checkResults != null && !isSectionChanged) {
        checkResults = null;
        Results.Message = null;
        ResultLength = null;
        RaisePropertyChanged("IsResultsEnabled");
      }

      if(isSectionChanged || e.PropertyName == StringTable.DecodeString(20014)) return;

      // A bay whose profile is missing from the new country's table gets the first key that shares
      // its first three characters, or else the first key. For example, "Z200-2" with keys
      // "Z150-1" and "Z200-1.5" becomes "Z200-1.5". Profiles shorter than three characters are
      // left unchanged. First needs the table to hold at least one key.
      if(e.PropertyName == "CountryCode") {
        var profile = ProfilesZ.GetInstance(CountryCode);
        foreach(var bay in Bays)
          if(!profile.ContainsKey(bay.Profile)) {
            if(bay.Profile.Length >= 3) {
              var key = profile.Keys.FirstOrDefault(o => o.StartsWith(bay.Profile.Substring(0, 3)));
              bay.Profile = key ?? profile.Keys.First();
            }
          }

        RaisePropertyChanged("IsEpdmWashers");
        RaisePropertyChanged("IsSealedScrews");
        RaisePropertyChanged("ScrewsName");
        RaisePropertyChanged("AreScrewsPurlins");
        RaisePropertyChanged("WashersName");
      }

      // Only one branch of this chain runs. Any name not listed falls to the final else, which
      // calls UpdateStruts.
      if(e.PropertyName == "NumberOfStruts") {
        ValidateRoofAngle();

      } else if(e.PropertyName == "Length") {
        ProcessOverlaps();
        UpdateStruts();
        ShowTotalBeamWeight();
        ValidateBayLengths();

        // The sheeting and straps lengths are capped at the total bay length. For example, bays of
        // 6 and 7.5 give 13.5, so a length of 15 becomes 13.5 and a length of 12 stays.
        if(SelfweightOfSheeting) {
          var actualLength = GetTotalBayLength();
          if(actualLength < ModuleSheetingData.Length)
            ModuleSheetingData.Length = actualLength;
        }
        if(SelfweightOfStraps) {
          var actualLength = GetTotalBayLength();
          if(actualLength < ModuleStrapsData.Length)
            ModuleStrapsData.Length = actualLength;
        }

        // After a length change, both scenes are cleared here rather than rebuilt.
        begWindSnowScene = null;
        endWindSnowScene = null;
        RaisePropertyChanged("WindScene");
        RaisePropertyChanged("SnowScene");

      } else if(e.PropertyName == "Span" || e.PropertyName == "BuildingHeight" ||
          e.PropertyName.StartsWith("Struts") ||
          e.PropertyName.StartsWith("OverlapType") || e.PropertyName == "OverlapsNumbers") {
        // These names only clear Message.
        Message = null;
      }
      else if(e.PropertyName == "IsAcAABSituation") {
        RaisePropertyChanged(ExpressionUtilities.GetPropertyName(() => IsAcExsdSituation));
        RaisePropertyChanged(ExpressionUtilities.GetPropertyName(() => IsAcExsfSituation));
      }
      else if(e.PropertyName == "CalculationMethod") {
        // The strut type is worked out again from the current model.
        var model = GetModel();
        StrutsType = VariableSpanDataTools.GetStrutType(model);
      } else {
        UpdateStruts();
      }

      // This test runs separately from the chain above, so these names have already gone through
      // the final else and called UpdateStruts. Both scenes are rebuilt.
      if(e.PropertyName == "RoofAngle" || e.PropertyName == "SnowHeight" || e.PropertyName == "SnowForLifting" ||
          e.PropertyName == "SnowAccumulationLength" || e.PropertyName == "SnowAccumulationLength1" ||
          e.PropertyName == "SnowAccumulationLengthSouth" || e.PropertyName == "SnowAccumulationLengthNorth" ||
          e.PropertyName == "SnowAccumulationLengthEave" || e.PropertyName == "SnowAccumulationLengthRidge" ||
          e.PropertyName == "SnowAccumulationLengthSouth1" || e.PropertyName == "SnowAccumulationLengthNorth1" ||
          e.PropertyName == "SnowAccumulationLengthEave1" || e.PropertyName == "SnowAccumulationLengthRidge1" ||
          e.PropertyName == StringTable.DecodeString(19663) || e.PropertyName == StringTable.DecodeString(19702)) {
        begWindSnowScene = BuildWindSnowScene(CalculationMode.Primary);
        RaisePropertiesChanged("WindScene");
        endWindSnowScene = BuildWindSnowScene(CalculationMode.Secondary);
        RaisePropertiesChanged("SnowScene");
      }

      // OverlapsNumbers has already cleared Message above. Here it also raises three more
      // notifications.
      if(e.PropertyName == "OverlapsNumbers") {
        RaisePropertiesChanged(StringTable.DecodeString(13726));
        RaisePropertiesChanged(StringTable.DecodeString(13793));
        RaisePropertiesChanged(StringTable.DecodeString(13850));
      }

      // The two values are only ever raised, never lowered. With BuildingLength 40, a value of 30
      // becomes 40 and rebuilds its scene, while a value of 50 is left alone. Sheeting goes with
      // the Primary scene and straps with the Secondary scene. For RoofAngle, both scenes were
      // already rebuilt above.
      if(e.PropertyName == "RoofAngle") {
        if(ModuleSheetingData != null) {
          if(BuildingLength > ModuleSheetingData.Value) {
            ModuleSheetingData.Value = BuildingLength;
            begWindSnowScene = BuildWindSnowScene(CalculationMode.Primary);
            RaisePropertiesChanged("WindScene");
          }
        }
        if(ModuleStrapsData != null) {
          if(BuildingLength > ModuleStrapsData.Value) {
            ModuleStrapsData.Value = BuildingLength;
            endWindSnowScene = BuildWindSnowScene(CalculationMode.Secondary);
            RaisePropertiesChanged("SnowScene");
          }
        }
      }

      // This applies to sheeting only. The "1" variant below does the same for straps.
      if(e.PropertyName == "SnowAccumulationLength") {
        if(ModuleSheetingData != null) {
          if(BuildingLength > ModuleSheetingData.Value) {
            ModuleSheetingData.Value = BuildingLength;
            begWindSnowScene = BuildWindSnowScene(CalculationMode.Primary);
            RaisePropertiesChanged("WindScene");
          }
        }
      }
      if(e.PropertyName == "SnowAccumulationLength1") {
        if(ModuleStrapsData != null) {
          if(BuildingLength > ModuleStrapsData.Value) {
            ModuleStrapsData.Value = BuildingLength;
            endWindSnowScene = BuildWindSnowScene(CalculationMode.Secondary);
            RaisePropertiesChanged("SnowScene");
          }
        }
      }

      // The South1 and North1 lengths are both raised to at least SnowAccumulationLengthSouth.
      // Both comparisons use the South value.
      if(e.PropertyName == "SnowHeight") {
        if(SnowAccumulationLengthSouth1 != null) {
          if(SnowAccumulationLengthSouth > SnowAccumulationLengthSouth1.Value) {
            SnowAccumulationLengthSouth1.Value = SnowAccumulationLengthSouth;
            begWindSnowScene = BuildWindSnowScene(CalculationMode.Primary);
            RaisePropertiesChanged("WindScene");
          }
        }
        if(SnowAccumulationLengthNorth1 != null) {
          if(SnowAccumulationLengthSouth > SnowAccumulationLengthNorth1.Value) {
            SnowAccumulationLengthNorth1.Value = SnowAccumulationLengthSouth;
            endWindSnowScene = BuildWindSnowScene(CalculationMode.Secondary);
            RaisePropertiesChanged("SnowScene");
          }
        }
      }

      // The Eave1 and Ridge1 lengths are both raised to at least SnowAccumulationLengthEave.
      if(e.PropertyName == "SnowForLifting") {
        if(SnowAccumulationLengthEave1 != null) {
          if(SnowAccumulationLengthEave > SnowAccumulationLengthEave1.Value) {
            SnowAccumulationLengthEave1.Value = SnowAccumulationLengthEave;
            begWindSnowScene = BuildWindSnowScene(CalculationMode.Primary);
            RaisePropertiesChanged("WindScene");
          }
        }
        if(SnowAccumulationLengthRidge1 != null) {
          if(SnowAccumulationLengthEave > SnowAccumulationLengthRidge1.Value) {
            SnowAccumulationLengthRidge1.Value = SnowAccumulationLengthEave;
            endWindSnowScene = BuildWindSnowScene(CalculationMode.Secondary);
            RaisePropertiesChanged("SnowScene");
          }
        }
      }
    }

    /// <summary>
    /// Adds up the lengths of the bays that GetActualBays returns for the current model, and gives
    /// 0 when there are none.
    /// </summary>
    double GetTotalBayLength() {
      double actualLength = 0;
      var actualBays = VariableSpanDataTools.GetActualBays(GetModel());
      foreach(var bay in actualBays)
        actualLength += bay.Length;

      return actualLength;
    }

    /// <summary>
    /// Only the Cut type copies overlaps from spanViewModels into the model. Other types leave the
    /// model untouched.
    /// </summary>
    void UpdateOverlaps(OverlapsType type) {
      if(type == OverlapsType.Cut) {
        var bays = GetModel();
        for(int i = 0; i < bays.Bays.Count; i++) {
          bays.Bays[i].OverlapBeg = spanViewModels[i].OverlapBeg;
          bays.Bays[i].OverlapEnd = spanViewModels[i].OverlapEnd;
        }
      }
    }

    /// <summary>
    /// Strut counts are written to the model only for UserInput. Other input types leave the
    /// model's values as they are.
    /// </summary>
    void UpdateStruts(StrutsInputType type) {
      if(type == StrutsInputType.UserInput) {
        var presenter = GetModel();
        for(int i = 0; i < presenter.Bays.Count; i++)
          presenter.Bays[i].Struts = spanViewModels[i].Struts;
      }
    }

    /// <summary>
    /// Needs at least one entry in spanViewModels. With a single entry, nothing is copied.
    /// </summary>
    void PropagateFirstBayProfile() {
      string profile = spanViewModels[0].Profile;
      for(int i = 1; i < spanViewModels.Count; i++)
        spanViewModels[i].Profile = profile;
    }

    /// <summary>
    /// After copying the first count to the other bays, it pushes the counts into the model through
    /// UpdateStruts. That step only has an effect when StrutsInputType is UserInput.
    /// </summary>
    void PropagateFirstBayStruts() {
      int number = spanViewModels[0].Struts;
      for(int i = 1; i < spanViewModels.Count; i++)
        spanViewModels[i].Struts = number;

      UpdateStruts(StrutsInputType);
    }

    /// <summary>
    /// The type of extraData must match the code. NormalForceTooBig expects a double, rounded to
    /// two places (12.3456 becomes 12.35). FewStruts and ManyStruts expect an int array with at
    /// least two entries. The other codes ignore extraData.
    /// </summary>
    void ShowValidationMessage(VariableSpanDataValidation validation, object extraData) {
      string msg;
      switch(validation) {
        case VariableSpanDataValidation.NormalForceTooBig:
          msg = string.Format(Pelvilor.Resources.Properties.Resources.VS_NormalForceValidationMessage,
            Math.Round((double)extraData, 2));
          break;
        case VariableSpanDataValidation.BayLengthProblem:
          msg = Pelvilor.Resources.Properties.Resources.VS_BayLengthValidationMessage;
          break;
        case VariableSpanDataValidation.BayLengthProblem2:
          msg = Pelvilor.Resources.Properties.Resources.VS_BayLengthValidationMessage2;
          break;
        case VariableSpanDataValidation.RoofAngleTooBig:
          msg = Pelvilor.Resources.Properties.Resources.VS_RoofAngleValidationMessage;
          break;
        case VariableSpanDataValidation.ExceededMaxNumberOfProfiles:
          msg = Pelvilor.Resources.Properties.Resources.VS_ExceededMaxNumberOfProfiles;
          break;
        case VariableSpanDataValidation.SnowAccumulationsInputNotValid:
          msg = Pelvilor.Resources.Properties.Resources.VS_SnowAccumulationsInputNotValid;
          break;
        case VariableSpanDataValidation.SnowAccumulationLengthsInputNotValid:
          msg = Pelvilor.Resources.Properties.Resources.VS_SnowAccumulationLengthsInputNotValid;
          break;
        case VariableSpanDataValidation.FewStruts:
          var numbers1 = (int[])extraData;
          msg = string.Format(Pelvilor.Resources.Properties.Resources.VS_NotEnaughStruts, numbers1[0], numbers1[1]);
          break;
        case VariableSpanDataValidation.ManyStruts:
          var numbers2 = (int[])extraData;
          msg = string.Format(Pelvilor.Resources.Properties.Resources.VS_TooManyStruts, numbers2[0], numbers2[1]);
          break;
        // Codes not listed get a fixed text from the string table.
        default:
          msg = StringTable.DecodeString(20500);
          break;
      }

      Message = msg;
    }

    #endregion
  }

  #endregion

}
