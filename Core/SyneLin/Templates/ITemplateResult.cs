namespace SyneLin.Templates
{
  /// <summary>
  /// A template found by the template provider: its file's path.
  /// </summary>
  public interface ITemplateResult
  {
    string Template { get; }
  }
}
