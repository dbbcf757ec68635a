namespace CI.K2Solver
{
  /// <summary>
  /// One solver run: a calculation case's input file, what the progress shows of it, and its status.
  /// </summary>
  public class FemSolverServiceTask
  {
    public int CalcCaseId { get; set; }

    public string CalcCaseDescription { get; set; }

    public string StructureDescription { get; set; }

    public string SolverInputFile { get; set; }

    public bool Encrypted { get; set; }

    public SolverTaskStatus SolverTaskStatus { get; } = new SolverTaskStatus();
  }
}
