using CI.StructModel.Libraries.Material;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssService.Mat
{
    /// <summary>
    /// A library material item: its definition (with the data it starts from) and the writing of a steel's values into its data.
    /// </summary>
    public interface IMaterialItem
    {
        MaterialItemDefinition Define();

        void UpdateFromSM(LibItemData data, IMatSteel steel);
    }
}
