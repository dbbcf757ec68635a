using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A weld between components of a cross-section: its kind, size (throat) and material.
  /// </summary>
  public interface IComponentWeld
  {
    SyneLin.Connections.Data.WeldTypeCode WeldType { get; }

    double Size { get; }

    IMaterial Material { get; }
  }
}
