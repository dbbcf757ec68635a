/*
 * Report settings behaviour over a list of presented profile results, with profile alignment,
 * refresh, a custom-report check and weight update.
 */
using System.Collections.Generic;

namespace Pelvilor.SideRails.ViewModels.Results
{
    public interface IReportSettingsBehavior
    {
        List<ProfileResultViewModel> PresentedResults { get; }

        void AlignAllProfiles(ProfileResultViewModel pattern);

        void Refresh();
        bool IsCustomReport();
        void UpdateWeight();
    }
}
