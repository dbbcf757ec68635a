namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// The characteristics of a cross-section: area, second moments of area and torsion constant.
  /// </summary>
  public interface ICssCharacteristics
  {
    double A { get; }

    double Ix { get; }

    double Iy { get; }

    double It { get; }
  }
}
