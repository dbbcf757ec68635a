/*
 * Declares an internal contract extending IFemResultsService with members to clear, initialize,
 * read reactions from and store results; the shown code has no implementation, so behaviour and
 * call order depend on implementers.
 */
namespace PurlinChecks
{
    using System.Collections.Generic;
    using GALVENO.Services.Common;
    using Pelvilor.CalcController;
    using Checks = Pelvilor.CalcController.Checks;
    using Pelvilor.DataModel;
    using Pelvilor.DataModel.Purlins;

    /// <summary>
    /// Result service that keeps analysis results of purlin models in a cache.
    /// </summary>
    internal interface IPurlinResultCache : IFemResultsService
    {
        void ClearCache();

        void InitializeResults(IServiceInputParam serviceInputParam, SameSpanData model, IList<VariableSpan> bays);

        /// <summary>
        /// Takes a member range and a map from integer load case keys to TypeOfLoadCase.
        /// </summary>
        IList<Checks.LoadCasesReaction3D> GetReaction(TalvedexSystem system, int begMember, int endMember, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap);

        Checks.ModelSWReaction3D GetSWReaction(SameSpanData data, int begMember, int endMember, int modelID);

        /// <summary>
        /// Takes a profile string with separate Uls and Sls lists of dangerous combinations.
        /// </summary>
        void CacheResults(string profile, IList<DangerousCombination> dangerousCombinationsUls, IList<DangerousCombination> dangerousCombinationsSls);
    }
}
