namespace CI.K2Solver
{
  /// <summary>
  /// The state of a solver task.
  /// </summary>
  public class SolverTaskStatus
  {
    public enum StatusFlags
    {
      WAITING,
      RUNNING,
      SUCCESS,
      FAILURE
    }

    public StatusFlags CurrentStatus { get; set; }
  }
}
