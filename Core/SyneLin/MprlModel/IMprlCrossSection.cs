using CI.StructModel.Libraries.CrossSection;
using SyneLin.MprlModel.CrossSections.Characteristics;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// A library cross-section: its shape, dimensions and characteristics.
  /// </summary>
  public interface IMprlCrossSection : IMprlElement
  {
    IMprlCssCharacteristics Characteristics { get; set; }

    IDimension Dimension { get; set; }

    CssType CrossSectionType { get; }

    FabricationType Fabrication { get; set; }
  }
}
