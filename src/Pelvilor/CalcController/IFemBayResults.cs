using System.Collections.Generic;
namespace Pelvilor.CalcController;

/// <summary>
///     Section results of one bay
/// </summary>
public interface IFemBayResults
{
    /// <summary>
    /// Sections are kept in the order the solver returns them.
    /// </summary>
    IList<IFemSectionResults> Sections { get; }
}
