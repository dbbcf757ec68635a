namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A reference of a cross-section to another: see <see cref="CssRefData"/>.
  /// </summary>
  public interface ICssRefData
  {
  }
}
