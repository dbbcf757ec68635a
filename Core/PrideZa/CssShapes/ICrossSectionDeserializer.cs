using PrideZa.CssData.Serialization;
using PrideZa.LibItemsInProjectEditor.Serialization;

namespace PrideZa.CssShapes
{
  /// <summary>
  /// Reads a stored cross-section (its shape and references) into an assembler of the section.
  /// </summary>
  public interface ICrossSectionDeserializer
  {
    ICssAssembler Deserialize(CssObjectData cssShapeData);
  }
}
