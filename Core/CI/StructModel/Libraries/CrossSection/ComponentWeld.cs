using System.Collections.Generic;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection.Weld
{
  /// <summary>
  /// A weld joining components of a welded cross-section.
  /// </summary>
  public class ComponentWeld : IComponentWeld
  {
    public SyneLin.Connections.Data.WeldTypeCode WeldType { get; set; }

    public double Size { get; set; }

    public IMaterial Material { get; set; }

    /// <summary>The components the weld joins.</summary>
    public IList<ICssComponent> ConnectedParts { get; set; } = new List<ICssComponent>();
  }
}
