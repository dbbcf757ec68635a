using CI.StructModel;

namespace GALVENO.Results
{
  /// <summary>
  /// Stand-in for the reader of another analysis program's results, which talks to that program
  /// (not here): it names the program, and reads nothing.
  /// </summary>
  public class ResultsReader : IGeneralResultsReader
  {
    public SolverType SolverType => SolverType.AxisVM;
  }
}
