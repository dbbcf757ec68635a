namespace SyneLin.WsLibCssService.Mat
{
    /// <summary>
    /// The ids of the library's steel material items: ASTM steels (American codes) and EN steels (the others).
    /// </summary>
    public static class MaterialItem_GUID
    {
        public static System.Guid SteelASTM = new System.Guid("3c2b7e61-5f0a-4b8e-9d2c-7a41e6b0c915");
        public static System.Guid SteelECEN = new System.Guid("a8d4f2c7-1b63-4e90-8f5a-2c97d3e1b046");
    }
}
