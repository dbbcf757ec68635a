namespace SyneLin.OpenModel
{
  /// <summary>
  /// An open model with the results that go with it, as a connection is exported.
  /// </summary>
  public class OpenModelContainer
  {
    public OpenModel OpenModel { get; set; }

    public Result.OpenModelResult OpenModelResult { get; set; }
  }
}
