/*
 * Presents one profile's check results as a bindable row. SetModel copies the values of a
 * ProfileResult into backing fields and keeps that model, and GetModel writes part of them back
 * into the same object. Computed members (ColorBrush, Tooltip, CheckCriticalTemperature and the
 * criterion tooltips) are re-announced by the setters they depend on. ToReport works with an
 * IReportSettingsBehavior owner and the sibling rows it presents: marking a row unmarks others of
 * its bay type, and an End row can unmark every other type when the report is not custom. Rows
 * made with the one-argument constructor have no owner.
 */
using Prism.Commands;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.Common.Profiles;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources.Properties;
using System;
using System.Linq;
using System.Windows.Media;
using CI;
using Pelvilor.Common.Converters;
using Pelvilor.Common.Helpers;
using Visibility = System.Windows.Visibility;

namespace Pelvilor.SideRails.ViewModels.Results
{
  public class ProfileResultViewModel : ViewModelBase
  {
    /// <summary>
    /// Bay type of the row that leads report selection; the ToReport and ToReportVisibility logic
    /// compares against BayType.End directly.
    /// </summary>
    internal const BayType MasterTypeForReport = BayType.End;

    #region Constructors

    /// <summary>
    /// Rows start enabled and visible, and Owner stays null, so ToReport and the non-End path of
    /// ToReportVisibility cannot be used on such rows.
    /// </summary>
    public ProfileResultViewModel(int index)
    {
      Index = index;
      IsEnabled = IsVisible = true;
    }

    /// <summary>
    /// The initial report flag goes straight into the field, so none of the ToReport side effects
    /// on the owner or on sibling rows run during construction.
    /// </summary>
    public ProfileResultViewModel(int index, IReportSettingsBehavior owner, bool toReport) : this(index)
    {
      Owner = owner;
      reported = toReport;
    }

    #endregion Constructors

    #region Properties

    private static ProfileResultViewModel invisible;

    /// <summary>
    /// Shared placeholder row with Index -1 and IsVisible false, created on first access and
    /// returned to every later caller, so a change made to it is seen wherever it is used.
    /// </summary>
    public static ProfileResultViewModel Invisible
    {
      get {
        if (invisible == null) {
          invisible = new ProfileResultViewModel(-1) {IsVisible = false};
        }
        return invisible;
      }
    }

    #region Bay property

    private int bay;

    /// <summary>
    /// Display bay number; ExtendedResultsViewModel sets it to Index + 1.
    /// </summary>
    public int Bay {
      get {
        return bay;
      }
      set {
        if (bay == value) {
          return;
        }

        bay = value;
        RaisePropertyChanged();
      }
    }

    #endregion Bay property

    #region BayType property

    private BayType bayType;

    public BayType BayType
    {
      get => bayType;
      set {
        if (bayType == value) {
          return;
        }

        bayType = value;
        // ToReportVisibility is computed from BayType, so its binding is refreshed whenever the
        // type changes.
        RaisePropertyChanged(nameof(ToReportVisibility));
        RaisePropertyChanged();
      }
    }

    #endregion BayType property

    /// <summary>
    /// Dark green when Status is true, red otherwise; the Status setter re-announces this property.
    /// </summary>
    public Brush ColorBrush => Status ? Brushes.DarkGreen : Brushes.Red;

    #region Index property

    private int index;

    /// <summary>
    /// Position of the source result in the result list; ExtendedResultsViewModel uses it to fetch
    /// the ProfileResult behind the selected row, and Invisible uses -1.
    /// </summary>
    public int Index {
      get {
        return index;
      }
      set {
        if (index == value) {
          return;
        }

        index = value;
        RaisePropertyChanged();
      }
    }

    #endregion Index property

    #region IsEnabled property

    private bool isEnabled;

    public bool IsEnabled {
      get {
        return isEnabled;
      }
      set {
        if (isEnabled == value) {
          return;
        }

        isEnabled = value;
        RaisePropertyChanged();
      }
    }

    #endregion IsEnabled property

    #region IsVisible property

    private bool isVisible;

    public bool IsVisible {
      get {
        return isVisible;
      }
      set {
        if (isVisible == value) {
          return;
        }

        isVisible = value;
        RaisePropertyChanged();
      }
    }

    #endregion IsVisible property

    public string Tooltip {
      get {
        // Two specific Check values select a resource tooltip; any other value gives null, so no
        // tooltip is shown. The Check setter re-announces this property.
        if (Check.IsEqual(1000.0)) {
          return Resources.SS_SlendernessProblemTT;
        }
        if (Check.IsEqual(100000.0)) {
          return Resources.SS_MaxNormalForceExceededTT;
        }

        return null;
      }
    }

    /// <summary>
    /// Text for the fire-resistance column. Without FireResistance it is empty. Outside Method2 it
    /// is a formatted check value. Under Method2 it compares a resistance time with the download
    /// and uplift times and with the larger of C4D and C4U, then shows either a time in minutes or
    /// that larger value.
    /// </summary>
    public string CheckCriticalTemperature {
      get {
        if (FireResistance == null)
          return "";


        if (FireResistance.FireResistanceMethod == FireResistanceMethod.Method2)
        {
          // deltaTReal divides this time by the download or uplift time, and checkC4Real fails
          // when that ratio exceeds 1 after rounding.
          var resistanceTime = FireResistance.FireResistanceType.GetResistanceTime();
          var deltaT = 0.0;
          var deltaTReal = 0.0;
          // An uplift time below 1 is left out, so only the download time counts: resistance time
          // 30 with download 40 gives deltaT 40 and a ratio of 0.75.
          if (FireResistance.FR_timeUplift < 1)
          {
            deltaT = FireResistance.FR_timeDownLoad;
            deltaTReal = resistanceTime / FireResistance.FR_timeDownLoad;
          }
          else
          {
            // With both times in play, the shorter time is shown and the larger ratio is tested:
            // download 40, uplift 25 and resistance 30 give deltaT 25 and ratios 0.75 and 1.2, so
            // deltaTReal is 1.2.
            deltaT = MathHelper.Min(new double[] { FireResistance.FR_timeDownLoad, FireResistance.FR_timeUplift });
            deltaTReal = MathHelper.Max(new double[] { (resistanceTime / FireResistance.FR_timeDownLoad), (resistanceTime / FireResistance.FR_timeUplift) });
          }
          var maxTemp = MathHelper.Max(new double[] { FireResistance.ProfileResult.C4D, FireResistance.ProfileResult.C4U });

          // This value yields a dash instead of a number.
          if (maxTemp.IsEqual(1000))
            return "-";

          // Both tests round to three decimals before comparing with 1, so 1.0004 passes (1000)
          // while 1.002 fails (1002).
          bool checkC4Real = Math.Round(deltaTReal * 1000) <= 1000;
          bool checkC4 = Math.Round(maxTemp * 1000) <= 1000;
          string deltaTMinutesString = (string)new TimeMinuteValueConverter().Convert(deltaT, typeof(double), null, null);
          // A failing ratio shows deltaT in minutes: in the example above, 1.2 fails and the cell
          // shows 25 through TimeMinuteValueConverter. deltaT is also shown when both tests pass.
          if (!checkC4Real)
          {
            return deltaTMinutesString;
          }
          else if (checkC4Real & checkC4)
          {
            return deltaTMinutesString;
          }
          else if (!checkC4)
          {
            // Reached when the ratio passes but the larger of C4D and C4U exceeds 1 after
            // rounding; that value is then shown through CheckValueConverter.
            return (string)new CheckValueConverter().Convert(maxTemp, typeof(double), null, null);
          }
          else
            return "";
        }
        else
        {
          // Outside Method2 the cell shows the Check of FireResistance.ProfileResult, not this
          // row's own Check.
          return (string)new CheckValueConverter().Convert(FireResistance.ProfileResult.Check, typeof(double), null, null);
        }
      }
    }

    /// <summary>
    /// The download and uplift tooltips read their criteria from the model kept by SetModel, so
    /// SetModel must run first; the fire tooltip uses CritFireResistance, whose setter re-announces
    /// it.
    /// </summary>
    public string TooltipDownload => Resources.VS_Criterium + string.Format(" C{0}", this.model.GetDownloadCrit());
    public string TooltipUplift => Resources.VS_Criterium + string.Format(" C{0}", this.model.GetUpliftCrit());
    public string TooltipCheckCriticalTemperature => Resources.VS_Criterium + string.Format(" C{0}", this.CritFireResistance);

    #region ToReport property

    private bool reported;

    /// <summary>
    /// Needs Owner to be set. When a row is marked in a non-custom report, the owner first aligns
    /// all profiles to this row, and then every other presented row of the same bay type is
    /// unmarked, so one row per bay type stays reported.
    /// </summary>
    public bool ToReport {
      get => reported;
      set {
        if (reported == value) {
          return;
        }

        if (value) {
          if (!Owner.IsCustomReport()) {
            Owner.AlignAllProfiles(this);
          }

          foreach (var r in Owner.PresentedResults.Where(i => i.BayType == BayType && !ReferenceEquals(i, this))) {
            // Sibling flags are written to the field, bypassing their setters, so this cascade
            // does not recurse; the notification loop further down makes their checkboxes update.
            r.reported = false;
          }
        }

        Set(nameof(ToReport), ref reported, value);

        // Runs for End rows on both mark and unmark. In a non-custom report every row of another
        // bay type is unmarked, and then every presented row re-announces ToReportVisibility.
        if (BayType == BayType.End) {
          if (!Owner.IsCustomReport()) {
            foreach (var r in Owner.PresentedResults.Where(i => i.BayType != BayType)) {
              r.reported = false;
            }
          }

          foreach (var result in Owner.PresentedResults) {
            result.RaisePropertyChanged(nameof(ToReportVisibility));
          }
        }

        // Weight is updated only after all flags hold their final values.
        Owner.UpdateWeight();
        // Other rows may have had their fields changed directly above, so each one announces
        // ToReport again; this row was already announced by Set.
        foreach (var result in Owner.PresentedResults.Where(i => !ReferenceEquals(i, this))) {
          result.RaisePropertyChanged(nameof(ToReport));
        }

        Owner.Refresh();
      }
    }

    #endregion ToReport property

    /// <summary>
    /// End rows always show their report checkbox, and other rows show it only in a custom report;
    /// Hidden, unlike Collapsed, keeps the element's layout space.
    /// </summary>
    public Visibility ToReportVisibility {
      get {
        if (BayType == BayType.End) {
          return Visibility.Visible;
        }
        if (!Owner.IsCustomReport()) {
          return Visibility.Hidden;
        }
        return Visibility.Visible;
      }
    }

    /// <summary>
    /// Null for rows built with the one-argument constructor.
    /// </summary>
    internal IReportSettingsBehavior Owner { get; }

    #region Model properties

    /// <summary>
    /// Model passed to SetModel, or created by GetModel; GetModel writes into this same instance
    /// rather than a copy.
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

    /// <summary>
    /// Every model property follows one pattern: an equal value returns at once, otherwise Set
    /// stores it and a further change notification follows. Doubles compare with ==, so assigning
    /// NaN never counts as equal and always runs Set.
    /// </summary>
    public double C1D {
      get => c1D;
      set {
        if (c1D == value) {
          return;
        }

        Set(nameof(C1D), ref c1D, value);
        RaisePropertyChanged();
      }
    }

    public double C1U {
      get => c1U;
      set {
        if (c1U == value) {
          return;
        }

        Set(nameof(C1U), ref c1U, value);
        RaisePropertyChanged();
      }
    }

    public double C2D {
      get => c2D;
      set {
        if (c2D == value) {
          return;
        }

        Set(nameof(C2D), ref c2D, value);
        RaisePropertyChanged();
      }
    }

    public double C2U {
      get => c2U;
      set {
        if (c2U == value) {
          return;
        }

        Set(nameof(C2U), ref c2U, value);
        RaisePropertyChanged();
      }
    }

    public double C3D {
      get => c3D;
      set {
        if (c3D == value) {
          return;
        }

        Set(nameof(C3D), ref c3D, value);
        RaisePropertyChanged();
      }
    }

    public double C3U {
      get => c3U;
      set {
        if (c3U == value) {
          return;
        }

        Set(nameof(C3U), ref c3U, value);
        RaisePropertyChanged();
      }
    }

    public double C4D {
      get => c4D;
      set {
        if (c4D == value) {
          return;
        }

        Set(nameof(C4D), ref c4D, value);
        RaisePropertyChanged();
      }
    }

    public double C4U {
      get => c4U;
      set {
        if (c4U == value) {
          return;
        }

        Set(nameof(C4U), ref c4U, value);
        RaisePropertyChanged();
      }
    }

    public double C5D {
      get => c5D;
      set {
        if (c5D == value) {
          return;
        }

        Set(nameof(C5D), ref c5D, value);
        RaisePropertyChanged();
      }
    }

    public double C5U {
      get => c5U;
      set {
        if (c5U == value) {
          return;
        }

        Set(nameof(C5U), ref c5U, value);
        RaisePropertyChanged();
      }
    }

    public double C6D {
      get => c6D;
      set {
        if (c6D == value) {
          return;
        }

        Set(nameof(C6D), ref c6D, value);
        RaisePropertyChanged();
      }
    }

    public double C6U {
      get => c6U;
      set {
        if (c6U == value) {
          return;
        }

        Set(nameof(C6U), ref c6U, value);
        RaisePropertyChanged();
      }
    }

    public double C7D {
      get => c7D;
      set {
        if (c7D == value) {
          return;
        }

        Set(nameof(C7D), ref c7D, value);
        RaisePropertyChanged();
      }
    }

    public double C7U {
      get => c7U;
      set {
        if (c7U == value) {
          return;
        }

        Set(nameof(C7U), ref c7U, value);
        RaisePropertyChanged();
      }
    }

    public int Color {
      get => color;
      set {
        if (color == value) {
          return;
        }

        Set(nameof(Color), ref color, value);
        RaisePropertyChanged();
      }
    }

    public double Deflection {
      get => deflection;
      set {
        if (deflection == value) {
          return;
        }

        Set(nameof(Deflection), ref deflection, value);
        RaisePropertyChanged();
      }
    }

    public double Deflection2 {
      get => deflection2;
      set {
        if (deflection2 == value) {
          return;
        }

        Set(nameof(Deflection2), ref deflection2, value);
        RaisePropertyChanged();
      }
    }

    public double DeflectionD {
      get => deflectionD;
      set {
        if (deflectionD == value) {
          return;
        }

        Set(nameof(DeflectionD), ref deflectionD, value);
        RaisePropertyChanged();
      }
    }

    public double DeflectionCheck {
      get => deflectionCheck;
      set {
        if (deflectionCheck == value) {
          return;
        }

        Set(nameof(DeflectionCheck), ref deflectionCheck, value);
        RaisePropertyChanged();
      }
    }

    public double DeflectionU {
      get => deflectionU;
      set {
        if (deflectionU == value) {
          return;
        }

        Set(nameof(DeflectionU), ref deflectionU, value);
        RaisePropertyChanged();
      }
    }

    public double DownloadCheck {
      get => downloadCheck;
      set {
        if (downloadCheck == value) {
          return;
        }

        Set(nameof(DownloadCheck), ref downloadCheck, value);
        RaisePropertyChanged();
      }
    }

    public double Check {
      get => check;
      set {
        if (check == value) {
          return;
        }

        Set(nameof(Check), ref check, value);
        // Tooltip is computed from Check, so it is re-announced here.
        RaisePropertyChanged(nameof(Tooltip));
        RaisePropertyChanged();
      }
    }

    public double LimitDeflection2 {
      get => limitDeflection2;
      set {
        if (limitDeflection2 == value) {
          return;
        }

        Set(nameof(LimitDeflection2), ref limitDeflection2, value);
        RaisePropertyChanged();
      }
    }

    public double LimitDeflectionD {
      get => limitDeflectionD;
      set {
        if (limitDeflectionD == value) {
          return;
        }

        Set(nameof(LimitDeflectionD), ref limitDeflectionD, value);
        RaisePropertyChanged();
      }
    }

    public double LimitDeflectionU {
      get => limitDeflectionU;
      set {
        if (limitDeflectionU == value) {
          return;
        }

        Set(nameof(LimitDeflectionU), ref limitDeflectionU, value);
        RaisePropertyChanged();
      }
    }

    public string Name {
      get => name;
      set {
        // Ordinal comparison, so a change in letter case counts as a new value.
        if (string.Equals(name, value, StringComparison.Ordinal)) {
          return;
        }

        Set(nameof(Name), ref name, value);
        RaisePropertyChanged();
      }
    }

    public string Profile {
      get => profile;
      set {
        if (string.Equals(profile, value, StringComparison.Ordinal)) {
          return;
        }

        Set(nameof(Profile), ref profile, value);
        RaisePropertyChanged();
      }
    }

    public ProfileType ProfileType {
      get => profileType;
      set {
        if (profileType == value) {
          return;
        }

        Set(nameof(ProfileType), ref profileType, value);
        RaisePropertyChanged();
      }
    }

    public double ProfileHeight {
      get => profileHeight;
      set {
        if (profileHeight == value) {
          return;
        }

        Set(nameof(ProfileHeight), ref profileHeight, value);
        RaisePropertyChanged();
      }
    }

    public double LoadWidth {
      get => loadWidth;
      set {
        if (loadWidth == value) {
          return;
        }

        Set(nameof(LoadWidth), ref loadWidth, value);
        RaisePropertyChanged();
      }
    }

    public bool Status {
      get => status;
      set {
        if (status == value) {
          return;
        }

        Set(nameof(Status), ref status, value);
        RaisePropertyChanged(nameof(ColorBrush));
        RaisePropertyChanged();
      }
    }

    public int StrutsCount {
      get => strutsCount;
      set {
        if (strutsCount == value) {
          return;
        }

        Set(nameof(StrutsCount), ref strutsCount, value);
        RaisePropertyChanged();
      }
    }

    public string StrutsType {
      get => strutsType;
      set {
        if (string.Equals(strutsType, value, StringComparison.Ordinal)) {
          return;
        }

        Set(nameof(StrutsType), ref strutsType, value);
        RaisePropertyChanged();
      }
    }

    public double TotalWeight {
      get => totalWeight;
      set {
        if (totalWeight == value) {
          return;
        }

        Set(nameof(TotalWeight), ref totalWeight, value);
        RaisePropertyChanged();
      }
    }

    public double UlsCheck {
      get => ulsCheck;
      set {
        if (ulsCheck == value) {
          return;
        }

        Set(nameof(UlsCheck), ref ulsCheck, value);
        RaisePropertyChanged();
      }
    }

    public double UnitWeight {
      get => unitWeight;
      set {
        if (unitWeight == value) {
          return;
        }

        Set(nameof(UnitWeight), ref unitWeight, value);
        RaisePropertyChanged();
      }
    }

    public double UpliftCheck {
      get => upliftCheck;
      set {
        if (upliftCheck == value) {
          return;
        }

        Set(nameof(UpliftCheck), ref upliftCheck, value);
        RaisePropertyChanged();
      }
    }

    public int CritFireResistance {
      get => critFireResistance;
      set {
        if (critFireResistance == value) {
          return;
        }

        Set(nameof(CritFireResistance), ref critFireResistance, value);
        // The fire tooltip text includes this criterion number, so it is refreshed with it.
        RaisePropertyChanged(nameof(TooltipCheckCriticalTemperature));
        RaisePropertyChanged();
      }
    }

    public double WebCrashCheck {
      get => webCrashCheck;
      set {
        if (webCrashCheck == value) {
          return;
        }

        Set(nameof(WebCrashCheck), ref webCrashCheck, value);
        RaisePropertyChanged();
      }
    }

    public double BendingCheck {
      get => bendingCheck;
      set {
        if (bendingCheck == value) {
          return;
        }

        Set(nameof(BendingCheck), ref bendingCheck, value);
        RaisePropertyChanged();
      }
    }

    public double ShearCheck {
      get => shearCheck;
      set {
        if (shearCheck == value) {
          return;
        }

        Set(nameof(ShearCheck), ref shearCheck, value);
        RaisePropertyChanged();
      }
    }

    public FireResistance FireResistance {
      get => fireResistance;
      set {
        if (Equals(fireResistance, value)) {
          return;
        }

        Set(nameof(FireResistance), ref fireResistance, value);
        // CheckCriticalTemperature is computed from FireResistance, so its binding is refreshed
        // here; assigning the same object again returns early and announces nothing.
        RaisePropertyChanged(nameof(CheckCriticalTemperature));
        RaisePropertyChanged();
      }
    }

    #endregion Model properties

    #endregion Properties

    protected override PropertyError ValidateProperty(string propertyName, int index = -1) {
      return null;
    }

    /// <summary>
    /// Loads the row from a calculation result. Values go straight into the backing fields, so no
    /// PropertyChanged is raised for them or for the computed members, and rows should be filled
    /// before they are bound, as ExtendedResultsViewModel does. The model reference is kept for the
    /// criterion tooltips and for GetModel.
    /// </summary>
    public void SetModel(ProfileResult model) {
      if (model == null) {
        throw new ArgumentNullException(nameof(model));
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
    }

    /// <summary>
    /// Writes the row's values into the kept model, or into a new ProfileResult if SetModel never
    /// ran, and returns that same object. Deflection, Status, CritFireResistance, FireResistance
    /// and the DownloadCheck, Check, UlsCheck, UpliftCheck, WebCrashCheck, BendingCheck and
    /// ShearCheck values are not written, so they keep whatever the model already held.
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
      model.ProfileHeight = profileHeight;
      model.LoadWidth = loadWidth;
      model.StrutsCount = strutsCount;
      model.StrutsType = strutsType;
      model.TotalWeight = totalWeight;
      model.UnitWeight = unitWeight;
      return model;
    }
  }
}
