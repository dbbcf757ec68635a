/*
 * Backs a dialog that edits a set of structural members, their point loads and their struts, then
 * writes the edits back into the shared UniversalData. OnOpen must run first: it stores Geometry
 * and Data, builds one MemberDataEditViewModel per member, and fills two dictionaries keyed by
 * member Id, one holding point-load row lists and one holding strut row lists. Navigator
 * selections swap LoadForces or StrutsData to the chosen member's list from those dictionaries.
 * Load lists are checked for row count, sign, spacing and the member's bay length, and the message
 * is kept in ValidationError and surfaced through Error. GetResult copies everything back and
 * returns Data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using Prism.Mvvm;

namespace Pelvilor.Common.Universal
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    /// <summary>
    /// Reports errors two ways: through IDataErrorInfo via Error, with the indexer always returning
    /// null, and through INotifyDataErrorInfo by relaying the Validator's ErrorsChanged events and
    /// HasErrors.
    /// </summary>
    public class MemberEditViewModel : BindableBase, IDataErrorInfo, IDialogWindowViewModel, INotifyDataErrorInfo
    {
        /// <summary>
        /// Created with this instance; it is the only source of the HasErrors and GetErrors
        /// results.
        /// </summary>
        private readonly Validator _validator;
        /// <summary>
        /// Holds the latest load-list message; null means the checked lists passed.
        /// </summary>
        private string validationError;
        /// <summary>
        /// Shared input for Validate(ObservableCollection): each caller stores here the bay length
        /// of the member it is about to check, so the check compares against whatever length was
        /// written last.
        /// </summary>
        private double beamLength;

        public MemberEditViewModel()
        {
            _validator = new Validator(this);
            // Subscribing in the constructor keeps HasErrors and ErrorsChanged in step with the
            // validator from the start.
            _validator.ErrorsChanged += OnErrorsChanged;
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public string Title => Resources.UM_MemberInput;

        private bool hasErrors;
        public bool HasErrors
        {
            get { return hasErrors; }
            private set
            {
                // The guard avoids raising PropertyChanged when the validator reports the same
                // state again.
                if (hasErrors == value) return;
                hasErrors = value;
                OnPropertyChanged(nameof(HasErrors));
            }
        }

        /// <summary>
        /// Writes the edits back in two passes. First, each member row has its Struts list cleared
        /// and rebuilt from StrutsDataAll under the member's Id, and its scalar fields copied;
        /// TypeSimpleOrDouble 0 gives DoubleProfile false, and any other value, such as 1, gives
        /// true. Second, Data.PointForces is rebuilt from every member's load rows, not only from
        /// the member on screen. The returned object is the same Data instance received in OnOpen,
        /// now changed in place.
        /// </summary>
        public object GetResult()
        {
            foreach (var memberViewModel in Members)
            {
                memberViewModel.Item.Struts.Clear();
                memberViewModel.Item.DoubleProfile = memberViewModel.TypeSimpleOrDouble != 0;
                memberViewModel.Item.Name = memberViewModel.Name;
                memberViewModel.Item.DeflectionLimit = memberViewModel.DeflectionLimit;
                memberViewModel.Item.PurlinStability = memberViewModel.PurlinStability;
                memberViewModel.Item.NormalForce = memberViewModel.NormalForce;
                memberViewModel.Item.Distorsion = memberViewModel.Distorsion;

                // The lookup throws KeyNotFoundException if a member Id has no strut list; OnOpen
                // adds one for every member in Geometry.
                foreach (var strutsDataViewModel in StrutsDataAll[memberViewModel.Item.Id])
                {
                    memberViewModel.Item.Struts.Add(new StrutsData()
                    {
                        Index = strutsDataViewModel.Index,
                        StrutsCount = strutsDataViewModel.StrutsCount,
                        StrutsSection = strutsDataViewModel.StrutsSection,
                        StrutsType = strutsDataViewModel.StrutsType,
                    });
                }
            }

            // Clearing first drops every existing force, so only the forces rebuilt from
            // LoadForcesAll remain.
            Data.PointForces.Clear();
            foreach (var item in LoadForcesAll)
            {
                foreach (var loadForceViewModel in item.Value)
                {
                    var ret = new List<PointForce>();

                    // ToPointForce can return several PointForce entries for one row; each is
                    // tagged with the dictionary key as its MemberId before being added.
                    ret.AddRange(loadForceViewModel.ToPointForce());

                    foreach (var pointForce in ret)
                    {
                        pointForce.MemberId = item.Key;
                        Data.PointForces.Add(pointForce);
                    }
                }
            }

            return Data;
        }

        /// <summary>
        /// Duplicates the selected row into a new row appended to the visible list. The values go
        /// through ToPointForce and back, using the same mapping as OnOpen, so only the cases
        /// handled in the two switches are copied. If the selected row yields no point forces, the
        /// copy gets only DistanceToPrevious 0.2. Appending fires the CollectionChanged handler set
        /// up in OnOpen, which renumbers Index, so the Index copied here is replaced by the row's
        /// position; for example, a fourth row gets 4.
        /// </summary>
        public void OnClickCopy()
        {
            if (LoadForce == null) return;

            var temp = LoadForce.ToPointForce();

            var loadForceViewModel = new PointForceViewModel(0, null, this.CountryCode);

            if (temp.Any())
            {
                loadForceViewModel.DistanceToPrevious = temp[0].DistanceToPrevious;
                loadForceViewModel.Index = temp[0].Index;
            }
            else
                loadForceViewModel.DistanceToPrevious = 0.2;

            // When several entries exist, later ones overwrite earlier values for the same case,
            // and PWP can come from either Value or Value2, depending on which switch runs last.
            foreach (var pointForce in temp)
            {
                switch (pointForce.TypeOfLoadCase01)
                {
                    case TypeOfUILoadCase.PDL:
                        loadForceViewModel.ValuePDL = pointForce.Value;
                        break;
                    case TypeOfUILoadCase.PAL:
                        loadForceViewModel.ValuePAL = pointForce.Value;
                        break;
                    case TypeOfUILoadCase.PWP:
                        loadForceViewModel.ValuePWP = pointForce.Value;
                        break;
                }


                switch (pointForce.TypeOfLoadCase02)
                {
                    case TypeOfUILoadCase.PIL:
                        loadForceViewModel.ValuePIL = pointForce.Value2;
                        break;
                    case TypeOfUILoadCase.PSN:
                        loadForceViewModel.ValuePSN = pointForce.Value2;
                        break;
                    case TypeOfUILoadCase.PWP:
                        loadForceViewModel.ValuePWP = pointForce.Value2;
                        break;
                    case TypeOfUILoadCase.PWU:
                        loadForceViewModel.ValuePWU = pointForce.Value2;
                        break;
                    case TypeOfUILoadCase.PLL:
                        loadForceViewModel.ValuePLL = pointForce.Value2;
                        break;
                }
            }

            // LocalEffect is taken directly from the selected row, not through ToPointForce.
            loadForceViewModel.LocalEffect = LoadForce.LocalEffect;
            LoadForces.Add(loadForceViewModel);
        }

        /// <summary>
        /// Removing the row fires CollectionChanged, which detaches Validate from it, renumbers the
        /// remaining rows and revalidates the list.
        /// </summary>
        public void OnClickDelete()
        {
            if (LoadForce == null) return;

            LoadForces.Remove(LoadForce);
        }

        public void OnClickAdd()
        {
            // The blank row's Index is assigned by the CollectionChanged renumbering that the Add
            // triggers.
            var loadForceViewModel = new PointForceViewModel(0, null, this.CountryCode);
            LoadForces.Add(loadForceViewModel);
        }


        #region NavigatorItemViewModels

        /// <summary>
        /// Top-level pages for general data, point forces and struts, with Ids 0, 1 and 2 matching
        /// their positions in the list built in OnOpen.
        /// </summary>
        private IList<NavigatorItemViewModel> navigatorViewModel;
        public IList<NavigatorItemViewModel> NavigatorViewModel
        {
            get { return navigatorViewModel; }
            set
            {
                if (Equals(navigatorViewModel, value)) return;
                navigatorViewModel = value;
                OnPropertyChanged(nameof(NavigatorViewModel));
            }
        }

        private NavigatorItemViewModel currentNavigatorViewModel;
        public NavigatorItemViewModel CurrentNavigatorViewModel
        {
            get { return currentNavigatorViewModel; }
            set
            {
                if (Equals(currentNavigatorViewModel, value)) return;

                currentNavigatorViewModel = value;
                RaisePropertyChanged(nameof(CurrentNavigatorViewModelPage));
                // Reads Id through the property just assigned, so assigning null throws here. The
                // page notification is raised before the Id is updated.
                CurrentNavigatorViewModelId = CurrentNavigatorViewModel.Id;
                RaisePropertyChanged(nameof(CurrentNavigatorViewModel));
            }
        }

        /// <summary>
        /// Null while nothing is selected, so the bound page area stays empty.
        /// </summary>
        public object CurrentNavigatorViewModelPage => currentNavigatorViewModel?.Page;

        private int currentNavigatorViewModelId;
        public int CurrentNavigatorViewModelId
        {
            get { return currentNavigatorViewModelId; }
            set
            {
                if (currentNavigatorViewModelId == value) return;

                currentNavigatorViewModelId = value;
                OnPropertyChanged(nameof(CurrentNavigatorViewModelId));
            }
        }



        private IList<NavigatorItemViewModel> navigatorViewModelStruts;
        public IList<NavigatorItemViewModel> NavigatorViewModelStruts
        {
            get { return navigatorViewModelStruts; }
            set
            {
                if (Equals(navigatorViewModelStruts, value)) return;
                navigatorViewModelStruts = value;
                OnPropertyChanged(nameof(NavigatorViewModelStruts));
            }
        }

        private NavigatorItemViewModel currentNavigatorViewModelStruts;
        /// <summary>
        /// Selecting a member swaps StrutsData to that member's list and clears ValidationError.
        /// Raising Error then makes bindings re-read the Error getter, which recomputes the load
        /// message from every member's list.
        /// </summary>
        public NavigatorItemViewModel CurrentNavigatorViewModelStruts
        {
            get { return currentNavigatorViewModelStruts; }
            set
            {
                if (Equals(currentNavigatorViewModelStruts, value)) return;

                currentNavigatorViewModelStruts = value;
                Geometry.Members.FirstOrDefault(c => c.Id == CurrentNavigatorViewModelStruts.Id);


                RaisePropertyChanged(nameof(CurrentNavigatorViewModelPageStruts));
                CurrentNavigatorViewModelIdStruts = CurrentNavigatorViewModelStruts.Id;
                RaisePropertyChanged(nameof(CurrentNavigatorViewModelStruts));

                // StrutsDataAll must already hold this Id; OnOpen fills it before making the first
                // selection.
                StrutsData = StrutsDataAll[CurrentNavigatorViewModelStruts.Id];
                ValidationError = null;
                RaisePropertyChanged("Error");
                RaisePropertyChanged(nameof(ValidationError));
            }
        }

        public object CurrentNavigatorViewModelPageStruts => currentNavigatorViewModelStruts?.Page;

        private IList<NavigatorItemViewModel> navigatorViewModelPointForce;
        public IList<NavigatorItemViewModel> NavigatorViewModelPointForce
        {
            get { return navigatorViewModelPointForce; }
            set
            {
                if (Equals(navigatorViewModelPointForce, value)) return;
                navigatorViewModelPointForce = value;
                OnPropertyChanged(nameof(NavigatorViewModelPointForce));
            }
        }

        private NavigatorItemViewModel currentNavigatorViewModelPointForce;
        /// <summary>
        /// Selecting a member swaps LoadForces to that member's row list and then revalidates the
        /// lists of every member, not just the selected one.
        /// </summary>
        public NavigatorItemViewModel CurrentNavigatorViewModelPointForce
        {
            get { return currentNavigatorViewModelPointForce; }
            set
            {
                if (Equals(currentNavigatorViewModelPointForce, value)) return;

                currentNavigatorViewModelPointForce = value;
                Geometry.Members.FirstOrDefault(c => c.Id == CurrentNavigatorViewModelPointForce.Id);

                RaisePropertyChanged(nameof(CurrentNavigatorViewModelPagePointForce));
                CurrentNavigatorViewModelIdPointForce = CurrentNavigatorViewModelPointForce.Id;
                RaisePropertyChanged(nameof(CurrentNavigatorViewModelPointForce));

                // The LoadForces setter raises Scene2D and LoadForces, so both the grid and the
                // drawing follow the new member.
                LoadForces = LoadForcesAll[CurrentNavigatorViewModelPointForce.Id];
                scene2D = null;
                RaisePropertyChanged(nameof(Scene2D));
                ValidationError = null;

                // Each pass stores that member's bay length in beamLength before calling Validate,
                // because that method reads the field. A later member's error replaces an earlier
                // one, so the message shown is the one from the failing member visited last.
                foreach (var item in LoadForcesAll)
                {
                    var member = Geometry.Members.FirstOrDefault(c => c.Id == item.Key);
                    beamLength = MemberDataHelper.GetBayLength(Data, member);
                    string error = Validate(item.Value);
                    if (!string.IsNullOrEmpty(error))
                    {
                        ValidationError = error;
                    }
                }
                RaisePropertyChanged("Error");
                RaisePropertyChanged(nameof(ValidationError));
            }
        }

        public object CurrentNavigatorViewModelPagePointForce => currentNavigatorViewModelPointForce?.Page;

        private int currentNavigatorViewModelIdPointForce;
        public int CurrentNavigatorViewModelIdPointForce
        {
            get { return currentNavigatorViewModelIdPointForce; }
            set
            {
                if (currentNavigatorViewModelIdPointForce == value) return;

                currentNavigatorViewModelIdPointForce = value;
                OnPropertyChanged(nameof(CurrentNavigatorViewModelIdPointForce));
            }
        }

        private int currentNavigatorViewModelIdStruts;
        public int CurrentNavigatorViewModelIdStruts
        {
            get { return currentNavigatorViewModelIdStruts; }
            set
            {
                if (currentNavigatorViewModelIdStruts == value) return;

                currentNavigatorViewModelIdStruts = value;
                OnPropertyChanged(nameof(CurrentNavigatorViewModelIdStruts));
            }
        }

        #endregion

        private StabilityRestriction _purlinStability;
        /// <summary>
        /// Dialog-level value; GetResult copies each member's PurlinStability from its row view
        /// model, not from this property.
        /// </summary>
        public StabilityRestriction PurlinStability
        {
            get { return _purlinStability; }
            set
            {
                if (_purlinStability == value) return;
                _purlinStability = value;
                OnPropertyChanged(nameof(PurlinStability));
            }
        }

        private Geometry geometry;
        public Geometry Geometry

        {
            get { return geometry; }
            private set
            {
                // Changing Geometry also raises Error and Scene2D, since both getters look up
                // members in it.
                if (Equals(geometry, value)) return;
                geometry = value;
                OnPropertyChanged(nameof(Error));
                OnPropertyChanged(nameof(Scene2D));
                OnPropertyChanged(nameof(Geometry));
            }
        }

        private UniversalData data;
        public UniversalData Data
        {
            get { return data; }
            private set
            {
                // Data supplies the system type, the country code and the bay lengths, so Error
                // and Scene2D are refreshed along with it.
                if (Equals(data, value)) return;
                data = value;
                OnPropertyChanged(nameof(Error));
                OnPropertyChanged(nameof(Scene2D));
                OnPropertyChanged(nameof(Data));
            }
        }

        private ObservableCollection<MemberDataEditViewModel> members;
        public ObservableCollection<MemberDataEditViewModel> Members
        {
            get { return members; }
            private set
            {
                if (Equals(members, value)) return;
                members = value;
                OnPropertyChanged(nameof(Members));
            }
        }

        private IDictionary<int, ObservableCollection<PointForceViewModel>> loadForcesAll;
        /// <summary>
        /// Keyed by member Id. Each value is the editable row list for that member, and it is the
        /// same collection instance that LoadForces points at while that member is selected.
        /// </summary>
        public IDictionary<int, ObservableCollection<PointForceViewModel>> LoadForcesAll
        {
            get { return loadForcesAll; }
            set
            {
                if (Equals(loadForcesAll, value)) return;
                loadForcesAll = value;
                OnPropertyChanged(nameof(Error));
                OnPropertyChanged(nameof(LoadForcesAll));
            }
        }

        private IDictionary<int, ObservableCollection<StrutsDataViewModel>> strutsDataAll;
        /// <summary>
        /// Keyed by member Id, like LoadForcesAll; GetResult rebuilds each member's Struts from it.
        /// </summary>
        public IDictionary<int, ObservableCollection<StrutsDataViewModel>> StrutsDataAll
        {
            get { return strutsDataAll; }
            set
            {
                if (Equals(strutsDataAll, value)) return;
                strutsDataAll = value;
                OnPropertyChanged(nameof(StrutsDataAll));
            }
        }


        private PointForceViewModel loadForce;
        /// <summary>
        /// The row selected in the grid; copy and delete act on it and do nothing while it is null.
        /// </summary>
        public PointForceViewModel LoadForce
        {
            get { return loadForce; }
            set
            {
                if (Equals(loadForce, value)) return;
                loadForce = value;
                OnPropertyChanged(nameof(LoadForce));
            }
        }

        private ObservableCollection<PointForceViewModel> loadForces;
        /// <summary>
        /// The row list of the member chosen in the point-force navigator. Because it is shared
        /// with LoadForcesAll, edits made here are also held in the dictionary.
        /// </summary>
        public ObservableCollection<PointForceViewModel> LoadForces
        {
            get { return loadForces; }
            set
            {
                if (Equals(loadForces, value)) return;

                loadForces = value;
                OnPropertyChanged(nameof(Scene2D));
                OnPropertyChanged(nameof(LoadForces));
            }
        }

        private ObservableCollection<StrutsDataViewModel> strutsData;
        public ObservableCollection<StrutsDataViewModel> StrutsData
        {
            get { return strutsData; }
            set
            {
                if (Equals(strutsData, value)) return;

                strutsData = value;
                OnPropertyChanged(nameof(StrutsData));
            }
        }

        private IList<TypeOfUILoadCase> loadCaseTypes;
        /// <summary>
        /// Setting this refreshes every Ex flag, since each flag reads it directly; reading a flag
        /// while the list is null throws.
        /// </summary>
        public IList<TypeOfUILoadCase> LoadCaseTypes
        {
            get { return loadCaseTypes; }
            set
            {
                if (Equals(loadCaseTypes, value)) return;

                loadCaseTypes = value;
                OnPropertyChanged(nameof(ExPDL));
                OnPropertyChanged(nameof(ExPAL));
                OnPropertyChanged(nameof(ExPIL));
                OnPropertyChanged(nameof(ExPSN));
                OnPropertyChanged(nameof(ExPWP));
                OnPropertyChanged(nameof(ExPWU));
                OnPropertyChanged(nameof(ExPLL));
                OnPropertyChanged(nameof(LoadCaseTypes));
            }
        }


        /// <summary>
        /// Each flag says whether that load case is offered; for example, ExPSN is true only if
        /// LoadCaseTypes contains PSN.
        /// </summary>
        public bool ExPDL => LoadCaseTypes.Contains(TypeOfUILoadCase.PDL);
        public bool ExPAL => LoadCaseTypes.Contains(TypeOfUILoadCase.PAL);
        public bool ExPIL => LoadCaseTypes.Contains(TypeOfUILoadCase.PIL);
        public bool ExPSN => LoadCaseTypes.Contains(TypeOfUILoadCase.PSN);
        public bool ExPWP => LoadCaseTypes.Contains(TypeOfUILoadCase.PWP);
        public bool ExPWU => LoadCaseTypes.Contains(TypeOfUILoadCase.PWU);
        public bool ExPLL => LoadCaseTypes.Contains(TypeOfUILoadCase.PLL);


        #region Init
        /// <summary>
        /// The argument must be a MemberEditUMArgs, or the cast throws InvalidCastException. The
        /// steps run in dependency order: Geometry and Data first, then the load lists and their
        /// change handlers, the strut lists, the top navigator, and last the per-member navigators,
        /// whose setters read LoadForcesAll, StrutsDataAll, Geometry and Data.
        /// </summary>
        public void OnOpen(object data)
        {
            var argData = (MemberEditUMArgs)data;

            this.Geometry = argData.Geometry;
            this.Data = argData.Data;

            Members = new ObservableCollection<MemberDataEditViewModel>(argData.Geometry.Members.Select((item, index) => new MemberDataEditViewModel(index + 1, item)));
            LoadForcesAll = new Dictionary<int, ObservableCollection<PointForceViewModel>>();
            // The second load-case column is shown only for the Cold system.
            this.IsVisibleLoadCase02Type = Data.UniversalDataSystem == UniversalDataSystem.Cold;
            this.CountryCode = Data.CountryCode;
            this.LoadCaseTypes = argData.LoadCaseTypes;

            foreach (var member in argData.Geometry.Members)
            {
                // Stored point forces that share an Index merge into one grid row. For example,
                // two forces with Index 2, one with TypeOfLoadCase01 PDL and Value 5 and the other
                // with TypeOfLoadCase02 PSN and Value2 3, give one row with ValuePDL 5 and
                // ValuePSN 3. Index, DistanceToPrevious and LocalEffect come from the first force
                // in the group.
                var tempPointForces = from c in Data.PointForces
                                      where c.MemberId == member.Id
                                      group c by c.Index;

                //force
                LoadForces = new ObservableCollection<PointForceViewModel>();
                foreach (var tempPointForce in tempPointForces)
                {
                    var loadForceViewModel = new PointForceViewModel(0, null, this.CountryCode);
                    loadForceViewModel.Index = tempPointForce.FirstOrDefault().Index;
                    loadForceViewModel.DistanceToPrevious = tempPointForce.FirstOrDefault().DistanceToPrevious;
                    foreach (var pointForce in tempPointForce)
                    {
                        switch (pointForce.TypeOfLoadCase01)
                        {
                            case TypeOfUILoadCase.PDL:
                                loadForceViewModel.ValuePDL = pointForce.Value;
                                break;
                            case TypeOfUILoadCase.PAL:
                                loadForceViewModel.ValuePAL = pointForce.Value;
                                break;
                            case TypeOfUILoadCase.PWP:
                                loadForceViewModel.ValuePWP = pointForce.Value;
                                break;
                        }


                        switch (pointForce.TypeOfLoadCase02)
                        {
                            case TypeOfUILoadCase.PIL:
                                loadForceViewModel.ValuePIL = pointForce.Value2;
                                break;
                            case TypeOfUILoadCase.PSN:
                                loadForceViewModel.ValuePSN = pointForce.Value2;
                                break;
                            case TypeOfUILoadCase.PWP:
                                loadForceViewModel.ValuePWP = pointForce.Value2;
                                break;
                            case TypeOfUILoadCase.PWU:
                                loadForceViewModel.ValuePWU = pointForce.Value2;
                                break;
                            case TypeOfUILoadCase.PLL:
                                loadForceViewModel.ValuePLL = pointForce.Value2;
                                break;
                        }
                    }

                    loadForceViewModel.LocalEffect = tempPointForce.FirstOrDefault().LocalEffect;

                    LoadForces.Add(loadForceViewModel);
                }

                // A repeated member Id keeps the list built for its first occurrence. A member
                // with no stored forces gets one blank row, so its grid is never empty.
                if (!LoadForcesAll.ContainsKey(member.Id))
                {
                    if (!LoadForces.Any())
                    {
                        var loadForceViewModel = new PointForceViewModel(1, null, this.CountryCode);
                        LoadForces.Add(loadForceViewModel);
                    }

                    this.LoadForcesAll.Add(member.Id, LoadForces);
                }
            }

            // After the loop, LoadForces points at the first dictionary entry's list; with no
            // members, the default entry gives null.
            this.LoadForces = LoadForcesAll.FirstOrDefault().Value;
            foreach (var item in LoadForcesAll)
            {
                // Any add or remove in a member's list renumbers its rows, sets CountryCode on
                // rows not yet initialized, revalidates that list into ValidationError using the
                // beamLength value stored last, and refreshes the drawing.
                item.Value.CollectionChanged += (s, e) =>
                {
                    if (e.OldItems?.Count > 0)
                    {
                        foreach (INotifyPropertyChanged oldItem in e.OldItems)
                        {
                            if (oldItem != null)
                                oldItem.PropertyChanged -= Validate;
                        }
                    }

                    foreach (INotifyPropertyChanged newItem in this.LoadForces)
                    {
                        newItem.PropertyChanged += Validate;
                    }

                    UpdateIndexes(item.Value);

                    UpdateTypeOfUILoadCase();

                    ValidationError = Validate(item.Value);

                    RaisePropertyChanged("Scene2D");
                };

                // Rows present at open are numbered 1..n and wired to Validate, so edits to their
                // fields trigger revalidation.
                UpdateIndexes(item.Value);
                foreach (var loadForces in item.Value)
                {
                    loadForces.PropertyChanged += Validate;
                }
            }

            //Struts
            this.StrutsDataAll = new Dictionary<int, ObservableCollection<StrutsDataViewModel>>();

            foreach (var member in argData.Geometry.Members)
            {
                var tempStrutsDatas = member.Struts;

                // Unlike the load dictionary, Add here throws ArgumentException if two members
                // share an Id.
                StrutsDataAll.Add(member.Id, new ObservableCollection<StrutsDataViewModel>(tempStrutsDatas.Select((item, index) => new StrutsDataViewModel(member.Id, item))));
            }

            StrutsData = StrutsDataAll.FirstOrDefault().Value;

            // The pages are created once here; the point-force and strut pages bind to this view
            // model directly.
            NavigatorViewModel = new ObservableCollection<NavigatorItemViewModel>
            {
                new NavigatorItemViewModel
                {
                    Id = 0,
                    Header = Resources.UM_General,
                    IsEnabled = true,
                    Page = new MemberEditViewGeometry(),
                },
                new NavigatorItemViewModel
                {
                    Id = 1,
                    Header = Resources.UM_PointForce,
                    IsEnabled = true,
                    Page = new PointForcesView{DataContext = this},
                },
                new NavigatorItemViewModel
                {
                    Id = 2,
                    Header = Resources.VS_Struts,
                    IsEnabled = true,
                    Page = new StrutsView{DataContext = this},
                },
            };

            // MasterPage is a position in this three-item list, so it must be 0, 1 or 2.
            CurrentNavigatorViewModel = NavigatorViewModel[argData.MasterPage];

            NavigatorViewModelPointForce = new ObservableCollection<NavigatorItemViewModel>();

            // LightWeight members use a different per-member point-force page. Both branches build
            // one entry per member, using the member's Id and Name.
            if (Data.UniversalDataSystem == UniversalDataSystem.LightWeight)
            {
                for (int i = 0; i < Members.Count; i++)
                {
                    NavigatorViewModelPointForce.Add(new NavigatorItemViewModel { Id = Members[i].Item.Id, Header = Members[i].Item.Name, IsEnabled = true, Page = new PointForcesMemberViewWall { DataContext = this } });
                }
            }
            else
            {
                for (int i = 0; i < Members.Count; i++)
                {
                    NavigatorViewModelPointForce.Add(new NavigatorItemViewModel { Id = Members[i].Item.Id, Header = Members[i].Item.Name, IsEnabled = true, Page = new PointForcesMemberView { DataContext = this } });
                }
            }

            // argData.Page indexes both per-member navigators, so it must be less than
            // Members.Count. Assigning it runs the setter, which loads that member's rows and
            // validates all lists.
            CurrentNavigatorViewModelPointForce = NavigatorViewModelPointForce[argData.Page];

            NavigatorViewModelStruts = new ObservableCollection<NavigatorItemViewModel>();

            for (int i = 0; i < Members.Count; i++)
            {
                this.NavigatorViewModelStruts.Add(new NavigatorItemViewModel { Id = Members[i].Item.Id, Header = Members[i].Item.Name, IsEnabled = true, Page = new StrutsMemberView { DataContext = this } });
            }

            CurrentNavigatorViewModelStruts = NavigatorViewModelStruts[argData.Page];

        }

        /// <summary>
        /// Rows added after open start out uninitialized. The first collection change after they
        /// are added gives them the dataset's CountryCode and marks them, so later changes leave
        /// them alone.
        /// </summary>
        private void UpdateTypeOfUILoadCase()
        {
            for (int i = 0; i < LoadForces.Count; i++)
            {
                if (!LoadForces[i].IsInitialized)
                {
                    LoadForces[i].CountryCode = Data.CountryCode;
                    LoadForces[i].IsInitialized = true;
                }
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Reading Error recomputes the message for every member, writing ValidationError and
        /// beamLength as side effects. It returns the error of the last failing member, or null
        /// when all lists pass.
        /// </summary>
        public string Error
        {
            get
            {
                ValidationError = null;
                foreach (var item in LoadForcesAll)
                {
                    var member = Geometry.Members.FirstOrDefault(c => c.Id == item.Key);
                    beamLength = MemberDataHelper.GetBayLength(Data, member);
                    string error = Validate(item.Value);

                    if (!string.IsNullOrEmpty(error))
                    {
                        ValidationError = error;
                    }
                }
                return ValidationError;
            }
        }

        /// <summary>
        /// There are no per-column messages; the whole load message is reported through Error
        /// instead.
        /// </summary>
        public string this[string columnName] => null;

        // validation event in Point Force Grid
        private void Validate(object sender, PropertyChangedEventArgs e)
        {
            // Runs on any property change of a wired row. It redraws, then validates only the list
            // on screen against the bay length of the member selected in the point-force
            // navigator.
            scene2D = null;
            RaisePropertyChanged(nameof(Scene2D));

            var member = Geometry.Members.FirstOrDefault(c => c.Id == CurrentNavigatorViewModelPointForce.Id);
            beamLength = MemberDataHelper.GetBayLength(Data, member);
            ValidationError = Validate(LoadForces);
        }

        /// <summary>
        /// Setting this also raises Error, so views bound to Error re-read it and thereby rerun the
        /// check over all members.
        /// </summary>
        public string ValidationError
        {
            get => this.validationError;
            set
            {
                if (string.Equals(this.validationError, value, StringComparison.Ordinal)) return;

                this.validationError = value;
                this.OnPropertyChanged(nameof(this.Error));
                this.OnPropertyChanged(nameof(this.ValidationError));
            }
        }

        /// <summary>
        /// Checks one member's rows in order and returns the first message found, or null when all
        /// rules pass; the caller must set beamLength first. The rules are: at most 8 rows, no
        /// negative value in any of the seven cases, a first row at least 0.2 from the start, and
        /// each later row at least 0.3 from the one before.
        /// </summary>
        private string Validate(ObservableCollection<PointForceViewModel> loadForces)
        {
            // When the process was started with the "talvedex" argument, every load list counts as
            // valid and no message is produced.
            if (CommandLineArgs.Contains("talvedex"))
                return null;

            var memberError = default(string);
            var maxCount = 8;
            
            // With 9 rows, the message is formatted with 8 and no other rule is checked.
            if (loadForces.Count > maxCount)
            {
                memberError = string.Format(Pelvilor.Resources.Properties.Resources.LoadForcesMaxCount, maxCount);
                return memberError;
            }

            // Running sum of DistanceToPrevious, which is the position of the last row along the
            // member.
            var totalDistanceToPrevious = 0.0;
            for (var i = 0; i < loadForces.Count; i++)
            {
                var loadForce = loadForces[i];
                if (loadForce.ValuePDL < 0 ||
                    loadForce.ValuePAL < 0 ||
                    loadForce.ValuePIL < 0 ||
                    loadForce.ValuePLL < 0 ||
                    loadForce.ValuePSN < 0 ||
                    loadForce.ValuePWP < 0 ||
                    loadForce.ValuePWU < 0)
                {
                    memberError = Resources.LoadForceNegativeValueError;
                    return memberError;
                }

                if (i == 0)
                {
                    if (loadForce.DistanceToPrevious < 0.2)
                    {
                        memberError = Resources.LoadForcesMinDistance1st;
                        return memberError;
                    }
                }
                else
                {
                    if (loadForce.DistanceToPrevious < 0.3)
                    {
                        memberError = Resources.LoadForcesMinDistance;
                        return memberError;
                    }
                }

                totalDistanceToPrevious += loadForce.DistanceToPrevious;
            }

            // Two end checks on the sum. Example with distances 0.2, 0.3 and 0.3 (sum 0.8): a bay
            // of 1.0 passes, since 0.8 + 0.2 is not above 1.0; a bay of 0.9 fails the second check
            // with the 0.2-clearance message; a bay of 0.7 fails the first check as out of the
            // beam.
            if (totalDistanceToPrevious > beamLength)
            {
                memberError = Resources.LoadForcesOutOfBeam;
                return memberError;
            }

            if (totalDistanceToPrevious + 0.2 > beamLength)
            {
                memberError = Resources.LoadForcesMinDistance1st;
                return memberError;
            }

            // Reaching this point means every rule passed, so the value is still null.
            return memberError;
        }

        /// <summary>
        /// Numbers the rows 1..n by position; for example, after the second of three rows is
        /// removed, the other two become 1 and 2.
        /// </summary>
        private void UpdateIndexes(ObservableCollection<PointForceViewModel> loadForces)
        {
            for (int i = 0; i < loadForces.Count; i++)
                loadForces[i].Index = i + 1;
        }

        private MemberPiontLoadScene2D scene2D;
        public MemberPiontLoadScene2D Scene2D
        {
            // Each read builds a fresh drawing from the selected point-force member's bay length
            // and a new list of the current rows. It uses a local length and leaves the shared
            // beamLength field untouched.
            get
            {
                var member = Geometry.Members.FirstOrDefault(c => c.Id == CurrentNavigatorViewModelPointForce.Id);
                double beamLength = MemberDataHelper.GetBayLength(Data, member);
                scene2D = new MemberPiontLoadScene2D(0, 0, beamLength, this.LoadForces.ToList());

                return scene2D;
            }
        }

        private void OnErrorsChanged(object sender, string propertyName)
        {
            // Mirrors the validator's state into HasErrors and forwards the event with this view
            // model as sender.
            HasErrors = _validator.HasErrors();
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // Delegates to the validator; load-list messages from Validate are reported through
            // Error, not here.
            return _validator.GetErrors(propertyName);
        }

        private bool isVisibleLoadCase02Type;

        public bool IsVisibleLoadCase02Type
        {
            get { return isVisibleLoadCase02Type; }
            set
            {
                if (isVisibleLoadCase02Type == value) return;

                isVisibleLoadCase02Type = value;
                OnPropertyChanged(nameof(IsVisibleLoadCase02Type));
            }
        }


        /// <summary>
        /// True under the same command-line switch that makes Validate accept every list.
        /// </summary>
        public bool IsTalvedex
        {
            get
            {
                if (CommandLineArgs.Contains("talvedex"))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Set in OnOpen from Data and passed to each new row. UpdateTypeOfUILoadCase reads
        /// Data.CountryCode directly instead.
        /// </summary>
        private CountryCode countryCode;
        public CountryCode CountryCode
        {
            get { return countryCode; }
            private set
            {
                if (countryCode == value) return;

                countryCode = value;
                OnPropertyChanged(nameof(CountryCode));
            }
        }
        #endregion
    }
}
