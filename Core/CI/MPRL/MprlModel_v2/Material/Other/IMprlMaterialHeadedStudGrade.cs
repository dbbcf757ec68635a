using SyneLin.MprlModel.Material;

namespace CI.MPRL.MprlModel_v2.Material.Other
{
  /// <summary>
  /// A headed stud grade (Pa).
  /// </summary>
  public interface IMprlMaterialHeadedStudGrade : IMprlMaterial
  {
    double Fub { get; set; }

    double Fyb { get; set; }

    double Elongation { get; set; }

    double Ps { get; set; }

    double Pbb { get; set; }

    double Pt { get; set; }
  }
}
