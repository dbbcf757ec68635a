using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
namespace Pelvilor.CalcController;

/// <summary>
///     Seasons results from fem for checks and Wuple table results
/// </summary>
public interface IFemResults
{
    /// <summary>
    ///     Results of deformations check. Dictionary key: index of DeflectionCombination
    /// </summary>
    IDictionary<int, IFemCombiResults> Deformations { get; }

    /// <summary>
    ///     Results of forces check and Wuple table values. Dictionary key: index of CombinationCritical
    /// </summary>
    IDictionary<int, IFemCombiResults> Forces { get; }
}
