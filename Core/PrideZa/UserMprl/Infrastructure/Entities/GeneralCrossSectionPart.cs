using System.ComponentModel.DataAnnotations;
using System;

namespace PrideZa.UserMprl.Infrastructure.Entities
{
  /// <summary>
  /// A part of a general cross-section: its shape and where it is placed, keyed by its section and its
  /// own number.
  /// </summary>
  public class GeneralCrossSectionPart
  {
    public Guid GeneralCrossSectionId { get; set; }

    public int Id { get; set; }

    public GeneralCrossSection GeneralCrossSection { get; set; }

    [Required]
    public string Name { get; set; }

    public Shape Shape { get; set; }

    public bool CustomMeshSize { get; set; }

    public int InsertPointID { get; set; }

    public double InsertionPointRotation { get; set; }

    public double MeshSize { get; set; }

    public bool MirrorY { get; set; }

    public bool MirrorZ { get; set; }

    public int NextComponentID { get; set; }

    public double OffsetY { get; set; }

    public double OffsetZ { get; set; }

    public int PrevComponentID { get; set; }

    public int RelatedComponentID { get; set; }

    public double Rotation { get; set; }

    public int ZeroPointID { get; set; }
  }
}
