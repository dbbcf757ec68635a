namespace SyneLin.WsLib
{
    /// <summary>
    /// A material's identity in the material and product library.
    /// The connection modeller's services name it in their signatures only; no caller in the build
    /// reads a member of it.
    /// </summary>
    public class MaterialMprlData
    {
    }
}
