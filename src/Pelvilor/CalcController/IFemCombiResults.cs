using System.Collections.Generic;
namespace Pelvilor.CalcController;

/// <summary>
///     Centralize holding of lap and span results
/// </summary>
public interface IFemCombiResults
{
    /// <summary>
    /// One entry per member group, each holding its bay results.
    /// </summary>
    IList<IFemBaysResults> Data { get; }
}
