using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.NonConformity;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// Whether a connection's nonconformities let it be analysed: errors of the model's check for
    /// analysis and errors of its operations.
    /// </summary>
    public static class ConnectionModelChecker
    {
        /// <summary>An error (or critical issue) that the model's check for analysis raised.</summary>
        public static bool IsAnalysisError(INonConformityIssue issue)
        {
            return issue is ConNonconformityBase conIssue && conIssue.IsAnalysis && IsError(conIssue);
        }

        /// <summary>True when no analysis error stands among the issues.</summary>
        public static bool CheckAnalysisNonconformities(INonConformityIssues issues)
        {
            return !issues.NonConformity.Any(IsAnalysisError);
        }

        /// <summary>True when no operation of the connection raised an error.</summary>
        public static bool CheckOperationsNonconformities(INonConformityIssues issues)
        {
            return !issues.NonConformity.OfType<ConNonconformityBase>().Any(i => !i.IsAnalysis && IsError(i));
        }

        /// <summary>
        /// Whether the connection can be analysed: it has a case to analyse and no analysis error
        /// stands among its nonconformities.
        /// </summary>
        public static bool CheckModelForAnalysis(IConnectionModel connectionModel, IConnectionSetup setup, ConnectionDataContract dataWs, IDictionary<int, ConnectionCalcCase> calcCases, INonConformityIssues issues)
        {
            return calcCases.Count > 0 && CheckAnalysisNonconformities(issues);
        }

        private static bool IsError(ConNonconformityBase issue)
        {
            return issue.Severity == NonConformitySeverity.Error || issue.Severity == NonConformitySeverity.Critical;
        }
    }
}
