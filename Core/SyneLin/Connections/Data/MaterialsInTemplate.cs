using System.Collections.Generic;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The materials a template's source connection uses: plates', timber, electrodes', special bolt assemblies' and concrete.
  /// </summary>
  public class MaterialsInTemplate
  {
    public List<PlateMaterialInTemplate> MaterialsPlate { get; set; } = new List<PlateMaterialInTemplate>();

    public List<TimberMaterialInTemplate> MaterialsTimber { get; set; } = new List<TimberMaterialInTemplate>();

    public List<ElectrodeInTemplate> MaterialsElectrode { get; set; } = new List<ElectrodeInTemplate>();

    public List<BoltAssemblyInTemplate> MaterialsSpecial { get; set; } = new List<BoltAssemblyInTemplate>();

    public List<ConcreteMaterialInTemplate> MaterialsConcrete { get; set; } = new List<ConcreteMaterialInTemplate>();

    public List<PlateMaterialInTemplate> PlateMaterials => MaterialsPlate;

    public List<TimberMaterialInTemplate> TimberMaterials => MaterialsTimber;

    public List<ElectrodeInTemplate> Electrodes => MaterialsElectrode;

    public List<BoltAssemblyInTemplate> BoltAssemblies => MaterialsSpecial;

    public List<ConcreteMaterialInTemplate> ConcreteMaterials => MaterialsConcrete;
  }
}
