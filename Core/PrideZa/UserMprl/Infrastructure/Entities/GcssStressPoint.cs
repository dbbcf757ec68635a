using System;

namespace PrideZa.UserMprl.Infrastructure.Entities
{
  /// <summary>
  /// A stress point of a general cross-section, keyed by its section and its own number.
  /// </summary>
  public class GcssStressPoint
  {
    public Guid GeneralCrossSectionId { get; set; }

    public int Id { get; set; }

    public GeneralCrossSection GeneralCrossSection { get; set; }

    public int CssPartId { get; set; }

    public int CssPartInsertPoint { get; set; }

    public int Index { get; set; }

    public double OffsetY { get; set; }

    public double OffsetZ { get; set; }

    public string PointType { get; set; }

    public double SectionAngle { get; set; }

    public bool UserDefined { get; set; }
  }
}
