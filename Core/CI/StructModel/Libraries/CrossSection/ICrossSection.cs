using System;
using System.Collections.Generic;
using CI.DataModel;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A cross-section: its characteristics and the components it is made of; its kind, how it is
  /// made, its welds, and where it comes from (a library element or another section). The members
  /// past Components are given by <see cref="CrossSection"/>; a section that keeps only its
  /// components and characteristics reads them empty.
  /// </summary>
  public interface ICrossSection : IModelItem
  {
    ICssCharacteristics CssCharact { get; set; }

    ICssComponents Components { get; }

    ICssCharacteristics GetCharacteristics() => CssCharact;

    /// <summary>The section's components under the names the connection library reads them.</summary>
    ICssComponents Shape => Components;

    ICssComponents Section => Components;

    ICssComponents CrossSectionComponent => Components;

    System.Windows.Rect BoundingRect => Bounds;

    /// <summary>The section's extent in its plane; a section given without a shape has none.</summary>
    System.Windows.Rect Bounds => CI.StructModel.BasicTypes.CrossSectionHelper.ComputeAbsoluteRectangle(this);

    CrossSectionType CrossSectionType { get => default; set { } }

    FabricationType Fabrication { get => default; set { } }

    IList<IComponentWeld> Welds => Array.Empty<IComponentWeld>();

    /// <summary>The name of the library element the section was made from.</summary>
    string MPRLName { get => null; set { } }

    /// <summary>The library table of that element.</summary>
    Guid MprlTableID { get => Guid.Empty; set { } }

    /// <summary>The section this one derives from.</summary>
    ICssRefData ParentRef { get => null; set { } }

    /// <summary>The section each component of a composed section is made of.</summary>
    ICssRefData ComponentRef { get => null; set { } }

    /// <summary>Moves the section's components by (x, y).</summary>
    void ShiftOrigin(double x, double y)
    {
    }
  }
}
