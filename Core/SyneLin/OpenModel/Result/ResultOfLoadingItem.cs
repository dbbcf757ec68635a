namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// A loading's coefficient.
  /// </summary>
  public class ResultOfLoadingItem
  {
    public double Coefficient { get; set; }
  }
}
