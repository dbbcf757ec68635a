/*
 * Gives the variable-span purlin module view model its open, results, options and calculation
 * overrides, along with the bindable properties they drive. On open, it builds a span view model
 * for each bay, or refreshes the existing ones. It then takes the profile depth from the first bay
 * and builds the wind and snow scenes. The profile depth filters the thickness list, picks the
 * strut type and reassigns span profiles that no longer fit. The overlap and strut-input setters
 * and the options dialog run the same update sequence. Calculation runs through a controller that
 * shares the FEM results service, which SetResults later fills.
 */
namespace Pelvilor.Purlins.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using CI.Graph2D;
    using Instances;
    using MyToolkit.Messaging;
    using Pelvilor.CalcController;
    using Pelvilor.Common;
    using Pelvilor.Common.Scene;
    using Pelvilor.DataModel;
    using Pelvilor.DataModel.Profiles;
    using CalcControllerPurlins = Pelvilor.CalcController.Purlins;
    using DataModelPurlins = Pelvilor.DataModel.Purlins;
    using Resources = Pelvilor.Resources.Properties.Resources;
    using ViewsPurlins = Pelvilor.Purlins.Views;

    /// <summary>
    /// Represents view model for movable spans of purlins data.
    /// </summary>
    public sealed partial class VariableSpanDataViewModel : ModuleViewModel<DataModelPurlins.VariableSpanData>
    {
        /// <inheritdoc/>
        protected override void OnOpened()
        {
            base.OnOpened();

            var data = GetModel();

            // Span view models built for a different bay count are unsubscribed and dropped.
            // UpdateSpans refreshes existing view models by index, which only works when the
            // counts match, so a null list makes it build a new set.
            if (this.spanViewModels != null && this.spanViewModels.Count != data.NumberOfBays)
            {
                foreach (var viewModel in this.spanViewModels)
                {
                    viewModel.PropertyChanged -= this.OnModelPropertyChanged;
                }

                this.spanViewModels = null;
            }

            // UpdateSpans also runs the overlap and strut processing, so the spans are in place
            // before the profile depth setter below loops over them.
            this.UpdateSpans(data);

            this.RaisePropertyChanged(nameof(this.ProfileDepth));

            this.RaisePropertyChanged(nameof(this.LoadSituationItems));

            // Single-span mode follows the strut input type: it is on only for user-entered
            // struts.
            this.SingleSpan = this.strutsInputType == DataModelPurlins.StrutsInputType.UserInput;

            this.RaisePropertyChanged(nameof(this.StrutsInputVisibility));

            // The depth is the first three characters of the first bay's profile name. This needs
            // at least one bay and a name of three or more characters; for example, a profile
            // starting with "202" gives depth "202". The assignment goes through the setter, so
            // when the value changes it can switch the strut type and reassign span profiles.
            this.ProfileDepth = data.Bays[0].Profile.Substring(0, 3);

            // Slopes below 10 are raised to exactly 10 each time the module opens; for example, 6
            // becomes 10, while 12 is left alone.
            if (this.SlopeAroundX < 10)
            {
                this.SlopeAroundX = 10;
            }

            // Two scenes are built, one per calculation mode, and a change notification is raised
            // after each so bound views redraw.
            this.begWindSnowScene = this.BuildWindSnowScene(CalculationMode.Primary);

            this.RaisePropertiesChanged(nameof(this.SnowDriftsScene));
            this.endWindSnowScene = this.BuildWindSnowScene(CalculationMode.Secondary);
            this.RaisePropertiesChanged(nameof(this.AccidentalSnowScene));

            this.RaisePropertiesChanged(nameof(this.StrutResults));
        }

        /// <summary>
        /// A new list is built on every read, always starting with All, UDP and WUPL in that order.
        /// OnOpened raises a change for this property so the combo box reads the country-specific
        /// list again.
        /// </summary>
        public IEnumerable<ListItemData> LoadSituationItems
        {
            get
            {
                var items1 = new List<ListItemData>
                                {
                                    new ListItemData
                                        {
                                            Value = DataModelPurlins.LoadSituationType.All,
                                            DisplayValue = Resources.VS_LoadSituationAll,
                                            ToolTip = Resources.VS_LoadSituationAllTT
                                        },
                                    new ListItemData
                                        {
                                            Value = DataModelPurlins.LoadSituationType.UDP,
                                            DisplayValue = Resources.VS_LoadSituationUdp,
                                            ToolTip = Resources.VS_LoadSituationUdpTT
                                        },
                                    new ListItemData
                                        {
                                            Value = DataModelPurlins.LoadSituationType.WUPL,
                                            DisplayValue = Resources.VS_LoadSituationWupl,
                                            ToolTip = Resources.VS_LoadSituationWuplTT
                                        }
                                };

                // The common and Talvedex countries get only the three base load situations.
                // Denmark adds DEW, Germany adds DEWinPress, and Germany_GrKn adds both. Any other
                // country also gets only the base three.
                if (this.CountryCode != CountryCode.Common)
                {
                    if (this.CountryCode != CountryCode.TalveDex)
                    {
                        switch (this.CountryCode)
                        {
                            case CountryCode.DK:
                                items1.Add(
                                    new ListItemData
                                        {
                                            Value = DataModelPurlins.LoadSituationType.DEW,
                                            DisplayValue = Resources.VS_LoadSituationAcExsd,
                                            ToolTip = Resources.VS_LoadSituationAcExsdTT
                                        });
                                break;
                            case CountryCode.De:
                                items1.Add(
                                    new ListItemData
                                        {
                                            Value = DataModelPurlins.LoadSituationType.DEWinPress,
                                            DisplayValue = Resources.VS_LoadSituationAcExsf,
                                            ToolTip = Resources.VS_LoadSituationAcExsfTT
                                        });
                                break;
                            // For this country DEWinPress is added before DEW, so the list ends in
                            // that order.
                            case CountryCode.Germany_GrKn:
                                items1.Add(
                                    new ListItemData
                                        {
                                            Value = DataModelPurlins.LoadSituationType.DEWinPress,
                                            DisplayValue = Resources.VS_LoadSituationAcExsf,
                                            ToolTip = Resources.VS_LoadSituationAcExsfTT
                                        });
                                items1.Add(
                                    new ListItemData
                                        {
                                            Value = DataModelPurlins.LoadSituationType.DEW,
                                            DisplayValue = Resources.VS_LoadSituationAcExsd,
                                            ToolTip = Resources.VS_LoadSituationAcExsdTT
                                        });
                                break;
                        }
                    }
                }

                return items1;
            }
        }

        /// <summary>
        /// Gets result of checks.
        /// </summary>
        /// <returns></returns>
        public override ICheckResults GetResults() => this.checkResults;

        /// <summary>
        /// Sets result of checks.
        /// </summary>
        /// <param name="results"> Results. </param>
        public override void SetResults(ICheckResults results)
        {
            this.checkResults = results;
            // Only variable-span results carry FEM results. Those are handed to the shared FEM
            // results service, the same instance RunCalculation passes to the controller.
            if (results is ICheckResultsVariableSpan femResults)
            {
                this.femResultsService.Value.SetFemResults(femResults.FemResults);
            }

            // Results are applied after the FEM service is updated, so anything reading that
            // service while the results are applied sees the new values.
            this.ApplyCheckResults(this.checkResults);
        }

        /// <summary>
        /// Returns new project item.
        /// </summary>
        /// <returns>Project item.</returns>
        protected override ProjectItemBase CreateProjectItem()
        {
            // The item is tied to the variable-spans module, and its info records the module's
            // string form.
            var module = Project.Modules.VariableSpans;
            var item = new Project.PurlinsProjectItem(module)
                           {
                               Info = new ProjectInfo { Module = module.ToString() }
                           };
            return item;
        }

        /// <summary>
        /// Gets or sets the profile depth.
        /// </summary>
        public string ProfileDepth
        {
            get
            {
                return filterPrefix;
            }

            set
            {
                // All of the work below runs only when the depth actually changes, so assigning
                // the same depth again keeps the current strut type and span profiles.
                if (value != filterPrefix)
                {
                    filterPrefix = value;
                    // Clearing the cached thickness list makes ProfileThicknesses rebuild it for
                    // the new prefix on its next read.
                    listItems = null;

                    // Steep slopes above 2.5 always get Z struts. Otherwise the depth decides:
                    // "350" is above 302 and gives Z, while "202" gives U.
                    if (this.Data_SlopeAroundX > 2.5)
                    {
                        this.StrutsType = DataModelPurlins.StrutType.Z;
                    }
                    else
                    {
                        // If the prefix does not parse as a number, the strut type stays as it
                        // was.
                        if (double.TryParse(filterPrefix, out var depth))
                        {
                            if (depth > 302)
                            {
                                this.StrutsType = DataModelPurlins.StrutType.Z;
                            }
                            else
                            {
                                this.StrutsType = DataModelPurlins.StrutType.U;
                            }
                        }
                    }

                    // This read happens after the cache was cleared, so it returns the first
                    // thickness for the new prefix. First requires at least one matching profile.
                    var profileThickness = this.ProfileThicknesses.First().Value as string;

                    this.RaisePropertyChanged(nameof(this.ProfileThicknesses));

                    // The span view models must already exist here; OnOpened calls UpdateSpans
                    // before it sets the depth.
                    foreach (var viewModel in this.spanViewModels)
                    {
                        var profile = viewModel.Profile;

                        // A span keeps its profile only if the name starts with the new prefix.
                        // For example, with prefix "302", a span on a "202" profile or with no
                        // profile is moved to the first "302" thickness.
                        if (profile == null || !profile.StartsWith(this.filterPrefix))
                        {
                            viewModel.Profile = profileThickness;
                        }
                    }
                    this.RaisePropertyChanged(nameof(this.StrutResults));

                    this.RaisePropertyChanged(nameof(this.ProfileDepth));
                }
            }
        }

        public IEnumerable<string> ProfileDepths
        {
            get
            {
                // The distinct three-character prefixes of the country's profile keys are computed
                // on the first read and then kept for the life of this view model.
                return this.profileDepthCache ?? (this.profileDepthCache = ProfilesZ.GetInstance(this.CountryCode).Keys.Select(x => x.Substring(0, 3)).Distinct().ToArray());
            }
        }

        public IEnumerable<ListItemData> ProfileThicknesses
        {
            get
            {
                if (this.listItems == null)
                {
                    // The list holds only the country's profiles accepted by MatchesProfilePrefix,
                    // and each name serves as both value and display text.
                    var profiles = ProfilesZ.GetInstance(this.CountryCode).Values.Where(this.MatchesProfilePrefix);
                    this.listItems =
                        profiles.Select(x => new ListItemData { Value = x.Name, DisplayValue = x.Name }).ToArray();
                }

                return this.listItems;
            }
        }

        public bool IsVisisbleImposedLoad2
        {
            get
            {
                // The second imposed load is shown only for the Philippines.
                if (this.CountryCode == CountryCode.Philippines)
                {
                    return true;
                }

                return false;
            }
        }

        public ProgressViewModel Progress
        {
            get
            {
                return this.progress;
            }

            set
            {
                if (Equals(this.progress, value))
                {
                    return;
                }

                // Set raises the change for Progress itself, and IsBusy is raised as well because
                // it depends on progress.
                this.Set(nameof(this.Progress), ref this.progress, value);
                this.RaisePropertyChanged(nameof(this.IsBusy));
            }
        }

        public string ResultsDebugInfo
        {
            get
            {
                return this.debugInfo;
            }

            set
            {
                if (string.Equals(this.debugInfo, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.Set(nameof(this.ResultsDebugInfo), ref this.debugInfo, value);
                // Changing the debug text also affects whether the output area is visible.
                this.RaisePropertyChanged(nameof(this.IsOutputVisible));
            }
        }

        /// <summary>
        /// Gets a value indicating whether can access to results.
        /// </summary>
        public bool ResultsEnabled
        {
            // Results count as available as soon as SetResults has stored a non-null result.
            get { return this.checkResults != null; }
        }

        public object ResultsErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                if (Equals(this.errorMessage, value))
                {
                    return;
                }

                this.Set(nameof(this.ResultsErrorMessage), ref this.errorMessage, value);
                // The error message affects whether the supporting data is visible, so that is
                // re-evaluated too.
                this.RaisePropertyChanged(nameof(this.IsSupportingDataVisible));
            }
        }

        public IList<SpanResultsViewModel> ResultsViewModel
        {
            get
            {
                return this.spanResults;
            }

            set
            {
                if (Equals(this.spanResults, value))
                {
                    return;
                }

                this.Set(nameof(this.ResultsViewModel), ref this.spanResults, value);
                // The load situation visibility depends on the span results, so it is refreshed
                // whenever they are replaced.
                this.RaisePropertyChanged(nameof(this.IsLoadSituationVisible));
            }
        }

        /// <summary>
        /// The property is static, so the minimum comes from the static talvedexUser flag and is
        /// the same for every instance.
        /// </summary>
        public static double MinBayLength
        {
            get
            {
                // Talvedex users may enter bays as short as 0.01. Everyone else has a minimum of 4.
                return talvedexUser ? 0.01 : 4;
            }
        }

        public DataModelPurlins.StrutType StrutsType
        {
            get
            {
                return this.strutType;
            }

            set
            {
                if (this.strutType == value)
                {
                    return;
                }

                this.Set(nameof(this.StrutsType), ref this.strutType, value);
                // The strut results depend on the strut type, so the view rereads them after a
                // change.
                this.RaisePropertyChanged(nameof(this.StrutResults));
            }
        }

        public string WeightOfBeam
        {
            get
            {
                return this.beamWeight;
            }

            set
            {
                if (string.Equals(this.beamWeight, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.Set(nameof(this.WeightOfBeam), ref this.beamWeight, value);
                // The beam weight text is another input to whether the supporting data is visible.
                this.RaisePropertyChanged(nameof(this.IsSupportingDataVisible));
            }
        }

        public bool IsDeflectionLimitUVisible
        {
            // This and the visibility properties below delegate to CountryRules and hold no state
            // of their own.
            get { return CountryRules.IsCountryFiveOrSix(this.CountryCode); }
        }

        public bool IsSnowVisible
        {
            get
            {
                return CountryRules.IsNotCountryFive(this.CountryCode);
            }
        }

        public Visibility SnowDriftsVisibility
        {
            get
            {
                return CountryRules.ResolveVisibility(this.CountryCode, Visibility.Collapsed);
            }
        }

        public Visibility AccidentalSnowVisibility
        {
            get
            {
                return CountryRules.ResolveVisibilityFallback(this.CountryCode, Visibility.Collapsed);
            }
        }

        internal Func<bool> IsValid
        {
            get
            {
                return this.canExecuteCheck;
            }

            set
            {
                if (Equals(this.canExecuteCheck, value))
                {
                    return;
                }

                // The validator is stored without a change notification for IsValid itself; only
                // IsBusy is raised. CanExecuteAction calls the validator when it is set.
                this.canExecuteCheck = value;
                this.RaisePropertyChanged(nameof(this.IsBusy));
            }
        }

        public override bool CanOptions()
        {
            // The options command is always available for this module.
            return true;
        }

        public DataModelPurlins.StrutsInputType StrutInput
        {
            get
            {
                return this.strutsInputType;
            }

            set
            {
                if (this.strutsInputType != value)
                {
                    var oldValue = this.strutsInputType;
                    // The field is assigned before both UpdateStruts calls. Each call therefore
                    // sees the new mode in the field, and the first one also receives the previous
                    // mode.
                    this.strutsInputType = value;
                    this.UpdateStruts(oldValue);
                    this.UpdateStruts();
                    this.RaisePropertyChanged(nameof(this.StrutInput));
                    this.SingleSpan = this.strutsInputType == DataModelPurlins.StrutsInputType.UserInput;
                }
            }
        }

        public DataModelPurlins.OverlapsType OverlapType
        {
            get
            {
                return this.overlapsType;
            }

            set
            {
                if (this.overlapsType != value)
                {
                    var oldValue = this.overlapsType;
                    // As with the strut input, the new overlap type is in place before
                    // UpdateOverlaps gets the old one. Overlap processing and the beam weight
                    // display follow in that order.
                    this.overlapsType = value;
                    this.UpdateOverlaps(oldValue);
                    this.ProcessOverlaps();
                    this.ShowTotalBeamWeight();
                    this.RaisePropertyChanged(nameof(this.OverlapType));
                }
            }
        }

        /// <summary>
        /// Opens modal dialog window with results.
        /// </summary>
        public override void Options()
        {
            // Both types are captured before the dialog opens, because applying the dialog can
            // change the fields directly without going through the setters.
            var currentOverlapType = this.overlapsType;
            var currentStrutType = this.strutsInputType;
            var openingVM = new PurlinAnalysisSettings(this);

            var dialog = new DialogWindow(true, false)
            {
                Title = Resources.MenuOptions.Replace(StringUtils.Ellipsis, string.Empty),
                Button = MessageBoxButton.OKCancel,
                Content = new ViewsPurlins.OptionsView { DataContext = openingVM }
            };

            // Only OK (true) applies the settings; cancel or closing the dialog (false or null)
            // leaves everything as it was.
            var dialogResult = dialog.ShowDialog();
            if (dialogResult.HasValue)
            {
                if (dialogResult.Value)
                {
                    openingVM.ApplyToModels();
                    // When applying the dialog changed the overlap type, this repeats the
                    // OverlapType setter's sequence, using the snapshot as the old value.
                    if (currentOverlapType != this.overlapsType)
                    {
                        this.UpdateOverlaps(currentOverlapType);
                        this.ProcessOverlaps();
                        this.ShowTotalBeamWeight();
                        this.RaisePropertyChanged(nameof(this.OverlapType));
                    }

                    // The same happens for the strut input, mirroring the StrutInput setter with
                    // the snapshot as the old mode.
                    if (currentStrutType != this.strutsInputType)
                    {
                        this.UpdateStruts(currentStrutType);
                        this.UpdateStruts();
                        this.RaisePropertyChanged(nameof(this.StrutInput));
                    }

                    // On every OK, the bay-count flag is set only for Standard overlaps, and
                    // single-span mode is set only for user-entered struts.
                    this.NumberOfBaysChanged = this.overlapsType == DataModelPurlins.OverlapsType.Standard;
                    this.SingleSpan = this.strutsInputType == DataModelPurlins.StrutsInputType.UserInput;
                }
            }
        }

        private ICheckResults RunCalculation(
            DataModelPurlins.VariableSpanData data,
            CancellationToken cancellationToken,
            IProgress<ProgressChangedEventArgs> progress,
            CultureInfo uiCulture)
        {
            // Culture of UI needs to be explicitly applied to background threads.
            // Otherwise fallback language is used by resource manager.
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            // The controller works in the project item's working directory and reports through the
            // given token and progress.
            var projectItem = this.GetProjectItem();
            var controller = new CalcControllerPurlins.VariableSpanController(cancellationToken, progress, projectItem.WorkingDir);

            try
            {
                // Only the FEM results service is shared with the view model; the model builder,
                // FEM service and check service are new for each run.
                controller.SetServices(
                    new CalcControllerPurlins.VariableSpanStructuralModelBuilder(),
                    new CalcControllerPurlins.FemService(),
                    this.femResultsService.Value,
                    new CalcControllerPurlins.VariableSpanCheckService());
                return controller.Calculate(data);
            }
            finally
            {
                // The controller is disposed whether the calculation returns, is cancelled or
                // throws.
                controller?.Dispose();
            }
        }

        private bool CanExecuteAction(ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.Calculate:
                    // A validator that is set and returns false blocks calculation; with no
                    // validator set, this check is skipped.
                    if (this.IsValid != null)
                    {
                        if (!this.IsValid())
                        {
                            return false;
                        }
                    }

                    // Calculation is allowed only when there is no Loader and the calculation
                    // progress is not busy; whenever a Loader is set, the result is false.
                    var busy = this.Loader == null ? !this.CalculationProgress.IsBusy
                                       : false;

                    return busy;
                case ActionType.SetAllProfiles:
                case ActionType.SetAllStruts:
                    return true;
                case ActionType.BriefReport:
                    return this.ResultsEnabled;
                case ActionType.DetailedReport:
                    // The detailed report needs results and also no span result that carries a
                    // report error.
                    return this.ResultsEnabled && !this.ResultsViewModel.Any(x => !string.IsNullOrEmpty(x.ReportError));
                case ActionType.SandwichPanel:
                    // Sandwich panels are unavailable when stability is restricted at one flange
                    // or not at all; any other restriction allows them.
                    if (this.Data_StabilityRestriction == DataModel.StabilityRestriction.At1Flange || this.Data_StabilityRestriction == DataModel.StabilityRestriction.None)
                    {
                        return false;
                    }

                    return true;
                case ActionType.SnowLoad:
                case ActionType.SnowLoadBasic:
                case ActionType.SnowLoadRight:
                    return true;
                default:
                    return false;
            }
        }

        private void UpdateSpans(DataModelPurlins.VariableSpanData data)
        {
            List<DataModelPurlins.VariableSpan> bays = data.Bays;
            bool created;
            // With no span view models, one is created per bay in bay order. Otherwise the
            // existing ones are updated by index, which needs at least as many view models as
            // bays.
            if (this.spanViewModels == null)
            {
                created = true;
                this.spanViewModels = new List<VariableSpanViewModel>(bays.Count);
                foreach (var bay in bays)
                {
                    VariableSpanViewModel viewModel = new VariableSpanViewModel(bay);
                    this.spanViewModels.Add(viewModel);
                }
            }
            else
            {
                created = false;
                var dataModel = this.GetModel();

                for (var i = 0; i < bays.Count; i++)
                {
                    var bay = bays[i];
                    var viewModel = this.spanViewModels[i];
                    viewModel.Profile = bay.Profile;
                    viewModel.Length = bay.Length;
                    // Bays are read from the data passed in, while overlaps and struts are written
                    // into the model returned by GetModel at the same index.
                    dataModel.Bays[i].OverlapBeg = bay.OverlapBeg;
                    dataModel.Bays[i].OverlapEnd = bay.OverlapEnd;
                    dataModel.Bays[i].Struts = bay.Struts;

                    // Only first and last spans have a reinforcement; it is enabled exactly when
                    // the bay holds a non-null one.
                    if (bay is DataModelPurlins.VariableSpanFirst bf)
                    {
                        viewModel.ReinforcementEnable = bf.Reinforcement != null ? true : false;
                    }
                    else if (bay is DataModelPurlins.VariableSpanLast el)
                        {
                            viewModel.ReinforcementEnable = el.Reinforcement != null ? true : false;
                        }
                }
            }

            // Overlaps and struts are processed before any handler is attached, so the changes
            // these calls raise on new view models do not reach OnModelPropertyChanged.
            this.ProcessOverlaps();
            this.UpdateStruts();
            // Only newly created view models are subscribed; refreshed ones already carry the
            // handler, and subscribing them again would attach it twice.
            if (created)
            {
                foreach (var viewModel in this.spanViewModels)
                {
                    viewModel.PropertyChanged += this.OnModelPropertyChanged;
                }
            }
        }
    }
}
