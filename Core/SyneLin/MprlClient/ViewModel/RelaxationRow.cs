namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// A row of a relaxation table: the ratio of the initial stress to the strength and its loss (%).
  /// </summary>
  public class RelaxationRow
  {
    public double Ratio { get; set; }

    public double Delta { get; set; }
  }
}
