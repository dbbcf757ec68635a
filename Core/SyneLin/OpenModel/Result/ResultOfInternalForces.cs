namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// The internal forces at a section for one loading (N, N m).
  /// </summary>
  public class ResultOfInternalForces
  {
    public ResultOfLoading Loading { get; set; }

    public double N { get; set; }

    public double Qy { get; set; }

    public double Qz { get; set; }

    public double Mx { get; set; }

    public double My { get; set; }

    public double Mz { get; set; }
  }
}
