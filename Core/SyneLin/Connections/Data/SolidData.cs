namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The data of a solid (negative volume) operation: its cutting size and gap (m).
  /// </summary>
  public class SolidData : ConnectionCmdData
  {
    public double Cutting { get; set; }

    public double Gap { get; set; }

    public void SetCutting(double cutting)
    {
      Cutting = cutting;
    }

    public void SetGap(double gap)
    {
      Gap = gap;
    }
  }
}
