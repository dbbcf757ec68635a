/*
 * Report settings contract that works over a list of presented profile results.
 */
namespace Pelvilor.Universal.ViewModels.Results
{
    using System.Collections.Generic;

    public interface IReportSettingsBehavior
    {
        /// <summary>
        /// One profile result serves as the pattern that all profiles are aligned to.
        /// </summary>
        void AlignAllProfiles(ProfileResultViewModel pattern);

        void Refresh();

        void UpdateWeight();

        List<ProfileResultViewModel> PresentedResults { get; }

        bool IsCustomReport();
    }
}
