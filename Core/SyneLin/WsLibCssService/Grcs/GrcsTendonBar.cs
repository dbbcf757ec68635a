using SyneLin.WsLibCssService.SceneDrw2D.Geometries2D;

namespace SyneLin.WsLibCssService.Grcs
{
  /// <summary>
  /// A tendon or bar of a reinforced section: its id, kind, layer and material, centre, radius and
  /// thickness, strands, prestressing order, definition kind, inclinations and whether it is
  /// post-tensioned (its fields are those the wrapper copies).
  /// </summary>
  public class GrcsTendonBar
  {
    public int m_iID;
    public int Type;
    public int CsehaID;
    public string LayerName;
    public int m_iMaterialID;
    public Point2D m_Center = new Point2D();
    public double m_dR;
    public double m_dThickness;
    public int m_iNumStrandsInTendon;
    public int PrestressingOrder;
    public int m_eDefType;
    public double m_dInclinationXZ;
    public double m_dInclinationXY;
    public bool m_bPostTensioned;
    public int m_iLayerID;
  }
}
