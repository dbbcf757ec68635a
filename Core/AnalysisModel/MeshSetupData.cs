namespace AnalysisModel
{
  public class MeshSetupData
  {
    /// <summary>
    /// Number of parts that each bar is divided into for the results.
    /// </summary>
    public int BarDiv { get; set; } = 10;

    public double Divtoloned { get; set; }
  }
}
