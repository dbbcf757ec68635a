using System.Collections.Generic;
namespace Pelvilor.CalcController;

/// <summary>
///     Staff results of bays for building Wuple table. This fem results
///     are usable in Pelvilor context
/// </summary>
public interface IFemBaysResults
{
    /// <summary>
    /// One entry per bay of a member, used to build the Wuple table.
    /// </summary>
    IList<IFemBayResults> DataBay { get; }
}
