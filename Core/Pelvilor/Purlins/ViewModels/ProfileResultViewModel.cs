using Pelvilor.CalcController.Checks;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// One row of the purlin results table: a bay's profile result, with the index of the beam
    /// (PolohaModulu) it belongs to among the results' beams.
    /// </summary>
    public class ProfileResultViewModel : MyToolkit.Mvvm.ViewModelBase
    {
        private ProfileResult profileResults;

        public static ProfileResultViewModel CreateFromIndex(int index)
        {
            return new ProfileResultViewModel { PolohaModulu = index };
        }

        public int PolohaModulu { get; private set; }

        /// <summary>
        /// Setting the result takes its name as the row's description.
        /// </summary>
        public ProfileResult ProfileResults
        {
            get => profileResults;
            set
            {
                profileResults = value;
                Description = value?.Name;
                RaisePropertyChanged(nameof(ProfileResults));
            }
        }

        public string Description { get; set; }

        public bool IsValid => profileResults != null;

        public double PurlinSpacing => profileResults?.LoadWidth ?? 0;
    }
}
