/*
 * Part of the same-span purlin view model that validates roof input and passes its settings on to
 * related modules. Two validators rebuild ErrorTextForErrorSum from scratch on each call and
 * notify the view. In both, the Selsalix strut-count error takes precedence over the other
 * messages. OpenEavesTab and OpenCantileverTab each open a new tab in the active tab group, take
 * the view model of the page they created, and push this module's material, load, stability,
 * forming-machine and geometry values into it before adjusting strut or profile choices.
 * EditFireResistance runs the fire-resistance dialog with error validation switched off, and
 * stores and logs the result only when the user confirms.
 */
using System;
using Prism.Events;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Purlins.Services;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        /// <summary>
        /// Drawing width depends on the system: Metpanel and Selsalix get 700, Metroll 500, and
        /// Standard or any other value falls back to 400.
        /// </summary>
        public int Scene2DSimpleSceneWidth
        {
            get
            {
                switch (this.System)
                {
                    case TalvedexSystem.Standard:
                        return 400;
                    case TalvedexSystem.Metroll:
                        return 500;
                    case TalvedexSystem.Metpanel:
                        return 700;
                    case TalvedexSystem.Selsalix:
                        return 700;
                    default:
                        return 400;
                }
            }
        }

        /// <summary>
        /// Slope check error checker
        /// </summary>
        private void ValidateRoofGeometry()
        {
            // Cleared first so a message from an earlier call never survives; every path below
            // decides the text afresh.
            ErrorTextForErrorSum = null;

            if (this.System == TalvedexSystem.Selsalix)
            {
                // For Selsalix, too few struts is reported alone and ends the check; no other
                // message is set.
                int strutsCountMin = GetMinStrutCount();
                // The minimum comes from GetMinStrutCount; when it is met, a Selsalix roof falls
                // through to the roof-type check below.
                if (StrutsCount < strutsCountMin)
                {
                    ErrorTextForErrorSum = string.Format(Resources.Properties.Resources.SS_ErrorSelsalix);
                    this.RaisePropertyChanged(nameof(this.ErrorTextForErrorSum));

                    return;
                }
            }
            else if (roofType == RoofType.PitchedRoof)
            {
                // For a pitched roof the text becomes empty rather than null; the IsNullOrEmpty
                // check below treats both alike, so the double-bending rule still runs.
                ErrorTextForErrorSum = string.Empty;
            }

            if (string.IsNullOrEmpty(ErrorTextForErrorSum))
            {
                // Only a constant-height roof without snow slats gets the double-bending notice;
                // with snow slats the text stays empty.
                if (RoofType == RoofType.ConstantHeight)
                {
                    if (!IsSnowSlats)
                    {
                        ErrorTextForErrorSum = string.Format(Resources.Properties.Resources.SS_DoubleBendingIsUsed);
                    }
                }
            }

            // One notification covers every outcome except the early Selsalix return, including
            // the cleared state.
            RaisePropertyChanged(nameof(this.ErrorTextForErrorSum));
        }

        /// <summary>
        /// Slope check error checker
        /// </summary>
        private void ValidateRoofAngleRules()
        {
            // The same Selsalix strut check as ValidateRoofGeometry runs first, so its message
            // wins over the angle rule.
            ErrorTextForErrorSum = null;
            if (System == TalvedexSystem.Selsalix)
            {
                int strutsCountMin = GetMinStrutCount();
                if (StrutsCount < strutsCountMin)
                {
                    ErrorTextForErrorSum = string.Format(Resources.Properties.Resources.SS_ErrorSelsalix);
                    this.RaisePropertyChanged(nameof(this.ErrorTextForErrorSum));
                    return;
                }
            }
            // With snow slats neither the angle rule nor the double-bending rule applies. The
            // method returns with the text still null, and no change notification is raised on
            // this path.
            if (IsSnowSlats)
            {
                return;
            }
            ErrorTextForErrorSum = null;

            // RoofAngle is in radians and is turned into degrees before it is compared with 60. So
            // 1.1 rad (about 63.0°) fails, while 1.0 rad (about 57.3°) passes. Without snow input,
            // a steep angle is always an error.
            if (RoofAngle * 180 / Math.PI > 60 && InputValues == null)
            {
                ErrorTextForErrorSum = string.Format(Resources.Properties.Resources.SS_ErrorAngle);
            }
            // With snow input, the angle limit is waived when that input has snow slats.
            if (RoofAngle * 180 / Math.PI > 60 && InputValues != null)
            {
                if (!(InputValues.IsSnowSlats))
                {
                    ErrorTextForErrorSum = string.Format(Resources.Properties.Resources.SS_ErrorAngle);
                }
            }
            // The double-bending notice is added for constant-height roofs only when no angle
            // error was set, so an angle error hides it.
            if (string.IsNullOrEmpty(ErrorTextForErrorSum))
            {
                if (this.RoofType == RoofType.ConstantHeight)
                {
                    ErrorTextForErrorSum = string.Format(Resources.Properties.Resources.SS_DoubleBendingIsUsed);
                }
            }
            this.RaisePropertyChanged(nameof(this.ErrorTextForErrorSum));
        }

        /// <summary>
        /// Showing of module EavesViewModel
        /// </summary>
        private void OpenEavesTab()
        {
            // Both services are resolved from the locator at call time rather than kept in fields.
            IPurlinsTabPageService tabPageService = ServiceLocator.GetInstance<IPurlinsTabPageService>();
            IControl Module = tabPageService.GetViewByModule(Pelvilor.Purlins.Project.Modules.EavesPurlin);
            ITabService tabService = ServiceLocator.GetInstance<ITabService>();
            // The new tab is created in the active tab's group and shows a fresh eaves page built
            // for this module's country code.
            ITab newEavesTab = tabService.NewTab(tabService.ActiveTab.TabGroup, false);
            newEavesTab.ChangePage(tabPageService.New(Module, GetCountryCode()));

            // The cast assumes the eaves view carries an EavesViewModel; any other type throws
            // InvalidCastException here.
            EavesViewModel eavesViewmodel = (EavesViewModel)Module.ViewModel;

            string fileName = ProfilesHelper.InitializeProfiles(ProfilesE.GetInstance(GetCountryCode()), ProfileType.E, true);
            eavesViewmodel.ChangeModuleInputData(bayLength);
            eavesViewmodel.UpdateCriticalBucklingFactor(this.CoatingMaterial);
            // Country defaults for deflection limits and load factors go in first, and this
            // module's own limits and factors follow right after, so the module's values are the
            // last ones given.
            eavesViewmodel.UpdateDeflectionLimits(DesignDefaults.GetDeflectionLimits(GetCountryCode()));
            eavesViewmodel.UpdateLoadFactors(DesignDefaults.GetLoadFactors(GetCountryCode()));
            eavesViewmodel.UpdateStabilityRestriction(this.PurlinStability);
            eavesViewmodel.UpdateDeflectionLimits(this.DeflectionLimits);
            eavesViewmodel.UpdateLoadFactors(this.LoadFactors);

            eavesViewmodel.InputData.ZedEave = this.ZedEave;
            eavesViewmodel.InputData.GammaM1 = this.GammaM1;
            eavesViewmodel.InputData.GammaM1Top = this.GammaM1top;
            eavesViewmodel.InputData.MaterialProtectUnit = this.MaterialProtectUnit;
            eavesViewmodel.InputData.MaterialEaveDefLimit = this.MaterialEaveDefLimit;
            // Eave lengths are passed as magnitudes, so a LeftEave of -0.5 arrives as 0.5.
            eavesViewmodel.InputData.SupportDepth = Math.Abs(this.LeftEave);
            eavesViewmodel.InputData.ContinuousDepth = Math.Abs(this.RightEave);

            eavesViewmodel.UpdateUsedStabilityToRestricted(this.IsUsedStabilityToRestricted_C);
            eavesViewmodel.UpdateEaveDeflectionLimitation(this.IsEaveDeflectionLimitationRequired);
            eavesViewmodel.UpdateFromFfireResistanceData(this.FireResistanceData);

            // Climate loads and the snow and wind view states are pushed only when this module has
            // climate loads enabled; otherwise none are passed.
            if (this.IsClimaLoadsEnabled)
            {
                eavesViewmodel.UpdateClimaLoads(this.ClimaLoadSettings);
                eavesViewmodel.UpdateViewState(ViewState.Snow, this.ClimaLoadSettings);
                eavesViewmodel.UpdateViewState(ViewState.Wind, this.ClimaLoadSettings);
            }

            // These settings are the same constants for every eaves tab and do not depend on this
            // module's input; only the slope at the end comes from here.
            eavesViewmodel.UpdateVariableLoadFactor(1.6);
            eavesViewmodel.UpdateMaxEavesBeamLength(8);
            eavesViewmodel.UpdateMaxStrutsCount(3);
            eavesViewmodel.UpdateMaxStrutSpacing(2.4);
            eavesViewmodel.UpdateUseDefaultSheeting(true);
            eavesViewmodel.UpdateSheetingLoad(0.2);
            eavesViewmodel.UpdateServiceLoad(0.2);
            eavesViewmodel.UpdateSupportWidth(100);
            eavesViewmodel.UpdateSnowSlatsLoad(0.5);
            eavesViewmodel.UpdateEdgeDistance(100);
            eavesViewmodel.UpdateCleatHeight(150);
            eavesViewmodel.UpdateSlope(this.RoofAngle);

            // Starts from the flags returned by ClearStrutsFlag, then removes those whose slot
            // falls outside the range allowed for this bay length.
            eavesViewmodel.Struts = ClearStrutsFlag();
            (int start, int end) = GetStrutRange(bayLength);
            // Slots 0 to 4 exist, and only slots start through end (end is always 4) are marked.
            bool[] strutsInRange = new bool[5];
            for (int i = start; i <= end; i++)
            {
                strutsInRange[i] = true;
            }
            // S0 is checked against slot 1 and S1 against slot 2. For bayLength 8 the range is
            // 2..4, so S0 is cleared and S1 kept. Above 10 the range is 3..4 and both are cleared;
            // up to 6 both stay.
            if (eavesViewmodel.Struts.HasFlag(Struts.S0) && !strutsInRange[1])
            {
                eavesViewmodel.Struts &= ~Struts.S0;
            }
            if (eavesViewmodel.Struts.HasFlag(Struts.S1) && !strutsInRange[2])
            {
                eavesViewmodel.Struts &= ~Struts.S1;
            }

            eavesViewmodel.FormingMachineMaxLengthMm = this.FormingMachineMaxLengthMm;
            eavesViewmodel.FormingMachineIsExpandedMode = this.FormingMachineIsExpandedMode;
            eavesViewmodel.UpdateFromFfireResistanceData(this.FireResistanceData);
            eavesViewmodel.UpdateIsExpandFlangeToEave(this.IsExpandFlangeToEave);
            // Without snow input here the eaves module keeps its own default altitude.
            if (this.InputValues != null)
            {
                eavesViewmodel.InputValues.Altitude = this.InputValues.Altitude;
            }
        }

        /// <summary>
        /// Maps bay length to the first allowed strut slot: up to 6 gives 1, up to 10 gives 2, and
        /// anything longer gives 3, while the last slot is always 4. A NaN length fails both
        /// comparisons and gets 3.
        /// </summary>
        private (int start, int end) GetStrutRange(double bayLength)
        {
            int start = 1;
            int end = 4;

            if (bayLength <= 6)
            {
                start = 1;
            }
            else if (bayLength <= 10)
            {
                start = 2;
            }
            else
            {
                start = 3;
            }
            return (start, end);
        }

        /// <summary>
        /// Shows module - "Cantilever Purlin- Long span"
        /// </summary>
        private void OpenCantileverTab()
        {
            // Opens a new tab in the active tab group with a fresh cantilever page built for this
            // country code.
            IPurlinsTabPageService ss = ServiceLocator.GetInstance<IPurlinsTabPageService>();
            IControl Module = ss.GetViewByModule(Pelvilor.Purlins.Project.Modules.Cantilever);
            ITabService tabService = ServiceLocator.GetInstance<ITabService>();
            ITab newEavesTab = tabService.NewTab(tabService.ActiveTab.TabGroup, false);
            newEavesTab.ChangePage(ss.New(Module, GetCountryCode()));

            // The cast assumes the cantilever view carries a CantileverViewModel; any other type
            // throws InvalidCastException.
            CantileverViewModel cantilevervm = (CantileverViewModel)Module.ViewModel;
            cantilevervm.UpdateViewState(ViewState.Cantilever);
            // Unlike the eaves tab, eave lengths are passed here with their sign: RightEave
            // becomes the cantilever length and LeftEave the span.
            cantilevervm.Lcant = this.RightEave;
            cantilevervm.Lspan = this.LeftEave;
            cantilevervm.UpdateMaterialParamanetrDeflectionDesignLoad(this.MaterialEaveDefLimit);
            cantilevervm.UpdateGammaM1Top(this.GammaM1top);
            cantilevervm.UpdateMaterialParamanetr(this.MaterialProtectUnit);
            cantilevervm.UpdateGammaM1(this.GammaM1);
            cantilevervm.UpdateInput(this.ZedEave);
            cantilevervm.UpdateStrutsSelection(this.DistanceFromRightEave);
            cantilevervm.UpdateCriticalBucklingFactor(this.CoatingMaterial);
            cantilevervm.PurlinSystem = this.System;
            cantilevervm.PurlinStability = this.PurlinStability;
            cantilevervm.Slope = this.RoofAngle;
            cantilevervm.UpdateOverWriteStability(this.IsOverWriteStab_C);
            cantilevervm.UpdateWriteStabilityInputsToPDF(this.IsWriteStabilityInputsToPDF);
            cantilevervm.UpdateDeflectionLimits(this.DeflectionLimits);
            cantilevervm.UpdateLoadFactors(this.LoadFactors);
            // Bridging is always reset to 0, and the Selsalix elongation is read from the model.
            cantilevervm.UpdateBridging(0);
            cantilevervm.FormingMachineIsExpandedMode = this.FormingMachineIsExpandedMode;
            cantilevervm.FormingMachineMaxLengthMm = this.FormingMachineMaxLengthMm;
            cantilevervm.CalculationSettings.SelsalixElongation =
                this.Model.SelsalixElongation;

            // apply profile - first eave bay result
            ProfileResult cantileverVm = null;
            // The end-bay result is preferred, and the inner-bay result is used only when no
            // end-bay profile result exists. If neither exists, the profile and strut values are
            // not assigned.
            if (this.SelectedResults.GetBayResult(BayType.End) is ProfileResult resultOut)
            {
                cantileverVm = resultOut;
            }
            else if (this.SelectedResults.GetBayResult(BayType.Inner) is ProfileResult resultIn)
            {
                cantileverVm = resultIn;
            }

            if (cantileverVm != null)
            {
                cantilevervm.Profile = cantileverVm.Profile;
                // Takes the first three characters of the profile name; a name shorter than three
                // characters throws ArgumentOutOfRangeException.
                cantilevervm.GalsaTorAnalasys = cantileverVm.Profile.Substring(0, 3);
                // The same strut count seeds both the reference count and the selected count.
                cantilevervm.StrutCountByReference = cantileverVm.StrutsCount;
                cantilevervm.NumberSelectedPurlinStruts = cantileverVm.StrutsCount;
            }

            cantilevervm.IsExpandFlangeToCantilever = this.IsExpandFlangeToEave;
            if (this.InputValues != null)
            {
                // Altitude is copied only when snow input exists.
                cantilevervm.Altitude = this.InputValues.Altitude;
            }
        }

        private void EditFireResistance()
        {
            IDialogService dialogService = base.ServiceLocator.GetInstance<IDialogService>();
            // Error validation stays off while the dialog is open and is switched back on at the
            // end, whether or not the user confirmed.
            this.DisableErrorsValidation();

            FireResistanceData origFireResistanceData = this.FireResistanceData;
            FireResistanceData resultFireResistanceData = dialogService.ShowFireResistanceDialog(origFireResistanceData, this.PurlinStability, base.CountryCode, false);

            // A null result counts as a cancel, and then neither the stored data nor the log
            // changes.
            if (resultFireResistanceData != null)
            {
                this.FireResistanceData = resultFireResistanceData;

                // The log entry is built from the newly stored data, so it records the system
                // name, stability, and the confirmed resistance type and method.
                var eventInfo = new CLogEventInformation()
                {
                    EventAction = "SaveFireResistance",
                    EventLabel = this.System.ToString(),
                    StabilityRestriction = this.PurlinStability,
                    FireResistanceType = this.FireResistanceData?.FireResistanceType,
                    FireResistanceMethod = this.FireResistanceData?.FireResistanceMethod,
                };

                this.LogEventInformationC(eventInfo);
            }
            this.EnableErrorsValidation();
        }
    }
}
