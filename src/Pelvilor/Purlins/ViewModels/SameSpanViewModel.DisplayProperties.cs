/*
 * Display-facing members of the same-span purlin view model. The four wind-zone count setters
 * share one path: ignore an unchanged value, reject a count outside a country-dependent range,
 * store it, notify, grow the matching model zone list, and notify the related bays count when that
 * list exists. The Visibility getters combine country code, the selected system, clip usage and
 * the geometry's snow-load flags. Each read recomputes them. BuildSpanInputs links a scene line
 * load to a LengthUpdateContext so that edits made in the scene are written back through this view
 * model.
 */
using CI.Common;
using Instances;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Profiles;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Pelvilor.Purlins.ViewModels
{
  public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
  {
    /// <summary>
    /// Builds a uniform line load for one wind zone, with the same begin and end value. Its value
    /// and length handlers point at a new LengthUpdateContext that holds the zone, this view model
    /// and the property name. A given length overrides the zone's own length; for example, null
    /// with a 2.5 m zone gives Length 2.5. isEditable is passed on as Dimension.
    /// </summary>
    private PurlinSceneBuilder.LineLoadData BuildSpanInputs(WindZone windZone, string propertyName, bool isEditable, double? length = null)
    {
      var context = new LengthUpdateContext
      {
        WindZone = windZone,
        ViewModel = this,
        PropertyName = propertyName
      };

      var lineLoad = new PurlinSceneBuilder.LineLoadData
      {
        ValueBeg = context.WindZone.Value,
        ValueEnd = context.WindZone.Value,
        Handler = context.SetWindZoneValue,
        Length = length ?? context.WindZone.Length,
        HandlerLength = context.SetLength,
        Dimension = isEditable
      };
      return lineLoad;
    }

    /// <summary>
    /// Compares the smaller of the two counts with a minimum of 4, or 5 for CZ and GB. For example,
    /// 6 and 4 gives true in CZ (4 &lt; 5) and false elsewhere.
    /// </summary>
    private bool IsSpanTooShort(int first, int second)
    {
      int minCount = 4;
      if (CountryCode == CountryCode.CZ || CountryCode == CountryCode.GB)
      {
        minCount = 5;
      }
      return Math.Min(first, second) < minCount;
    }

    /// <summary>
    /// Returns 1.1 for Nature and 1.2 for Astro, Standard and Purlins. Any other system gets the
    /// neutral 1.0.
    /// </summary>
    private double GetSystemFactor()
    {
      if (System == TalvedexSystem.Nature)
        return 1.1;
      if (System == TalvedexSystem.Astro || System == TalvedexSystem.Standard || System == TalvedexSystem.Purlins)
        return 1.2;
      return 1d;
    }

    public int NumberOfWindZonesUpliftVM
    {
      get { return numberOfWindZonesUplift; }
      // An out-of-range value returns before the field is stored, so no notification is raised. If
      // Model.WindZonesUplift is null, the count is still stored, but no list is created and
      // BaysCount is not notified.
      set
      {
        if (numberOfWindZonesUplift == value) return;
        if (!IsValidWindZoneCount(value)) return;

        numberOfWindZonesUplift = value;
        RaisePropertyChanged(() => NumberOfWindZonesUpliftVM);
        if (EnsureWindZoneCount(Model.WindZonesUplift, value))
          RaisePropertiesChanged(nameof(BaysCount));
        RaisePropertiesChanged("");
      }
    }

    public int NumberOfWindZonesUplift2VM
    {
      get { return numberOfWindZonesUplift2; }
      set
      {
        if (numberOfWindZonesUplift2 == value) return;
        if (!IsValidWindZoneCount(value)) return;

        numberOfWindZonesUplift2 = value;
        RaisePropertyChanged(() => NumberOfWindZonesUplift2VM);
        // The second uplift list may be absent, so it is created empty first. EnsureWindZoneCount
        // can then fill it with copies of a default zone.
        if (Model.WindZonesUplift2 == null)
          Model.WindZonesUplift2 = new List<WindZone>();
        if (EnsureWindZoneCount(Model.WindZonesUplift2, value))
          RaisePropertiesChanged(nameof(BaysCount_Uplift2));
        RaisePropertiesChanged("");
      }
    }

    public int NumberOfWindZonesPressureVM
    {
      get { return numberOfWindZonesPressure; }
      set
      {
        if (numberOfWindZonesPressure == value) return;
        if (!IsValidWindZoneCount(value)) return;

        numberOfWindZonesPressure = value;
        RaisePropertyChanged(() => NumberOfWindZonesPressureVM);
        if (EnsureWindZoneCount(Model.WindZonesPressure, value))
          RaisePropertiesChanged(nameof(BaysCount_Pressure));
        RaisePropertiesChanged("");
      }
    }

    public int NumberOfWindZonesPressure2VM
    {
      get { return numberOfWindZonesPressure2; }
      set
      {
        if (numberOfWindZonesPressure2 == value) return;
        if (!IsValidWindZoneCount(value)) return;

        numberOfWindZonesPressure2 = value;
        RaisePropertyChanged(() => NumberOfWindZonesPressure2VM);
        // As with the second uplift list, the second pressure list is created on demand so that
        // the growth and the BaysCount_Pressure2 notification always run.
        if (Model.WindZonesPressure2 == null)
          Model.WindZonesPressure2 = new List<WindZone>();
        if (EnsureWindZoneCount(Model.WindZonesPressure2, value))
          RaisePropertiesChanged(nameof(BaysCount_Pressure2));
        RaisePropertiesChanged("");
      }
    }

    /// <summary>
    /// Returns false only for a null list. It returns true even when no zone is added, so callers
    /// notify their bays count whenever the list exists.
    /// </summary>
    private static bool EnsureWindZoneCount(List<WindZone> collection, int newMaxValue)
    {
      if (collection == null)
        return false;

      if (newMaxValue > collection.Count)
      {
        // Only growth is handled: a smaller count leaves the list untouched, so it may hold more
        // zones than the selected count. Each added zone copies the last zone's length and value,
        // e.g. a list [(2.0 m, 0.8)] grown to 3 becomes three zones of (2.0 m, 0.8). An empty list
        // has no last zone, so its added zones copy a default zone.
        WindZone lastWindZone = collection.Count > 0 ? collection[collection.Count - 1] : new WindZone();
        for (int i = collection.Count; i < newMaxValue; i++)
        {
          WindZone wz = new WindZone { Length = lastWindZone.Length, Value = lastWindZone.Value };
          collection.Add(wz);
        }
      }
      return true;
    }

    /// <summary>
    /// Allowed counts are 1 to 3, or 1 to 4 for CZ and GB. For example, 4 is rejected in DE and
    /// accepted in GB, and 0 is always rejected.
    /// </summary>
    private bool IsValidWindZoneCount(int value)
    {
      int maxBays = 3;
      if ((CountryCode == CountryCode.CZ || CountryCode == CountryCode.GB))
      {
        maxBays = 4;
      }
      return (value >= 1) && (value <= maxBays);
    }

    private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only OverlapElongation changes are handled; every other property name is ignored.
      if (e.PropertyName == nameof(Model.OverlapElongation))
      {
        // The overlap elongation is copied into the selsalix elongation before the bays are
        // recounted, so the recount sees the new value.
        Model.SelsalixElongation = Model.OverlapElongation;
        RecalculateBaysCount(null);
      }
    }

    /// <summary>
    /// The setter is private and raises a notification only when a different command is assigned.
    /// </summary>
    public ICommand ActionCommand
    {
      get { return actionCommand; }
      private set
      {
        if (Equals(actionCommand, value))
          return;
        actionCommand = value;
        RaisePropertyChanged(() => ActionCommand);
      }
    }
    public ICommand BreakCommand { get; }
    public ICommand ApplyRoofWindZoneCommand { get; }

    public ProgressViewModel Progress
    {
      get { return progressViewModel; }
      set
      {
        if (Equals(progressViewModel, value))
          return;
        Set(() => Progress, ref progressViewModel, value);
        RaisePropertyChanged(() => Progress);
      }
    }

    /// <summary>
    /// The bay length divided by the ratio held in DeflectionLimit. LimitDeflection2 below does the
    /// same with DeflectionLimit2.
    /// </summary>
    public double LimitDeflection
    {
      get
      {
        return Model.BayLength / Model.DeflectionLimit;
      }
    }

    public double LimitDeflection2
    {
      get
      {
        return Model.BayLength / Model.DeflectionLimit2;
      }
    }

    public int BaysCountMin
    {
      // Computed on every read, with no cached value.
      get { return GetMinBaysNum(); }
    }

    public Visibility ElongationSimpleVisibility
    {
      get {
        // Shown only for Purlins without clips. ElongationVisibility covers Purlins with clips, so
        // at most one of the two is visible, and neither is visible for other systems.
        if (!Model.IsClipUsed && System == TalvedexSystem.Purlins)
        {
          return Visibility.Visible;
        }
        else
        {
          return Visibility.Collapsed;
        }
      }
    }

    public Visibility ElongationVisibility
    {
      get {
        if (!Model.IsClipUsed || System != TalvedexSystem.Purlins)
        {
          return Visibility.Collapsed;
        }
        else
        {
          return Visibility.Visible;
        }
      }
    }

    public Visibility IsSnowLoadInExtendedInputVisibility
    {
      get
      {
        // Always hidden for GB. Otherwise it follows clip usage.
        if (CountryCode == CountryCode.GB) return Visibility.Collapsed;
        return Model.IsClipUsed ? Visibility.Visible : Visibility.Collapsed;
      }
    }

    /// <summary>
    /// A bool rather than a Visibility. It is false only for GB.
    /// </summary>
    public bool SnowLoadInputVisibility
    {
      get
      {
        if (CountryCode == CountryCode.GB) return false;
        return true;
      }
    }

    public Visibility DoubleSpanArrangementVisibility
    {
      get
      {
        // Nature without clips only; DoubleProfileVisibility below is the Astro counterpart.
        return (System == TalvedexSystem.Nature && !Model.IsClipUsed) ? Visibility.Visible : Visibility.Collapsed;
      }
    }

    public Visibility DoubleProfileVisibility
    {
      get
      {
        return (System == TalvedexSystem.Astro && !Model.IsClipUsed) ? Visibility.Visible : Visibility.Collapsed;
      }
    }

    public Visibility IsVisibleSnowLoadDrawingPermanent
    {
      get
      {
        // Visible for DE, CH, At, SK and IT only when clips are used and the geometry has either
        // accidental snow flag set. A null GeometryModel gives Collapsed.
        if (CountryCode == CountryCode.DE || CountryCode == CountryCode.CH ||
            CountryCode == CountryCode.At || CountryCode == CountryCode.SK || CountryCode == CountryCode.IT)
        {
          if (this.Model.IsClipUsed)
          {
            if (this.Model.GeometryModel != null)
            {
              if (this.Model.GeometryModel.IsSnowLoadAcc1 || this.Model.GeometryModel.IsSnowLoadAcc2)
              {
                return Visibility.Visible;
              }
            }
          }
        }
        return Visibility.Collapsed;
      }
    }

    public Visibility IsVisibleSnowModuleBasic
    {
      get
      {
        // Same countries minus IT, shown only without clips. It does not depend on the geometry.
        if (CountryCode == CountryCode.DE || CountryCode == CountryCode.CH ||
            CountryCode == CountryCode.At || CountryCode == CountryCode.SK)
        {
          if (!this.Model.IsClipUsed)
            return Visibility.Visible;
        }
        return Visibility.Collapsed;
      }
    }

    public Visibility IsVisibleSnowLoadDrawingAcc1
    {
      get
      {
        // Includes IT, while the Acc2 drawing below does not. Neither checks clip usage.
        if (CountryCode == CountryCode.DE || CountryCode == CountryCode.CH ||
            CountryCode == CountryCode.At || CountryCode == CountryCode.SK || CountryCode == CountryCode.IT)
        {
          if (this.Model.GeometryModel != null)
          {
            if (this.Model.GeometryModel.IsSnowLoadAcc1)
            {
              return Visibility.Visible;
            }
          }
        }
        return Visibility.Collapsed;
      }
    }
    public Visibility IsVisibleSnowLoadDrawingAcc2
    {
      get
      {
        if (CountryCode == CountryCode.DE || CountryCode == CountryCode.CH ||
            CountryCode == CountryCode.At || CountryCode == CountryCode.SK)
        {
          if (this.Model.GeometryModel != null)
          {
            if (this.Model.GeometryModel.IsSnowLoadAcc2)
            {
              return Visibility.Visible;
            }
          }
        }
        return Visibility.Collapsed;
      }
    }

    public string FireResistanceInfo
    {
      get
      {
        return FireResistanceHelper.FireResistanceInfo(Model.FireResistanceData);
      }
    }

    public Visibility FireResistanceVisible
    {
      get {
        // Hidden for IT, PT, GB and CZ. Elsewhere it is shown only when the shared store holds the
        // fire-resistance entry and that entry is true. A missing key or a null entry gives
        // Collapsed.
        if ((CountryCode == CountryCode.IT) || (CountryCode == CountryCode.PT) || (CountryCode == CountryCode.GB) || (CountryCode == CountryCode.CZ))
          return Visibility.Collapsed;
        else if (SharedDataStore.Instance.Data.ContainsKey((int)GlobalParam.FIRE_RESISTANCE))
        {
          object data;
          SharedDataStore.Instance.Data.TryGetValue((int)GlobalParam.FIRE_RESISTANCE, out data);
          if (data == null || ((bool)data) == false)
            return Visibility.Collapsed;
          else
            return Visibility.Visible;
        }
        else
          return Visibility.Collapsed;
      }
    }

    public SystemInputType SystemInput
    {
      get
      {
        // A new object is built on every read. KnifeEdgeJoints mirrors IsClipUsed.
        var systemInput = new SystemInputType();
        systemInput.System = System;
        systemInput.KnifeEdgeJoints = this.Model.IsClipUsed;
        return systemInput;
      }
    }

    public bool IsExtendedInputEnabled
    {
      get
      {
        // Disabled without geometry, for Astro with a bay length under 3, and for cantilever
        // roofs. For example, Astro with a 2.5 bay length gives false.
        if (Model.GeometryModel == null)
          return false;

        if (System == TalvedexSystem.Astro)
        {
          if (Model.BayLength < 3)
            return false;
        }
        if (Model.RoofType == RoofType.CantileverRoof)
          return false;

        return true;
      }
    }

    public bool[] IsStrutEnabled
    {
      get { return previousStruts; }
      set
      {
        if (Equals(Model.IsStrutEnabled, value))
          return;

        Set(() => IsStrutEnabled, ref previousStruts, value);
        RaisePropertyChanged(() => IsStrutEnabled);
      }
    }

    public IEnumerable<ListItemData> PurlinStabilityItems
    {
      get
      {
        // Filled lazily on first read. Later reads return the same list.
        if (listItems2 == null)
          PopulateStabilityRestrictionList();

        return listItems2;
      }
    }

    public ICheckResults Results
    {
      get { return checkResults; }
      set
      {
        if (Equals(checkResults, value))
          return;
        Set(() => Results, ref checkResults, value);
        // ResultsVisible is notified before Results itself.
        RaisePropertyChanged(() => ResultsVisible);
        RaisePropertyChanged(() => Results);
      }
    }

    public Visibility ResultsVisibility
    {
      get { return resultsVisibility; }
      private set
      {
        if (resultsVisibility == value)
          return;
        Set(() => ResultsVisibility, ref resultsVisibility, value);
        RaisePropertyChanged(() => ResultsVisibility);
      }
    }

    public ISelectedResultsProvider SelectedResults => selectedResults;

    public string WindInputInfo
    {
      get
      {
        // The import text is chosen when the model already holds wind pressures; otherwise the
        // manual input text is shown.
        return (ImportWindLoadHelper.HasWindPressures(Model)) ? Resources.Properties.Resources.SS_WindImportInfo
                                                              : Resources.Properties.Resources.SS_WindInputInfo;
      }
    }

    protected override string EventCategory => "Steel Purlins - Same Span";
    protected override string Subtitle => Resources.Properties.Resources.TabTitle_SameSpans;
    protected override string Title => Resources.Properties.Resources.Purlins;

    public ProfilesLayoutModel ProfilesLayout
    {
      get
      {
        return profilesLayout;
      }
      set
      {
        if (Equals(profilesLayout, value))
          return;
        profilesLayout = value;
        RaisePropertyChanged(() => ProfilesLayout);
      }
    }

    public override bool CanOptions()
    {
      // Options are always offered for this module.
      return true;
    }

  }
}
