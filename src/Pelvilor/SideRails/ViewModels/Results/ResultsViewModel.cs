/*
 * Abstract base for a results view model that exposes two collection views of results, a
 * profile-type filter and scroll commands. Derived classes supply the scrolling, the
 * scroll-availability check and the reaction to filter changes. The base wires the button and key
 * commands to them with a direction of -1 or 1.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using Pelvilor.DataModel.Profiles;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Results;

namespace Pelvilor.SideRails.ViewModels.Results;

public abstract class ResultsViewModel : BindableBase
{
    /// <summary>
    /// Combines six profile kinds into one flags value for derived classes to use.
    /// </summary>
    protected const ProfileType AllProfiles = ProfileType.U_235_260_Ceed |
        ProfileType.U_235_260 |
        ProfileType.U_335_350_Ceed |
        ProfileType.U_335_350 |
        ProfileType.U_Other |
        ProfileType.Z_Other;
    private const int Down = -1;
    private const int Up = 1;
    private IEnumerable<ProfileType> _profileTypes;
    private ICollectionView loadingResults;
    /// <summary>
    /// The starting filter combines three kinds, not the full AllProfiles set.
    /// </summary>
    private ProfileType _profileType = ProfileType.U_235_260_Ceed | ProfileType.U_235_260 | ProfileType.Z_Other;
    private ICollectionView profileResults;

    protected ResultsViewModel()
    {
        KeyScrollCommand = new DelegateCommand<int?>(OnKeyScroll);
        // Prism evaluates these CanExecute checks only when CanExecuteChanged is raised, and
        // nothing in this class raises it.
        ScrollUpCommand = new DelegateCommand(ScrollUp, CanSrollUp);
        ScrollDownCommand = new DelegateCommand(ScrollDown, CanScrollDown);
    }

    public ICommand KeyScrollCommand { get; }

    public ICollectionView LoadingResults
    {
        get => loadingResults;
        protected set
        {
            if (Equals(loadingResults, value)) return;
            SetProperty(ref loadingResults, value);
        }
    }

    public ICollectionView ProfileResults
    {
        get => profileResults;
        protected set
        {
            if (Equals(profileResults, value)) return;
            SetProperty(ref profileResults, value);
        }
    }

    public ProfileType ProfileType
    {
        get => _profileType;
        set
        {
            if (_profileType == value) return;
            // OnProfileTypeChanged runs only on a real change, after the new value is stored and
            // bindings are notified.
            SetProperty(ref _profileType, value, OnProfileTypeChanged);
        }
    }

    public IEnumerable<ProfileType> ProfileTypes
    {
        get => _profileTypes;
        set
        {
            if (Equals(_profileTypes, value)) return;
            SetProperty(ref _profileTypes, value);
        }
    }

    public ICommand ScrollDownCommand { get; }
    public ICommand ScrollUpCommand { get; }

    public abstract ISelectedResultsProvider SelectedResults { set; }

    protected static IList<ProfileResult> SortResults(IList<ProfileResult> results)
    {
        // Results are ordered by a string key: the strut count, then the first three and last two
        // characters of the profile code. For example, 2 struts and "U235-260" give "2U2360".
        // Counts compare as text, so 10 sorts before 9. A code shorter than three characters makes
        // Substring throw.
        return results
            .OrderBy(r =>
            {
                var code = r.Profile;
                return r.StrutsCount.ToString() + code.Substring(0, 3) + code.Substring(code.Length - 2, 2);
            })
            .ToArray();
    }

    /// <summary>
    /// Updates the filter and notifies bindings without running OnProfileTypeChanged, unlike the
    /// property setter.
    /// </summary>
    protected void SetProfileTypeWithoutCallback(ProfileType type)
    {
        _profileType = type;
        RaisePropertyChanged(nameof(ProfileType));
    }

    private bool CanScrollDown()
    {
        return CanScroll(Down);
    }

    private bool CanSrollUp()
    {
        return CanScroll(Up);
    }

    protected abstract bool CanScroll(int direction);
    protected abstract void OnProfileTypeChanged();

    private void OnKeyScroll(int? direction)
    {
        // The key command has no CanExecute, so it checks CanScroll itself and ignores a null
        // direction.
        if (direction.HasValue && CanScroll(direction.Value))
            Scroll(direction.Value);
    }

    private void ScrollDown()
    {
        Scroll(Down);
    }

    private void ScrollUp()
    {
        Scroll(Up);
    }

    protected abstract void Scroll(int direction);
}
