using CI.StructModel.Libraries.CrossSection;

namespace SyneLin.WsLibCssService.Gcss
{
  /// <summary>
  /// A component of a general cross-section (see <see cref="ICssComponentDataItem"/>).
  /// </summary>
  public class CssComponentDataItem : ICssComponentDataItem
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public ICrossSection ComponentAsCss { get; set; }

    public int InsertPointID { get; set; }

    public double PosY { get; set; }

    public double PosZ { get; set; }

    public double Rx1 { get; set; }

    public double Rx2 { get; set; }

    public bool MirrorY { get; set; }

    public bool MirrorZ { get; set; }

    public double MeshSize { get; set; }

    public int ZeroPointID { get; set; }

    public int PrevComponentID { get; set; }

    public int NextComponentID { get; set; }

    public int RelatedCssComponentID { get; set; }

    public bool CustomMeshSize { get; set; }
  }
}
