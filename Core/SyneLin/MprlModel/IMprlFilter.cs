namespace SyneLin.MprlModel
{
  /// <summary>
  /// Which library tables a search or a tree lists: by kind of container, material, code and shape.
  /// </summary>
  public interface IMprlFilter
  {
    TableContainerType ContainerType { get; set; }

    MaterialType MaterialFilter { get; set; }

    CI.CountryCode CountryCodeFilter { get; set; }

    CssType CrossSectionTypeFilter { get; set; }
  }
}
