/*
 * Serves FEM results to checks: bay deformations and forces are looked up by critical-combination
 * index, with HasDeformation to test an index. Dangerous combinations come as a whole list or are
 * derived from given critical combinations and a load-case type map. Other results are returned as
 * untyped objects.
 */
using System.Collections.Generic;
using GALVENO.Services.Common;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
namespace Pelvilor.CalcController;

public interface IFemResultsService
{
    IFemCombiResults GetBaysDeformations(int indexOfCombinationCritical);

    IFemCombiResults GetBaysForces(int indexOfCombinationCritical);

    IList<IDangerousCombinationUlsSls> GetDangerousCombinationsNew(IList<CombinationCritical> combinationsCR, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap);

    IList<IDangerousCombinationUlsSls> GetDangerousCombinations();

    object GetResults(IDangerousCombinationUlsSls combination);

    bool HasDeformation(int indexOfCombinationCritical);
    void InitializeResults(IServiceInputParam serviceInputParam, object model);
    object GetFemResults();
}
