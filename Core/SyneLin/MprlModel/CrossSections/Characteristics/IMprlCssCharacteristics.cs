using CI.DataModel;

namespace SyneLin.MprlModel.CrossSections.Characteristics
{
  /// <summary>
  /// The characteristics of a library cross-section: area, inertias, section moduli, torsion and warping.
  /// </summary>
  public interface IMprlCssCharacteristics : ICopyable
  {
    CharacteristicsLevel Level { get; set; }

    double A { get; set; }

    double Av1 { get; set; }

    double Av2 { get; set; }

    double Iy { get; set; }

    double Iz { get; set; }

    double Iyz { get; set; }

    double Wel1 { get; set; }

    double Wel2 { get; set; }

    double Wpl1 { get; set; }

    double Wpl2 { get; set; }

    double It { get; set; }

    double Iw { get; set; }

    double y0 { get; set; }

    double z0 { get; set; }
  }
}
