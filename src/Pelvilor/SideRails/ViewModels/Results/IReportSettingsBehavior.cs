/*
 * Declares what report settings need from a results view: aligning profiles to a pattern, checking
 * for a custom report, listing the presented results, updating the weight and refreshing.
 */
using System.Collections.Generic;

namespace Pelvilor.SideRails.ViewModels.Results
{
    public interface IReportSettingsBehavior
    {
        void AlignAllProfiles(ProfileResultViewModel pattern);
        bool IsCustomReport();

        List<ProfileResultViewModel> PresentedResults { get; }

        void UpdateWeight();

        void Refresh();
    }
}
