namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A buckling shape of a connection in one load case and its critical load factor.
    /// </summary>
    public class BucklingCheckData
    {
        public string LoadCase { get; set; }

        public int ShapeInx { get; set; }

        public double BuckligLoadCoefficient { get; set; }
    }
}
