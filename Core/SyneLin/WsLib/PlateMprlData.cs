namespace SyneLin.WsLib
{
    /// <summary>
    /// A plate's property of a library item: its thickness (m).
    /// </summary>
    public class PlateMprlData
    {
        public double Thickness { get; set; }
    }
}
