using CI.StructModel.Libraries.Material.American;
using CI.StructModel.Libraries.Material.AUS;
using CI.StructModel.Libraries.Material.Canadian;
using CI.StructModel.Libraries.Material.CHN;
using CI.StructModel.Libraries.Material.ECEN;
using CI.StructModel.Libraries.Material.HKG;
using CI.StructModel.Libraries.Material.IND;
using CI.StructModel.Libraries.Material.RUS;
using SyneLin.MprlModel;

namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// The model's materials and bolt assemblies made from the library's elements: a material is the
  /// code's factory's steel of the element's name, with the strengths the element gives where it is
  /// a bolt grade (fyb, fub); a bolt assembly has the library assembly's name and diameter and its
  /// grade's material.
  /// </summary>
  public static class MprlToolsForMaterial2
  {
    public static BoltAssembly CreateBoltAssembly(IMprlElement mprlBoltAssembly, IMaterial boltMaterial)
    {
      return new BoltAssembly
      {
        Name = mprlBoltAssembly.Name,
        BoltAssemblyName = mprlBoltAssembly.Name,
        Diameter = (mprlBoltAssembly as SyneLin.MprlModel.Fasteners.BoltAssembly)?.Diameter ?? 0.0,
        Material = boltMaterial,
      };
    }

    public static IMaterial CreateMaterialECEN(IMprlElement mprlElement, MaterialFactoryECEN factory) => Create(mprlElement, factory);

    public static IMaterial CreateAmericanMaterial(IMprlElement mprlElement, MaterialFactoryAmerican factory) => Create(mprlElement, factory);

    public static IMaterial CreateCanadianMaterial(IMprlElement mprlElement, MaterialFactoryCAN factory) => Create(mprlElement, factory);

    public static IMaterial CreateAUSMaterial(IMprlElement mprlElement, MaterialFactoryAUS factory) => Create(mprlElement, factory);

    public static IMaterial CreateMaterialRUS(IMprlElement mprlElement, MaterialFactoryRUS factory) => Create(mprlElement, factory);

    public static IMaterial CreateMaterialCHN(IMprlElement mprlElement, MaterialFactoryCHN factory) => Create(mprlElement, factory);

    public static IMaterial CreateMaterialIND(IMprlElement mprlElement, MaterialFactoryIND factory) => Create(mprlElement, factory);

    public static IMaterial CreateMaterialHKG(IMprlElement mprlElement, MaterialFactoryHKG factory) => Create(mprlElement, factory);

    private static IMaterial Create(IMprlElement mprlElement, MaterialFactory factory)
    {
      IMaterial material = factory.CreateMatSteel(mprlElement.Name);
      if (mprlElement is SyneLin.MprlModel.Material.IMprlMaterialBoltGrade grade && material is MatSteel steel)
      {
        steel.fy = grade.Fyb;
        steel.fu = grade.Fub;
      }

      return material;
    }
  }
}
