/*
 * Base for the results screens. It holds the collection views bound to the profile and loading
 * tables, a profile-type filter and three scroll commands. The commands become calls to the
 * abstract CanScroll and Scroll with -1 for down and 1 for up, and a changed ProfileType calls
 * OnProfileTypeChanged, so derived classes decide what scrolling and filtering do. SelectedResults
 * is write-only; derived classes use it to hand callbacks to the provider.
 */
using Prism.Commands;
using Prism.Mvvm;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel.Profiles;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace Pelvilor.SideRails.ViewModels.Results {
    public abstract class ResultsViewModel : BindableBase {
        #region Fields

        /// <summary>
        /// Flag combination of the three profile types; ProfileType starts with all of them
        /// selected.
        /// </summary>
        protected const ProfileType AllProfiles = ProfileType.ProImp | ProfileType.TjmMtWA | ProfileType.MtSec;
        private const int Down = -1;
        private const int Up = 1;

        private IEnumerable<ProfileType> _profileTypes;
        private ICollectionView loadingResults;
        private ICollectionView profileResults;

        #endregion Fields

        #region Constructors

        protected ResultsViewModel() {
            // KeyScrollCommand has no CanExecute, so OnKeyScroll checks CanScroll itself, while
            // the two button commands use CanScroll as their CanExecute.
            KeyScrollCommand = new DelegateCommand<int?>(OnKeyScroll);
            ScrollUpCommand = new DelegateCommand(ScrollUp, CanSrollUp);
            ScrollDownCommand = new DelegateCommand(ScrollDown, CanScrollDown);
        }

        #endregion Constructors

        #region Properties


        public ICommand KeyScrollCommand { get; }


        public ICollectionView LoadingResults {
            get => loadingResults;
            protected set {
                if (Equals(loadingResults, value)) {
                    return;
                }
                SetProperty(ref loadingResults, value);
            }
        }

        public ICollectionView ProfileResults {
            get => profileResults;
            protected set {
                if (Equals(profileResults, value)) {
                    return;
                }
                SetProperty(ref profileResults, value);
            }
        }

        public ICommand ScrollDownCommand { get; }
        public ICommand ScrollUpCommand { get; }

        public abstract ISelectedResultsProvider SelectedResults { set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Orders by a text key built from StrutsCount and the first three and last two characters
        /// of Profile: a count of 2 with profile "ABC120XY" gives "2ABCXY". Keys compare as
        /// strings, so a count of 10 sorts before 2. Profile must be non-null and at least three
        /// characters long, or Substring throws. A new array is returned and the input list keeps
        /// its order.
        /// </summary>
        protected static IList<ProfileResult> SortResults(IList<ProfileResult> results) {

            return results.OrderBy(r => {
                var name = r.Profile;
                var result = r.StrutsCount + name.Substring(0, 3) + name.Substring(name.Length - 2, 2);
                return result;
            }).ToArray();
        }

        protected abstract bool CanScroll(int direction);
        protected abstract void OnProfileTypeChanged();
        protected abstract void Scroll(int direction);
        #endregion Methods


        #region ProfileType

#pragma warning disable IDE1006 // Nadstandardní styly pojmenování
        private ProfileType _profileType = AllProfiles;
#pragma warning restore IDE1006 // Nadstandardní styly pojmenování

        /// <summary>
        /// Sets the <see cref="ProfileType"/> property to the specified value without executing callbacks. 
        /// </summary>
        /// <param name="type">New profile type.</param>
        protected void SetProfileTypeWithoutCallback(ProfileType type) {
            // The notification is raised even when the type is unchanged.
            _profileType = type;
            RaisePropertyChanged(nameof(ProfileType));
        }

        public ProfileType ProfileType {
            get => _profileType;
            // Prism's SetProperty calls OnProfileTypeChanged only when the value actually changes.
            set => SetProperty(ref _profileType, value, OnProfileTypeChanged);
        }
        #endregion ProfileType

        #region ProfileTypes

        public IEnumerable<ProfileType> ProfileTypes {
            get => _profileTypes;
            set => SetProperty(ref _profileTypes, value);
        }

        #endregion ProfileTypes


        #region ScrollDownCommand Methods

        private bool CanScrollDown() {
            return CanScroll(Down);
        }
        #endregion ScrollDownCommand Methods

        #region ScrollUpCommand Methods

        private bool CanSrollUp() {
            return CanScroll(Up);
        }
        #endregion ScrollUpCommand Methods

        #region KeyScrollCommand Methods

        private void OnKeyScroll(int? direction) {
            // A null direction is ignored, as is any direction the derived class refuses through
            // CanScroll.
            if (direction == null || !CanScroll(direction.Value)) {
                return;
            }

            Scroll(direction.Value);
        }
        #endregion KeyScrollCommand Methods

        #region ScrollDownCommand Methods

        private void ScrollDown() {
            Scroll(Down);
        }
        #endregion ScrollDownCommand Methods

        #region ScrollUpCommand Methods

        private void ScrollUp() {
            Scroll(Up);
        }
        #endregion ScrollUpCommand Methods
    }
}
