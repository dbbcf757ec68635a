/*
 * Provides a generic base view model for one calculation module tab that holds a model of type T,
 * binds it to a project item file, and handles opening, saving, closing and usage logging for that
 * item. Open compares the item's saved calculation settings with their defaults, may revert them,
 * then stores the item and loads its data through SetSavedModel. The loaded command later reads
 * stored results from the item's zip file, but only when Open allowed it. Save and SaveToProject
 * gather model and results through overridable hooks and pass the item to the project controller,
 * and SaveProjectOrFile asks the user first. ProjectController, and the dialog service unless the
 * constructor received one, are assigned in Initialize, so it has to run before the open and save
 * paths.
 */
using Microsoft.Win32;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.UserEvents;
using Pelvilor.Resources.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using System.Globalization;
using Pelvilor.Common.Report;
using System.Windows.Controls;
using Pelvilor.DataModel;
using System.Windows.Input;
using Pelvilor.Purlins.ViewModels;
using Pelvilor.CalcController;
using Pelvilor.Common.Diagnostics;
using Prism.Commands;
using DelegateCommand = Prism.Commands.DelegateCommand;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel.Purlins;
using ZalveVan;

namespace Pelvilor.Common
{
    public abstract class ModuleViewModel<T> : ViewModelBase, IModuleViewModel<T>, IModuleViewModel, ITabPageViewModel
    {
        /// <summary>
        /// Shared by every instance; LogEventInformationC writes module usage events through it.
        /// </summary>
        private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("pelvilor.common");


        #region Abstract properties

        /// <summary>
        /// Copied into the tab context by OnTabPageCreated; UpdateTabContext also uses it as the
        /// base of the decorated subtitle.
        /// </summary>
        protected abstract string Title { get; }

        protected abstract string Subtitle { get; }

        /// <summary>
        /// Used as the category of every ModuleUserEvent that LogEventInformationC sends.
        /// </summary>
        protected abstract string EventCategory { get; }

        #endregion

        #region Fields

        /// <summary>
        /// The Model setter compares incoming values against this field, while reading and storing
        /// go through GetModel and SetModel. The early return therefore only works if SetModel
        /// keeps this field current.
        /// </summary>
        protected T model;
        /// <summary>
        /// May be null after construction; Initialize fills it from the service locator only when
        /// it is still null.
        /// </summary>
        private IDialogService _dialogService;

        #endregion //Fields

        /// <summary>
        /// Evaluated once per closed generic type, so each ModuleViewModel&lt;T&gt; with a
        /// different T holds its own copy of the flag.
        /// </summary>
        protected static readonly bool talvedexUser = CommandLineArgs.Contains("talvedex");

        #region Constructors

        /// <summary>
        /// The loaded command is created here so the view can bind to it immediately. Its
        /// can-execute check always returns true, so the command is always enabled.
        /// </summary>
        protected ModuleViewModel(IDialogService dialogService = null)
        {
            _dialogService= dialogService;
            this.ModuleView_Loaded = new DelegateCommand(this.OnModuleView_Loaded, this.CanModuleView_Loaded);  


        }

        #endregion //Constructors


        #region Public Properties

        protected IModuleTabPageContext TabPageContext { get; set; }

        protected IServiceLocator ServiceLocator { get; private set; }

        /// <summary>
        /// Resolved from the global service locator on every access rather than from the locator
        /// passed to Initialize; nothing is cached.
        /// </summary>
        public IApplicationSettings AppSettings => CommonServiceLocator.ServiceLocator.Current.GetInstance<IApplicationSettings>();

        #region CountryCode
        /// <summary>
        /// Sets and gets the CountryCode property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        private CountryCode _countryCode;
        /// <summary>
        /// Changed through SetCountryCode. Open and OnTabPageCreated push the current value into
        /// the tab context.
        /// </summary>
        public CountryCode CountryCode
        {
            get
            {
                return _countryCode;
            }
            protected set
            {
                if (_countryCode == value)
                {
                    return;
                }
                _countryCode = value;
                this.RaisePropertyChanged(nameof(this.CountryCode));
            }
        }
        #endregion

        #region Model

        /// <summary>
        /// Sets and gets the Model property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public T Model
        {
            get
            {
                // Reads through the abstract hook, so the derived class decides where the model
                // actually lives.
                return this.GetModel();
            }
            set
            {
                if (Object.Equals(model, value))
                {
                    return;
                }
                this.SetModel(value);
                RaisePropertyChanged(nameof(Model));
            }
        }
        #endregion

        #region ProjectItem

        /// <summary>
        /// Set by Open or created lazily by GetProjectItem. Its Path is the zip file that loaded
        /// results are read from, and Close deletes its working directory.
        /// </summary>
        private IProjectItem _projectItem;

        /// <summary>
        /// Sets and gets the ProjectItem property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public IProjectItem ProjectItem
        {
            get
            {
                return _projectItem;
            }
            protected set
            {
                if (Object.Equals(_projectItem, value))
                {
                    return;
                }
                _projectItem = value;
                this.RaisePropertyChanged(nameof(this.ProjectItem));
            }
        }
        #endregion

        #region ProjectController

        /// <summary>
        /// Gets and sets the property ProjectController
        /// </summary>
        private IProjectController _projectController;

        /// <summary>
        /// Assigned in Initialize. Saving, the project-membership check and the tab subtitle all
        /// read it.
        /// </summary>
        protected IProjectController ProjectController
        {
            get { return _projectController; }
            set
            {
                if (Object.Equals(_projectController, value))
                {
                    return;
                }
                _projectController = value;
                this.RaisePropertyChanged(nameof(this.ProjectController));
            }
        }

        #endregion

        #endregion //Public Properties

        #region Abstract Methods
        /// <summary>
        /// Module hooks: GetModel/SetModel back the Model property and the save/load path,
        /// GetResults/SetResults feed result saving and loading from file, and Open queries
        /// GetCombinationData.
        /// </summary>
        public abstract T GetModel();
        public abstract ICheckResults GetResults();
        /// <summary>
        /// Copied once into HasCalculationOptions by OnTabPageCreated, so a later change is not
        /// reflected in the tab unless the context is set again.
        /// </summary>
        public virtual bool CanOptions()
        {
            return false;
        }
        /// <summary>
        /// Copied once into HasCombinationSettings by OnTabPageCreated.
        /// </summary>
        public virtual bool CanCombinationSettings()
        {
            return true;
        }
        public abstract void CombinationSettings();
        public abstract CombinationsAndLoadCases GetCombinationData();
        public abstract void InitializeViewModel(CountryCode countryCode);
        public abstract void SetModel(T value);
        public abstract void SetResults(ICheckResults results);

        #endregion //Abstract Methods

        #region Virtual

        /// <summary>
        /// Deletes the working directory only when an item exists. A module that never called
        /// GetProjectItem or Open has nothing to remove.
        /// </summary>
        public virtual void Close()
        {
            if (ProjectItem != null)
                ProjectHelper.DeleteWorkingDir(ProjectItem);
        }
        #endregion

        #region ModuleView_Loaded

        /// <summary>
        /// Gets and sets the property ModuleView_Loaded
        /// </summary>
        private ICommand _moduleView_Loaded;


        /// <summary>
        /// Only assigned in the constructor, and the view is expected to fire it on load.
        /// </summary>
        public ICommand ModuleView_Loaded
        {
            get { return _moduleView_Loaded; }
            private set
            {
                if (object.Equals(_moduleView_Loaded, value))
                {
                    return;
                }
                _moduleView_Loaded = value;
                this.RaisePropertyChanged(nameof(this.ModuleView_Loaded));
            }
        }
        /// <summary>
        /// WPF raises Loaded each time an element enters the visual tree, so this flag keeps
        /// results from being read from file more than once per instance.
        /// </summary>
        private bool IsModuleView_Loaded = false;
        private void OnModuleView_Loaded()
        {
            if (IsModuleView_Loaded)
            {
                return;
            }
            // Set by Open. It is false when settings were reverted or the data version is below 3,
            // and in that case the module starts without stored results.
            if (OpenResultsFromFile)
            {
                // Needs both item info and a stored results type name; without them, nothing is
                // loaded and the flag is still set.
                if (ProjectItem?.Info != null && !string.IsNullOrEmpty(ProjectItem.Info.FullResultsName))
                {
                    // The stored type name is resolved inside the Pelvilor.CalcController
                    // assembly. If it does not resolve, Type.GetType returns null.
                    Type type = Type.GetType($"{ProjectItem.Info.FullResultsName}, Pelvilor.CalcController");
                    // The as cast yields null when the deserialized object is not ICheckResults,
                    // so SetResults can receive null here.
                    ICheckResults results = DeserializeProjectItemRes(ProjectItem.Path, type) as ICheckResults;
                    this.SetResults(results);
                }
            }
            // Set even when nothing was loaded, so a later Open followed by another Loaded event
            // does not read results through this command again.
            IsModuleView_Loaded = true;
        }

        /// <summary>
        /// Treats the project item file as a zip archive, reads the entry named ItemResFileName,
        /// and deserializes that XML into the given type. The reader and the entry stream are both
        /// disposed once ReadXML returns.
        /// </summary>
        private static object DeserializeProjectItemRes(string path, Type type)
        {
            using (ZipReader zipReader = new ZipReader(path))
            {
                using (Stream resultsDocStream = zipReader.Read(ItemResFileName))
                {
                    return DataSerializer.ReadXML(resultsDocStream, type);
                }
            }
        }



        private bool CanModuleView_Loaded()
        {
            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// serviceLocator must not be null. The dialog lookup tolerates null, but the controller
        /// lookup dereferences it.
        /// </summary>
        public void Initialize(IServiceLocator serviceLocator)
        {
            ServiceLocator = serviceLocator;

            if (_dialogService == null)
            {
                _dialogService = serviceLocator?.GetInstance<IDialogService>();
            }


            ProjectController = ServiceLocator.GetInstance<IProjectController>();
        }

        private bool _openResultsFromFile;

        private bool OpenResultsFromFile
        {
            get { return _openResultsFromFile; }
            set
            {
                if (_openResultsFromFile == value)
                {
                    return;
                }
                _openResultsFromFile = value;
                this.RaisePropertyChanged(nameof(this.OpenResultsFromFile));
            }
        }

        /// <summary>
        /// The parameter shadows the ProjectItem property. Until the assignment further down,
        /// ProjectItem means the argument, and the property still holds the previous item. Order:
        /// settings check (may show dialogs and revert values), data-version override, combination
        /// warning, storing the item and its data, the OnOpened hook, then tab sync. Example:
        /// version 2 with unchanged settings gives true from the settings check, then false from
        /// the version check, so stored results are skipped.
        /// </summary>
        public void Open(IProjectItem ProjectItem)
        {
            ProjectItemBase projectItem = ProjectItem as ProjectItemBase;

            // Only ProjectItemBase is accepted; a null argument and any other implementation both
            // end in this ArgumentNullException.
            if (projectItem == null)
                throw new ArgumentNullException("ProjectItem");
            OpenResultsFromFile = RestoreDataWithTalvedexParam(projectItem); 
            // Data version below 3 always disables loading results from file, whatever the
            // settings check returned.
            if(ProjectItem.Info.CurrentDataVersion < 3)
                OpenResultsFromFile = false;
            // Called before the opened item's data is set, so it reflects the model this view
            // model currently holds.
            var combinationCheck = GetCombinationData();
            // A message is shown only when the entry under this key exists, its value is null or
            // zero, and the current combination data uses user combinations.
            if (CI.Common.DE.Instance.Data.ContainsKey(10))
            {
                object data;
                CI.Common.DE.Instance.Data.TryGetValue(10, out data);
                if (data == null || (uint)data == 0)
                {
                    if (combinationCheck != null && combinationCheck.UserCombinations)
                    {
                        MessageBox.Show(Resources.Properties.Resources.COMBI_CombinationVersion, null, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
            }
            this.ProjectItem = projectItem;
            // SetSavedModel casts Data to T by default, so data of another type throws
            // InvalidCastException here.
            SetSavedModel(projectItem.Data);

            OnOpened();
            // Null until the tab is created; OnTabPageCreated performs the same sync later.
            if (TabPageContext != null)
            {
                TabPageContext.CountryCode = this.GetCountryCode();
                UpdateTabContext();
            }
        }


        public virtual void Options()
        {

        }


        /// <summary>
        /// Returns whether stored results may be loaded. Saved calculation settings are compared
        /// with their defaults, and names from OnResetMetSetData are added to the differences. With
        /// no differences it returns true. With differences and no talvedex argument, the saved
        /// settings are reverted in place, an info message is shown and it returns false. With the
        /// argument, the list is shown and it returns true.
        /// </summary>
        private bool RestoreDataWithTalvedexParam(ProjectItemBase projectItem)
        {
            bool talveDexParam = CommandLineArgs.Contains("talvedex");
            var dataSaved = projectItem.CalculationSettings();
            object settingsDefault = null;
            if (dataSaved != null)
            {
                // Defaults are fetched only when saved settings exist.
                settingsDefault = projectItem.CalculationSettingsDefault();
            }

            List<string> changedProperties = CompareObject(dataSaved, settingsDefault);

            // there is special data from Talvedex, set it to default value
            IList<string> changedPropertiesSpecific = projectItem.OnResetMetSetData();
            // The list from CompareObject is a new List, so item-specific names can be appended to
            // it.
            if (changedPropertiesSpecific != null)
            {
                foreach (string s in changedPropertiesSpecific)
                    changedProperties.Add(s);
            }

            if (changedProperties.Any())
            {
                // Reverting needs saved settings and happens only without the talvedex argument.
                if (!talveDexParam && (dataSaved != null))
                {
                    UpdateObject(dataSaved, settingsDefault);
                }

                if (talveDexParam)
                {
                    _dialogService.ShowChangedParametersDialog(changedProperties);
                }
                else
                {
                    _dialogService.ShowInfo(Resources.Properties.Resources.InfoMsgFrom_TalveDex, Resources.Properties.Resources.Info);
                }

                if (!talveDexParam)
                    return false;
            }

            return true;
        }



        /// <summary>
        /// Walks the default object's properties through TypeDescriptor and finds the same-named
        /// descriptor on the saved object by exact, case-sensitive name. Properties marked
        /// IgnoreRevertPropertyAttribute are skipped. Both objects must expose the same property
        /// names, because the match is used without a null check. Each difference becomes
        /// "DisplayName saved &lt;- default", for example "Span 6 &lt;- 5".
        /// </summary>
        private static List<string> CompareObject(object settingsSaved , object settingsDefault)
        {
            List<string> changedProperties = new List<string>();
            PropertyDescriptorCollection defaultProperties = TypeDescriptor.GetProperties(settingsDefault);
            PropertyDescriptorCollection savedProperties = TypeDescriptor.GetProperties(settingsSaved);

            foreach (PropertyDescriptor property in defaultProperties)
            {
                string name = property.Name;
                
                PropertyDescriptor savedMatch = savedProperties.Find(name, false);

                var attributes = savedMatch.Attributes.OfType<IgnoreRevertPropertyAttribute>();
                if (attributes.Any())
                    continue;

                object valueSaved = property.GetValue(settingsSaved);
                object valueDefault = savedMatch.GetValue(settingsDefault);
                // Enums are compared through their names, so boxed values of the same enum are
                // compared as text.
                if (savedMatch.PropertyType.IsEnum)
                {
                    string valueSavedString = valueSaved.ToString();
                    string valueDefaultString = valueDefault.ToString();
                    if (valueSavedString != valueDefaultString)
                    {
                        changedProperties.Add($"{savedMatch.DisplayName} {valueSaved} <- {valueDefault}");
                    }
                }
                else if (savedMatch.PropertyType.IsClass && savedMatch.PropertyType.IsArray && savedMatch.PropertyType.Name == "Double[]")
                {
                    double[] valueDefaultD = (double[])valueDefault;
                    double[] valueSavedD = (double[])valueSaved;
                    for (int i = 0; i < valueSavedD.Length; i++)
                    {
                        if (!Equals(valueDefaultD[i], valueSavedD[i]))
                        {
                            changedProperties.Add($"{savedMatch.DisplayName} {valueSavedD[i]} <-  {valueDefaultD[i]}");
                        }
                    }
                }
                else if (savedMatch.PropertyType.IsClass && savedMatch.PropertyType != typeof(string))
                {
                    changedProperties.AddRange(CompareObject(valueSaved, valueDefault));
                }
                else if (!Equals(valueSaved, valueDefault))
                {
                    changedProperties.Add($"{savedMatch.DisplayName} {valueSaved} <- {valueDefault}");
                }
            }

            return changedProperties;
        }


        /// <summary>
        /// Mirrors CompareObject and writes default values into the saved object in place, skipping
        /// the same attributed properties. Inside the loop valueDefault is read from settingsSaved
        /// and valueSaved from settingsDefault, so each assignment copies from the default object
        /// into the saved one.
        /// </summary>
        private static void UpdateObject(object settingsSaved, object settingsDefault)
        {
            PropertyDescriptorCollection defaultProperties = TypeDescriptor.GetProperties(settingsDefault);
            PropertyDescriptorCollection savedProperties = TypeDescriptor.GetProperties(settingsSaved);

            foreach (PropertyDescriptor property in defaultProperties)
            {
                string name = property.Name;

                PropertyDescriptor savedMatch = savedProperties.Find(name, false);

                var attributes = savedMatch.Attributes.OfType<IgnoreRevertPropertyAttribute>();
                if (attributes.Any())
                    continue;

                object valueDefault = property.GetValue(settingsSaved);
                object valueSaved = savedMatch.GetValue(settingsDefault);
                if (savedMatch.PropertyType.IsEnum)
                {
                    savedMatch.PropertyType.IsEnumDefined(valueDefault.ToString());
                    valueDefault = valueSaved;
                    property.SetValue(settingsSaved, valueSaved);
                }
                else if (savedMatch.PropertyType.IsClass && savedMatch.PropertyType.IsArray && savedMatch.PropertyType.Name == "Double[]")
                {
                    double[] valueDefaultD = (double[])valueSaved;
                    double[] valueSavedD = (double[])valueDefault;
                    // Elements are copied into the saved object's existing array, so that array
                    // instance is kept and only its length is walked.
                    for (int i = 0; i < valueSavedD.Length; i++)
                    {
                        valueSavedD[i] = valueDefaultD[i];
                    }
                }
                else if (savedMatch.PropertyType.IsClass && savedMatch.PropertyType != typeof(string))
                {
                    // Recursion updates nested objects in place, so the saved object keeps its own
                    // nested instances.
                    UpdateObject(valueDefault, valueSaved);
                }
                else
                {
                    // Scalars and strings are assigned directly through the descriptor.
                    property.SetValue(settingsSaved, valueSaved);
                }
            }
        }
        /// <summary>
        /// Looks up a public ProjectNote property on the runtime type by reflection, so modules
        /// without one ignore this call. A null dialog result means cancel and leaves the note
        /// unchanged. A missing or non-string value starts the dialog with an empty note.
        /// </summary>
        public void OnProjectNote()
        {
            var property = this.GetType().GetProperty("ProjectNote");
            if (property != null)
            {
                string projectNote = (property.GetValue(this)) as string ?? string.Empty;
                string result = _dialogService?.ShowProjectNoteDialog(projectNote);
                if (result != null)
                {
                    property.SetValue(this, result);
                }
            }
        }


        /// <summary>
        /// The first time (report settings null), both settings objects are created. The user
        /// settings get OnlyReactions when extremeVisible is true, otherwise AllExtremes, and the
        /// standard settings always get OnlyInternalForces. The dialog then receives the user or
        /// standard settings depending on UserCombinations. If the chosen object is null, no dialog
        /// appears.
        /// </summary>
        public void OnCombinationReportSettings(CombinationsAndLoadCases combinationsAndLoadCases, bool extremeVisible = true, bool connectionVisible = false, bool reactionsVisible = true)
        {
            CombinationReportSettings settingsForUI = null;
            if (combinationsAndLoadCases.CombinationReportSettings == null)
            {
                combinationsAndLoadCases.CombinationReportSettings = new CombinationReportSettings()
                {
                    ReportType = ReportTypeEnum.OnlyInternalForces,
                };

                if (extremeVisible)
                {
                    combinationsAndLoadCases.CombinationReportSettingsUser = new CombinationReportSettings()
                    {
                        ReportType = ReportTypeEnum.OnlyReactions,
                    };
                }
                else
                {
                    combinationsAndLoadCases.CombinationReportSettingsUser = new CombinationReportSettings()
                    {
                        ReportType = ReportTypeEnum.AllExtremes,
                    };
                }
            }

            if (combinationsAndLoadCases.UserCombinations)
            {
                settingsForUI = combinationsAndLoadCases.CombinationReportSettingsUser;
            }
            else
            {
                settingsForUI = combinationsAndLoadCases.CombinationReportSettings;
            }

            if (settingsForUI != null)
            {
                _dialogService?.ShowCombinationReportSettingsDialog(combinationsAndLoadCases.UserCombinations, settingsForUI, extremeVisible, connectionVisible, reactionsVisible);
            }
        }

        /// <summary>
        /// A file dialog is shown for save-as or an unnamed item, filtered on the item's extension;
        /// cancelling returns false and leaves the item untouched. The item name becomes the file
        /// name without its extension. User info is copied from the application settings only when
        /// the item's is missing or empty and the application's is not. Then data and results are
        /// captured, saved, and the tab is refreshed.
        /// </summary>
        public virtual bool Save(bool saveAs)
        {
            ProjectItemBase projectItem = (ProjectItemBase)this.GetProjectItem();
            if (saveAs || string.IsNullOrEmpty(projectItem.Info.Name))
            {
                string extension = projectItem.GetExtension();
                string projectItemPath = FileFolderDialogHelper.SaveFileDialog($"{Resources.Properties.Resources.PelvilorFile} (*{extension})|*{extension}",
                        null, null);
                if (string.IsNullOrEmpty(projectItemPath))
                    return false;

                projectItem.Path = projectItemPath;
                projectItem.Info.Name = Path.GetFileNameWithoutExtension(projectItemPath);
            }

            if (projectItem.Info.UserInfo == null || projectItem.Info.UserInfo.IsEmpty())
            {
                IUserInfo userInfo = AppSettings.UserInfo;

                if (!userInfo.IsEmpty())
                {
                    projectItem.Info.UserInfo = userInfo.Clone();
                }
            }

            projectItem.Data = GetModelToSave();
            // ProjectItem refers to the same object as projectItem here, because GetProjectItem
            // assigned it if it was missing.
            ProjectItem.Results = GetResultsToSave();

            ProjectController.SaveItem(projectItem);


            UpdateTabContext();
            // Cleared only after SaveItem returns, so an exception from saving leaves the module
            // marked as changed.
            IsChanged = false;
            return true;
        }

        /// <summary>
        /// Hook for saving a different object than the live model; by default it is the model
        /// itself.
        /// </summary>
        protected virtual object GetModelToSave()
        {
            return this.GetModel();
        }

        protected virtual ICheckResults GetResultsToSave()
        {
            return this.GetResults();
        }




        /// <summary>
        /// Counterpart of GetModelToSave, used by Open. The default cast requires the stored data
        /// to be a T.
        /// </summary>
        protected virtual void SetSavedModel(object model)
        {
            SetModel((T)model);
        }

        #endregion Methods

        #region Save/Load

        /// <summary>
        /// Builds a map from fixed integer slots to text and sends it with the event. The country
        /// code always fills slot 10; every other slot is added only when its source value is
        /// present, and each slot is used once, so Add cannot hit a duplicate key. Translate4GA
        /// throws NotImplementedException for enum values it has no case for, which stops the whole
        /// log call.
        /// </summary>
        public void LogEventInformationC(CLogEventInformation cLogEventInformation)
        {
            Dictionary<int, string> dInfo = new Dictionary<int, string>
            {
                { 10, CountryCode.ToString().ToUpperInvariant()},
            };
            if (cLogEventInformation.FireResistanceType != null)
                dInfo.Add(11, Translate4GA((FireResistanceType)cLogEventInformation.FireResistanceType));
            if (cLogEventInformation.FireResistanceMethod != null)
                dInfo.Add(12, this.Translate4GA((FireResistanceMethod)cLogEventInformation.FireResistanceMethod));
            if (cLogEventInformation.StabilityRestriction != null)
                dInfo.Add(13, this.Translate4GA((StabilityRestriction)cLogEventInformation.StabilityRestriction));
            if (cLogEventInformation.ExtendedInput != null)
                dInfo.Add(14, (bool)cLogEventInformation.ExtendedInput ? "Extended input" : "Basic input");

            if (cLogEventInformation.PointLoad != null)
                dInfo.Add(18, cLogEventInformation.PointLoad.Value.ToString());
            if (cLogEventInformation.SnowModule != null)
                dInfo.Add(16, this.Translate4GA((DataModel.Snow.SnowTypeLoading)cLogEventInformation.SnowModule));
            if (!string.IsNullOrEmpty(cLogEventInformation.TrimmerTemplate))
                dInfo.Add(17, cLogEventInformation.TrimmerTemplate);

            if (!string.IsNullOrEmpty(cLogEventInformation.UniversalModuleSubType))
                dInfo.Add(19, cLogEventInformation.UniversalModuleSubType);

            // Combination details are logged only when that sub-object exists, each under its own
            // slot.
            if (cLogEventInformation.CLogEventInformationCombination != null)
            {
                if (cLogEventInformation.CLogEventInformationCombination.UserCombinations != null)
                    dInfo.Add(23, cLogEventInformation.CLogEventInformationCombination.UserCombinations.ToString());
                if (!string.IsNullOrEmpty(cLogEventInformation.CLogEventInformationCombination.CombiArticle))
                    dInfo.Add(20, cLogEventInformation.CLogEventInformationCombination.CombiArticle);
                if (cLogEventInformation.CLogEventInformationCombination.CombiCoefficients != null)
                    dInfo.Add(22, cLogEventInformation.CLogEventInformationCombination.CombiCoefficients.ToString());
                if (cLogEventInformation.CLogEventInformationCombination.CombiSingleStoreySK != null)
                    dInfo.Add(21, cLogEventInformation.CLogEventInformationCombination.CombiSingleStoreySK.ToString());
                if (cLogEventInformation.CLogEventInformationCombination.CombiUserTemplate != null)
                    dInfo.Add(24, cLogEventInformation.CLogEventInformationCombination.CombiUserTemplate.ToString());
            }


            if (cLogEventInformation.SS_DoubleBending != null)
                dInfo.Add(25, cLogEventInformation.SS_DoubleBending.ToString());


            // Passes the module's EventCategory with the action and label taken from the caller's
            // object.
            logger.LogEventInformation(new ModuleUserEvent(this.EventCategory, cLogEventInformation.EventAction, cLogEventInformation.EventLabel), dInformation: dInfo);

        }


        /// <summary>
        /// Save data to the existing project or file. Ask the user if the item is not included in any project.
        /// </summary>
        /// <returns>Returns true when IsChanged is false</returns>
        public bool SaveProjectOrFile()
        {
            // With no unsaved changes this returns true straight away, without any dialog.
            if (IsChanged)
            {
                IProjectItem projectItem = this.GetProjectItem();

                // The comparison with true treats "no project open" the same as "item not in the
                // project".
                if (ProjectController.Project?.GetProjectItems().Contains(projectItem) == true)
                {
                    if (MessageBox.Show(Resources.Properties.Resources.SaveDataDialogQuestion, null, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    {
                        return false;
                    }
                    this.Save(false);
                }
                else
                {
                    //Show dialog to choose saving action
                    int dialogResult = MessageBox.Show(Resources.Properties.Resources.SaveDataDialogQuestion, null,
                        new[]{ Resources.Properties.Resources.SaveDataDialogBtnToProject,
                    Resources.Properties.Resources.SaveDataDialogBtnToFile,
                    Resources.Properties.Resources.SaveDataDialogBtnDiscard,
                    Resources.Properties.Resources.Cancel  }, MessageBoxImage.Question, 550);

                    // Button indices follow the array order: 0 adds the item to a project, 1 runs
                    // save-as, 2 discards and falls through to true without saving, and 3 or a
                    // negative result (closed without a choice) returns false.
                    if (dialogResult == 3 || dialogResult < 0)
                        return false;

                    else if (dialogResult == 0)
                    {
                        if (!this.SaveToProject())
                            return false;
                    }
                    else if (dialogResult == 1)
                    {
                        if (!this.Save(true))
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the item to the current project, creating a project first if none is open, and saves it.
        /// </summary>
        /// <returns></returns>
        public bool SaveToProject()
        {
            // With no project open, the user must create one first; cancelling that aborts the
            // save.
            if (ProjectController.Project == null)
            {
                if (ProjectController.CreateProjectUI() == null)
                {
                    return false;
                }
            }

            ProjectItemBase projectItem = (ProjectItemBase)this.GetProjectItem();
            if (string.IsNullOrEmpty(projectItem.Info.Name))
            {
                // The name dialog is prefilled with the product's default name and is only shown
                // for an unnamed item.
                var vm = new ProjectItemViewModel(ProjectController) { Name = GetDefaultProjectName(projectItem.Info.Product) };
                DialogWindow dw = new DialogWindow(isScalable: false, isStatusBarVisible: false)
                {
                    Button = System.Windows.MessageBoxButton.OKCancel,
                    Content = new ProjectItemView() { DataContext = vm },
                };
                if (dw.ShowDialog() == true)
                {
                    projectItem.Info.CreatedDate = DateTime.Now;
                    projectItem.Info.Name = vm.Name;
                    projectItem.Info.Description = vm.Description;
                    // Path.ChangeExtension replaces anything after the last dot in the name. For
                    // example, the name "Hall 1.5" becomes "Hall 1" plus the item extension,
                    // stored in the project directory.
                    projectItem.Path = Path.Combine(ProjectController.Project.Dir, Path.ChangeExtension(projectItem.Info.Name, projectItem.GetExtension()));
                }
                else
                {
                    return false;
                }
            }

            // The item is added to the project before Save runs, so Save finds a name and does not
            // ask for a path again.
            ProjectController.AddToProject(projectItem, false);
            return Save(false);
        }

        #endregion Save/Load

        public void SetCountryCode(CountryCode countryCode)
        {
            this.CountryCode = countryCode;
        }

        public CountryCode GetCountryCode()
        {
            return this.CountryCode;
        }

        /// <summary>
        /// Creates the item lazily and stamps both dates with the current time. Assigning through
        /// the property raises PropertyChanged, and later calls return the same instance.
        /// </summary>
        public IProjectItem GetProjectItem()
        {
            if (ProjectItem == null)
            {
                ProjectItemBase projectItem = CreateProjectItem();
                projectItem.Info.CreatedDate = projectItem.Info.ModifiedDate = DateTime.Now;
                ProjectItem = projectItem;
            }
            return (ProjectItemBase)ProjectItem;
        }


        /// <summary>
        /// Turns the report culture's enum name into a CultureInfo. Any failure, such as a name
        /// that is not a known culture, falls back to the current UI culture.
        /// </summary>
        protected CultureInfo GetReportCulture()
        {

            try
            {
                UICultures reportCulture = AppSettings.ReportCulture;
                return new CultureInfo(reportCulture.ToString());
            }
            catch
            {
                return System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
        }

        protected abstract ProjectItemBase CreateProjectItem();
        protected virtual void OnOpened()
        {

        }


        protected void ShowReport(string html, DateTime date, Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>> regenerateDocument = null)
        {
            _dialogService.ShowReport(html, date, regenerateDocument);
        }

        /// <summary>
        /// With no project, the item's modified date is used. With a project whose date type is
        /// Creation, the current time is used; otherwise the project's date is used. userInfo is
        /// only read when a project is given, so callers without a project may pass null.
        /// </summary>
        protected static DateTime GetDateTimeForProject(IProjectItem projectItem, IUserInfo userInfo, IProject project)
        {
            DateTime reportDate = DateTime.Now;
            if (project == null || userInfo.TypeOfDate != TypeOfDate.Creation)
            {
                if (project == null)
                {
                    reportDate = projectItem.Info.ModifiedDate;
                }
                else
                {
                    reportDate = project.Date;
                }
            }
            return reportDate;
        }
        /// <summary>
        /// projectItem must not be null, because its Info is read before the null-conditional
        /// check. When the item has no user info, a clone of the application's is stored on it and
        /// replaces the passed userInfo, so callers should use the returned object. A user project
        /// is created if the item has none, the date type is forced to UserDefined, and the project
        /// date is set.
        /// </summary>
        protected IUserInfo UpdateInfo(DateTime date, IProjectItem projectItem, IUserInfo userInfo)
        {
            if (projectItem.Info.UserInfo == null)
            {
                IApplicationSettings settings = CommonServiceLocator.ServiceLocator.Current.GetInstance<IApplicationSettings>();

                userInfo = projectItem.Info.UserInfo = settings.UserInfo.Clone();
            }
            if (projectItem?.Info?.Project == null)
            {


                IProject proj = ProjectController.CreateUserProject("");
                projectItem.Info.Project = proj;
            }

            userInfo.TypeOfDate = TypeOfDate.UserDefined;



            IProject projectInfo = projectItem.GetProjectInfo(ProjectController);
            if (projectInfo != null)
            {
                projectInfo.Date = date;
            }

            return userInfo;
        }

        protected void ShowError(string error)
        {
            _dialogService.ShowError(error);
        }
        /// <summary>
        /// Maps the product to a localized default item name; any unlisted product gets the fixed
        /// fallback.
        /// </summary>
        private static string GetDefaultProjectName(ProductCategory product)
        {
            switch (product)
            {
                case ProductCategory.Purlins:
                    return Resources.Properties.Resources.Purlins;
                case ProductCategory.MezzanineFloors:
                    return Resources.Properties.Resources.MezzanineFloors;
                case ProductCategory.Universal:
                    return Resources.Properties.Resources.Facades;
                case ProductCategory.SideRails:
                    return Resources.Properties.Resources.SideRails;
                default:
                    return "A";
            }
        }

        /// <summary>
        /// The context must be an IModuleTabPageContext, or the cast throws. State is copied in,
        /// the derived hook runs, and only then is the subtitle decorated, so the hook sees the
        /// plain Subtitle.
        /// </summary>
        public void OnTabPageCreated(ITabPageContext ctx)
        {
            TabPageContext = (IModuleTabPageContext)ctx;
            TabPageContext.CountryCode = this.GetCountryCode();
            TabPageContext.Title = Title;
            TabPageContext.Subtitle = Subtitle;
            TabPageContext.HasCalculationOptions = CanOptions();
            TabPageContext.HasCombinationSettings = CanCombinationSettings();
            TabPageContext.HasProjectNote = true;
            OnModuleTabPageCreated(TabPageContext);
            UpdateTabContext();
        }

        /// <summary>
        /// Does nothing before the tab exists. Without a path, only the plain subtitle is restored
        /// and the path and tooltip are left as they were. Otherwise the file name is added to the
        /// subtitle: a file named Beam gives "Subtitle (Beam)", or "Subtitle (P/Beam)" when project
        /// P is open.
        /// </summary>
        protected void UpdateTabContext()
        {
            if (TabPageContext == null)
            {
                return;
            }
            if(ProjectItem?.Path == null)
            {
                TabPageContext.Subtitle = Subtitle;
                return;
            }
            TabPageContext.Path = ProjectItem.Path;
            if (ProjectController.Project?.Name == null)
            {
                TabPageContext.Subtitle = Subtitle + " (" + Path.GetFileNameWithoutExtension(TabPageContext.Path) + ")";
                TabPageContext.ToolTip = Path.GetFileNameWithoutExtension(TabPageContext.Path);
            }
            else
            {
                TabPageContext.Subtitle = Subtitle + " (" + ProjectController.Project.Name + "/" + Path.GetFileNameWithoutExtension(TabPageContext.Path) + ")";
                TabPageContext.ToolTip = ProjectController.Project.Name + "/" + Path.GetFileNameWithoutExtension(TabPageContext.Path);
            }
        }

        protected virtual void OnModuleTabPageCreated(IModuleTabPageContext ctx)
        {
            //nothing to do
        }

        /// <summary>
        /// Fixed English labels for the usage log. This overload falls back to the enum name for
        /// values other than None.
        /// </summary>
        private static string Translate4GA(FireResistanceType value)
        {
            if (value == FireResistanceType.None)
                return "None";
            else
                return value.ToString();
        }
        /// <summary>
        /// Only the two listed methods have labels; any other value throws and stops the log call.
        /// </summary>
        private string Translate4GA(FireResistanceMethod value)
        {
            switch (value)
            {
                case FireResistanceMethod.Critical:
                    return "Critical";
                case FireResistanceMethod.Resistance:
                    return "Resistance";
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Any restriction without a label throws NotImplementedException, which stops the log
        /// call.
        /// </summary>
        private string Translate4GA(StabilityRestriction value)
        {
            switch (value)
            {
                case StabilityRestriction.Restrained:
                    return "Restraint";
                case StabilityRestriction.NonRestrained:
                    return "Non-restraint";
                case StabilityRestriction.PanelsPUR_PIR:
                    return "PUR/PIR";
                case StabilityRestriction.PanelsMW:
                    return "MW";
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Only the three listed loading types have labels; any other value throws.
        /// </summary>
        private string Translate4GA(DataModel.Snow.SnowTypeLoading value)
        {
            switch (value)
            {
                case DataModel.Snow.SnowTypeLoading.ConstantSnow:
                    return "Uniform";
                case DataModel.Snow.SnowTypeLoading.AlongSpan:
                    return "Along Span";
                case DataModel.Snow.SnowTypeLoading.AcrossCentres:
                    return "Across Centres";
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
