namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// The characteristics of a cross-section: area, second moments of area and torsion constant, and
  /// the further section values the library's converters copy (those a section does not give read 0).
  /// </summary>
  public interface ICssCharacteristics
  {
    double A { get; }

    double GetArea() => A;

    double Ix { get; }

    double Iy { get; }

    double It { get; }

    double Av1 => 0;

    double Av2 => 0;

    double Sx => 0;

    double Sy => 0;

    double I1 => 0;

    double I2 => 0;

    double Alpha => 0;

    double Ixy => 0;

    double Cgx => 0;

    double Cgy => 0;

    double PaintingSurface => 0;

    double Wpl1 => 0;

    double Wpl2 => 0;

    /// <summary>The warping constant (0 for a section that gives none).</summary>
    double Iw => 0;
  }
}
