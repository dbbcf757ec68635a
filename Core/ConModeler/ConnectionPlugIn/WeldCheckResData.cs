namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of one weld of a connection.
    /// </summary>
    public class WeldCheckResData
    {
        public double MaxUnityCheck { get; set; }

        public bool CheckStatus { get; set; }

        public double GammaM2 { get; set; }

        public double GammaMfi { get; set; }
    }
}
