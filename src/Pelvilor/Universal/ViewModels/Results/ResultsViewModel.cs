/*
 * Abstract base for result view models that exposes two collection views and a set of profile
 * types, and routes scrolling to derived classes. Derived classes supply SelectedResults,
 * CanScroll, Scroll and OnProfileTypeChanged. The constructor wires three commands that all call
 * those two scroll hooks, passing -1 for down and +1 for up. SortResults is a static helper that
 * orders results by a composite text key.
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

namespace Pelvilor.Universal.ViewModels.Results
{
    public abstract class ResultsViewModel : BindableBase
    {
        /// <summary>
        /// Bitwise OR of the three profile values, so one value stands for all of them together.
        /// </summary>
        protected const ProfileType AllProfiles = ProfileType.Universal | ProfileType.UChannel | ProfileType.Z;
        private const int Down = -1;
        private const int Up = 1;
        protected IEnumerable<ProfileType> _profileTypes;
        private ICollectionView loadingResults;
        private ICollectionView profileResults;

        public abstract ISelectedResultsProvider SelectedResults { set; }
        public ICommand KeyScrollCommand { get; }

        public ICollectionView LoadingResults
        {
            get { return loadingResults; }
            protected set
            {
                // An equal value returns early, so bound views get no change notification for it.
                if (Equals(loadingResults, value))
                {
                    return;
                }

                SetProperty(ref loadingResults, value);
            }
        }

        public ICollectionView ProfileResults
        {
            get { return profileResults; }
            protected set
            {
                if (Equals(profileResults, value))
                {
                    return;
                }

                SetProperty(ref profileResults, value);
            }
        }

        public IEnumerable<ProfileType> ProfileTypes
        {
            get { return _profileTypes; }
            set
            {
                if (Equals(_profileTypes, value))
                {
                    return;
                }

                SetProperty(ref _profileTypes, value);
            }
        }

        public ICommand ScrollDownCommand { get; }
        public ICommand ScrollUpCommand { get; }

        protected abstract bool CanScroll(int direction);

        protected ResultsViewModel()
        {
            // The view passes the direction as a nullable int, and OnKeyScroll ignores null.
            KeyScrollCommand = new DelegateCommand<int?>(OnKeyScroll);
            // CanExecute for each button command asks CanScroll with that command's fixed
            // direction.
            ScrollUpCommand = new DelegateCommand(ScrollUp, CanSrollUp);
            ScrollDownCommand = new DelegateCommand(ScrollDown, CanScrollDown);
        }

        protected abstract void OnProfileTypeChanged();

        protected abstract void Scroll(int direction);

        protected static IList<ProfileResult> SortResults(IList<ProfileResult> results)
        {
            return results.OrderBy(r =>
                {
                    // A null profile is replaced by a nine-character placeholder, so both
                    // Substring calls below have enough characters.
                    var profile = r.Profile ?? "123456789";
                    // The key joins the strut count, the first three and the last two characters,
                    // so StrutsCount 4 with profile "ABCDEFG" gives "4ABCFG".
                    return $"{r.StrutsCount}{profile.Substring(0, 3)}{profile.Substring(profile.Length - 2, 2)}";
                })
                .ToArray();
        }

        private bool CanScrollDown()
        {
            return CanScroll(Down);
        }

        private bool CanSrollUp()
        {
            return CanScroll(Up);
        }

        private void OnKeyScroll(int? direction)
        {
            // This command has no CanExecute of its own, so the direction is checked here before
            // scrolling.
            if (direction.HasValue && CanScroll(direction.Value))
            {
                Scroll(direction.Value);
            }
        }

        private void ScrollDown()
        {
            Scroll(Down);
        }

        private void ScrollUp()
        {
            Scroll(Up);
        }
    }
}
