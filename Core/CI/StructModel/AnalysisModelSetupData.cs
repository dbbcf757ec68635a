namespace CI.StructModel
{
  /// <summary>
  /// How the analysis model is meshed from the structural model: the number of FEM elements per
  /// 1D member and the element size.
  /// </summary>
  public class AnalysisModelSetupData
  {
    public int NumFemElem1D { get; set; }

    public double ElementSize { get; set; }
  }
}
