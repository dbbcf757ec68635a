/*
 * These nested helpers let SameSpanViewModel check its input fields and write edited values back
 * into its data. ValidationContext reads the view model's current values and picks allowed ranges;
 * roof-angle limits are kept in degrees but compared against radians. It stores each result in
 * ValidationMessage, HasError or RoofAngleLabel, and several of its checks run only when
 * IsExtendedMode is set. The smaller context classes hold state set before their methods run (a
 * target object, the view model, a property name or a minimum). Their setters filter or clamp a
 * value, assign it and then raise property-changed so bindings re-read the stored value.
 */
using Pelvilor.Common;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Wind;
using System;
using System.ComponentModel;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        private sealed partial class ValidationContext
        {
            /// <summary>
            /// Checks DeflectionLimit2 against a minimum of 10, using DeltaLength as the last
            /// argument, then raises change notification for LimitDeflection2 so the bound field
            /// refreshes after the message is set.
            /// </summary>
            internal void NotifyLimitDeflection2Changed()
            {
                ValidationMessage = Validator.ValidateMinValue(ViewModel.DeflectionLimit2, 10.0, DeltaLength);
                ViewModel.RaisePropertyChanged(() => ViewModel.LimitDeflection2);
            }

            /// <summary>
            /// Sets the allowed roof-angle window in degrees. A flat roof runs from -25 up to
            /// CalculationSettings.RoofAngleMax, and any other roof type runs from RoofAngleMin up
            /// to 75. Both settings are in radians and are converted here.
            /// </summary>
            internal void UpdateRoofAngleRange()
            {
                if (ViewModel.roofType == RoofType.Flat)
                {
                    MinAngleDegrees = -25.0;
                    // Radians become degrees by multiplying by 180/π, so a stored maximum of
                    // 0.5236 rad gives about 30.0 degrees.
                    MaxAngleDegrees = ViewModel.CalculationSettings.RoofAngleMax * 180.0 / Math.PI;
                }
                else if (CommandLineArgs.Contains(Instances.StringTable.DecodeString(585)))
                {
                    MinAngleDegrees = ViewModel.CalculationSettings.RoofAngleMin * 180.0 / Math.PI;
                    MaxAngleDegrees = 75.0;
                }
                else
                {
                    MinAngleDegrees = ViewModel.CalculationSettings.RoofAngleMin * 180.0 / Math.PI;
                    MaxAngleDegrees = 75.0;
                }
                // RoofAngle is held in radians, so each degree bound is converted back before the
                // comparison. The 1e-06 tolerance keeps a value sitting exactly on a bound from
                // counting as outside it.
                if (CI.Extension.IsLesser(ViewModel.RoofAngle, MinAngleDegrees * Math.PI / 180.0, 1e-06) || CI.Extension.IsGreater(ViewModel.RoofAngle, MaxAngleDegrees * Math.PI / 180.0, 1e-06))
                {
                    RoofAngleLabel = ViewModel.GetItemByName(Instances.StringTable.DecodeString(12733));
                }
                RoofAngleLabel = ViewModel.GetItemByName(Instances.StringTable.DecodeString(13482));
            }

            /// <summary>
            /// Uses the same range rules as UpdateRoofAngleRange, but a non-flat roof in extended
            /// mode is limited to -25..25 degrees. An out-of-range angle gets an error message
            /// instead of a label change.
            /// </summary>
            internal void ValidateRoofAngle()
            {
                if (ViewModel.roofType == RoofType.Flat)
                {
                    MinAngleDegrees = -25.0;
                    MaxAngleDegrees = ViewModel.CalculationSettings.RoofAngleMax * 180.0 / Math.PI;
                }
                else if (!ViewModel.IsExtendedMode)
                {
                    if (CommandLineArgs.Contains(Instances.StringTable.DecodeString(585)))
                    {
                        MinAngleDegrees = ViewModel.CalculationSettings.RoofAngleMin * 180.0 / Math.PI;
                        MaxAngleDegrees = 75.0;
                    }
                    else
                    {
                        MinAngleDegrees = ViewModel.CalculationSettings.RoofAngleMin * 180.0 / Math.PI;
                        MaxAngleDegrees = 75.0;
                    }
                }
                else
                {
                    // When the IsExtendedMode flag is set on a non-flat roof, the
                    // range is fixed at -25 to 25 degrees and the stored minimum is ignored.
                    MinAngleDegrees = -25.0;
                    MaxAngleDegrees = 25.0;
                }
                if (CI.Extension.IsLesser(ViewModel.RoofAngle, MinAngleDegrees * Math.PI / 180.0, 1e-06) || CI.Extension.IsGreater(ViewModel.RoofAngle, MaxAngleDegrees * Math.PI / 180.0, 1e-06))
                {
                    // The message is filled with the bounds in degrees, not radians. For example,
                    // an extended-mode angle of 0.5 rad (about 28.6 degrees) produces the
                    // out-of-range text with -25 and 25.
                    ValidationMessage = string.Format(Pelvilor.Resources.Properties.Resources.ErrMsgValueOutOfRange, MinAngleDegrees, MaxAngleDegrees);
                }
                RoofAngleLabel = ViewModel.GetItemByName(Instances.StringTable.DecodeString(13482));
            }

            /// <summary>
            /// Runs the view model's roof-geometry check first, then compares BaysCount with
            /// BaysCountMin. This is the only check here that also sets HasError. For example, a
            /// minimum of 2 and a count of 1 gives the bays message formatted with 2.
            /// </summary>
            internal void ValidateNumberOfBays()
            {
                ViewModel.ValidateRoofGeometry();
                int num = ViewModel.BaysCountMin;
                if (ViewModel.BaysCount < num)
                {
                    ValidationMessage = string.Format(Pelvilor.Resources.Properties.Resources.SS_ValidErr_NumberOfBays, num);
                    HasError = true;
                }
            }

            /// <summary>
            /// Dead load has a lower bound of 50, while the other surface-load checks in this class
            /// use 0. None of the surface-load checks has an upper bound.
            /// </summary>
            internal void ValidateFirstSurfaceLoad()
            {
                ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.DeadLoad, 50.0, double.PositiveInfinity);
            }

            internal void ValidateSecondSurfaceLoad()
            {
                ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.SupplementaryLoad, 0.0, double.PositiveInfinity);
            }

            internal void ValidateThirdSurfaceLoad()
            {
                ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.ImposedLoad, 0.0, double.PositiveInfinity);
            }

            internal void ValidateFourthSurfaceLoad()
            {
                ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.SnowLoadAc, 0.0, double.PositiveInfinity);
            }

            internal void ValidateFifthSurfaceLoad()
            {
                ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.SnowLoad, 0.0, double.PositiveInfinity);
            }

            internal void ValidateSixthSurfaceLoad()
            {
                ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.ImposedLoad2, 0.0, double.PositiveInfinity);
            }

            internal void ValidateSeventhSurfaceLoad()
            {
                ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.WindPressure, 0.0, double.PositiveInfinity);
            }

            /// <summary>
            /// When the command-line switch is present, NormalForce only has to be at least 0.
            /// Otherwise it is divided by 1000 and must lie in 0..100, so 25000 becomes 25 and
            /// passes, while 150000 becomes 150 and fails.
            /// </summary>
            internal void ValidateLoadRatio()
            {
                if (CommandLineArgs.Contains(Instances.StringTable.DecodeString(585)))
                {
                    ValidationMessage = Validator.ValidateMinValue(ViewModel.NormalForce, 0.0, 0.0);
                }
                else
                {
                    ValidationMessage = Validator.ValidateMinMaxValue(ViewModel.NormalForce / 1000.0, 0.0, 100.0, 0.0);
                }
            }

            /// <summary>
            /// The message is whatever ApplyStrutSelection returns, so the selection is applied and
            /// reported in one call.
            /// </summary>
            internal void GetValidationMessage()
            {
                ValidationMessage = ViewModel.ApplyStrutSelection();
            }

            /// <summary>
            /// Stale errors are removed before anything is re-raised, so listeners do not see old
            /// messages. In extended mode the profile results are applied next. Then three property
            /// notifications go out, and a source-property change is forwarded with the view model
            /// as sender.
            /// </summary>
            internal void RefreshDependentProperties()
            {
                ViewModel.RemoveStaleErrors();
                if (ViewModel.IsExtendedMode)
                {
                    // Profile results are applied only when the IsExtendedMode flag is
                    // set.
                    ViewModel.ApplyProfileResults();
                }
                ViewModel.RaisePropertyChanged(Instances.StringTable.DecodeString(18119));
                ViewModel.RaisePropertyChanged(Instances.StringTable.DecodeString(18166));
                ViewModel.RaisePropertyChanged(Instances.StringTable.DecodeString(18094));
                ViewModel.OnSourcePropertyChanged2(ViewModel, new PropertyChangedEventArgs(Instances.StringTable.DecodeString(14094)));
            }

            /// <summary>
            /// Profile depth is required only in extended mode, where null or empty text gives the
            /// depth message. In every other case ValidationMessage is left as it was.
            /// </summary>
            internal void ValidateProfileDepth()
            {
                if (ViewModel.IsExtendedMode && string.IsNullOrEmpty(ViewModel.ProfileDepth))
                {
                    ValidationMessage = Pelvilor.Resources.Properties.Resources.SS_ProfileDepthValidationMessage;
                }
            }

            /// <summary>
            /// Each of the three profile slots is passed to the same ValidateProfile call, and its
            /// returned text becomes the message.
            /// </summary>
            internal void FormatFirstDescription()
            {
                ValidationMessage = ViewModel.ValidateProfile(ViewModel.Profile0);
            }

            internal void FormatSecondDescription()
            {
                ValidationMessage = ViewModel.ValidateProfile(ViewModel.Profile1);
            }

            internal void FormatThirdDescription()
            {
                ValidationMessage = ViewModel.ValidateProfile(ViewModel.Profile2);
            }

            /// <summary>
            /// The three strut-count slots are checked by ValidateStrutCount in the same way as the
            /// profiles.
            /// </summary>
            internal void FormatFourthDescription()
            {
                ValidationMessage = ViewModel.ValidateStrutCount(ViewModel.StrutsCount0);
            }

            internal void FormatFifthDescription()
            {
                ValidationMessage = ViewModel.ValidateStrutCount(ViewModel.StrutsCount1);
            }

            internal void FormatSixthDescription()
            {
                ValidationMessage = ViewModel.ValidateStrutCount(ViewModel.StrutsCount2);
            }

            /// <summary>
            /// The per-zone wind pressure and uplift checks run only in extended mode. Outside it
            /// they leave ValidationMessage untouched, so an earlier message stays in place.
            /// </summary>
            internal void ValidateEighthSurfaceLoad()
            {
                if (ViewModel.IsExtendedMode)
                {
                    ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.WindPressure0, 0.0, double.PositiveInfinity);
                }
            }

            internal void ValidateNinthSurfaceLoad()
            {
                if (ViewModel.IsExtendedMode)
                {
                    ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.WindPressure1, 0.0, double.PositiveInfinity);
                }
            }

            internal void ValidateTenthSurfaceLoad()
            {
                if (ViewModel.IsExtendedMode)
                {
                    ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.WindPressure2, 0.0, double.PositiveInfinity);
                }
            }

            internal void ValidateEleventhSurfaceLoad()
            {
                if (ViewModel.IsExtendedMode)
                {
                    ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.WindUplift0, 0.0, double.PositiveInfinity);
                }
            }

            internal void ValidateTwelfthSurfaceLoad()
            {
                if (ViewModel.IsExtendedMode)
                {
                    ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.WindUplift1, 0.0, double.PositiveInfinity);
                }
            }

            internal void ValidateThirteenthSurfaceLoad()
            {
                if (ViewModel.IsExtendedMode)
                {
                    ValidationMessage = Validator.ValidateSurfaceLoad(ViewModel.WindUplift2, 0.0, double.PositiveInfinity);
                }
            }

            /// <summary>
            /// Both roof-zone notifiers raise the same property name, so a change to either zone
            /// refreshes the same binding.
            /// </summary>
            internal void NotifyFirstRoofZoneChanged()
            {
                ViewModel.RaisePropertyChanged(Instances.StringTable.DecodeString(17083));
            }

            internal void NotifySecondRoofZoneChanged()
            {
                ViewModel.RaisePropertyChanged(Instances.StringTable.DecodeString(17083));
            }

            /// <summary>
            /// In extended mode the number of pressure wind zones must be between 1 and 3, which
            /// matches the three WindPressure slots checked above.
            /// </summary>
            internal void ValidateBayCountRange()
            {
                if (ViewModel.IsExtendedMode)
                {
                    ValidationMessage = Validator.ValidateMinMaxValue(ViewModel.NumberOfWindZonesPressure, 1, 3);
                }
            }

            internal void ValidateSecondBayCountRange()
            {
                if (ViewModel.IsExtendedMode)
                {
                    ValidationMessage = Validator.ValidateMinMaxValue(ViewModel.NumberOfWindZonesUplift, 1, 3);
                }
            }
        }

        /// <summary>
        /// Carries a WindLoad for a zone-matching predicate. WindLoad must be assigned before
        /// MatchesWindZoneMark is called, or reading RoofWindZoneMark throws.
        /// </summary>
        private sealed class WindLoadContext
        {
            public WindLoad WindLoad;

            public WindLoadContext()
            {
            }

            /// <summary>
            /// A zone matches when its Name is exactly equal (ordinal, case-sensitive) to the roof
            /// wind-zone mark.
            /// </summary>
            internal bool MatchesWindZoneMark(EvlatraZoneResult zone)
            {
                return zone.Name == WindLoad.RoofWindZoneMark;
            }
        }

        /// <summary>
        /// Predicate holder that compares list items against DisplayText.
        /// </summary>
        private sealed class ListItemMatcher
        {
            public string DisplayText;

            public ListItemMatcher()
            {
            }

            /// <summary>
            /// DisplayValue is cast to string, so a non-string value throws InvalidCastException. A
            /// null value passes the cast and matches only when DisplayText is also null.
            /// </summary>
            internal bool MatchesDisplayValue(ListItemData item)
            {
                return (string)item.DisplayValue == DisplayText;
            }
        }

        /// <summary>
        /// Setters for snow and related inputs. Rejected values are dropped, but the notification
        /// still fires, so the bound control reverts to the stored value.
        /// </summary>
        private sealed class SnowDriftContext
        {
            public SameSpanViewModel ViewModel;

            public double MinimumValue;

            public SnowDrifts SnowDrifts2;

            public string SnowDriftsPropertyName;

            public SnowDriftContext()
            {
            }

            /// <summary>
            /// Negative input is ignored. For example, -1 leaves SnowLoad unchanged, while 0 is
            /// accepted.
            /// </summary>
            internal void SetSnowDriftWidth(double value)
            {
                if (value >= 0.0)
                {
                    ViewModel.SnowLoad = value;
                }
                ViewModel.RaisePropertiesChanged(Instances.StringTable.DecodeString(10588));
            }

            internal void SetSnowDriftHeight(double value)
            {
                if (value >= 0.0)
                {
                    ViewModel.SnowLoadAc = value;
                }
                ViewModel.RaisePropertiesChanged(Instances.StringTable.DecodeString(15888));
            }

            internal void SetSnowDriftSlope(double value)
            {
                if (value >= 0.0)
                {
                    ViewModel.SnowLoadAcc_2 = value;
                }
                ViewModel.RaisePropertiesChanged(Instances.StringTable.DecodeString(15774));
            }

            /// <summary>
            /// The lower bound is the captured MinimumValue rather than 0, and a value equal to it
            /// is accepted.
            /// </summary>
            internal void SetSnowDriftValue(double value)
            {
                if (value >= MinimumValue)
                {
                    SnowDrifts2.Value = value;
                }
                ViewModel.RaisePropertiesChanged(SnowDriftsPropertyName);
            }

            /// <summary>
            /// Length has no check, so any value, including a negative one, is stored before the
            /// notification.
            /// </summary>
            internal void SetSnowDriftLength(double value)
            {
                SnowDrifts2.Length = value;
                ViewModel.RaisePropertiesChanged(SnowDriftsPropertyName);
            }

            /// <summary>
            /// The threshold must be strictly above 0.05, so 0.05 is rejected and 0.051 is written
            /// to WindUplift.
            /// </summary>
            internal void SetSnowDriftThreshold(double value)
            {
                if (value > 0.05)
                {
                    ViewModel.WindUplift = value;
                }
                ViewModel.RaisePropertiesChanged(Instances.StringTable.DecodeString(15585));
            }
        }

        /// <summary>
        /// Holds the span data and view model that DistanceUpdater reaches through its SpanContext.
        /// Both fields must be set before either class's setters run.
        /// </summary>
        private sealed class PointLoadContext
        {
            public SameSpanData SpanData;
            public SameSpanViewModel ViewModel;

            public PointLoadContext()
            {
            }

            /// <summary>
            /// Applies the same strictly-above-0.05 rule to WindUplift as
            /// SnowDriftContext.SetSnowDriftThreshold.
            /// </summary>
            internal void SetSpanLength(double value)
            {
                if (value > 0.05)
                {
                    ViewModel.WindUplift = value;
                }
                ViewModel.RaisePropertiesChanged(Instances.StringTable.DecodeString(15585));
            }
        }

        private sealed class DistanceUpdater
        {
            public LoadForce LoadForce;

            public SameSpanViewModel.PointLoadContext SpanContext;

            public DistanceUpdater()
            {
            }

            /// <summary>
            /// The distance is capped at the bay length. With BayLength 6, an input of 7.5 stores 6
            /// and an input of 4 stores 4. There is no lower bound.
            /// </summary>
            internal void SetDistanceToPrevious(double value)
            {
                if (value > SpanContext.SpanData.BayLength)
                {
                    LoadForce.DistanceToPrevious = SpanContext.SpanData.BayLength;
                }
                else
                {
                    LoadForce.DistanceToPrevious = value;
                }
                SpanContext.ViewModel.RaisePropertiesChanged(Instances.StringTable.DecodeString(16583));
            }
        }

        private sealed partial class LengthUpdateContext
        {
            public WindZone WindZone;
            public SameSpanViewModel ViewModel;

            public string PropertyName;

            public LengthUpdateContext()
            {
            }

            /// <summary>
            /// Negative zone values are ignored. The notification uses the captured PropertyName,
            /// so it must be set before this runs.
            /// </summary>
            internal void SetWindZoneValue(double value)
            {
                if (value >= 0.0)
                {
                    WindZone.Value = value;
                }
                ViewModel.RaisePropertiesChanged(PropertyName);
            }
        }
    }
}
