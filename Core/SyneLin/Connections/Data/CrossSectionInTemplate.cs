namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A cross-section of a template's source.
  /// </summary>
  public class CrossSectionInTemplate
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public CI.StructModel.Libraries.CrossSection.CrossSectionType CrossSectionType { get; set; }

    public System.Windows.Rect BoundingRect { get; set; }

    public CI.StructModel.Libraries.CrossSection.CrossSectionType CssType => CrossSectionType;
  }
}
