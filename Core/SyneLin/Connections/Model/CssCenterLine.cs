using CI.StructModel.Libraries.CrossSection;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The centre line of a section: the centre of its components' extent.
  /// </summary>
  public class CssCenterLine : ICssCenterLine
  {
    public CssCenterLine(ICrossSection crossSection)
    {
      var rect = CI.StructModel.BasicTypes.CrossSectionHelper.ComputeAbsoluteRectangle(crossSection);
      if (!rect.IsEmpty)
      {
        CenterY = rect.X + rect.Width / 2.0;
        CenterZ = rect.Y + rect.Height / 2.0;
      }
    }

    public double CenterY { get; }

    public double CenterZ { get; }
  }
}
