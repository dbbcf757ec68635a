namespace SyneLin.MprlManager
{
  /// <summary>
  /// Stands in for 015's MprlManager (the material and profile library client), which is not in
  /// the build; the purlin builders only hand an instance on when they open a project.
  /// </summary>
  public class MprlManager
  {
  }
}
