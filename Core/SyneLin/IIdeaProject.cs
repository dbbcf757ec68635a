namespace SyneLin
{
  /// <summary>
  /// The checked project a workspace model is synchronized with.
  /// </summary>
  public interface IIdeaProject
  {
  }
}
