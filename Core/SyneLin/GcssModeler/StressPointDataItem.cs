using SyneLin.WsLibCssService.Gcss;

namespace SyneLin.GcssModeler
{
  /// <summary>
  /// A stress point of a general cross-section: on which component and insert point it stands,
  /// its offset, kind and angle.
  /// </summary>
  public class StressPointDataItem : IGcssFibre
  {
    public int Id { get; set; }

    public int AssociatedCssComponentId { get; set; }

    public int AssociatedCssComponentInsertPoint { get; set; }

    public double PosY { get; set; }

    public double PosZ { get; set; }

    public StressPointType PointType { get; set; }

    public double SectionAngle { get; set; }

    public bool UserDefined { get; set; }

    public int Index { get; set; }
  }
}
