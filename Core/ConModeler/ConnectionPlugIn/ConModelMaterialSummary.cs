using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The materials of a connection model: those of its members, plates and welds, each once, in that order.
    /// </summary>
    public class ConModelMaterialSummary : IConnModelMaterialInfo
    {
        public IList<IMaterial> Materials { get; } = new List<IMaterial>();

        public static IConnModelMaterialInfo GetMaterialInfo(IConnectionModel model, IScriptExecutionContext context)
        {
            var summary = new ConModelMaterialSummary();
            var materials = model.Beams.Values.Select(b => b.Material)
                .Concat(model.Plates.Values.Select(p => p.Material))
                .Concat(model.Welds.Values.Select(w => w.Material));
            foreach (IMaterial material in materials.Where(m => m != null).Distinct())
            {
                summary.Materials.Add(material);
            }
            return summary;
        }
    }
}
