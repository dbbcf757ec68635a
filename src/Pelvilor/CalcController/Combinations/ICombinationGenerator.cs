/*
 * Builds combinations and load cases for a country code and load case settings. It gives either a
 * full default set for one combination structure and formula, or just the default load case list.
 */
using Pelvilor.DataModel;
using System.Collections.Generic;

namespace Pelvilor.CalcController.Combinations {
	public interface ICombinationGenerator {
		CombinationsAndLoadCases CreateDefaultForStructure(CountryCode countryCode, LoadCaseSettings loadCaseSettings,
		  CombinationStructure combinationStructure, CombinationsFormula combinationsFormula, bool userCombinations);

		List<LoadCase> GenerateDefaultLoadCases(CountryCode countryCode, LoadCaseSettings loadCaseSettings);
	}
}
