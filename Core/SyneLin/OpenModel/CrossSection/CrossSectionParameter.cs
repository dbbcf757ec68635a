using System.Collections.Generic;

namespace SyneLin.OpenModel.CrossSection
{
  /// <summary>
  /// A cross-section of the open model given by its kind and named parameters (dimensions, flags,
  /// the library name and table), with a reference to its material.
  /// </summary>
  public class CrossSectionParameter
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public CI.StructModel.Libraries.CrossSection.CrossSectionType CrossSectionType { get; set; }

    public ReferenceElement Material { get; set; }

    public List<Parameter> Parameters { get; set; } = new List<Parameter>();
  }
}
