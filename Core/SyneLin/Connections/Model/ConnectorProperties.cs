using CI.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A connector assembly's properties (m, m2, Pa): its diameter, hole, areas, grade and material.
    /// </summary>
    public class ConnectorProperties : IConnectorProperties
    {
        public int Id { get; set; }

        public int GetId() => Id;

        public double GetDiameter() => Diameter;

        public double GetYieldStrength() => fy;

        public string BoltAssemblyName { get; set; }

        public string GradeName { get; set; }

        public double Diameter { get; set; }

        public double BoreHole { get; set; }

        public double ConnectorTensileArea { get; set; }

        public double ConnectorGrossArea { get; set; }

        public double fy { get; set; }

        public double fu { get; set; }

        public double E { get; set; } = 2.1e11;

        public double Elongation { get; set; }

        public IMaterial Material { get; set; }

        /// <summary>The properties a user gave a general anchor (none for a library assembly).</summary>
        public System.Collections.Generic.IList<SyneLin.MprlModel.DataContract.PropertyDescriptor> CustomProperties { get; set; }
    }
}
