using SyneLin.WsLib;

namespace SyneLin.WsLibCssService.Mat
{
    /// <summary>
    /// A material item's definition: the data a new material of it starts from.
    /// </summary>
    public class MaterialItemDefinition
    {
        public LibItemData InitData { get; set; }
    }
}
