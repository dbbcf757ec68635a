/*
 * Drives the side-rails designer dialog. OnOpen keeps the caller's geometry for in-place editing
 * and a copy for undo, then fills the bindable properties while updates are suppressed. After
 * that, each setter goes through OnPropertyChanged, which writes the value into the geometry and
 * rebuilds the scene, or revalidates when a cladding value changes. Geometry change events and
 * undo run OnGeometryUpdated, which syncs the height, revalidates, recomputes the allowed strut
 * counts and rebuilds the scene. GetResult detaches from the geometry and returns it together with
 * the cladding values.
 */
using Prism.Mvvm;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Pelvilor.Common.SideRailsDesigner
{
    public class SideRailsDesignerViewModel : BindableBase, IDialogWindowViewModel, INotifyDataErrorInfo
    {
        /// <summary>
        /// CreateScene replaces this with a new scene built from the current geometry, validator,
        /// shared scene context and cladding type.
        /// </summary>
        private SideRailsScene _scene;
        public SideRailsScene Scene
        {
            get => _scene;
            set
            {
                if (Equals(_scene, value))
                    return;

                _scene = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Scene)));
            }
        }

        /// <summary>
        /// Maps to the geometry's RowCount. OnPropertyChanged writes only counts above one, so
        /// setting 1 changes the property but not the geometry.
        /// </summary>
        private int _bayCount;
        [ValidateMin(1.0)]
        public int BayCount
        {
            get => _bayCount;
            set
            {
                if (_bayCount == value)
                    return;

                _bayCount = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(BayCount)));
            }
        }

        /// <summary>
        /// Only heights from 2 to 20 are written to the geometry. OnGeometryUpdated also overwrites
        /// this value from the geometry after every geometry change.
        /// </summary>
        private double wallHeight;
        [ValidateMinMax(0.0, 20.0)]
        public double WallHeight
        {
            get => wallHeight;
            set
            {
                if (wallHeight == value)
                    return;

                wallHeight = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(WallHeight)));
            }
        }

        /// <summary>
        /// UpdateStrutsLimit rebuilds this from the geometry width as the list of strut counts the
        /// user may pick.
        /// </summary>
        private int[] availableStruts;
        public int[] AvailableStruts
        {
            get => availableStruts;
            set
            {
                if (Equals(availableStruts, value))
                    return;

                availableStruts = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(AvailableStruts)));
            }
        }

        /// <summary>
        /// The geometry stores one more column than there are struts, so the default of 2 struts
        /// means 3 columns.
        /// </summary>
        private int strutCount = 2;
        public int StrutCount
        {
            get => strutCount;
            set
            {
                if (strutCount == value)
                    return;

                strutCount = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(StrutCount)));
            }
        }

        private bool eavesBeam;
        public bool EavesBeam
        {
            get => eavesBeam;
            set
            {
                if (eavesBeam == value)
                    return;

                eavesBeam = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(EavesBeam)));
            }
        }

        /// <summary>
        /// OnPropertyChanged has no case for Source, so a change here only notifies bindings and
        /// never touches the geometry.
        /// </summary>
        private SideRailsDesignerSource source;
        public SideRailsDesignerSource Source
        {
            get => source;
            set
            {
                if(source == value)
                    return;

                source = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(Source)));
            }
        }

        /// <summary>
        /// A weight of zero is accepted, but the geometry is revalidated only for weights above
        /// zero.
        /// </summary>
        private double cladding;
        [ValidateMin(0.0)]
        public double CladdingWeight
        {
            get => cladding;
            set
            {
                if(cladding == value)
                    return;

                cladding = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(CladdingWeight)));
            }
        }

        private WallCladdingType claddingType;
        public WallCladdingType CladdingType
        {
            get => claddingType;
            set
            {
                if (claddingType == value)
                    return;

                claddingType = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(CladdingType)));
            }
        }

        private DelegateCommand undoCommand;
        public DelegateCommand UndoCommand
        {
            get { return undoCommand; }
            set
            {
                if (object.Equals(undoCommand, value))
                    return;

                undoCommand = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(UndoCommand)));
            }
        }

        /// <summary>
        /// OnErrorsChanged recomputes this from the attribute validator. It does not include the
        /// geometry validator's errors.
        /// </summary>
        public bool HasErrors
        {
            get => hasErrors;
            private set
            {
                if (hasErrors == value)
                    return;

                hasErrors = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(HasErrors)));
            }
        }

        /// <summary>
        /// ValidateGeometry assigns a new list on every run, so bindings see a new reference even
        /// when the messages are the same.
        /// </summary>
        public List<string> GeometryErrors
        {
            get => geometryErrors;
            private set
            {
                if(Equals(geometryErrors, value))
                    return;

                geometryErrors = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(GeometryErrors)));
            }
        }

        public List<string> GeometryWarnings
        {
            get => geometryWarnings;
            private set
            {
                if (Equals(geometryWarnings, value))
                    return;

                geometryWarnings = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(GeometryWarnings)));
            }
        }

        public string Title => Pelvilor.Resources.Properties.Resources.SR_CladdingEditor;

        private DelegateCommand cladingWarningsCommand;
        public DelegateCommand CladdingWarningsCommand
        {
            get { return cladingWarningsCommand; }
            set
            {
                if (object.Equals(cladingWarningsCommand, value))
                    return;

                cladingWarningsCommand = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(nameof(CladdingWarningsCommand)));
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// The validator reads this instance's attributed properties, and its ErrorsChanged is
        /// forwarded through OnErrorsChanged. No geometry exists until OnOpen, so the
        /// geometry-driven paths must not run before it.
        /// </summary>
        public SideRailsDesignerViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            _validator = new Validator(this);
            _validator.ErrorsChanged += OnErrorsChanged;
            _geometryValidator = new SideRailsGeometryValidator();
            UndoCommand = new DelegateCommand(this.OnUndo);
            CladdingWarningsCommand = new DelegateCommand(OnCladdingWarnings);
        }

        /// <summary>
        /// The dialog binds directly to the warnings list from the most recent validation.
        /// </summary>
        private void OnCladdingWarnings()
        {
            var dialog = new CladdingWarningsDIalog(){DataContext = GeometryWarnings};
            _dialogService.ShowCladdingRulesViolationDialog(dialog);
        }

        private void OnErrorsChanged(object sender, string propertyName)
        {
            HasErrors = _validator.HasErrors();
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Needs _geometry to be set, so it is valid only after OnOpen.
        /// </summary>
        private void CreateScene()
        {
            Scene = new SideRailsScene(_geometry, _geometryValidator, _sideRailsSceneContext,
                                       CladdingType);
        }

        /// <summary>
        /// Restores the snapshot taken in OnOpen. The handler is detached from the edited geometry
        /// first, so further changes to that object no longer reach this view model. A new copy is
        /// taken so that _geometryOriginal stays untouched for later undos.
        /// </summary>
        private void OnUndo()
        {
            _ignoreUpdates = true;
            
            try
            {
                _geometry.GeometryChangedEvent -= OnGeometryUpdated;
                _geometry = _geometryOriginal.Copy();
                _geometry.GeometryChangedEvent += OnGeometryUpdated;
                // Updates are suppressed here, so the setters only notify bindings and do not
                // write back into the new geometry.
                SetPropertiesFromGeometry();
            }
            finally
            {
                _ignoreUpdates = false;
            }

            // One full refresh runs after suppression ends: height sync, validation, strut limits
            // and scene.
            OnGeometryUpdated();
        }

        private void OnGeometryUpdated()
        {
            if(_ignoreUpdates)
                return;

            // When the height differs, this setter goes through OnPropertyChanged. That writes the
            // same height back to the geometry if it is within 2 to 20 and rebuilds the scene.
            WallHeight = _geometry.Height;
            ValidateGeometry();
            UpdateStrutsLimit();
            CreateScene();
        }

        private void ValidateGeometry()
        {
            SideRailsGeometryValidatorResult result = _geometryValidator.Validate(_geometry, CladdingWeight, CladdingType);

            GeometryErrors = result.GetErrorMessages().ToList();
            GeometryWarnings = result.GetWarningMessages().ToList();

            // The stiffener prompt appears only while the flag is false. Only a user change to the
            // cladding weight or type clears the flag.
            if (result.HasError(SideRailsGeometryValidatorErrors.StiffenersRequiredEverywhere) && !_stiffenerDialogWontShow)
                ShowAddStiffenersDialog();
        }

        private void ShowAddStiffenersDialog()
        {
            // The flag is set before asking, so a "No" answer is not asked again until the
            // cladding changes.
            _stiffenerDialogWontShow = true;

            if (_dialogService.ShowMessageBox(Pelvilor.Resources.Properties.Resources.SR_AddAll, null, System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                // Suppression stops each stiffened row from triggering its own refresh. The
                // finally block turns it off and runs one refresh even if the loop throws.
                _ignoreUpdates = true;

                try
                {
                    foreach (var subGeometry in _geometry.SubGeometries)
                    {
                        foreach (var subRow in subGeometry.SubRows)
                            subRow.IsStiffened = true;
                    }
                }
                finally
                {
                    _ignoreUpdates = false;
                    OnGeometryUpdated();
                }
            }
        }
        /// <summary>
        /// Single route for every property change. Unless updates are suppressed, it pushes the new
        /// value into the geometry and rebuilds or revalidates. The notification to bindings is
        /// always raised, even during OnOpen and undo.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_ignoreUpdates)
            {
                switch (e.PropertyName)
                {
                    case nameof(BayCount):
                        if (BayCount > 1.0)
                        {
                            _geometry.RowCount = BayCount;
                            CreateScene();
                        }
                        break;

                    case nameof(WallHeight):
                        if (WallHeight >= 2.0
                         && WallHeight <= 20.0)
                        {
                            _geometry.Height = WallHeight;
                            CreateScene();
                        }
                        break;

                    case nameof(StrutCount):
                        _geometry.ColumnCount = StrutCount + 1;
                        CreateScene();
                        break;

                    case nameof(EavesBeam):
                        _geometry.HasEavesBeam = EavesBeam;
                        CreateScene();
                        break;

                    case nameof(CladdingWeight):
                        // A cladding change allows the stiffener prompt to appear again at the
                        // next validation.
                        _stiffenerDialogWontShow = false;
                        if (CladdingWeight > 0.0)
                            ValidateGeometry();
                        break;

                    case nameof(CladdingType):
                        _stiffenerDialogWontShow = false;
                        CreateScene();
                        ValidateGeometry();
                        break;
                }
            }

            RaisePropertyChanged(e.PropertyName);
        }

        private void UpdateStrutsLimit()
        {
            // Example: a range of 2 to 5 gives AvailableStruts {2,3,4,5}, and a current StrutCount
            // of 7 is clamped to 5, which through OnPropertyChanged sets 6 columns.
            SideRailsHelpers.GetStrutsNumberRange(_geometry.Width, out var strutsMin, out var strutsMax);

            // Math.Max(0, ...) keeps the count from going negative when the maximum is below the
            // minimum. In that case the array is empty.
            AvailableStruts = Enumerable.Range(strutsMin, Math.Max(0, strutsMax - strutsMin + 1)).ToArray();
            StrutCount = Math.Min(Math.Max(StrutCount, strutsMin), strutsMax);
        }

        /// <summary>
        /// Must be called before any other member. The data must be a SideRailsDesignerArgs,
        /// because the cast throws InvalidCastException for any other type.
        /// </summary>
        public void OnOpen(object data)
        {
            _ignoreUpdates = true;
            
            try
            {
                var arguments = (SideRailsDesignerArgs)data;

                // The caller's geometry object is edited in place, and GetResult returns this same
                // instance.
                _geometry = arguments.Geometry;
                _geometryOriginal = _geometry.Copy();
                _geometry.GeometryChangedEvent += OnGeometryUpdated;
                Source = arguments.Source;
                // These assignments run while updates are suppressed, so they do not clear
                // _stiffenerDialogWontShow and do not trigger validation on their own.
                CladdingWeight = arguments.CladdingWeight;
                CladdingType = arguments.WallCladdingType;

                SetPropertiesFromGeometry();
            }
            finally
            {
                _ignoreUpdates = false;
            }

            OnGeometryUpdated();
        }

        /// <summary>
        /// Unsubscribes first, so changes the caller later makes to the returned geometry do not
        /// call back into this view model.
        /// </summary>
        public object GetResult()
        {
            _geometry.GeometryChangedEvent -= OnGeometryUpdated;
            return new SideRailsDesignerResult
            {
                Geometry = _geometry,
                CladdingWeight = CladdingWeight,
                CladdingType = CladdingType
            };
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return _validator.GetErrors(propertyName);
        }

        /// <summary>
        /// Reverses the mappings in OnPropertyChanged. For example, ColumnCount 3 becomes
        /// StrutCount 2. Callers run it with updates suppressed so the values are not written back.
        /// </summary>
        private void SetPropertiesFromGeometry()
        {
            BayCount = _geometry.RowCount;
            WallHeight = _geometry.Height;
            EavesBeam = _geometry.HasEavesBeam;
            StrutCount = _geometry.ColumnCount - 1;
        }

        private List<string> geometryWarnings;
        private List<string> geometryErrors;
        private bool hasErrors;
        /// <summary>
        /// Starts true, so the stiffener prompt stays hidden at open and appears only after the
        /// user edits the cladding.
        /// </summary>
        private bool _stiffenerDialogWontShow = true;
        private readonly SideRailsSceneContext _sideRailsSceneContext = new SideRailsSceneContext();
        
        private SideRailsGeometry _geometry;
        private SideRailsGeometry _geometryOriginal;
        /// <summary>
        /// While true, OnPropertyChanged and OnGeometryUpdated skip all geometry writes, validation
        /// and scene rebuilds. OnOpen, OnUndo and ShowAddStiffenersDialog reset it in finally
        /// blocks.
        /// </summary>
        private bool _ignoreUpdates;
        private readonly Validator _validator;
        private readonly SideRailsGeometryValidator _geometryValidator;
        private readonly IDialogService _dialogService;
    }
}
