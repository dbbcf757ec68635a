namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A bolt grade by the HKG code: shear, bearing and tension strengths (Pa).
  /// </summary>
  public interface IMprlMaterialBoltGradeHKG : IMprlMaterialBoltGrade
  {
    double Ps { get; set; }
    double Pbb { get; set; }
    double Pt { get; set; }
  }
}
