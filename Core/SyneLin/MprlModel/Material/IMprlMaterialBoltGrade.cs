namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A bolt grade (Pa).
  /// </summary>
  public interface IMprlMaterialBoltGrade : IMprlMaterial
  {
    double Fub { get; set; }
    double Fyb { get; set; }
    double Elongation { get; set; }
  }
}
