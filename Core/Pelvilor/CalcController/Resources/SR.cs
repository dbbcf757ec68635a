namespace Pelvilor.CalcController.Resources
{
  /// <summary>
  /// Messages of the FEM service.
  /// </summary>
  public static class SR
  {
    public static string strIServiceInputParamNull => "The service input parameters are not set.";

    public static string strPhysicalTypeOfAnalysisModelNotFound => "The physical type of an element was not found in the analysis model.";

    public static string strAnalysisModelSolverError => "The solver did not finish in time.";

    public static string ModelNotSet => "The model is not set.";

    public static string strAnalysisDidNotSolved => "The analysis was not solved: {0} {1}";
  }
}
