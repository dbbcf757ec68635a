namespace SyneLin.Templates
{
  /// <summary>
  /// A kind of templates the template manager shows.
  /// </summary>
  public interface ITemplateRequest
  {
  }
}
