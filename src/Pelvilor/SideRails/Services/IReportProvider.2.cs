/*
 * Contract for building a report string from user, project, model, check results and the
 * selected-results provider.
 */
using Pelvilor.Common;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Results;

namespace Pelvilor.SideRails.Services
{
    public interface IReportProvider
    {
        /// <summary>
        /// The model is passed as a plain object, so each implementation decides which concrete
        /// model type it accepts.
        /// </summary>
        string CreateReport(
            IUserInfo userInfo,
            ProjectInfo projectInfo,
            IProject project,
            object model,
            ICheckResults results,
            ISelectedResultsProvider selectedResults
        );
    }
}
