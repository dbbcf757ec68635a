using System;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// The kinds of table containers of the library; flags, so a filter may ask for several.
  /// The tct..., ...Tables, plural and singular names are the same kinds under the names other files
  /// use; the fundament bolts and the general anchors' cross-sections are the manufacturers' anchors.
  /// </summary>
  [Flags]
  public enum TableContainerType
  {
    None = 0,
    CrossSection = 1,
    Material = 2,
    PlateThickness = 4,
    SteelStrand = 8,
    Fastener = 16,
    GeneralAnchor = 32,
    tctCrossSection = CrossSection,
    tctMaterial = Material,
    tctPlateThickness = PlateThickness,
    tctSteelStrands = SteelStrand,
    tctFasteners = Fastener,
    Bolts = Fastener,
    CrosssectionTables = CrossSection,
    MaterialTables = Material,
    CrossSections = CrossSection,
    eCrossSection = CrossSection,
    FundamentBolt = GeneralAnchor,
    GeneralAnchorCrossSection = GeneralAnchor,
  }
}
