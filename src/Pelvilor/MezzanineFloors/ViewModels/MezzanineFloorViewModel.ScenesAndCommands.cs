/*
 * Part of the mezzanine floor view model that exposes the drawing scenes, the profile lists, the
 * calculation results and the commands, and keeps chosen profiles in step with results. The
 * constructor builds every command and subscribes to a private event aggregator. Results change
 * messages from that aggregator delete connection or girder results, copy the selected result
 * profiles back into the input profile names and adjust the girder so it fits the beam. Fire
 * resistance, detail rules, options and load editing each run through a modal dialog. Their edits
 * are copied back into this model only when the dialog is confirmed.
 */
using CI.Common;
using PrideZa.Diagnostics;
using MyToolkit.Mathematics;
using Prism.Events;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Scene;
using Pelvilor.Common.LoadForces;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.MezzanineFloors.LoadForces;
using Pelvilor.MezzanineFloors.ViewModels.Results;
using BayType = Pelvilor.MezzanineFloors.ViewModels.Results.BayType;
using Pelvilor.MezzanineFloors.Views;
using Pelvilor.Resources.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelvilor.MezzanineFloors.ViewModels
{
  public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
  {
    #region Fields

    /// <summary>
    /// Both indices start at -1, a value that no collection index can take.
    /// </summary>
    private int currentBeamIndexA = -1; 
    private int currentBeamIndexB = -1;

    /// <summary>
    /// The brushes run from transparent to white or the reverse; an angle of 0 gives a horizontal
    /// gradient and 90 a vertical one.
    /// </summary>
    private Brush TransWhitepHorGrad = new LinearGradientBrush(Colors.Transparent, Colors.White, 0);

    private Brush WhiteTransHorGrad = new LinearGradientBrush(Colors.White, Colors.Transparent, 0);

    private Brush TransWhitepVerGrad = new LinearGradientBrush(Colors.Transparent, Colors.White, 90);

    private Brush WhiteTransVerGrad = new LinearGradientBrush(Colors.White, Colors.Transparent, 90);

    /// <summary>
    /// Public flag that starts as true.
    /// </summary>
    public bool IsInitializingValues = true;

    protected SolidColorBrush MainColor = new SolidColorBrush(Color.FromRgb(0, 118, 156));

    protected SolidColorBrush DimParameterColor = new SolidColorBrush(Color.FromRgb(191, 85, 236));

    private bool canDeleteResultsDuringChange = true;

    #endregion

    #region Properties

    public Scene2D UpperScene1
    {
      get => this.upperScene1;
      // Each scene setter stores the value through the base Set helper under the property's own
      // name.
      set => this.Set<Scene2D>(nameof (UpperScene1), ref this.upperScene1, value);
    }

    public Scene2D UpperScene2
    {
      get => this.upperScene2;
      set => this.Set<Scene2D>(nameof (UpperScene2), ref this.upperScene2, value);
    }

    public Scene2D LowerScene
    {
      get => this.lowerScene;
      set => this.Set<Scene2D>(nameof (LowerScene), ref this.lowerScene, value);
    }

    public Scene2D DetailScene
    {
      get => this.detailScene;
      set => this.Set<Scene2D>(nameof (DetailScene), ref this.detailScene, value);
    }

    /// <summary>
    /// Gets command that starts the check of the member.
    /// </summary>
    public ICommand CalculateCommand { get; }

    /// <summary>
    /// Gets command that brakes module calculation.
    /// </summary>
    public ICommand BreakCommand { get; }

    /// <summary>
    /// Gets command that opens module report.
    /// </summary>
    public ICommand ReportCommand { get; }

    public ICommand UpdateScene { get; }

    public ICommand DetailRulesCommand { get; }

    public ICommand FireResistanceCommand { get; }

    public IEventAggregator ResultsEventAggregator { get; }

    #endregion

    /// <summary>
    /// Gets list of all available profiles based on settings of the module.
    /// </summary>
    public ICollectionView AllProfilesIPE_HE
    {
      get
      {
        // The view is built on first read and then cached for this instance. A later change of
        // CountryCode does not rebuild it.
        if (this.allProfilesIPE_HE == null)
        {
          Dictionary<string, ProfileChars>.KeyCollection keys = ProfilesI.GetInstance(this.CountryCode).Keys;
          // The default view wraps the key collection of the I-profile table for the current
          // country.
          this.allProfilesIPE_HE = CollectionViewSource.GetDefaultView(keys);
        }
        return this.allProfilesIPE_HE;
      }
    }

    public ICollectionView AllProfiles
    {
      get
      {
        // Built once on first read from the I-profile keys followed by the SHS keys. The filter is
        // attached only after the stored names are checked, so those checks search the whole
        // unfiltered list.
        if (this.allProfiles == null)
        {
          ProfilesI iProfiles = ProfilesI.GetInstance(this.CountryCode);
          ProfilesSHS shsProfiles = ProfilesSHS.GetInstance(this.CountryCode);
          // Concat is deferred, so each FirstOrDefault below enumerates both key collections
          // again.
          IEnumerable<string> profileNames = iProfiles.Keys.Concat<string>(shsProfiles.Keys);
          this.allProfiles = CollectionViewSource.GetDefaultView(profileNames);
          // If the stored profile name for the column type is not among the available keys, it is
          // reset to the first key of the combined list, of the HE keys for HEA columns, or of the SHS
          // list for SHS columns.
          switch (this.CrossSectionTypeOfColumn)
          {
            case CrossSectionTypeOfColumn.IPE:
              if (!this.allProfiles.Contains(ProfileIPEName))
              {
                // For IPE columns this takes the first key of the combined list, which is the
                // first I-profile key when that table has any.
                this.ProfileIPEName = profileNames.FirstOrDefault<string>();
                break;
              }
              break;
            case CrossSectionTypeOfColumn.HEA:
              if (!this.allProfiles.Contains(ProfileHEName))
              {
                // Yields null when no key starts with "HE".
                this.ProfileHEName = profileNames.FirstOrDefault<string>(s => s.StartsWith("HE"));
                break;
              }
              break;
            case CrossSectionTypeOfColumn.SHS_Equal_IPE:
            case CrossSectionTypeOfColumn.SHS_Not_Equal_IPE:
              if (!this.allProfiles.Contains(ProfileSHSName))
              {
                this.ProfileSHSName = shsProfiles.Keys.FirstOrDefault<string>();
                break;
              }
              break;
          }
          // Notifies bindings of ProfileName, which may depend on the names reset above.
          this.RaisePropertiesChanged(new string[1]
          {
            "ProfileName"
          });
          // The filter reads CrossSectionTypeOfColumn each time the view filters, so it uses the
          // column type current at that moment. IPE keeps names starting "IPE", HEA keeps names
          // starting "HE", and both SHS types keep names starting "SHS". Any other type or any
          // non-string item is dropped.
          this.allProfiles.Filter = item =>
          {
              if (item is string profileName)
              {
                  switch (this.CrossSectionTypeOfColumn)
                  {
                      case CrossSectionTypeOfColumn.IPE:
                          if (profileName.StartsWith("IPE"))
                              return true;
                          break;
                      case CrossSectionTypeOfColumn.HEA:
                          if (profileName.StartsWith("HE"))
                              return true;
                          break;
                      case CrossSectionTypeOfColumn.SHS_Equal_IPE:
                      case CrossSectionTypeOfColumn.SHS_Not_Equal_IPE:
                          if (profileName.StartsWith("SHS"))
                              return true;
                          break;
                  }
              }
              return false;
          };
        }
        return this.allProfiles;
      }
    }

    #region Scenes

    public Scene2D MainScene
    {
      get => this.mainScene;
      set
      {
        // Returning on the same instance avoids a change notification when nothing has changed.
        if (object.ReferenceEquals(value, mainScene))
          return;
        this.mainScene = value;
        this.RaisePropertyChanged(nameof (MainScene));
      }
    }

    #endregion

    #region Results

    /// <summary>
    /// Calculation results.
    /// </summary>
    public ICheckResults Results
    {
      get => this.results;
      set
      {
        this.Set<ICheckResults>(nameof (Results), ref this.results, value);
        // Each assignment of Results also notifies DetailSceneTitle2, so bindings to it are read
        // again.
        this.RaisePropertyChanged("DetailSceneTitle2");
      }
    }

    /// <summary>
    /// Computed again on every read from the current FireResistanceData. No change notification is
    /// raised here.
    /// </summary>
    public string FireResistanceInfo => FireResistanceHelper.FireResistanceInfo(this.FireResistanceData);

    public IEnumerable<ListItemData> PurlinStabilityItems
    {
      get
      {
        // The list is built once, so the enabled state of the non-restrained item reflects the
        // FireResistanceData present at the first read.
        if (this.purlinStabilityItems is null)
          this.InitPurlinStabilityItems();
        return this.purlinStabilityItems;
      }
    }

    /// <summary>
    /// Builds two items, Restrained and NonRestrained. Only the second can be disabled.
    /// </summary>
    private void InitPurlinStabilityItems()
    {
      this.purlinStabilityItems = new List<ListItemData>();
      this.purlinStabilityItems.Add(new ListItemData()
      {
        DisplayValue = Resources.Properties.Resources.Restrained,
        ToolTip = Resources.Properties.Resources.VS_PurlinStabilityRestrainedTT,
        Value = StabilityRestriction.Restrained
      });
      bool isNonRestrainedEnabled = true;
      // Without the talvedex switch, the non-restrained option is disabled when a fire resistance
      // type other than None is used with the critical-temperature method. Without fire resistance data it stays
      // enabled.
      if (!CommandLineArgs.Contains("talvedex") && this.FireResistanceData != null && this.FireResistanceData.FireResistanceType != FireResistanceType.None && this.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
        isNonRestrainedEnabled = false;
      this.purlinStabilityItems.Add(new ListItemData()
      {
        DisplayValue = Resources.Properties.Resources.NonRestrained,
        ToolTip = Resources.Properties.Resources.VS_PurlinStabilityNonRestrainedTT,
        Value = StabilityRestriction.NonRestrained,
        IsEnabled = isNonRestrainedEnabled
      });
    }

    public Visibility FireResistanceVisible
    {
      get
      {
        // The four listed countries always hide the option, whatever the data holds.
        if (this.CountryCode == CountryCode.Cz || this.CountryCode == CountryCode.Sk || this.CountryCode == CountryCode.RU || this.CountryCode == CountryCode.CA)
          return Visibility.Hidden;
        // When the entry under key 6 is missing the result is Hidden. When it is null or false the
        // result is Collapsed, and when it is true the result is Visible.
        IDictionary<int, object> data = DE.Instance.Data;
        if (!data.ContainsKey(6))
          return Visibility.Hidden;
        object onlyPrimary;
        data.TryGetValue(6, out onlyPrimary);
        return onlyPrimary == null || !(bool) onlyPrimary ? Visibility.Collapsed : Visibility.Visible;
      }
    }

    /// <summary>
    /// Error validation is switched off while the dialog is open and switched back on afterwards.
    /// </summary>
    private void OnRunFireResistance()
    {
      IDialogService service = this.ServiceLocator.GetInstance<IDialogService>();
      this.DisableErrorsValidation();
      FireResistanceData original = this.FireResistanceData;
      // A null return means the dialog was cancelled, so the data stays as it was and nothing is
      // logged. The last argument is true only in the floor structure module.
      FireResistanceData fireResistanceData = service.ShowFireResistanceDialog(original, this.BeamStabRest, this.CountryCode, this.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_STRUCTURE);
      if (fireResistanceData != null)
      {
        this.FireResistanceData = fireResistanceData;
        CLogEventInformation eventInformation = new CLogEventInformation()
        {
          EventAction = "Fire resistance",
          EventLabel = string.Empty,
          FireResistanceType = this.FireResistanceData?.FireResistanceType,
          FireResistanceMethod = this.FireResistanceData?.FireResistanceMethod
        };
        this.LogEventInformationC(eventInformation);
      }
      this.EnableErrorsValidation();
    }

    /// <summary>
    /// The notch warning is always listed. The second warning is added only for the floor structure
    /// module.
    /// </summary>
    private void OnDetailRules()
    {
      List<string> items = new List<string>()
      {
        Resources.Properties.Resources.MF_WarningNotch
      };
      if (this.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_STRUCTURE)
      {
        items.Add(Resources.Properties.Resources.MF_WarningC_);
      }
      this.ServiceLocator.GetInstance<IDialogService>().ShowCladdingRulesViolationDialog(new CladdingWarningsDIalog()
      {
          DataContext = items
      });
    }
    
    /// <summary>
    /// Initalizes the element A and B.
    /// </summary>
    private void InitBeams()
    {
      // OnOpened runs before the collections are initialised. Both collections then use the same
      // beam count, first distance and spacing.
      this.OnOpened();
      this.BeamsA.Init(this.NumberOfBeamsInit, this.ToFirstBeamInit, this.BetweenBeamInit);
      this.BeamsB.Init(this.NumberOfBeamsInit, this.ToFirstBeamInit, this.BetweenBeamInit);
      this.LastDimensionA = this.BeamsA[this.BeamsA.Count];
      this.LastDimensionB = this.BeamsB[this.BeamsB.Count];
      // Property changes of both collections go to the view model's own change handler with the
      // collection as sender. Each call of InitBeams adds one more subscription.
      this.BeamsA.PropertyChanged += (S, E) => this.MezzanineFloorViewModel_PropertyChanged(S, new PropertyChangedEventArgs(E.PropertyName));
      this.BeamsB.PropertyChanged += (S, E) => this.MezzanineFloorViewModel_PropertyChanged(S, new PropertyChangedEventArgs(E.PropertyName));
    }

    /// <summary>
    /// Gets ot sets the current progress for the module calculation.
    /// </summary>
    public ProgressViewModel Progress
    {
      get => this.progress;
      set => this.Set<ProgressViewModel>(nameof (Progress), ref this.progress, value);
    }

    public object ResultsErrorMessage
    {
      get => this.resultsErrorMessage;
      set => this.Set<object>(nameof (ResultsErrorMessage), ref this.resultsErrorMessage, value);
    }

    /// <summary>
    /// In the floor beam module, a girder lower than the selected beam is replaced by the first
    /// I-profile taller than the beam. The search starts at the current girder and wraps to the
    /// start of the list. In the floor structure module, a girder height outside the range required
    /// by the first A-beam is replaced.
    /// </summary>
    private void UpdateGirderProfile()
    {
      if (this.Results is FloorBeamResults beamResults && beamResults.SelectedResultIndex >= 0)
      {
        double beamProfileHeight = beamResults.ProfileResults[beamResults.SelectedResultIndex].ProfileResult.ProfileHeight;
        // Values[0] of the girder is compared with the beam profile height.
        double girderHeight = this.ProfileGirderBeam.Values[0];
        if (beamProfileHeight > girderHeight)
        {
          List<ProfileChars> iProfiles = ProfilesI.GetInstance(this.CountryCode).Values.ToList<ProfileChars>();
          // A girder name that is not in the list gives -1, and Math.Max turns that into 0, so the
          // search starts from the first profile.
          int girderIndex = Math.Max(0, iProfiles.FindIndex(p => p.Name == this.ProfileGirderBeamName));
          ProfileChars profileChars = null;
          // Example: the heights are 0.20, 0.27, 0.33 and 0.36, the girder sits at index 1 and the
          // beam height is 0.30. The scan checks 0.27 and rejects it, then takes 0.33 at index 2.
          // The test is strict, so a profile of equal height is never chosen.
          for (int index = girderIndex; index < iProfiles.Count; ++index)
          {
            if (iProfiles[index].Values[0] > beamProfileHeight)
            {
              profileChars = iProfiles[index];
              break;
            }
          }
          // The second loop covers the profiles before the starting index. If neither loop finds a
          // match, the girder name is left unchanged.
          if (profileChars == null)
          {
            for (int index = 0; index < girderIndex; ++index)
            {
              if (iProfiles[index].Values[0] > beamProfileHeight)
              {
                profileChars = iProfiles[index];
                break;
              }
            }
          }
          if (profileChars != null)
            this.ProfileGirderBeamName = profileChars.Name;
        }
        // The message is recomputed on every floor beam pass, so it is cleared to null when the
        // clamp condition no longer holds.
        object cleatCollisionMessage = null;
        if (this.ConnectionType == ConnectionType.Clamp && !string.IsNullOrEmpty(this.ProfileGirderBeamName))
        {
          ProfileChars profileChars = ProfilesI.GetInstance(this.CountryCode)[this.ProfileGirderBeamName];
          double flangeThickness = profileChars.Values[4];
          double rootRadius = profileChars.Values[5];
          // The cleat collision message appears when Values[4] plus Values[5] of the girder is
          // above 0.034. Its action switches the floor beam view to Detail.
          if (flangeThickness + rootRadius > 0.034)
          {
            cleatCollisionMessage = new ActionMessage()
            {
                Message = Resources.Properties.Resources.MF_CleatCollisionMessage,
                CommandTitle = Resources.Properties.Resources.MF_CleatCollisionAction,
                Command = new DelegateCommand(() => this.FloorBeamView = FloorBeamViewEnum.Detail)
            };
          }
        }
        this.ResultsErrorMessage = cleatCollisionMessage;
      }
      else
      {
        // The floor structure branch works only with FloorStructureResults. It leaves
        // ResultsErrorMessage untouched.
        if (!(this.Results is FloorStructureResults structureResults))
          return;
        ProfileChars girderProfileChars = this.ProfileGirderStructureName.GetProfileChars(this.CountryCode);
        if (structureResults.BeamsA != null)
        {
          FloorBeamResults resultsAElement = structureResults.BeamsA.FirstOrDefault<FloorBeamResults>();
          if (resultsAElement?.SelectedResultIndex >= 0)
          {
            double beamProfileHeight = resultsAElement.ProfileResults[resultsAElement.SelectedResultIndex].ProfileResult.ProfileHeight;
            // The girder is replaced only when this list has entries and the current girder height
            // falls outside its minimum and maximum.
            List<double> requiredHeights = Controller.GetRequiredHeights(this.CountryCode, beamProfileHeight);
            if (requiredHeights.Count > 0)
            {
              double girderProfileHeight = girderProfileChars[ProfileChar.Height];
              if (girderProfileHeight < requiredHeights.Min() || girderProfileHeight > requiredHeights.Max())
              {
                // The middle entry is picked at index Count / 2. Three heights give index 1 and
                // four heights give index 2.
                girderProfileHeight = requiredHeights[requiredHeights.Count / 2];
                // Only a Quarter profile whose height exactly equals the picked value is used. If
                // none matches, the girder name stays as it was.
                ProfileChars quarterProfile = ProfilesExtensions.GetProfiles(ProfileType.Quarter, this.CountryCode).Values.FirstOrDefault<ProfileChars>(p => p[ProfileChar.Height] == girderProfileHeight);
                if (quarterProfile != null)
                  this.ProfileGirderStructureName = quarterProfile.Name;
              }
            }
          }
        }
      }
    }

    private static string CreateMLCname(double connectedProfileHeight, double thickness)
    {
      // Both values are multiplied by 1000 and rounded by Convert.ToInt32. For example, 0.3 and
      // 0.008 give "MLC 300 8".
      return $"MLC {Convert.ToInt32(connectedProfileHeight * 1000.0)} {Convert.ToInt32(thickness * 1000.0)}";
    }

    private static void MaxDimensionDistanceExceded(double MaxDistance)
    {
      // The limit is formatted into the warning text, which is shown with an empty caption and an
      // OK button.
      Pelvilor.Common.MessageBox.Show(string.Format(Resources.Properties.Resources.MaxBeamDimensionWarning, MaxDistance), string.Empty, MessageBoxButton.OK);
    }


    /// <summary>This method updates scene after result change.</summary>
    private void ResultChangedUpdateScene()
    {
      // Nothing happens without results. In the floor beam module only the beam profile name is
      // updated from the selected result.
      if (this.Results == null)
        return;
      if (this.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM)
      {
        if (!(this.Results is FloorBeamResults results) || results.SelectedResultIndex < 0)
          return;
        this.ProfileBeamName = results.ProfileResults[results.SelectedResultIndex].Profile;
      }
      else
      {
        // Pass 0 handles the A beams and pass 1 the B beams. A missing results list is treated as
        // empty.
        for (int index = 0; index < 2; ++index)
        {
          IList<FloorBeamResults> floorBeamResultsList;
          BeamCollection beamCollection;
          if (index == 0)
          {
            floorBeamResultsList = ((FloorStructureResults) this.Results).BeamsA;
            beamCollection = this.BeamsA;
          }
          else
          {
            floorBeamResultsList = ((FloorStructureResults) this.Results).BeamsB;
            beamCollection = this.BeamsB;
          }
          // groupIndex advances only for results with a selection. A result without one therefore
          // shifts every later group down by one.
          int groupIndex = 0;
          foreach (FloorBeamResults floorBeamResults in (IEnumerable<FloorBeamResults>) floorBeamResultsList ?? Enumerable.Empty<FloorBeamResults>())
          {
            if (floorBeamResults.SelectedResultIndex >= 0)
            {
              // ProfileBeamName is overwritten for each selected result, so it ends as the profile
              // of the last selected B result, or A result if no B result is selected.
              this.ProfileBeamName = floorBeamResults.ProfileResults[floorBeamResults.SelectedResultIndex].Profile;
              beamCollection.SetProfileNameToGroup(groupIndex, this.ProfileBeamName);
              ++groupIndex;
            }
          }
        }
        if (!(this.Results is FloorStructureResults results) || results.Girders == null || results.Girders.SelectedResultIndex < 0)
          return;
        // The girder name comes from the Extreme entry of the selected girder result.
        this.ProfileGirderStructureName = results.Girders.ProfileResults[results.Girders.SelectedResultIndex].Extreme.Profile;
      }
    }

    #region Command implementation

    /// <summary>
    /// Fire resistance can always be started.
    /// </summary>
    private bool CanRunFireResistance(string p) => true;

    /// <summary>
    /// Gets whether command CalculateCommand can be executed or not.
    /// </summary>
    /// <returns>True when the command can be executed; otherwise false.</returns>
    private bool CanCalculate(string p)
    {
      // Parameter "B" requires that there are no validation errors, and "G" requires existing
      // results. Any other value needs existing results and fire resistance data whose type is
      // None. Null fire resistance data also blocks it. Floor structure results must in addition
      // hold both A-beam and girder results.
      switch (p)
      {
        case "B":
          return !this.HasError;
        case "G":
          return this.results != null;
        default:
          FireResistanceData fireResistanceData = this.FireResistanceData;
          if ((fireResistanceData != null ? (fireResistanceData.FireResistanceType != FireResistanceType.None ? 1 : 0) : 1) != 0 || this.results == null)
            return false;
          return !(this.results is FloorStructureResults results) || results.BeamsA != null && results.Girders != null;
      }
    }

    /// <summary>
    /// Options are available only with the talvedex command line switch.
    /// </summary>
    /// <returns></returns>
    public override bool CanOptions() => CommandLineArgs.Contains("talvedex");

    /// <summary>
    /// Opens options modal form and on close update data according to changes.
    /// </summary>
    public override void Options()
    {
      // The dialog edits a shallow copy of the model. Only a confirmed dialog copies the listed
      // values back, and a cancelled one leaves this model unchanged.
      base.Options();
      MezzanineFloorsData data = this.GetModelInternal().ShallowCopy();
      MezzanineOptionsViewModel vm = new MezzanineOptionsViewModel(data);
      DialogWindow dialogWindow = new DialogWindow(true, false)
      {
        Title = Resources.Properties.Resources.MenuCalcSettings.Replace("_", string.Empty),
        Button = new MessageBoxButton?(MessageBoxButton.OKCancel),
        Content = new OptionsView()
        {
            DataContext = vm
        }
      };
      // An empty property name tells bindings that every property of the options model has changed
      // before the dialog opens.
      vm.OnPropertyChanged(string.Empty);
      if (dialogWindow.ShowDialog().GetValueOrDefault())
      {
        this.Ss = vm.Data.Ss;
        this.ConnMeshMaxSize = vm.Data.ConnMeshMaxSize;
        this.ConnWithNotchMeshMaxSize = vm.Data.ConnWithNotchMeshMaxSize;
        this.UseSimpleMy = vm.Data.UseSimpleMy;
        this.CheckedConditionsBeam = vm.Data.CheckedConditionsBeam;
        this.CheckedConditionsGirder = vm.Data.CheckedConditionsGirder;
        this.C1 = vm.Data.C1;
        this.C2 = vm.Data.C2;
        this.C3 = vm.Data.C3;
        this.Km = vm.Data.Km;
        this.KmTh = vm.Data.KmTh;
        this.Kcp = vm.Data.Kcp;
        this.KcpTh = vm.Data.KcpTh;
        this.GirderLoadPosition = vm.Data.GirderLoadPosition;
        this.IsGirderLoadPositionWeb = vm.Data.IsGirderLoadPositionWeb;
        this.FloorBeamLengthOffset = vm.Data.FloorBeamLengthOffset;
        // The floor beam module takes only the A-beam distortion. Other modules also take the
        // B-beam and girder distortions.
        if (this.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM)
        {
          this.DistorsionBeamA = vm.Data.DistorsionBeamA;
        }
        else
        {
          this.DistorsionBeamA = vm.Data.DistorsionBeamA;
          this.DistorsionBeamB = vm.Data.DistorsionBeamB;
          this.DistorsionGirder = vm.Data.DistorsionGirder;
        }
        this.StiffForDefl = vm.Data.StiffForDefl;
      }
    }

    #endregion

    /// <summary>
    /// Indicates when the command that generating results can be executed.
    /// </summary>
    /// <param name="type">Specifies report to create.</param>
    /// <returns>True when results are available; otherwise false.</returns>
    private bool CanReport(string type)
    {
      // Reports need results. For floor structure results the girder results must also be present.
      if (this.Results == null || this.Results is FloorStructureResults && ((FloorStructureResults) this.Results).Girders == null)
        return false;
      return true;
    }
    #endregion

    /// <summary>
    /// Creates and initializes a new instance of the <see cref="MezzanineFloorViewModel"/> class.
    /// </summary>
    public MezzanineFloorViewModel()
      : base(null)
    {
      // The view model subscribes to its own PropertyChanged, the same handler that InitBeams
      // attaches to the beam collections.
      this.PropertyChanged += new PropertyChangedEventHandler(this.MezzanineFloorViewModel_PropertyChanged);
      this.Progress = new ProgressViewModel();
      this.DetailRulesCommand = new DelegateCommand(new Action(this.OnDetailRules));
      this.ExportResultsCommand = new Prism.Commands.DelegateCommand<BayType>(new Action<BayType>(this.OnExportResults));
      this.EditForcesCommand = new Prism.Commands.DelegateCommand<string>(p => this.OnRunEditForcesCommand());
      this.GirderJointLoads = new LoadForcesCollection();
      this.ApplyCommand = new DelegateCommand(() =>
      {
          this.FloorStructureView = FloorStructureViewEnum.Whole;
          // The count returned by the A collection's Init is written back to NumberOfBeamsInit.
          // The B beams and the girder joint loads are then initialised with that same count.
          this.NumberOfBeamsInit = this.BeamsA.Init(this.NumberOfBeamsInit, this.ToFirstBeamInit, this.BetweenBeamInit);
          this.BeamsB.Init(this.NumberOfBeamsInit, this.ToFirstBeamInit, this.BetweenBeamInit);
          this.GirderJointLoads.Init(this.NumberOfBeamsInit, 0.0, 0.0, 0, int.MaxValue);
      });
      this.CalculateCommand = new Prism.Commands.DelegateCommand<string>(p => this.OnCalculate(p), new Func<string, bool>(this.CanCalculate));
      // The null-conditional call makes Break do nothing while no cancellation source exists.
      this.BreakCommand = new Prism.Commands.DelegateCommand<string>(p => this.cancellationTokenSource?.Cancel());
      this.ReportCommand = new Prism.Commands.DelegateCommand<string>(type => this.OnReport(type), new Func<string, bool>(this.CanReport));
      this.FireResistanceCommand = new Prism.Commands.DelegateCommand<string>(p => this.OnRunFireResistance(), new Func<string, bool>(this.CanRunFireResistance));
      this.ResultsEventAggregator = new EventAggregator();
      this.ResultsEventAggregator.GetEvent<ResultsChanged>().Subscribe(type =>
      {
          // Deleting girder results also refits the girder profile. Deleting connection results
          // only clears those results.
          if (type == DeleteResultsChangedType.DeleteConnection)
              this.DeleteConnectionResults();
          else if (type == DeleteResultsChangedType.DeleteGirder)
          {
              this.DeleteGirderResults();
              this.UpdateGirderProfile();
          }
          // The scene and profile names are refreshed unless the floor structure module shows its
          // whole view. In the floor beam module the girder is then refitted as well.
          if (this.SelectedModule != DataModel.MezzanineFloorModule.FLOOR_STRUCTURE || this.FloorStructureView != FloorStructureViewEnum.Whole)
          {
              this.ResultChangedUpdateScene();
              if (this.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM)
                  this.UpdateGirderProfile();
          }
          // Asks WPF to query CanExecute again, so the calculate and report buttons follow the new
          // result state.
          CommandManager.InvalidateRequerySuggested();
      });
    }

    public void OnRunEditForcesCommand()
    {
      IList<TypeOfUILoadCase> wantedUILoadCases = null;
      // Canada gets a third load case, PSN, in addition to PDL and PIL.
      if (this.CountryCode == CountryCode.CA)
        wantedUILoadCases = new List<TypeOfUILoadCase>()
        {
          TypeOfUILoadCase.PDL,
          TypeOfUILoadCase.PIL,
          TypeOfUILoadCase.PSN
        };
      else
        wantedUILoadCases = new List<TypeOfUILoadCase>()
        {
          TypeOfUILoadCase.PDL,
          TypeOfUILoadCase.PIL
        };
      LoadForcesViewModel loadForcesViewModel = new LoadForcesViewModel(this.LoadForces, DistributedForces, wantedUILoadCases, this.FloorBeamLength, this.Talvedex);
      DialogWindow dialogWindow = new DialogWindow(false, false)
      {
        Width = 600.0,
        Height = 600.0,
        Button = new MessageBoxButton?(MessageBoxButton.OKCancel),
        Title = Resources.Properties.Resources.MF_Load,
        Content = new LoadForcesView()
        {
            DataContext = loadForcesViewModel
        }
      };
      // The load model is opened before the dialog is shown.
      loadForcesViewModel.OnOpen(null);
      if (dialogWindow.ShowDialog().GetValueOrDefault())
      {
        CLogEventInformation eventInformation = new CLogEventInformation()
        {
          EventAction = "Point loads",
          EventLabel = "Point loads"
        };
        this.LogEventInformationC(eventInformation);
        List<LoadForce> loadForceList = new List<LoadForce>();
        // Each row can expand into several LoadForce entries, which are collected into a new list
        // that replaces LoadForces.
        foreach (LoadForceViewModel loadForce in loadForcesViewModel.LoadForces)
          loadForceList.AddRange(loadForce.ToLoadForce());
        this.LoadForces = loadForceList;
        this.DistributedForces = loadForcesViewModel.DistributedForces.Select<DistributedForcesViewModel, DistributedForce>(i => i.ToLoadForce()).ToList<DistributedForce>();
        // Both properties are notified explicitly after the new lists are assigned.
        this.RaisePropertyChanged("LoadForces");
        this.RaisePropertyChanged("DistributedForces");
      }
      // The dialog's own load list is cleared whether the dialog was confirmed or cancelled. On
      // confirmation the converted lists were already built from it.
      loadForcesViewModel.LoadForces.Clear();
    }
  }
}
