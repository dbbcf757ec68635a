/*
 * Declares the contract for building a side rails report from user, project, load case, critical
 * combination, model and check result inputs, returning a string.
 */
using Pelvilor.Common;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel;
using System.Collections.Generic;

namespace Pelvilor.SideRails.Services
{
    public interface IReportProvider
    {
        /// <summary>
        /// The model is passed as object; the wall implementation casts it to SideRailsData2.
        /// </summary>
        string CreateReport(IUserInfo userInfo, IList<TypeOfLoadCase> availableLoadCases,
            IList<(CombinationCritical DoublePurlinSlidePositive, CombinationCritical DoublePurlinSlideNegative)>  combinationCriticals,
            ProjectInfo projectInfo, IProject project, object model, ICheckResults results,
            ISelectedResultsProvider selectedResults);
    }
}
