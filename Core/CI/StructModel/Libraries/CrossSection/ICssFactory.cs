namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// Makes the model's cross-sections (CssFactory).
  /// </summary>
  public interface ICssFactory
  {
  }
}
