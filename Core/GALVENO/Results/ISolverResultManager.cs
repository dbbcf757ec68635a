using GALVENO.Services.Common;

namespace GALVENO.Results
{
  /// <summary>
  /// The results of one analysis: where each type of result is read from, and the readers of them.
  /// </summary>
  public interface ISolverResultManager : System.IDisposable
  {
    /// <summary>Deletes the solver's result files in the folder.</summary>
    void DeleteResults(string directory);

    /// <summary>Forgets what was read for the last request (a stability analysis' shapes...).</summary>
    void ClearTemporaryResults();

    void RegistreResultsLocation(TypeResults type, IResultsLocation location);

    IResultsLocation GetResultsLocation(TypeResults type);

    IGeneralResultsReader GetReader(TypeResults type);

    IFemResultsProvider GetResultProvider(IServiceInputParam serviceInputParam, TypeResults type);
  }
}
