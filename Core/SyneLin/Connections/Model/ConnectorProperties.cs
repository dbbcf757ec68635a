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

        /// <summary>The hole's size as a multiple of the standard round hole (1 for a standard one).</summary>
        public double SizeFactor { get; set; } = 1.0;

        public double ConnectorTensileArea { get; set; }

        public double ConnectorGrossArea { get; set; }

        public double fy { get; set; }

        public double fu { get; set; }

        public double E { get; set; } = 2.1e11;

        public double Elongation { get; set; }

        /// <summary>Poisson's ratio of the connector's steel.</summary>
        public double Ny { get; set; } = 0.3;

        public double HeadDiameter { get; set; }

        /// <summary>The head's size across its corners.</summary>
        public double DiagonalHeadDiameter { get; set; }

        public double HeadThickness { get; set; }

        public double NutThickness { get; set; }

        public double WasherDiameter { get; set; }

        public double WasherThickness { get; set; }

        /// <summary>The diameter the connector bears on the plates with (its washer's, else its head's).</summary>
        public double ConnectorContactDiameter => WasherDiameter > 0 ? WasherDiameter : HeadDiameter;

        public IMaterial Material { get; set; }

        /// <summary>The properties a user gave a general anchor (none for a library assembly).</summary>
        public System.Collections.Generic.IList<SyneLin.MprlModel.DataContract.PropertyDescriptor> CustomProperties { get; set; }
    }
}
