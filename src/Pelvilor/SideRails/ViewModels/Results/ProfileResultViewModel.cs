/*
 * Wraps one ProfileResult calculation result as a bindable table row, holding its check,
 * deflection, weight and fire-resistance values in fields behind change-notifying properties.
 * SetModel copies values in from a model without raising notifications, and GetModel writes a
 * subset back into that same model instance. Rows share an IReportSettingsBehavior owner whose
 * PresentedResults list holds the sibling rows. Setting ToReport to true clears the flag on other
 * rows of the same bay type, and master-bay rows also reset the flags and report-column visibility
 * of the other rows. Derived display values such as the colour brush, the tooltips, the
 * critical-temperature text and the sleeved profile name are computed on each read, and setters
 * re-raise them when an input they read changes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.Common.Converters;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Profiles;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources.Properties;

namespace Pelvilor.SideRails.ViewModels.Results
{
    /// <summary>
    /// Each instance is one row. Owner must be supplied through the three-argument constructor
    /// before ToReport is changed or ToReportVisibility is read for a non-master bay, because those
    /// members dereference Owner.
    /// </summary>
    public class ProfileResultViewModel : ViewModelBase
    {
        /// <summary>
        /// Rows of this bay type get the master form of the sleeved profile name and always show
        /// the report column; the comparison is made with Equals throughout.
        /// </summary>
        internal const BayType MasterTypeForReport = BayType.Master;
        /// <summary>
        /// Lazily created shared placeholder row returned by Invisible.
        /// </summary>
        private static ProfileResultViewModel invisible;
        
        /// <summary>
        /// Backing field of ToReport. Other rows in the owner's list write it directly, which
        /// clears their flag without running the setter and its side effects.
        /// </summary>
        private bool reported;
        private int bay;
        private BayType bayType;
        private int index;
        private bool isEnabled;
        private bool isVisible;
        private string profileSleeved;
        private CountryCode countryCode;

        public ProfileResultViewModel(int index)
        {
            Index = index;
            // Both flags go through their setters, so a change notification is raised for each
            // even during construction.
            IsEnabled = IsVisible = true;
        }

        public ProfileResultViewModel(int index, IReportSettingsBehavior owner, bool toReport) : this(index)
        {
            // The initial report flag goes straight into the field, so no owner callbacks or
            // same-bay-type clearing run at construction.
            Owner = owner;
            reported = toReport;
        }

        /// <summary>
        /// The placeholder has index -1 and IsVisible false. It is created on first access, reused
        /// afterwards, and has no owner.
        /// </summary>
        public static ProfileResultViewModel Invisible => invisible ?? (invisible = new ProfileResultViewModel(-1) { IsVisible = false });

        /// <summary>The bay number.</summary>
        public int Bay
        {
            get => bay;
            set
            {
                // A same-value assignment returns early so no notification is raised; the other
                // setters below follow this pattern.
                if (bay == value)
                    return;
                bay = value;
                RaisePropertyChanged(() => Bay);
            }
        }

        /// <summary>Bay type.</summary>
        public BayType BayType
        {
            get => bayType;
            set
            {
                if (bayType == value)
                    return;
                bayType = value;
                // ToReportVisibility and ProfileSleeved both read BayType, so their bindings are
                // refreshed along with BayType itself.
                RaisePropertyChanged(() => ToReportVisibility);
                RaisePropertyChanged(() => ProfileSleeved);
                RaisePropertyChanged(() => BayType);
            }
        }

        /// <summary>Color according to a status.</summary>
        /// <returns>Current color.</returns>
        public Brush ColorBrush => Status ? Brushes.DarkGreen : Brushes.Red;

        /// <summary>
        /// Row position value; the Invisible placeholder uses -1.
        /// </summary>
        public int Index
        {
            get => index;
            set
            {
                if (index == value)
                    return;
                index = value;
                RaisePropertyChanged(() => Index);
            }
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public bool IsVisible
        {
            get => isVisible;
            set
            {
                if (isVisible == value)
                    return;
                isVisible = value;
                RaisePropertyChanged(() => IsVisible);
            }
        }

        /// <summary>Returns a tooltip.</summary>
        /// <returns>Current tooltip.</returns>
        public string Tooltip
        {
            get
            {
                // Check is compared with IsEqual against two specific values: 1000 selects the
                // slenderness tooltip, 100000 selects the normal-force tooltip, and any other
                // value gives no tooltip.
                if (Check.IsEqual(1000))
                    return Resources.Properties.Resources.SS_SlendernessProblemTT;
                if (Check.IsEqual(100000))
                    return Resources.Properties.Resources.SS_MaxNormalForceExceededTT;
                return null;
            }
        }

        /// <summary>Returns a critical temperature.</summary>
        /// <returns>Current critical temperature.</returns>
        public string CheckCriticalTemperature
        {
            get
            {
                // Without fire-resistance data the column shows an empty string.
                if (FireResistance == null)
                    return "";

                // For the critical-temperature method the code picks a value and a ratio from the
                // download and uplift times, then chooses between that formatted value and the
                // section effect.
                if (FireResistance.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    double criticalTemperature = 0;
                    double factor = 0;
                    // The required resistance time comes from the fire-resistance type and is
                    // divided by the chosen time(s) to form the ratio.
                    var resistanceTime = FireResistance.FireResistanceType.GetResistanceTime();
                    // A time below 1 counts as absent, so the other direction supplies both value
                    // and ratio. For example, FR_timeUplift 0, FR_timeDownLoad 30 and a resistance
                    // time of 60 give criticalTemperature 30 and factor 2.
                    if (FireResistance.FR_timeUplift < 1)
                    {
                        criticalTemperature = FireResistance.FR_timeDownLoad;
                        factor = resistanceTime / FireResistance.FR_timeDownLoad;
                    }
                    else if (FireResistance.FR_timeDownLoad < 1)
                    {
                        criticalTemperature = FireResistance.FR_timeUplift;
                        factor = resistanceTime / FireResistance.FR_timeUplift;
                    }
                    else
                    {
                        // With both directions present, the smaller time is shown and the larger
                        // ratio is kept. For example, times 40 and 50 with a resistance time of 30
                        // give 40 and factor max(0.75, 0.6) = 0.75.
                        criticalTemperature = MathHelper.Min(FireResistance.FR_timeDownLoad, FireResistance.FR_timeUplift);
                        factor = MathHelper.Max(resistanceTime / FireResistance.FR_timeDownLoad, resistanceTime / FireResistance.FR_timeUplift);
                    }

                    // The section effect is the larger of C4D and C4U taken from the
                    // fire-resistance result, not from this row. An effect of exactly 1000
                    // short-circuits to a dash.
                    double maxSectionEffect = MathHelper.Max(FireResistance.ProfileResult.C4D, FireResistance.ProfileResult.C4U);
                    if (maxSectionEffect.IsEqual(1E+3))
                        return "-";

                    // Both values are scaled by 1000 and rounded before comparing, so ratios up to
                    // about 1.0005 still pass. For example, factor 1.0004 gives 1000.4, which
                    // rounds to 1000 and passes.
                    bool validDownload = Math.Round(factor * 1E+3) <= 1E+3;
                    bool validUplift = Math.Round(maxSectionEffect * 1E+3) <= 1E+3;

                    // The chosen critical value is formatted by TimeMinuteValueConverter with no
                    // parameter or culture.
                    string ret = (string)new TimeMinuteValueConverter().Convert(criticalTemperature, typeof(double), null, null);
                    // A failed download ratio returns the formatted value whatever the section
                    // effect is; factor 2 from the example above shows 30 formatted.
                    if (!validDownload)
                        return ret;

                    if (validDownload && validUplift)
                        return ret;

                    // Only when the ratio passes but the section effect is over the limit is the
                    // effect itself shown, formatted by CheckValueConverter. For example, C4D 1.2
                    // would be displayed as that check value.
                    if (!validUplift)
                        return (string)new CheckValueConverter().Convert(maxSectionEffect, typeof(double), null, null);

                    return "";
                }

                // Other fire-resistance methods show the fire result's Check value formatted as a
                // check.
                return (string)new CheckValueConverter().Convert(FireResistance.ProfileResult.Check, typeof(double), null, null);
            }
        }

        /// <summary>
        /// Joins the criterion resource, the download criterion number from model and its download
        /// combination info. It reads model directly, so SetModel must have been called first.
        /// </summary>
        public string TooltipDownload => Resources.Properties.Resources.VS_Criterium + $" C{model.GetDownloadCrit()}" + model.CombinationInfoDownLoad();

        /// <summary>
        /// Uplift counterpart of TooltipDownload, with the same reliance on model.
        /// </summary>
        public string TooltipUplift => Resources.Properties.Resources.VS_Criterium + $" C{model.GetUpliftCrit()}"+ model.CombinationInfoUplift();
        /// <summary>
        /// Uplift combination info is used only when the fire result's UpliftCheck is strictly
        /// greater than its DownloadCheck: 0.9 against 0.7 picks uplift, and a tie picks download.
        /// If model or FireResistance is null, the lifted comparison is false and the
        /// null-conditional chain yields null, leaving only the criterion text and
        /// CritFireResistance.
        /// </summary>
        public string TooltipCheckCriticalTemperature => model?.FireResistance?.ProfileResult.UpliftCheck > model?.FireResistance?.ProfileResult.DownloadCheck ? Resources.Properties.Resources.VS_Criterium + $" C{CritFireResistance}" + model?.FireResistance?.ProfileResult.CombinationInfoUplift() : Resources.Properties.Resources.VS_Criterium + $" C{CritFireResistance}" + model?.FireResistance?.ProfileResult.CombinationInfoDownLoad();


        /// <summary>Indicate when the profile is reported.</summary>
        public bool ToReport
        {
            get => reported;
            set
            {
                if (reported == value)
                    return;

                // Turning reporting on first passes this row to Owner.AlignAllProfiles, unless the
                // owner uses a custom report.
                if (value)
                {
                    if (!Owner.IsCustomReport())
                    {
                        Owner.AlignAllProfiles(this);
                    }

                    // there cannot be two profiles with a same bay type set to report
                    var found = Owner.PresentedResults.Where(i => i.BayType == BayType && i != this);
                    // Same-bay-type rows are cleared through the field, so their setters do not
                    // run recursively; their bindings are notified in the loop near the end.
                    foreach (var r in found)
                    {
                        r.reported = false;
                    }
                }

                // The flag is stored only after the others are cleared, so by the time
                // notifications go out, the other rows of this bay type already read false.
                Set(() => ToReport, ref reported, value);

                // For master rows this block runs whether the flag was turned on or off.
                if (BayType.Equals(MasterTypeForReport))
                {
                    // the visibility of ToReportVisibility depends on a selected profile in Master.
                    // If we set a master profile to report, we need to set the visibility of ToReportVisibility
                    // of all profiles in the table other than master to be not-visible in the report.

                    if (!Owner.IsCustomReport())
                    {
                        // Outside custom reports, changing a master row's flag in either direction
                        // clears the flag on every non-master row.
                        var otherThanMaster = Owner.PresentedResults.Where(i => i.BayType != BayType);
                        foreach (var r in otherThanMaster)
                        {
                            r.reported = false;
                        }
                    }

                    var results =Owner.PresentedResults;
                    foreach (var r in results)
                    {
                        // ToReportVisibility is re-raised on every presented row, including this
                        // one.
                        r.RaisePropertyChanged(() => ToReportVisibility);
                    }
                }

             
                // Weight is recomputed only after all flags have changed, so it reads the final
                // set of reported rows.
                Owner.UpdateWeight();
                
                // Rows cleared through the field above get their ToReport notification here. Every
                // other row is notified, including rows whose flag did not change.
                foreach (var r in Owner.PresentedResults.Where(i => i != this))
                {
                    r.RaisePropertyChanged(() => ToReport);
                }
                
                // The owner is refreshed last, after flags, visibility, weight and notifications
                // are all settled.
                Owner.Refresh();
            }
        }

        /// <summary>Provides the visibility of Sleeved column according to the fact that the profile is in Master type bay.</summary>
        /// <returns>Visibility if in master type or the Sleeved column should not be shown.</returns>
        public Visibility ToReportVisibility
        {
            get
            {
                // Master-bay rows always show the report control. Other rows show it only in a
                // custom report and are otherwise Hidden, which in WPF keeps their layout space.
                if (BayType.Equals(MasterTypeForReport)) //profile presented in the master type bay should be reported
                    return Visibility.Visible;
                return Owner.IsCustomReport() ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>Provides the sleeved profile name.</summary>
        /// <returns>Profile name.</returns>
        public string ProfileSleeved
        {
            get
            {
                // Each read recomputes the name from Profile, the master-bay flag and CountryCode
                // and overwrites the field, so a value given to the setter lasts only until the
                // next read.
                profileSleeved = Profile.GetProfileSleeved(BayType.Equals(MasterTypeForReport), CountryCode);
               return profileSleeved;
            }
            set
            {
                if (string.Equals(profileSleeved, value, StringComparison.Ordinal))
                    return;
                profileSleeved = value;
                RaisePropertyChanged(() => ProfileSleeved);
            }
        }

        /// <summary>
        /// Get-only, so the constructor fixes it. It is null for rows made with the index-only
        /// constructor and for Invisible.
        /// </summary>
        internal IReportSettingsBehavior Owner
        {
           get;
        }

        public CountryCode CountryCode
        {
            get => countryCode;
            // Settable only within the assembly. ProfileSleeved is re-raised because its name
            // depends on the country code.
            internal set
            {
                if (countryCode == value)
                    return;
                countryCode = value;
                RaisePropertyChanged(() => ProfileSleeved);
                RaisePropertyChanged(() => CountryCode);
            }
        }

        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            // Returns no error for any property name or index.
            return null;
        }


        private static readonly bool talvedex = CommandLineArgs.Contains("talvedex");


        public double C1D
        {
            get => c1D;
            set
            {
                // The guard uses ==, so a NaN value never compares equal and always passes it. Set
                // stores the value, and RaisePropertyChanged then notifies by name; the numeric
                // properties below repeat this shape.
                if (c1D == value)
                    return;
                Set(() => C1D, ref c1D, value);
                RaisePropertyChanged(() => C1D);
            }
        }

        public double C1U
        {
            get => c1U;
            set
            {
                if (c1U == value)
                    return;
                Set(() => C1U, ref c1U, value);
                RaisePropertyChanged(() => C1U);
            }
        }

        public double C2D
        {
            get => c2D;
            set
            {
                if (c2D == value)
                    return;
                Set(() => C2D, ref c2D, value);
                RaisePropertyChanged(() => C2D);
            }
        }

        public double C2U
        {
            get => c2U;
            set
            {
                if (c2U == value)
                    return;
                Set(() => C2U, ref c2U, value);
                RaisePropertyChanged(() => C2U);
            }
        }

        public double C3D
        {
            get => c3D;
            set
            {
                if (c3D == value)
                    return;
                Set(() => C3D, ref c3D, value);
                RaisePropertyChanged(() => C3D);
            }
        }

        public double C3U
        {
            get => c3U;
            set
            {
                if (c3U == value)
                    return;
                Set(() => C3U, ref c3U, value);
                RaisePropertyChanged(() => C3U);
            }
        }

        public double C4D
        {
            get => c4D;
            set
            {
                if (c4D == value)
                    return;
                Set(() => C4D, ref c4D, value);
                RaisePropertyChanged(() => C4D);
            }
        }

        public double C4U
        {
            get => c4U;
            set
            {
                if (c4U == value)
                    return;
                Set(() => C4U, ref c4U, value);
                RaisePropertyChanged(() => C4U);
            }
        }

        public double C5D
        {
            get => c5D;
            set
            {
                if (c5D == value)
                    return;
                Set(() => C5D, ref c5D, value);
                RaisePropertyChanged(() => C5D);
            }
        }

        public double C5U
        {
            get => c5U;
            set
            {
                if (c5U == value)
                    return;
                Set(() => C5U, ref c5U, value);
                RaisePropertyChanged(() => C5U);
            }
        }

        public double C6D
        {
            get => c6D;
            set
            {
                if (c6D == value)
                    return;
                Set(() => C6D, ref c6D, value);
                RaisePropertyChanged(() => C6D);
            }
        }

        public double C6U
        {
            get => c6U;
            set
            {
                if (c6U == value)
                    return;
                Set(() => C6U, ref c6U, value);
                RaisePropertyChanged(() => C6U);
            }
        }

        public double C7D
        {
            get => c7D;
            set
            {
                if (c7D == value)
                    return;
                Set(() => C7D, ref c7D, value);
                RaisePropertyChanged(() => C7D);
            }
        }

        public double C7U
        {
            get => c7U;
            set
            {
                if (c7U == value)
                    return;
                Set(() => C7U, ref c7U, value);
                RaisePropertyChanged(() => C7U);
            }
        }

        public int Color
        {
            get => color;
            set
            {
                if (color == value)
                    return;
                Set(() => Color, ref color, value);
                RaisePropertyChanged(() => Color);
            }
        }

        public double Deflection
        {
            get => deflection;
            set
            {
                if (deflection == value)
                    return;
                Set(() => Deflection, ref deflection, value);
                RaisePropertyChanged(() => Deflection);
            }
        }

        public double Deflection2
        {
            get => deflection2;
            set
            {
                if (deflection2 == value)
                    return;
                Set(() => Deflection2, ref deflection2, value);
                RaisePropertyChanged(() => Deflection2);
            }
        }

        public double DeflectionD
        {
            get => deflectionD;
            set
            {
                if (deflectionD == value)
                    return;
                Set(() => DeflectionD, ref deflectionD, value);
                RaisePropertyChanged(() => DeflectionD);
            }
        }

        public double DeflectionCheck
        {
            get => deflectionCheck;
            set
            {
                if (deflectionCheck == value)
                    return;
                Set(() => DeflectionCheck, ref deflectionCheck, value);
                RaisePropertyChanged(() => DeflectionCheck);
            }
        }

        public double DeflectionU
        {
            get => deflectionU;
            set
            {
                if (deflectionU == value)
                    return;
                Set(() => DeflectionU, ref deflectionU, value);
                RaisePropertyChanged(() => DeflectionU);
            }
        }

        public double DownloadCheck
        {
            get => downloadCheck;
            set
            {
                if (downloadCheck == value)
                    return;
                Set(() => DownloadCheck, ref downloadCheck, value);
                RaisePropertyChanged(() => DownloadCheck);
            }
        }

        public double Check
        {
            get => check;
            set
            {
                if (check == value)
                    return;
                Set(() => Check, ref check, value);
                // Tooltip is derived from Check, so it is re-raised with it.
                RaisePropertyChanged(() => Tooltip);
                RaisePropertyChanged(() => Check);
            }
        }

        public double LimitDeflection2
        {
            get => limitDeflection2;
            set
            {
                if (limitDeflection2 == value)
                    return;
                Set(() => LimitDeflection2, ref limitDeflection2, value);
                RaisePropertyChanged(() => LimitDeflection2);
            }
        }

        public double LimitDeflectionD
        {
            get => limitDeflectionD;
            set
            {
                if (limitDeflectionD == value)
                    return;
                Set(() => LimitDeflectionD, ref limitDeflectionD, value);
                RaisePropertyChanged(() => LimitDeflectionD);
            }
        }

        public double LimitDeflectionU
        {
            get => limitDeflectionU;
            set
            {
                if (limitDeflectionU == value)
                    return;
                Set(() => LimitDeflectionU, ref limitDeflectionU, value);
                RaisePropertyChanged(() => LimitDeflectionU);
            }
        }

        public string Name
        {
            get => name;
            set
            {
                // Strings compare ordinally, so a change of letter case alone counts as a change.
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;
                Set(() => Name, ref name, value);
                RaisePropertyChanged(() => Name);
            }
        }

        public string Profile
        {
            get => profile;
            set
            {
                if (string.Equals(profile, value, StringComparison.Ordinal))
                    return;

                Set(() => Profile, ref profile, value);
                // ProfileSleeved is derived from Profile and is re-raised with it.
                RaisePropertyChanged(() => ProfileSleeved);
                RaisePropertyChanged(() => Profile);
            }
        }

        public ProfileType ProfileType
        {
            get => profileType;
            set
            {
                if (profileType == value)
                    return;
                Set(() => ProfileType, ref profileType, value);
                RaisePropertyChanged(() => ProfileType);
            }
        }

        public double ProfileHeight
        {
            get => profileHeight;
            set
            {
                if (profileHeight == value)
                    return;
                Set(() => ProfileHeight, ref profileHeight, value);
                RaisePropertyChanged(() => ProfileHeight);
            }
        }

        public double LoadWidth
        {
            get => loadWidth;
            set
            {
                if (loadWidth == value)
                    return;
                Set(() => LoadWidth, ref loadWidth, value);
                RaisePropertyChanged(() => LoadWidth);
            }
        }

        public bool Status
        {
            get => status;
            set
            {
                if (status == value)
                    return;
                Set(() => Status, ref status, value);
                // ColorBrush is dark green for true and red for false, so it is re-raised with
                // Status.
                RaisePropertyChanged(() => ColorBrush);
                RaisePropertyChanged(() => Status);
            }
        }

        public int StrutsCount
        {
            get => strutsCount;
            set
            {
                if (strutsCount == value)
                    return;
                Set(() => StrutsCount, ref strutsCount, value);
                RaisePropertyChanged(() => StrutsCount);
            }
        }

        public string StrutsType
        {
            get => strutsType;
            set
            {
                if (string.Equals(strutsType, value, StringComparison.Ordinal))
                    return;
                Set(() => StrutsType, ref strutsType, value);
                RaisePropertyChanged(() => StrutsType);
            }
        }

        public double TotalWeight
        {
            get => totalWeight;
            set
            {
                if (totalWeight == value)
                    return;
                Set(() => TotalWeight, ref totalWeight, value);
                RaisePropertyChanged(() => TotalWeight);
            }
        }

        public double UlsCheck
        {
            get => ulsCheck;
            set
            {
                if (ulsCheck == value)
                    return;
                Set(() => UlsCheck, ref ulsCheck, value);
                RaisePropertyChanged(() => UlsCheck);
            }
        }

        public double UnitWeight
        {
            get => unitWeight;
            set
            {
                if (unitWeight == value)
                    return;
                Set(() => UnitWeight, ref unitWeight, value);
                RaisePropertyChanged(() => UnitWeight);
            }
        }

        public double UpliftCheck
        {
            get => upliftCheck;
            set
            {
                if (upliftCheck == value)
                    return;
                Set(() => UpliftCheck, ref upliftCheck, value);
                RaisePropertyChanged(() => UpliftCheck);
            }
        }

        public int CritFireResistance
        {
            get => critFireResistance;
            set
            {
                if (critFireResistance == value)
                    return;
                Set(() => CritFireResistance, ref critFireResistance, value);
                // TooltipCheckCriticalTemperature includes this number, so it is re-raised with
                // it.
                RaisePropertyChanged(() => TooltipCheckCriticalTemperature);
                RaisePropertyChanged(() => CritFireResistance);
            }
        }

        public double WebCrashCheck
        {
            get => webCrashCheck;
            set
            {
                if (webCrashCheck == value)
                    return;
                Set(() => WebCrashCheck, ref webCrashCheck, value);
                RaisePropertyChanged(() => WebCrashCheck);
            }
        }

        public double BendingCheck
        {
            get => bendingCheck;
            set
            {
                if (bendingCheck == value)
                    return;
                Set(() => BendingCheck, ref bendingCheck, value);
                RaisePropertyChanged(() => BendingCheck);
            }
        }

        public double ShearCheck
        {
            get => shearCheck;
            set
            {
                if (shearCheck == value)
                    return;
                Set(() => ShearCheck, ref shearCheck, value);
                RaisePropertyChanged(() => ShearCheck);
            }
        }

        public FireResistance FireResistance
        {
            get => fireResistance;
            set
            {
                // Uses object.Equals, so equality follows FireResistance's Equals override if it
                // has one and reference identity otherwise. CheckCriticalTemperature reads this
                // object, so it is re-raised too.
                if (Equals(fireResistance, value))
                    return;
                Set(() => FireResistance, ref fireResistance, value);
                RaisePropertyChanged(() => CheckCriticalTemperature);
                RaisePropertyChanged(() => FireResistance);
            }
        }

        /// <summary>
        /// Keeps a reference to the given model and copies every value into the backing fields. No
        /// notifications are raised, so bindings already showing the row are not told of the new
        /// values.
        /// </summary>
        public void SetModel(ProfileResult model)
        {
            // A null model is rejected before any field changes, leaving the row as it was.
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            this.model = model;
            c1D = model.C1D;
            c1U = model.C1U;
            c2D = model.C2D;
            c2U = model.C2U;
            c3D = model.C3D;
            c3U = model.C3U;
            c4D = model.C4D;
            c4U = model.C4U;
            c5D = model.C5D;
            c5U = model.C5U;
            c6D = model.C6D;
            c6U = model.C6U;
            c7D = model.C7D;
            c7U = model.C7U;
            color = model.Color;
            deflection = model.Deflection;
            deflection2 = model.Deflection2;
            deflectionD = model.DeflectionD;
            deflectionCheck = model.DeflectionCheck;
            deflectionU = model.DeflectionU;
            downloadCheck = model.DownloadCheck;
            check = model.Check;
            limitDeflection2 = model.LimitDeflection2;
            limitDeflectionD = model.LimitDeflectionD;
            limitDeflectionU = model.LimitDeflectionU;
            name = model.Name;
            profile = model.Profile;
            profileType = model.ProfileType;
            profileHeight = model.ProfileHeight;
            loadWidth = model.LoadWidth;
            status = model.Status;
            strutsCount = model.StrutsCount;
            strutsType = model.StrutsType;
            totalWeight = model.TotalWeight;
            ulsCheck = model.UlsCheck;
            unitWeight = model.UnitWeight;
            upliftCheck = model.UpliftCheck;
            webCrashCheck = model.WebCrashCheck;
            bendingCheck = model.BendingCheck;
            shearCheck = model.ShearCheck;
            critFireResistance = model.CritFireResistance; 
            fireResistance = model.FireResistance;
        }

        /// <summary>
        /// Writes back into the same instance given to SetModel, so the caller's object is
        /// modified. A fresh ProfileResult is created only when no model was ever set.
        /// </summary>
        public ProfileResult GetModel()
        {
            if (model == null)
            {
                model = new ProfileResult();
            }

            // Written back are the C1 to C7 values, colour, the deflection and limit values other
            // than Deflection, name, profile data, load width, struts and weights. Deflection, the
            // check values, Status, CritFireResistance and FireResistance keep whatever the model
            // already holds.
            model.C1D = c1D; 
            model.C1U = c1U;
            model.C2D = c2D;
            model.C2U = c2U;
            model.C3D = c3D;
            model.C3U = c3U;
            model.C4D = c4D;
            model.C4U = c4U;
            model.C5D = c5D;
            model.C5U = c5U;
            model.C6D = c6D;
            model.C6U = c6U;
            model.C7D = c7D;
            model.C7U = c7U;
            model.Color = color;
            model.Deflection2 = deflection2;
            model.DeflectionD = deflectionD;
            model.DeflectionCheck = deflectionCheck;
            model.DeflectionU = deflectionU;
            model.LimitDeflection2 = limitDeflection2;
            model.LimitDeflectionD = limitDeflectionD;
            model.LimitDeflectionU = limitDeflectionU;
            model.Name = name;
            model.Profile = profile;
            model.ProfileType = profileType;
            model.ProfileHeight = profileHeight;
            model.LoadWidth = loadWidth;
            model.StrutsCount = strutsCount;
            model.StrutsType = strutsType;
            model.TotalWeight = totalWeight;
            model.UnitWeight = unitWeight;
            return model;
        }

        /// <summary>
        /// Model last given to SetModel or created by GetModel; the three criterion tooltips read
        /// from it.
        /// </summary>
        private ProfileResult model;
        private double c1D;
        private double c1U;
        private double c2D;
        private double c2U;
        private double c3D;
        private double c3U;
        private double c4D;
        private double c4U;
        private double c5D;
        private double c5U;
        private double c6D;
        private double c6U;
        private double c7D;
        private double c7U;
        private int color;
        private double deflection;
        private double deflection2;
        private double deflectionD;
        private double deflectionCheck;
        private double deflectionU;
        private double downloadCheck;
        private double check;
        private double limitDeflection2;
        private double limitDeflectionD;
        private double limitDeflectionU;
        private string name;
        private string profile;
        private ProfileType profileType;
        private double profileHeight;
        private double loadWidth;
        private bool status;
        private int strutsCount;
        private string strutsType;
        private double totalWeight;
        private double ulsCheck;
        private double unitWeight;
        private double upliftCheck;
        private int critFireResistance;
        private double webCrashCheck;
        private double bendingCheck;
        private double shearCheck;
        private FireResistance fireResistance;
    }
}
