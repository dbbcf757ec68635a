using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.Weld
{
  /// <summary>
  /// A weld material: its ultimate strength (Pa).
  /// </summary>
  public class MprlWeldingMaterial : MprlMaterialBase, IMprlWeldingMaterial
  {
    public MprlWeldingMaterial()
    {
      MaterialType = MaterialType.Welding;
    }

    public double Fu { get; set; }
  }
}
