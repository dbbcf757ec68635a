namespace SyneLin.WsLib
{
    /// <summary>
    /// A material's identity in the material and product library: the project material's id, its
    /// name and its library name.
    /// </summary>
    public class MaterialMprlData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string MprlName { get; set; }

        public SyneLin.WsLibCssService.CodeType Code { get; set; }

        public SyneLin.MprlModel.MaterialType MaterialKind { get; set; }

        /// <summary>The kind of the material in the project (steel, concrete, weld...).</summary>
        public SyneLin.WsLibCssService.MaterialType Type { get; set; }

        /// <summary>A material of the kind for the code, with no name or id yet.</summary>
        public static MaterialMprlData DefaultMaterial(SyneLin.WsLibCssService.CodeType code, SyneLin.MprlModel.MaterialType kind)
        {
            return new MaterialMprlData { Code = code, MaterialKind = kind };
        }
    }
}
