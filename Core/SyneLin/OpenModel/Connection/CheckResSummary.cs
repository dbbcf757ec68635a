namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// One kind of check of a connection in the open model: its value (in percent), whether it passed
  /// and the value as the summary writes it.
  /// </summary>
  public class CheckResSummary
  {
    public string Name { get; set; }

    public double CheckValue { get; set; }

    public bool CheckStatus { get; set; }

    public string UnityCheckMessage { get; set; }
  }
}
