using CI.StructModel.Libraries.Material;
using CI.StructModel.Sync;

namespace SyneLin.WsLib.PlugIn
{
    /// <summary>
    /// The library item of a fastener: its definition (with its initial data) and the copy of a
    /// model's fastener into its data.
    /// </summary>
    public interface IFastenerLibItem
    {
        LibItemDefine GetDefine();

        void FromCM(LibItemData libData, BoltAssembly boltAssembly, IMaterialContainerConversionTable convTable);
    }
}
