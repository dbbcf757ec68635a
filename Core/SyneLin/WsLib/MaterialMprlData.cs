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
    }
}
