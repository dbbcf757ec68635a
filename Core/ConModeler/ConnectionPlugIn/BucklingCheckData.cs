namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A buckling shape of a connection in one load case and its critical load factor.
    /// </summary>
    public class BucklingCheckData
    {
        public string LoadCase { get; set; }

        public int LoadCaseId { get; set; }

        /// <summary>
        /// The shape's place among the analysis' load factors (ShapeInx counts the shapes kept).
        /// </summary>
        public int Shape { get; set; }

        public int ShapeInx { get; set; }

        public double BuckligLoadCoefficient { get; set; }
    }
}
