/*
 * Pairs one dangerous combination with its bay results and flags for serviceability calculation
 * and download.
 */
using System.Collections.Generic;
using CI.StructModel.Structure;
namespace Pelvilor.CalcController;

public interface ICheckResultsCombi
{
    IDangerousCombinationUlsSls Combination { get; }
    IList<ICheckResultsBay> BaysResults { get; }
    bool IsCalculatedSls { get; }
    bool IsDownload { get; }
}
