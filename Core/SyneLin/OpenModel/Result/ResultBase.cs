namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// A result of a member (at a section, ...).
  /// </summary>
  public abstract class ResultBase
  {
  }
}
