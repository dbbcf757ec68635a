namespace SyneLin.Templates
{
  /// <summary>
  /// The template files of the user, with the user's choice of a template file (the named one
  /// preselected): its path, or null when none is chosen.
  /// </summary>
  public interface ITemplateProvider : ITemplateFileProvider
  {
    string GetTemplateSync(string preselectedTemplate);
  }
}
