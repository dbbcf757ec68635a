/*
 * Validates and corrects the inputs of the same-span purlin view model: a property name is passed
 * to a chain of handlers on a ValidationContext, and the message they leave becomes a
 * PropertyError. Bay length, strut count and profile depth are checked against bounds that depend
 * on the selected system, roof type, extended-input mode and the talvedexUser flag. Strut limits
 * for all strut checks come from SameSpanDataTools through CalculateStrutsLimits. Calculated
 * profile results are copied into ExtendedData, and the wind-load dialog writes its result back
 * into the wind data, the zones and the roof angle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Instances;
using Pelvilor.DataModel;
using Pelvilor.Resources;
using Pelvilor.Common;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Common;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Wind;
using Pelvilor.ClimaLoads.ViewModels.Wind;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        /// <summary>
        /// Builds a fresh context for each call, so no state from an earlier property carries over.
        /// The result is null when no handler left a message. A non-empty message is returned even
        /// when HasError is false, and in that case PresentInList is false.
        /// </summary>
        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            // The context starts with no error and an empty message, and the chain's handlers
            // write into it.
            ValidationContext context = new ValidationContext();
            context.ViewModel = this;
            context.HasError = false;
            context.ValidationMessage = String.Empty;
            // Each string-table key is paired with one handler on the context, and the chain is
            // then triggered for propertyName. The keys for the Format*Description handlers and
            // ValidateProfileDepth are the same ones that ApplyProfileResults notifies and that
            // RemoveStaleErrors clears.
            ViewModelBase.Validator
                .GetEmpty()
                .AddAction(StringTable.DecodeString(15909), context.RaiseUpdatedProperties)
                .AddAction(StringTable.DecodeString(15585), context.UpdateValidationState)
                .AddAction(StringTable.DecodeString(15738), context.ValidateRange)
                .AddAction(StringTable.DecodeString(15604), context.ValidateMinimum)
                .AddAction(StringTable.DecodeString(15635), context.NotifyLimitDeflection2Changed)
                .AddAction(StringTable.DecodeString(15757), context.UpdateRoofAngleRange)
                .AddAction(StringTable.DecodeString(12733), context.ValidateRoofAngle)
                .AddAction(StringTable.DecodeString(10048), context.ValidateNumberOfBays)
                .AddAction(StringTable.DecodeString(10488), context.ValidateFirstSurfaceLoad)
                .AddAction(StringTable.DecodeString(10553), context.ValidateSecondSurfaceLoad)
                .AddAction(StringTable.DecodeString(10505), context.ValidateThirdSurfaceLoad)
                .AddAction(StringTable.DecodeString(15888), context.ValidateFourthSurfaceLoad)
                .AddAction(StringTable.DecodeString(10588), context.ValidateFifthSurfaceLoad)
                .AddAction(StringTable.DecodeString(11188), context.ValidateSixthSurfaceLoad)
                .AddAction(StringTable.DecodeString(11132), context.ValidateSeventhSurfaceLoad)
                .AddAction(StringTable.DecodeString(10465), context.ValidateLoadRatio)
                .AddAction(StringTable.DecodeString(13482), context.GetValidationMessage)
                .AddAction(StringTable.DecodeString(14094), context.RefreshDependentProperties)
                .AddAction(StringTable.DecodeString(16660), context.ValidateProfileDepth)
                .AddAction(StringTable.DecodeString(16685), context.FormatFirstDescription)
                .AddAction(StringTable.DecodeString(16702), context.FormatSecondDescription)
                .AddAction(StringTable.DecodeString(16719), context.FormatThirdDescription)
                .AddAction(StringTable.DecodeString(16736), context.FormatFourthDescription)
                .AddAction(StringTable.DecodeString(16761), context.FormatFifthDescription)
                .AddAction(StringTable.DecodeString(16786), context.FormatSixthDescription)
                .AddAction(StringTable.DecodeString(16811), context.ValidateEighthSurfaceLoad)
                .AddAction(StringTable.DecodeString(16838), context.ValidateNinthSurfaceLoad)
                .AddAction(StringTable.DecodeString(16865), context.ValidateTenthSurfaceLoad)
                .AddAction(StringTable.DecodeString(16892), context.ValidateEleventhSurfaceLoad)
                .AddAction(StringTable.DecodeString(16915), context.ValidateTwelfthSurfaceLoad)
                .AddAction(StringTable.DecodeString(16938), context.ValidateThirteenthSurfaceLoad)
                .AddAction(StringTable.DecodeString(14907), context.NotifyFirstRoofZoneChanged)
                .AddAction(StringTable.DecodeString(15980), context.NotifySecondRoofZoneChanged)
                .AddAction(StringTable.DecodeString(16288), context.ValidateBayCountRange)
                .AddAction(StringTable.DecodeString(16056), context.ValidateSecondBayCountRange)
                .TriggerActionOnProperty(propertyName);

            // An empty message counts as valid, whatever HasError holds.
            if (!string.IsNullOrEmpty(context.ValidationMessage))
                return new PropertyError { PropertyName = propertyName, Error = context.ValidationMessage, PresentInList = context.HasError };

            return null;
        }

        /// <summary>
        /// Copies the calculated profile choice into the extended per-bay data. The end-bay result
        /// fills entry 0, and every later entry gets the inner-bay result, or the end-bay result if
        /// there is no inner one.
        /// </summary>
        private void ApplyProfileResults()
        {
            // Nothing is applied until results exist and can return per-bay values.
            if (SelectedResults == null || SelectedResults.GetBayResult == null) return;
            var result = SelectedResults.GetBayResult(BayType.End) as ProfileResult;
            var resultUp = SelectedResults.GetBayResult(BayType.Inner) as ProfileResult;

            // Without an end-bay result nothing is changed, even if an inner-bay result exists.
            if (result == null) return;

            // Profile height is scaled by 1000 and stored as text, for example 0.25 becomes "250".
            this.ProfileDepth = (result.ProfileHeight * 1000).ToString();
            this.ExtendedData[0].Profile = result.Profile;
            this.ExtendedData[0].StrutsCount = result.StrutsCount;
            this.ExtendedData[0].DoubleProfile = this.DoubleProfile;

            string profileForAll = resultUp == null ? result.Profile : resultUp.Profile;
            int strutssCountForAll = resultUp == null ? result.StrutsCount : resultUp.StrutsCount;
            // The loop stops before index 0, so the end-bay values written above are kept. With
            // four entries, indices 3, 2 and 1 get the shared values.
            for (int i = this.ExtendedData.Length - 1; i > 0; i--)
            {
                this.ExtendedData[i].Profile = profileForAll;
                this.ExtendedData[i].StrutsCount = strutssCountForAll;
                this.ExtendedData[i].DoubleProfile = this.DoubleProfile;
            }

            // These keys match those of the first six description handlers in ValidateProperty, so
            // the descriptions are refreshed after the profiles change.
            this.RaisePropertiesChanged(StringTable.DecodeString(16685), StringTable.DecodeString(16702), StringTable.DecodeString(16719));
            this.RaisePropertiesChanged(StringTable.DecodeString(16736), StringTable.DecodeString(16761), StringTable.DecodeString(16786));
            this.RaisePropertiesChanged(StringTable.DecodeString(16961), StringTable.DecodeString(16990), StringTable.DecodeString(17019));
            this.RaisePropertiesChanged(StringTable.DecodeString(17048));

            this.LastChanged = this.Order.Last().Value as string;
            this.LastChanged = null;
        }

        /// <summary>
        /// Applies only outside extended input. It drops stored errors for profile depth and for
        /// the keys tied to the description and eighth-to-thirteenth surface-load handlers, so
        /// these checks cannot leave errors behind.
        /// </summary>
        private void RemoveStaleErrors()
        {
            if (!isExtendedInput)
            {
                var errorList = this.Errors;
                bool removed = errorList.Remove(StringTable.DecodeString(16660));
                removed = errorList.Remove(StringTable.DecodeString(16685));
                removed = errorList.Remove(StringTable.DecodeString(16702));
                removed = errorList.Remove(StringTable.DecodeString(16719));
                removed = errorList.Remove(StringTable.DecodeString(16736));
                removed = errorList.Remove(StringTable.DecodeString(16761));
                removed = errorList.Remove(StringTable.DecodeString(16786));
                removed = errorList.Remove(StringTable.DecodeString(16811));
                removed = errorList.Remove(StringTable.DecodeString(16838));
                removed = errorList.Remove(StringTable.DecodeString(16865));
                removed = errorList.Remove(StringTable.DecodeString(16892));
                removed = errorList.Remove(StringTable.DecodeString(16915));
                removed = errorList.Remove(StringTable.DecodeString(16938));
            }
        }

        /// <summary>
        /// Returns an empty string when limits were found, or otherwise the localized text for the
        /// resource key that SameSpanDataTools returned. Trapezoidal roofs with three waves also
        /// take purlin stability into account.
        /// </summary>
        private string CalculateStrutsLimits(out int lowerBound, out int upperBound)
        {
            string result = string.Empty;

            // Struts upper and lower limits
            if (this.RoofType == RoofType.TrapezoidalWith3Waves)
                result = SameSpanDataTools.GetStrutsLimits3D(this.bayLength, this.RoofAngle, this.PurlinStability, out lowerBound, out upperBound);
            else
                result = SameSpanDataTools.GetStrutsLimits(this.bayLength, this.RoofAngle, out lowerBound, out upperBound);

            // The tool returns a resource key, not display text, so it is translated here before
            // reaching the user.
            if (!string.IsNullOrEmpty(result))
                result = Resources.Properties.Resources.ResourceManager.GetString(result);
            return result;
        }

        /// <summary>
        /// The limit message is ignored, so the caller gets whatever upper bound the tool set, even
        /// when the limits are reported as invalid.
        /// </summary>
        private int GetMaxStrutCount()
        {
            int lowerBound, upperBound;
            string msg = this.CalculateStrutsLimits(out lowerBound, out upperBound);
            return upperBound;
        }

        /// <summary>
        /// Struts limits based on inputs
        /// </summary>
        /// <returns></returns>
        private int GetMinStrutCount()
        {
            // As in GetMaxStrutCount, the message is discarded and only the lower bound is
            // returned.
            int lowerBound, upperBound;
            var msg = this.CalculateStrutsLimits(out lowerBound, out upperBound);
            return lowerBound;
        }

        private string ValidateBayLength()
        {
            // Uses the current system and the backing bay-length field.
            return ValidateBayLength(this.System, this.bayLength);
        }

        /// <summary>
        /// Returns true when bayLength was moved onto a bound. System400 allows 0.2 m in simple
        /// input but 3.5 m in extended input, and talvedexUser widens the range to 0.05–30 in all
        /// cases.
        /// </summary>
        internal static bool ClampBayLength(TalvedexSystem system, bool isExtendedInput, ref double bayLength)
        {
            // default value if it is not talvedex system
            double lowerBound = 3.5;
            // Default range of 3.5 to 13 applies to systems other than System400 and System430.
            double upperBound = 13;

            // talvedex is selected
            if (system == TalvedexSystem.System400)
            {
                lowerBound = 0.2;
                // For System400 the lower bound is 0.2 in simple input and 3.5 in extended input.
                if (isExtendedInput) lowerBound = 3.5;
                upperBound = 16;
            }
            else if (system == TalvedexSystem.System430)
            {
                // System430 keeps the 3.5 lower bound and raises only the upper one.
                upperBound = 14.5;
            }

            // This branch runs after the system checks, so talvedexUser overrides any
            // system-specific bounds.
            if (ModuleViewModel<SameSpanData>.talvedexUser)
            {
                lowerBound = 0.050;
                upperBound = 30;
            }

            // correct value on proper bounds
            if (bayLength < lowerBound)
            {
                // Example: System430 with 15 is set to 14.5, and the method returns true.
                bayLength = lowerBound;
                return true;
            }
            else if (bayLength > upperBound)
            {
                bayLength = upperBound;
                return true;
            }

            // A value already in range, including one exactly on a bound, is left unchanged.
            return false;
        }

        /// <summary>
        /// Helper function to check bay length value
        /// </summary>
        /// <param name="system">talvedex system</param>
        /// <param name="bayLength">bay length value</param>
        /// <returns>error message or empty string if there is no error</returns>
        internal static string ValidateBayLength(TalvedexSystem system, double bayLength)
        {
            // Same bounds as ClampBayLength except that the extended-input difference for
            // System400 is not applied here, so 0.2 passes for System400 in either mode.
            string errMsg = string.Empty;

            // default value if it is not talvedex system
            double lowerBound = 3.5;
            double upperBound = 13;

            // talvedex is selected
            if (system == TalvedexSystem.System400)
            {
                lowerBound = 0.2;
                upperBound = 16;
            }
            else if (system == TalvedexSystem.System430)
            {
                upperBound = 14.5;
            }

            if (ModuleViewModel<SameSpanData>.talvedexUser)
            {
                lowerBound = 0.050;
                upperBound = 30;
            }

            // DeltaLength widens the range on both sides, so a value just outside a bound is still
            // accepted. The message shows the bounds without that margin.
            if (bayLength < lowerBound - DeltaLength || bayLength > upperBound + DeltaLength)
                errMsg = string.Format(Resources.Properties.Resources.SS_ValidErr_BayLength, lowerBound, upperBound);

            return errMsg;
        }

        /// <summary>
        /// Checks that a profile is given when the profile depth is set
        /// </summary>
        /// <param name="profile">Selected profile</param>
        /// <returns>String containing error message or empty string if validation is passed succesfully.</returns>
        private string ValidateProfile(string profile)
        {
            // Only extended input checks the profile, and only when a profile depth has been
            // entered.
            if (isExtendedInput)
            {
                if (!string.IsNullOrEmpty(this.ProfileDepth))
                {
                    if (string.IsNullOrEmpty(profile))
                        return Resources.Properties.Resources.SS_ProfileValidationMessage;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Enables struts that are within struts limits and updates selected struts
        /// </summary>
        /// <returns>String containing error message or empty string if struts are applied.</returns>
        private string ApplyStrutSelection()
        {
            // When this command-line argument is present, the limits are not calculated and strut
            // positions 0 through 4 are enabled directly.
            bool allStruts = CommandLineArgs.Contains(StringTable.DecodeString(585));
            int lowerBound = 0;
            int upperBound = 4;
            string message = null;
            bool[] enabledStruts = new bool[5];
            Struts struts;

            if (!allStruts)
            {
                message = this.CalculateStrutsLimits(out lowerBound, out upperBound);
            }
            else
            {
                enabledStruts = new bool[5];
                for (int i = lowerBound; i <= upperBound; i++)
                    enabledStruts[i] = true;
                this.EnabledStruts = enabledStruts;
            }

            // A non-empty limit message stops the method before any strut is enabled or selected.
            if (message != string.Empty) return message;

            struts = Struts.Nil;
            // Each allowed count adds one Struts flag, parsed from a string-table prefix plus the
            // number. For example, bounds 1 to 3 combine three flags and enable positions 1, 2 and
            // 3.
            for (int i = lowerBound; i <= upperBound; i++)
            {
                struts |= (Struts)Enum.Parse(typeof(Struts), StringTable.DecodeString(14924) + i.ToString());
                enabledStruts[i] = true;
            }

            // The view is updated only when the enabled set differs from previousStruts.
            if (!ComparerHelper.Equals(ref enabledStruts, ref previousStruts))
            {
                this.EnabledStruts = enabledStruts;
                IList<int> currentCounts = DataTools.GetStrutsCount(this.Struts);
                IList<int> allowedCounts = DataTools.GetStrutsCount(struts);
                // The current selection is replaced by all allowed struts only if it holds a count
                // outside the allowed ones. A selection that fits the allowed counts is kept.
                if (!new HashSet<int>(currentCounts).IsSubsetOf(allowedCounts))
                    this.Struts = struts;
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks strut count validity
        /// </summary>
        /// <param name="strutsCount">Number of struts for selected profile</param>
        /// <returns>String containing error message or empty string if validation is passed succesfully.
        /// Empty string means that the given input is VALID.</returns>
        private string ValidateStrutCount(int strutsCount)
        {
            string errMessage = string.Empty;
            // Outside extended input any count passes. In extended input a limit failure is
            // reported before the range check.
            if (isExtendedInput)
            {
                int lowerBound, upperBound;
                errMessage = this.CalculateStrutsLimits(out lowerBound, out upperBound);
                if (errMessage != string.Empty) return errMessage;

                // Both bounds are inclusive.
                if (strutsCount < lowerBound || strutsCount > upperBound)
                    errMessage = string.Format(Resources.Properties.Resources.SS_StrutsCountValidationMessage, lowerBound, upperBound);
            }

            return errMessage;
        }

        /// <summary>
        /// Checks strut count if it is in struts limits
        /// </summary>
        private void ClampStrutCounts()
        {
            if (isExtendedInput)
            {
                int lowerBound, upperBound;

                // Struts upper and lower limits
                string msg = this.CalculateStrutsLimits(out lowerBound, out upperBound);

                // Counts are corrected only when valid limits were found.
                if (msg == string.Empty)
                {
                    // Check is value in bounds
                    foreach (SameSpanDataExtended item in this.ExtendedData)
                    {
                        // A count out of range is reset to the lower bound, not to the nearest
                        // one. Example: with limits 2 to 4, a count of 6 becomes 2.
                        if ((item.StrutsCount < lowerBound) || (item.StrutsCount > upperBound))
                            item.StrutsCount = lowerBound;
                    }
                }
            }
        }

        /// <summary>
        /// Profile depth composite check function
        /// </summary>
        /// <returns>Empty string if value is good, or error message string.</returns>
        private string ValidateProfileDepth()
        {
            string errMessage = string.Empty;

            // Depth checks run only when ProfileDepth parses as an integer, so empty or
            // non-numeric text skips them.
            if (isExtendedInput)
            {
                int depth;
                if (int.TryParse(this.ProfileDepth, out depth))
                {
                    // Example: depth 450 on System530 or System480 returns this error at once.
                    if (depth > 402 && (this.System == TalvedexSystem.System530 || this.System == TalvedexSystem.System480))
                    {
                        errMessage = Resources.Properties.Resources.SS_ProfileDepthValidationErr;
                        return errMessage;
                    }

                    if (UseProfileHeight)
                    {
                        // Example: with UseProfileHeight set, depth 140 and bay length 7.0 fail,
                        // while the same depth with bay length 6.0 passes.
                        if (isExtendedInput && depth <= 143)
                        {
                            if (this.bayLength > 6.0)
                            {
                                errMessage = Resources.Properties.Resources.SS_ProfileDepthValidationErr2;
                                return errMessage;
                            }
                        }
                    }
                }
            }

            if (isExtendedInput)
            {
                // talvedexUser skips the profile limit checks on both spans.
                if (ModuleViewModel<SameSpanData>.talvedexUser) return errMessage;

                CheckProfileAgainstLimits(ref errMessage, LeftInput, RightInput, SpanLength);
                CheckProfileAgainstLimits(ref errMessage, SecondLeftInput, SecondRightInput, SecondSpanLength);
            }
            else if (Struts == Struts.Nil)
            {
                errMessage = Resources.Properties.Resources.SR_InvalidStrutCount;
            }

            return errMessage;
        }

        private void CheckProfileAgainstLimits(ref string messages, double left_input, double right_input, double span_length)
        {
        }

        /// <summary>
        /// Opens the wind-load dialog, logging the current system first and the chosen roof type
        /// after a confirmed result. Error validation is turned off while the dialog is open and is
        /// always turned back on after it closes, whether or not a result came back.
        /// </summary>
        private void ShowWindLoadDialog()
        {
            CLogEventInformation logEvent = new CLogEventInformation { EventAction = StringTable.DecodeString(14747), EventLabel = this.System.ToString() };
            LogEventInformationC(logEvent);
            IDialogService dialogService = ServiceLocator.GetInstance<IDialogService>();
            DisableErrorsValidation();
            IProjectItem projectItem = GetProjectItem();
            // The roof angle is held in radians, and the dialog is given degrees.
            var windLoad = dialogService.ShowWindModuleDialog(ViewState.Edit, projectItem, CountryCode, this.WindData, this.RoofAngle / Math.PI * 180, true);

            // A null result leaves all wind settings unchanged.
            if (windLoad != null)
            {
                logEvent = new CLogEventInformation { EventAction = StringTable.DecodeString(14747), EventLabel = WindLoadViewModel.GetFormatedRoofType(windLoad.RoofType) };
                LogEventInformationC(logEvent);
                this.WindData = windLoad;
                this.SelectedWindLoad = windLoad;
                SelectZoneFromWindLoad(windLoad);
                this.UseWindLoad = true;
                this.IsWindLoadDefined = true;
                RaisePropertyChanged(StringTable.DecodeString(17083));
                this.ReportWindLoad = windLoad;
                // The angle from the dialog is converted back from degrees to radians, so the
                // dialog's roof angle replaces the view model's one.
                this.RoofAngle = windLoad.AngleAlpha / 180 * Math.PI;
            }

            EnableErrorsValidation();
        }

        /// <summary>
        /// Picks the longitudinal or the transverse zone results according to the wind load's pick
        /// setting and turns them into the presentation model. A null wind load passes null to the
        /// helper. Any other pick value throws.
        /// </summary>
        public void InitializeWindZones(WindLoad windLoad)
        {
            IList<EvlatraZoneResult> winds = null;

            if (windLoad != null)
            {
                EvlatraPickModel evlatraPick = windLoad.Evlatra.EvlatraPick;

                switch (evlatraPick)
                {
                    case EvlatraPickModel.Longitudinal:
                        winds = windLoad.Evlatra.LongitudinalWind;
                        break;
                    case EvlatraPickModel.Transverse:
                        winds = windLoad.Evlatra.CrossWind;
                        break;
                    default:
                        throw new NotImplementedException(StringTable.DecodeString(14627));
                }
            }

            var model = Pelvilor.Common.Wind.WindZonesHelper.GetWindZonesForPresentation(winds);
            WindZonesForPresentation = model;
        }
    }
}
