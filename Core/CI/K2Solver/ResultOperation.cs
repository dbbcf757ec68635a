// Part of the replacement of the K2 solver (see SolverRunner): the result files it writes already
// hold the deformations along the members and the forces in the members' own axes (their principal
// axes, as the replacement takes each section's y and z as principal), so both conversions copy the file.
using System.IO;
using AnalysisModel;
using CI.StructModel;

namespace CI.K2Solver
{
  public static class ResultOperation
  {
    public static void UpdateToLocalDeformation(string source, string destination, IStructuralModel structuralModel, IAnalysisModel analysisModel)
    {
      File.Copy(source, destination, true);
    }

    public static void UpdateToPrincipalForces(string source, string destination, IStructuralModel structuralModel, IAnalysisModel analysisModel)
    {
      File.Copy(source, destination, true);
    }
  }
}
