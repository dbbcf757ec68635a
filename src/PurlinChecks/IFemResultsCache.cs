using System.Collections.Generic;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using GALVENO.Services.Common;

namespace PurlinChecks
{
	/// <summary>
	/// Result store for purlin checks; InitializeResults prepares it and ClearCache empties what
	/// CacheResults stored.
	/// </summary>
	internal interface IFemResultsCache : IFemResultsService
	{
		void ClearCache();

		/// <summary>
		/// Call before CacheResults or the getters, as it supplies the model, bays and critical
		/// combinations they work from.
		/// </summary>
		void InitializeResults(IServiceInputParam serviceInputParam, CantileverData model,
																IList<VariableSpan> bays, IList<CombinationCritical> combinationsCR,
																IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap);
		/// <summary>
		/// Cache is cleared when function ClearCache is called.
		/// </summary>
		/// <param name="profile">Profile of CR span</param>
		/// <param name="begMember">index of begin of CR span</param>
		/// <param name="endMember">index of end of CR span</param>
		/// <param name="dangerousCombinationsUls">combinations for ULS</param>
		/// <param name="dangerousCombinationsSls">combinations for SLS</param>
		void CacheResults(string profile, int begMember, int endMember,
			IList<DangerousCombination> dangerousCombinationsUls, IList<DangerousCombination> dangerousCombinationsSls);

		IList<LoadCasesReaction3D> GetReaction(IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap);

		/// <summary>
		/// begMember and endMember give the span as in CacheResults.
		/// </summary>
		ModelSWReaction3D GetSWReaction(int begMember, int endMember, int modelID);

		/// <summary>
		/// Returns object, so callers must cast to the expected result type.
		/// </summary>
		object GetResults(IDangerousCombinationUlsSls combination, int begMember, int endMember);
	}
}
