using System;
using Pelvilor.DataModel;
namespace Pelvilor.CalcController.Results;

/// <summary>
/// Selected results provider for Wuple results populatig  - usable between modules
/// </summary>
public interface ISelectedResultsProvider
{
    /// <summary>
    /// Returns the result shown for a given bay type.
    /// </summary>
    Func<BayType, object> GetBayResult { get; set; }

    /// <summary>
    /// Maps a bay index to the index of its result.
    /// </summary>
    Func<int, int> GetBayResultIndex { get; set; }
}
