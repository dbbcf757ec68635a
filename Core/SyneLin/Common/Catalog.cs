namespace SyneLin.Common
{
  /// <summary>
  /// The material catalogues besides the codes' tables that a template's materials are looked up in.
  /// </summary>
  public enum Catalog
  {
    Naksha,
  }
}
