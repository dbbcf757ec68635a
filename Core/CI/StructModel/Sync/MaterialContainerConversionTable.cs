using System.Collections.Generic;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Sync
{
  public class MaterialContainerConversionTable : Dictionary<string, IMaterial>, IMaterialContainerConversionTable
  {
    public bool TryGetMaterial(string key, out IMaterial material)
    {
      material = null;
      return key != null && TryGetValue(key, out material);
    }
  }
}
