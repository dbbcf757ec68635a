namespace CI.K2Solver
{
  /// <summary>
  /// The state of a solver task: flag bits, which the executors test one by one.
  /// </summary>
  public class SolverTaskStatus
  {
    [System.Flags]
    public enum StatusFlags
    {
      WAITING = 0,
      RUNNING = 1,
      SUCCESS = 2,
      FAILURE = 4
    }

    public StatusFlags CurrentStatus { get; set; }
  }
}
