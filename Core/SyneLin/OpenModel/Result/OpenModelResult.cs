namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// The analysis results that come with an open model. The import here reads its connections'
  /// geometry and materials only, so it holds no member.
  /// </summary>
  public class OpenModelResult
  {
  }
}
