using System.Collections.Generic;
using CI.StructModel.Libraries.Material;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The materials a connection model's parts are made of.
    /// </summary>
    public interface IConnModelMaterialInfo
    {
        IList<IMaterial> Materials { get; }
    }
}
