namespace SyneLin.WsLib
{
    /// <summary>
    /// A fastener's identity in the material and product library (the id a bolt assembly is looked up by).
    /// The connection modeller's services name it in their signatures only; no caller in the build
    /// reads a member of it.
    /// </summary>
    public class FastenerMprlData
    {
    }
}
