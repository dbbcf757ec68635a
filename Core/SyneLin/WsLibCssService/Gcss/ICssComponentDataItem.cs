using CI.StructModel.Libraries.CrossSection;

namespace SyneLin.WsLibCssService.Gcss
{
  /// <summary>
  /// A component of a general cross-section: the section it is (ComponentAsCss) and where it stands:
  /// its offset (PosY, PosZ) from its insert point, its rotations, mirrors, mesh size and the
  /// components it joins.
  /// </summary>
  public interface ICssComponentDataItem
  {
    int Id { get; set; }

    string Name { get; set; }

    ICrossSection ComponentAsCss { get; set; }

    int InsertPointID { get; set; }

    double PosY { get; set; }

    double PosZ { get; set; }

    /// <summary>The rotation of the component about its insert point (radians).</summary>
    double Rx1 { get; set; }

    /// <summary>The rotation of the insertion point (radians).</summary>
    double Rx2 { get; set; }

    bool MirrorY { get; set; }

    bool MirrorZ { get; set; }

    double MeshSize { get; set; }

    int ZeroPointID { get; set; }

    int PrevComponentID { get; set; }

    int NextComponentID { get; set; }

    int RelatedCssComponentID { get; set; }

    bool CustomMeshSize { get; set; }
  }
}
