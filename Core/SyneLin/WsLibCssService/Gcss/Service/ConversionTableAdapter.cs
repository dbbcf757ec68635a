using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Sync;

namespace SyneLin.WsLibCssService.Gcss.Service
{
    /// <summary>
    /// A project's materials as a conversion table: the material a key names (its project id or
    /// its name) made from its library item's values.
    /// </summary>
    public class ConversionTableAdapter : IMaterialContainerConversionTable
    {
        private readonly IDictionary<int, MaterialData> materials;

        public ConversionTableAdapter(IDictionary<int, MaterialData> materials)
        {
            this.materials = materials;
        }

        public bool TryGetMaterial(string key, out IMaterial material)
        {
            MaterialData data = int.TryParse(key, out int id) && materials.TryGetValue(id, out MaterialData byId)
                ? byId
                : materials.Values.FirstOrDefault(m => m.ReadName() == key);
            material = data == null ? null : new MatSteel
            {
                Id = data.Id,
                Name = data.ReadName(),
                fy = Read(data, Mat.MaterialItemFactory.FyId),
                fu = Read(data, Mat.MaterialItemFactory.FuId),
                E = Read(data, Mat.MaterialItemFactory.EId),
                G = Read(data, Mat.MaterialItemFactory.GId),
                Poisson = Read(data, Mat.MaterialItemFactory.PoissonId),
            };
            return material != null;
        }

        private static double Read(MaterialData data, int id)
        {
            double value = 0.0;
            data.Data?.TryReadDouble(id, ref value);
            return value;
        }
    }
}
