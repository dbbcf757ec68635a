/*
 * Report settings contract: whether the report is custom, the results shown, aligning profiles to
 * a pattern, weight update and refresh.
 */
using System.Collections.Generic;
using Pelvilor.Purlins.ViewModels.HelperModules.WindModule;

namespace Pelvilor.Purlins.ViewModels.SameSpan.Results
{
    public interface IReportSettingsBehavior
    {
        bool IsCustomReport();
        void AlignAllProfiles(ProfileResultViewModel pattern);
        List<ProfileResultViewModel> PresentedResults { get; }
        void UpdateWeight();
        void Refresh();
    }
}
