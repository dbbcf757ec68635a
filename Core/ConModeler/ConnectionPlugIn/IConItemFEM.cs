using System;
using System.Collections.Generic;
using AnalysisModel;
using CI.StructModel.Structure;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The finite-element side of a connection item: its calculation cases, the analysis models
    /// (stress, stiffness, stability, total capacity) with the solver input path of each case, and
    /// the results read back from them.
    /// </summary>
    public interface IConItemFEM : IDisposable
    {
        IConItemModel ConItemModel { get; }

        Dictionary<int, ConnectionCalcCase> CalcCases { get; }

        IDictionary<int, string> NasPaths { get; set; }

        IAnalysisModel AnalysisModel { get; set; }

        IAnalysisModel AnalysisModelStiffness { get; set; }

        IAnalysisModel AnalysisModelStability { get; set; }

        IAnalysisModel AnalysisModelTotal { get; set; }

        IList<IMember2D> StructMembers2D { get; set; }

        ISolverResultManager ResultManagerFEM { get; }

        IResultsData ResultsData { get; }

        bool ResultsLoaded { get; set; }

        void Initialize();

        void FullRegenerateCalcCases();

        void FullRegenerateResults();

        void DeleteResults();

        void DeleteResultsTotal();

        ConnectionCalcCase GetLoadCase(int lcid);

        IDictionary<int, ConnectionCalcCase> GetCalcCases(CheckSetupData setup);

        void SetCalcCaseData(int actualIdLoadCase);

        double GetLoadFactor(IAnalysisModel analysisModel);

        IList<double> GetLoadFactors(IAnalysisModel analysisModel);

        List<InternalForcesData> CalcResistances();

        IConnectedBeam GetAnalysedMember();

        double GetCapacityDesignPropertyMy();

        bool IsStiffnessEvaluation();

        bool IsTotalCapacityEvaluation();

        bool IsMaxCapacityEvaluation();

        bool AnalysisResultsReady(int actualIdLoadCase);

        bool AnalysisResultsReadyAll();

        bool AnalysisResultsSingularity(int actualIdLoadCase);

        bool BucklingAnalysisResultsReady(int actualIdLoadCase);

        bool BucklingAnalysisResultsReadyAll();
    }
}
