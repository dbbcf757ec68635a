using GALVENO.Services.Common;

namespace GALVENO.Results
{
  /// <summary>
  /// The results of one analysis: where each type of result is read from, and the readers of them.
  /// </summary>
  public interface ISolverResultManager
  {
    void RegistreResultsLocation(TypeResults type, IResultsLocation location);

    IResultsLocation GetResultsLocation(TypeResults type);

    IResultsLocation GetReader(TypeResults type);

    IFemResultsProvider GetResultProvider(IServiceInputParam serviceInputParam, TypeResults type);
  }
}
