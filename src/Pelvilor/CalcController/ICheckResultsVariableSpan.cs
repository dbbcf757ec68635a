/*
 * Extends check results with per-combination results, sandwich panels keyed by string, and the FEM
 * results behind them.
 */
using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
namespace Pelvilor.CalcController;

public interface ICheckResultsVariableSpan : ICheckResults
{
    IList<ICheckResultsCombi> CombiResults { get; }
    IDictionary<string, SandwichPanel> SandwichPanelResults { get; }
    IFemResults FemResults { get; }
}
