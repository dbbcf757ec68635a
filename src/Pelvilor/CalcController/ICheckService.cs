using System;
using System.ComponentModel;
using System.Threading;
namespace Pelvilor.CalcController;

/// <summary>
///     Realization model checking interface based on k2solver results
/// </summary>
public interface ICheckService
{
    /// <summary>
    /// Runs the checks on FEM results already computed; the token allows cancellation and progress
    /// reports the state.
    /// </summary>
    ICheckResults DoCheck(object model, IFemResultsService results, string projectWorkingDir, CancellationToken ct, IProgress<ProgressChangedEventArgs> progress);
}
