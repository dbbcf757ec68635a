using CI.StructModel.Libraries.CrossSection;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The parameters of a member (segment) operation: the member's section, name and label, the
  /// structural element and connection point it comes from, and its eccentricity there.
  /// </summary>
  public interface ICreateSegmentParam
  {
    int ReferenceElementId { get; }

    int ConnectionPointId { get; }

    double Eccentricity { get; }

    string Label { get; }

    string Name { get; }

    int InnerType { get; }

    double TranslucenOpacity { get; }

    string CrossSectionName { get; }

    /// <summary>The section's width as a template names it.</summary>
    string Width { get; }

    ICrossSection CrossSection { get; }

    AlignmentType Alignment { get; }

    AlignedToPlateData AlignedToPlate { get; }
  }
}
