namespace SyneLin.MprlModel
{
  /// <summary>
  /// A filter of library tables; a new one lets every table through (every kind of container, any
  /// material, any code (None) and any shape).
  /// </summary>
  public class MprlFilter : IMprlFilter
  {
    public TableContainerType ContainerType { get; set; } = TableContainerType.CrossSection | TableContainerType.Material
      | TableContainerType.PlateThickness | TableContainerType.SteelStrand | TableContainerType.Fastener | TableContainerType.GeneralAnchor;

    public MaterialType MaterialFilter { get; set; } = MaterialType.mtAll;

    public CI.CountryCode CountryCodeFilter { get; set; } = CI.CountryCode.None;

    public CssType CrossSectionTypeFilter { get; set; } = CssType.cstAll;
  }
}
