namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Resistances of one bolt type used in a connection.
    /// </summary>
    public class BoltInfoResDataInfo
    {
        public string Name { get; set; }

        public double BoltTensionResistance { get; set; }

        public double BoltPunchingResistance { get; set; }

        public double BoltShearResistance { get; set; }
    }
}
