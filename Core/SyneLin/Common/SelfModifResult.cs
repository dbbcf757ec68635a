namespace SyneLin.Common
{
  /// <summary>
  /// The answer of a data recorder to a self modification of its data.
  /// </summary>
  public class SelfModifResult
  {
  }
}
