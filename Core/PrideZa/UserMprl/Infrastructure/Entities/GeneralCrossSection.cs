using System.ComponentModel.DataAnnotations;
using System;
using System.Collections.Generic;

namespace PrideZa.UserMprl.Infrastructure.Entities
{
  /// <summary>
  /// A user's general cross-section: its unique name, table, characteristics, parts and stress points.
  /// </summary>
  public class GeneralCrossSection : EntityBase
  {
    [Required]
    public string Name { get; set; }

    public Guid TableId { get; set; }

    public Table Table { get; set; }

    public double A { get; set; }

    public double Alpha { get; set; }

    public double Av1 { get; set; }

    public double Av2 { get; set; }

    public double Cgx { get; set; }

    public double Cgy { get; set; }

    public double I1 { get; set; }

    public double I2 { get; set; }

    public double It { get; set; }

    public double Iw { get; set; }

    public double Ix { get; set; }

    public double Ixy { get; set; }

    public double Iy { get; set; }

    public double PaintingSurface { get; set; }

    public double Rg1 { get; set; }

    public double Rg2 { get; set; }

    public double Rgx { get; set; }

    public double Rgy { get; set; }

    public double Sx { get; set; }

    public double Sy { get; set; }

    public double Wel1 { get; set; }

    public double Wel2 { get; set; }

    public double Wpl1 { get; set; }

    public double Wpl2 { get; set; }

    public double X0 { get; set; }

    public double Y0 { get; set; }

    public List<GeneralCrossSectionPart> Parts { get; set; } = new List<GeneralCrossSectionPart>();

    public List<GcssStressPoint> StressPoints { get; set; } = new List<GcssStressPoint>();
  }
}
