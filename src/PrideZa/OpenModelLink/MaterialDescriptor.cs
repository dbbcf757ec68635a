/*
 * Groups an integer id, a name, a material object and a library material type into one record.
 */
using CI.StructModel.Libraries.Material;
using SyneLin.WsLibCssService;

namespace PrideZa.OpenModelLink
{
  internal class MaterialDescriptor
  {
    internal int IdeaId { get; set; }

    internal string Name { get; set; }

    internal IMaterial Material { get; set; }

    internal MaterialType MaterialType { get; set; }
  }
}
