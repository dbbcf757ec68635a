using System.Collections.Generic;
using PrideZa.FemSolverAbstraction.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The checks of a connection item: its code's check results read from the analysis, the
    /// buckling and nonconformity results, and the solver's output taken in.
    /// </summary>
    public interface IConItemChecks
    {
        void GetCheckResultsData(CheckSetupData setup, CheckResultsData checkData);

        CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup);

        CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup);

        bool AnalysisResultsReady(int actualIdLoadCase);

        void EvaluateResults(IEnumerable<CalculationOutput> outputFiles, string projectPathRoot);
    }
}
