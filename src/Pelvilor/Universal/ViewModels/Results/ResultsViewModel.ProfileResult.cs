/*
 * Wraps one profile result for a results grid. SetModel copies a ProfileResult's values into
 * backing fields and keeps the model, the properties expose those values with change
 * notifications, and GetModel writes a subset back into the same model. Read-only properties such
 * as colours, texts, tooltips and visibility are derived from the stored values, and each setter
 * that feeds one also raises a change for it. ToReport works with the owner's PresentedResults so
 * that report marks stay exclusive per bay type, with extra rules for the master column type. The
 * model reference, the owner and the reported field are the state these paths share.
 */
using CI;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Profiles;
using static Pelvilor.Common.UnitConverters;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources.Properties;
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using Pelvilor.Common.Converters;

namespace Pelvilor.Universal.ViewModels.Results;

/// <summary>
/// Every setter returns early when the value is unchanged, so notifications fire only on real
/// changes. Setters that feed a derived property raise that derived name before their own dc name,
/// so bindings on the derived text, brush or tooltip re-read it.
/// </summary>
public class ProfileResultViewModel : ViewModelBase {
    #region Constants

    /// <summary>
    /// ToReport and ToReportVisibility treat items of this bay type specially: they are always
    /// shown as reportable, and marking one can clear marks on every other bay type.
    /// </summary>
    internal const BayType MasterTypeForReport = BayType.ColumnStandard;

    #endregion Constants

    #region Static Fields

    /// <summary>
    /// Backing field for the shared Invisible placeholder; it stays null until the first read of
    /// Invisible.
    /// </summary>
    static ProfileResultViewModel invisible;

    #endregion Static Fields

    #region Fields

    /// <summary>
    /// An empty or null value makes Member fall back to a name built from Bay.
    /// </summary>
    string member;
    /// <summary>
    /// Backing field for ToReport. Other instances write it directly, without going through the
    /// setter, to clear their marks when one item becomes the reported one.
    /// </summary>
    bool reported;
    int
        bay,
        bayId;

    string bayLayer;
    BayType bayType;
    bool doubleProfile;
    int index;
    bool isEnabled,
         isVisible;

    double length;
    int level;
    bool selectedFirstSecondary;
    ProfileResult model;

    /// <summary>
    /// The fourteen C fields hold the down and up values of checks 1 to 7. SetModel fills all of
    /// them and GetModel writes all of them back.
    /// </summary>
    double c1D;
    double c1U;
    double c2D;
    double c2U;
    double c3D;
    double c3U;
    double c4D;
    double c4U;
    double c5D;
    double c5U;
    double c6D;
    double c6U;
    double c7D;
    double c7U;

    int color;
    double deflection;
    double deflection2;
    double deflectionD;
    double deflectionCheck;
    double deflectionU;
    double downloadCheck;
    double check;
    double limitDeflection2;
    double limitDeflectionD;
    double limitDeflectionU;
    string name;
    string profile;
    ProfileType profileType;
    double profileHeight;
    double loadWidth;
    bool status;
    int strutsCount;
    string strutsType;
    double totalWeight;
    double ulsCheck;
    double unitWeight;
    double upliftCheck;
    int critFireResistance;
    double webCrashCheck;
    double bendingCheck;
    double shearCheck;
    FireResistance fireResistance;
    double connectionCheck;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// New items start enabled and visible. Owner is left null here, but the ToReport setter and
    /// ToReportVisibility for non-master bay types read Owner, so those members need the other
    /// constructor.
    /// </summary>
    public ProfileResultViewModel(int index) {
        Index = index;

        IsEnabled = IsVisible = true;
    }

    /// <summary>
    /// The initial mark is written straight to the field, so none of the exclusivity, weight update
    /// or refresh logic in the ToReport setter runs during construction.
    /// </summary>
    public ProfileResultViewModel(int index, IReportSettingsBehavior owner, bool toReport)
        : this(index) {
        Owner = owner;

        reported = toReport;
    }

    #endregion Constructors

    #region Public Properties

    /// <summary>
    /// One hidden instance with index -1 is created on first read and returned on every later read,
    /// so all callers share the same object.
    /// </summary>
    public static ProfileResultViewModel Invisible {
        get {
            invisible ??= new ProfileResultViewModel(-1) {
                IsVisible = false
            };

            return invisible;
        }
    }

    /// <summary>
    /// A new 30 % opacity light-gray brush is built on each read while SelectedFirstSecondary is
    /// set. Otherwise the shared transparent brush is returned.
    /// </summary>
    public Brush BackgroundItem {
        get {
            if (SelectedFirstSecondary) {
                return new SolidColorBrush(Colors.LightGray) {
                    Opacity = 0.3
                };
            }

            return Brushes.Transparent;
        }
    }

    /// <summary>
    /// Member is raised as well because its getter falls back to "P" + Bay when no explicit member
    /// name is set.
    /// </summary>
    public int Bay {
        get { return bay; }
        set {
            if (bay == value) {
                return;
            }

            bay = value;

            RaisePropertyChanged(dc.Member);
            RaisePropertyChanged(dc.Bay);
        }
    }

    public int BayId {
        get { return bayId; }
        internal set {
            if (bayId == value) {
                return;
            }

            bayId = value;

            RaisePropertyChanged(dc.BayId);
        }
    }

    public string BayLayer {
        get { return bayLayer; }
        set {
            if (string.Equals(bayLayer, value, StringComparison.Ordinal)) {
                return;
            }

            bayLayer = value;

            RaisePropertyChanged(dc.BayLayer);
        }
    }

    /// <summary>
    /// ToReportVisibility depends on BayType, so it is raised before BayType itself.
    /// </summary>
    public BayType BayType {
        get { return bayType; }
        set {
            if (bayType == value) {
                return;
            }

            bayType = value;

            RaisePropertyChanged(dc.ToReportVisibility);
            RaisePropertyChanged(dc.BayType);
        }
    }

    public bool DoubleProfile {
        get { return doubleProfile; }
        set {
            if (doubleProfile == value) {
                return;
            }

            doubleProfile = value;

            RaisePropertyChanged(dc.DoubleProfileText);
            RaisePropertyChanged(dc.DoubleProfile);
        }
    }

    /// <summary>
    /// Maps the flag to one of two localized strings: Doubled when set, Simple otherwise.
    /// </summary>
    public string DoubleProfileText {
        get {
            if (!DoubleProfile)
                return Resources.Properties.Resources.Simple;

            return Resources.Properties.Resources.Doubled;
        }
    }

    /// <summary>
    /// A failed Status shows red and a passed one dark green. Status raises ColorBrush so this
    /// stays current.
    /// </summary>
    public Brush ColorBrush {
        get {
            if (!Status)
                return Brushes.Red;

            return Brushes.DarkGreen;
        }
    }

    /// <summary>
    /// Returns "-" when the check is at or above 1000. Otherwise the deflection is formatted
    /// through DeflectConverter and the check is shown as a whole percentage. For example, a check
    /// of 0.456 gives Math.Round(45.6) = 46, so the text is "&lt;deflection&gt; (46%)".
    /// </summary>
    public string DeflectionPresentationCheck {
        get {
            var check = DeflectionCheck;
            if (check.IsGreaterOrEqual(1000d))
                return "-";

            var deflectionStr = DeflectConverter.Convert(Deflection, typeof(string), "default", null);
            var deflectionWithPercents = Math.Round(check * 100, 0);

            return $"{deflectionStr} ({deflectionWithPercents}%)";
        }
    }

    /// <summary>
    /// Returns an empty string without fire resistance data. For the critical temperature method it
    /// compares fire times against the required resistance time. For any other method it formats
    /// the nested result's Check through CheckValueConverter.
    /// </summary>
    public string CheckCriticalTemperature {
        get {
            if (FireResistance == null)
                return "";
            if (FireResistance.FireResistanceMethod == FireResistanceMethod.CriticalTemperature) {
                var resistanceTime = FireResistance.FireResistanceType.GetResistanceTime();
                double value;
                double indicator;
                // With an uplift time below 1, only the download time counts. Otherwise the
                // shorter time is shown and the larger ratio is tested. Example: required time 30,
                // download 60, uplift 45 gives value 45 and indicator max(0.5, 0.667) = 0.667.
                if (FireResistance.FR_timeUplift < 1) {
                    value = FireResistance.FR_timeDownLoad;
                    indicator = resistanceTime / FireResistance.FR_timeDownLoad;
                } else {
                    value = MathHelper.Min(FireResistance.FR_timeDownLoad, FireResistance.FR_timeUplift);
                    indicator = MathHelper.Max(resistanceTime / FireResistance.FR_timeDownLoad,
                        resistanceTime / FireResistance.FR_timeUplift);
                }

                // The governing C4 check is the larger of the nested result's down and up values.
                // An exact 1000 yields "-" before any time is formatted.
                var check = MathHelper.Max(FireResistance.ProfileResult.C4D, FireResistance.ProfileResult.C4U);

                if (check.IsEqual(1000d))
                    return "-";
                // Both ratios are rounded to three decimals before being compared with 1. The time
                // is shown when the time ratio exceeds 1 or the C4 check is at most 1; the C4
                // check value is shown only when the time ratio passes and the C4 check exceeds 1.
                var isLessTresholdC4U1 = Math.Round(indicator * 1000d) <= 1000d;
                var isLessTresholdC4U = Math.Round(check * 1000d) <= 1000d;
                // Example: an indicator of 0.667 rounds to 667, and a C4 check of 0.8 rounds to
                // 800; both are within 1000, so the time text is returned. With a C4 check of 1.2
                // (1200), the check value text is returned instead.
                var timeStr = (string)new TimeMinuteValueConverter().Convert(value, typeof(double), null, null);
                if (isLessTresholdC4U1 == false)
                    return timeStr;
                if (isLessTresholdC4U)
                    return timeStr;
                return (string)new CheckValueConverter().Convert(check, typeof(double), null, null);
            }
            // Methods other than critical temperature show the nested result's overall Check,
            // formatted like any other check value.
            return (string)new CheckValueConverter().Convert(FireResistance.ProfileResult.Check, typeof(double), null, null);
        }
    }

    public int Index {
        get { return index; }
        set {
            if (index == value) {
                return;
            }

            index = value;

            RaisePropertyChanged(dc.Index);
        }
    }

    public bool IsEnabled {
        get { return isEnabled; }
        set {
            if (isEnabled == value) {
                return;
            }

            isEnabled = value;

            RaisePropertyChanged(dc.IsEnabled);
        }
    }

    public bool IsVisible {
        get { return isVisible; }
        set {
            if (isVisible == value) {
                return;
            }

            isVisible = value;

            RaisePropertyChanged(dc.IsVisible);
        }
    }

    public double Length {
        get { return length; }
        set {
            if (length == value) {
                return;
            }

            length = value;

            RaisePropertyChanged(dc.Length);
        }
    }

    public int Level {
        get { return level; }
        internal set {
            if (level == value) {
                return;
            }

            level = value;

            RaisePropertyChanged(dc.Level);
        }
    }

    /// <summary>
    /// Example: with no member name set and Bay 3, the getter returns "P3". Setting null or an
    /// empty string brings that fallback back.
    /// </summary>
    public string Member {
        get {
            if (string.IsNullOrEmpty(member)) {
                return "P" + Bay;
            }

            return member;
        }
        set {
            if (string.Equals(member, value, StringComparison.Ordinal)) {
                return;
            }

            member = value;

            RaisePropertyChanged(dc.Member);
        }
    }

    /// <summary>
    /// Set only by the second constructor. It supplies the list of sibling results and the report,
    /// weight and refresh operations that ToReport uses.
    /// </summary>
    internal IReportSettingsBehavior Owner { get; }

    /// <summary>
    /// BackgroundItem depends on this flag, so it is raised as well.
    /// </summary>
    public bool SelectedFirstSecondary {
        get { return selectedFirstSecondary; }
        internal set {
            if (selectedFirstSecondary == value) {
                return;
            }

            selectedFirstSecondary = value;

            RaisePropertyChanged(dc.BackgroundItem);
            RaisePropertyChanged(dc.SelectedFirstSecondary);
        }
    }

    /// <summary>
    /// Exact check values of 1000 and 100000 select their own localized tooltips. Any other value
    /// gives no tooltip.
    /// </summary>
    public string Tooltip {
        get {
            if (Check.IsEqual(1000d)) {
                return Resources.Properties.Resources.SS_SlendernessProblemTT;
            }

            if (Check.IsEqual(100000d)) {
                return Resources.Properties.Resources.SS_MaxNormalForceExceededTT;
            }

            return null;
        }
    }

    /// <summary>
    /// Reads criterion and combination info from the stored model rather than from this object's
    /// fields, so it needs SetModel or GetModel to have set a model first.
    /// </summary>
    public string TooltipDownload {
        get {
            return
                $"{Resources.Properties.Resources.VS_Criterium} C{model.GetDownloadCrit()}{model.CombinationInfoDownLoad()}";
        }
    }

    /// <summary>
    /// Compares the nested result's uplift and download checks to choose which combination info
    /// follows the criterion text. When the model or its fire resistance is null, the lifted
    /// comparison is false, so the download form is used and the combination part interpolates as
    /// empty.
    /// </summary>
    public string TooltipCheckCriticalTemperature {
        get {
            return model?.FireResistance?.ProfileResult.UpliftCheck > model?.FireResistance?.ProfileResult.DownloadCheck
             
                ? $"{Resources.Properties.Resources.VS_Criterium} C{CritFireResistance}{model?.FireResistance?.ProfileResult.CombinationInfoUplift()}" 
                : $"{Resources.Properties.Resources.VS_Criterium} C{CritFireResistance}{model?.FireResistance?.ProfileResult.CombinationInfoDownLoad()}"
            ;
        }
    }

    /// <summary>
    /// Like TooltipDownload, it reads the stored model, so it needs a model to have been set first.
    /// </summary>
    public string TooltipUplift {
        get {
            return
                $"{Resources.Properties.Resources.VS_Criterium} C{model.GetUpliftCrit()}{model.CombinationInfoUplift()}";
        }
    }

    /// <summary>
    /// Setting true first lets the owner align profiles in a standard report. It then clears the
    /// mark field of every other item with the same bay type, so only one item per type is
    /// reported. The fields are cleared directly so that no sibling setter recurses back into this
    /// logic.
    /// </summary>
    public bool ToReport {
        get { return reported; }
        set {
            if (reported == value) {
                return;
            }

            //Exclusive for any other type - counting just one report item per type
            if (value) {
                if (!Owner.IsCustomReport()) {
                    Owner.AlignAllProfiles(this);
                }
                foreach (var profile in Owner.PresentedResults.Where(i => i.BayType == BayType && !ReferenceEquals(i, this))) {
                    profile.reported = false;   
                }
            }

            // The new value is stored before the master-type pass and the sibling notifications,
            // so every binding refreshed below reads the final marks.
            Set(nameof(ToReport), ref reported, value);

            //Special for master type column - only one for scheme need to be marked 
            if (BayType == MasterTypeForReport) {
                if (!Owner.IsCustomReport()) {
                    foreach (var profile in Owner.PresentedResults.Where(i => i.BayType != BayType)) {
                        profile.reported = false;
                    }
                }
                
                foreach (var profile in Owner.PresentedResults) {
                    profile.RaisePropertyChanged(nameof(ToReportVisibility));
                }
            } 
            // Weight totals are recomputed after all marks are final. Siblings then raise
            // ToReport, since their fields may have been cleared without notification, and the
            // owner is refreshed last.
            Owner.UpdateWeight();

            foreach (var profile in Owner.PresentedResults.Where(i => !ReferenceEquals(i, this))) {
                profile.RaisePropertyChanged(nameof(ToReport));
            }

            Owner.Refresh();
        }
    }

    /// <summary>
    /// Items of the master type are always visible. Other types show the report checkbox only in a
    /// custom report.
    /// </summary>
    public Visibility ToReportVisibility {
        get {
            if (BayType == MasterTypeForReport) {
                return Visibility.Visible;
            }

            if (!Owner.IsCustomReport()) {
                return Visibility.Collapsed;   
            }

            return Visibility.Visible;
        }
    }

    #endregion Public Properties

    #region Protected Methods
    /// <summary>
    /// No property reports a validation error. Returning null for every name leaves all results
    /// valid.
    /// </summary>
    protected override PropertyError ValidateProperty(string propertyName, int index = -1) {
        return null;
    }
    #endregion Protected Methods

    #region Public Properties

    /// <summary>
    /// The C and check setters below skip unchanged values, store through Set and then raise the
    /// matching dc name.
    /// </summary>
    public double C1D {
        get { return c1D; }
        set {
            if (c1D == value) {
                return;
            }

            Set(nameof(C1D), ref c1D, value);

            RaisePropertyChanged(dc.C1D);
        }
    }

    public double C1U {
        get { return c1U; }
        set {
            if (c1U == value) {
                return;
            }

            Set(nameof(C1U), ref c1U, value);

            RaisePropertyChanged(dc.C1U);
        }
    }

    public double C2D {
        get { return c2D; }
        set {
            if (c2D == value) {
                return;
            }

            Set(nameof(C2D), ref c2D, value);

            RaisePropertyChanged(dc.C2D);
        }
    }

    public double C2U {
        get { return c2U; }
        set {
            if (c2U == value) {
                return;
            }

            Set(nameof(C2U), ref c2U, value);

            RaisePropertyChanged(dc.C2U);
        }
    }

    public double C3D {
        get { return c3D; }
        set {
            if (c3D == value) {
                return;
            }

            Set(nameof(C3D), ref c3D, value);

            RaisePropertyChanged(dc.C3D);
        }
    }

    public double C3U {
        get { return c3U; }
        set {
            if (c3U == value) {
                return;
            }

            Set(nameof(C3U), ref c3U, value);

            RaisePropertyChanged(dc.C3U);
        }
    }

    public double C4D {
        get { return c4D; }
        set {
            if (c4D == value) {
                return;
            }

            Set(nameof(C4D), ref c4D, value);

            RaisePropertyChanged(dc.C4D);
        }
    }

    public double C4U {
        get { return c4U; }
        set {
            if (c4U == value) {
                return;
            }

            Set(nameof(C4U), ref c4U, value);

            RaisePropertyChanged(dc.C4U);
        }
    }

    public double C5D {
        get { return c5D; }
        set {
            if (c5D == value) {
                return;
            }

            Set(nameof(C5D), ref c5D, value);

            RaisePropertyChanged(dc.C5D);
        }
    }

    public double C5U {
        get { return c5U; }
        set {
            if (c5U == value) {
                return;
            }

            Set(nameof(C5U), ref c5U, value);

            RaisePropertyChanged(dc.C5U);
        }
    }

    public double C6D {
        get { return c6D; }
        set {
            if (c6D == value) {
                return;
            }

            Set(nameof(C6D), ref c6D, value);

            RaisePropertyChanged(dc.C6D);
        }
    }

    public double C6U {
        get { return c6U; }
        set {
            if (c6U == value) {
                return;
            }

            Set(nameof(C6U), ref c6U, value);

            RaisePropertyChanged(dc.C6U);
        }
    }

    public double C7D {
        get { return c7D; }
        set {
            if (c7D == value) {
                return;
            }

            Set(nameof(C7D), ref c7D, value);

            RaisePropertyChanged(dc.C7D);
        }
    }

    public double C7U {
        get { return c7U; }
        set {
            if (c7U == value) {
                return;
            }

            Set(nameof(C7U), ref c7U, value);

            RaisePropertyChanged(dc.C7U);
        }
    }

    public int Color {
        get { return color; }
        set {
            if (color == value) {
                return;
            }

            Set(nameof(Color), ref color, value);

            RaisePropertyChanged(dc.Color);
        }
    }

    /// <summary>
    /// DeflectionPresentationCheck formats this value, so it is raised before Deflection.
    /// </summary>
    public double Deflection {
        get { return deflection; }
        set {
            if (deflection == value) {
                return;
            }

            Set(nameof(Deflection), ref deflection, value);

            RaisePropertyChanged(dc.DeflectionPresentationCheck);
            RaisePropertyChanged(dc.Deflection);
        }
    }

    public double Deflection2 {
        get { return deflection2; }
        set {
            if (deflection2 == value) {
                return;
            }

            Set(nameof(Deflection2), ref deflection2, value);

            RaisePropertyChanged(dc.Deflection2);
        }
    }

    public double DeflectionD {
        get { return deflectionD; }
        set {
            if (deflectionD == value) {
                return;
            }

            Set(nameof(DeflectionD), ref deflectionD, value);

            RaisePropertyChanged(dc.DeflectionD);
        }
    }

    /// <summary>
    /// The percentage and the "-" cutoff in DeflectionPresentationCheck come from this value, so
    /// that text is raised too.
    /// </summary>
    public double DeflectionCheck {
        get { return deflectionCheck; }
        set {
            if (deflectionCheck == value) {
                return;
            }

            Set(nameof(DeflectionCheck), ref deflectionCheck, value);

            RaisePropertyChanged(dc.DeflectionPresentationCheck);
            RaisePropertyChanged(dc.DeflectionCheck);
        }
    }

    public double DeflectionU {
        get { return deflectionU; }
        set {
            if (deflectionU == value) {
                return;
            }

            Set(nameof(DeflectionU), ref deflectionU, value);

            RaisePropertyChanged(dc.DeflectionU);
        }
    }

    public double DownloadCheck {
        get { return downloadCheck; }
        set {
            if (downloadCheck == value) {
                return;
            }

            Set(nameof(DownloadCheck), ref downloadCheck, value);

            RaisePropertyChanged(dc.DownloadCheck);
        }
    }

    /// <summary>
    /// Tooltip is chosen from exact Check values, so it is raised with every change.
    /// </summary>
    public double Check {
        get { return check; }
        set {
            if (check == value) {
                return;
            }

            Set(nameof(Check), ref check, value);
            RaisePropertyChanged(dc.Tooltip);
            RaisePropertyChanged(dc.Check);
        }
    }

    public double LimitDeflection2 {
        get { return limitDeflection2; }
        set {
            if (limitDeflection2 == value) {
                return;
            }

            Set(nameof(LimitDeflection2), ref limitDeflection2, value);

            RaisePropertyChanged(dc.LimitDeflection2);
        }
    }

    public double LimitDeflectionD {
        get { return limitDeflectionD; }
        set {
            if (limitDeflectionD == value) {
                return;
            }

            Set(nameof(LimitDeflectionD), ref limitDeflectionD, value);

            RaisePropertyChanged(dc.LimitDeflectionD);
        }
    }

    public double LimitDeflectionU {
        get { return limitDeflectionU; }
        set {
            if (limitDeflectionU == value) {
                return;
            }

            Set(nameof(LimitDeflectionU), ref limitDeflectionU, value);

            RaisePropertyChanged(dc.LimitDeflectionU);
        }
    }

    public string Name {
        get { return name; }
        set {
            if (string.Equals(name, value, StringComparison.Ordinal)) {
                return;
            }

            Set(nameof(Name), ref name, value);

            RaisePropertyChanged(dc.Name);
        }
    }

    public string Profile {
        get { return profile; }
        set {
            if (string.Equals(profile, value, StringComparison.Ordinal)) {
                return;
            }

            Set(nameof(Profile), ref profile, value);

            RaisePropertyChanged(dc.Profile);
        }
    }

    public ProfileType ProfileType {
        get { return profileType; }
        set {
            if (profileType == value) {
                return;
            }

            Set(nameof(ProfileType), ref profileType, value);

            RaisePropertyChanged(dc.ProfileType);
        }
    }

    public double ProfileHeight {
        get { return profileHeight; }
        set {
            if (profileHeight == value) {
                return;
            }

            Set(nameof(ProfileHeight), ref profileHeight, value);

            RaisePropertyChanged(dc.ProfileHeight);
        }
    }

    public double LoadWidth {
        get { return loadWidth; }
        set {
            if (loadWidth == value) {
                return;
            }

            Set(nameof(LoadWidth), ref loadWidth, value);

            RaisePropertyChanged(dc.LoadWidth);
        }
    }

    /// <summary>
    /// ColorBrush switches between red and dark green on this flag.
    /// </summary>
    public bool Status {
        get { return status; }
        set {
            if (status == value) {
                return;
            }

            Set(nameof(Status), ref status, value);
            RaisePropertyChanged(dc.ColorBrush);
            RaisePropertyChanged(dc.Status);
        }
    }

    public int StrutsCount {
        get { return strutsCount; }
        set {
            if (strutsCount == value) {
                return;
            }

            Set(nameof(StrutsCount), ref strutsCount, value);

            RaisePropertyChanged(dc.StrutsCount);
        }
    }

    public string StrutsType {
        get { return strutsType; }
        set {
            if (string.Equals(strutsType, value, StringComparison.Ordinal)) {
                return;
            }

            Set(nameof(StrutsType), ref strutsType, value);

            RaisePropertyChanged(dc.StrutsType);
        }
    }

    public double TotalWeight {
        get { return totalWeight; }
        set {
            if (totalWeight == value) {
                return;
            }

            Set(nameof(TotalWeight), ref totalWeight, value);

            RaisePropertyChanged(dc.TotalWeight);
        }
    }

    public double UlsCheck {
        get { return ulsCheck; }
        set {
            if (ulsCheck == value) {
                return;
            }

            Set(nameof(UlsCheck), ref ulsCheck, value);

            RaisePropertyChanged(dc.UlsCheck);
        }
    }

    public double UnitWeight {
        get { return unitWeight; }
        set {
            if (unitWeight == value) {
                return;
            }

            Set(nameof(UnitWeight), ref unitWeight, value);

            RaisePropertyChanged(dc.UnitWeight);
        }
    }

    public double UpliftCheck {
        get { return upliftCheck; }
        set {
            if (upliftCheck == value) {
                return;
            }

            Set(nameof(UpliftCheck), ref upliftCheck, value);

            RaisePropertyChanged(dc.UpliftCheck);
        }
    }

    /// <summary>
    /// The criterion number appears in TooltipCheckCriticalTemperature, so that tooltip is raised
    /// as well.
    /// </summary>
    public int CritFireResistance {
        get { return critFireResistance; }
        set {
            if (critFireResistance == value) {
                return;
            }

            Set(nameof(CritFireResistance), ref critFireResistance, value);
            RaisePropertyChanged(dc.TooltipCheckCriticalTemperature);
            RaisePropertyChanged(dc.CritFireResistance);
        }
    }

    public double WebCrashCheck {
        get { return webCrashCheck; }
        set {
            if (webCrashCheck == value) {
                return;
            }

            Set(nameof(WebCrashCheck), ref webCrashCheck, value);

            RaisePropertyChanged(dc.WebCrashCheck);
        }
    }

    public double BendingCheck {
        get { return bendingCheck; }
        set {
            if (bendingCheck == value) {
                return;
            }

            Set(nameof(BendingCheck), ref bendingCheck, value);

            RaisePropertyChanged(dc.BendingCheck);
        }
    }

    public double ShearCheck {
        get { return shearCheck; }
        set {
            if (shearCheck == value) {
                return;
            }

            Set(nameof(ShearCheck), ref shearCheck, value);

            RaisePropertyChanged(dc.ShearCheck);
        }
    }

    /// <summary>
    /// The static Equals handles null on either side, so clearing or setting fire resistance data
    /// works without a null check. CheckCriticalTemperature is raised because it reads only this
    /// object.
    /// </summary>
    public FireResistance FireResistance {
        get { return fireResistance; }
        set {
            if (Equals(fireResistance, value)) {
                return;
            }

            Set(nameof(FireResistance), ref fireResistance, value);
            RaisePropertyChanged(dc.CheckCriticalTemperature);
            RaisePropertyChanged(dc.FireResistance);
        }
    }

    public double ConnectionCheck {
        get { return connectionCheck; }
        set {
            if (connectionCheck == value) {
                return;
            }

            Set(nameof(ConnectionCheck), ref connectionCheck, value);

            RaisePropertyChanged(dc.ConnectionCheck);
        }
    }

    #endregion Public Properties

    #region Public Methods

    /// <summary>
    /// A null model throws. The model is kept for the tooltips and for GetModel. Values are written
    /// to the fields rather than through the setters, so no change notification fires here and
    /// bound views see the new values only when something else raises for them.
    /// </summary>
    public void SetModel(ProfileResult model) {
        if (model == null) {
            throw new ArgumentNullException("model");
        }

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
        connectionCheck = model.ConnectionCheck;
    }

    /// <summary>
    /// Creates an empty model when none was set, then copies a subset of fields back and returns
    /// that same instance. Deflection, DownloadCheck, Check, Status, UlsCheck, UpliftCheck,
    /// WebCrashCheck, BendingCheck, ShearCheck, CritFireResistance and FireResistance are not
    /// copied, so the model keeps its own values for them: either those from SetModel or a new
    /// model's defaults.
    /// </summary>
    public ProfileResult GetModel() {
        if (model == null) {
            model = new ProfileResult();
        }
        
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
        model.ProfileHeight = ProfileHeight;
        model.LoadWidth = LoadWidth;
        model.StrutsCount = strutsCount;
        model.StrutsType = strutsType;
        model.TotalWeight = totalWeight;
        model.UnitWeight = unitWeight;
        model.ConnectionCheck = connectionCheck;
        return model;
    }
    #endregion Public Methods
}
