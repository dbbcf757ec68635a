using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// A bolt's data in the analysis model (m, m2, Pa): its assembly's strengths and areas, its
    /// connector and the plates it joins, as the code bridges read them.
    /// </summary>
    public class BoltData : IBoltData
    {
        public double GrossArea { get; set; }

        public double TensionArea { get; set; }

        public bool CrossThread { get; set; }

        public string GradeName { get; set; }

        public string BoltAssemblyName { get; set; }

        public double Fub { get; set; }

        public double Fyb { get; set; }

        public double Diameter { get; set; }

        public double HeadDiameter { get; set; }

        public double BoreHole { get; set; }

        public bool IsAnchor { get; set; }

        public bool IsPreloadedBolt { get; set; }

        public double Fnt { get; set; }

        public double Fnv { get; set; }

        public double Fntt { get; set; }

        public double Tb { get; set; }

        public double Betap { get; set; }

        public double DecreaseFtrd { get; set; }

        public bool Asd { get; set; }

        public double BoltTensionResistanceCombined { get; set; }

        /// <summary>EN 1993-1-8 Table 3.4: k2 = 0.9 for bolts that are not countersunk, as these are.</summary>
        public double K2 => 0.9;

        public int FastenersCount { get; set; }

        /// <summary>The factor on a preloaded bolt's preload force.</summary>
        public double FactorPreloadedBolt { get; set; }

        /// <summary>A slotted hole's length over the bolt's diameter.</summary>
        public double MaxSlottedSizeFactor { get; set; }

        /// <summary>The thickness of the plates the bolt grips.</summary>
        public double ConnectorGripLength { get; set; }

        public IConnector Connector { get; set; }

        /// <summary>The anchor's elongation length (m).</summary>
        public double Lb { get; set; }

        /// <summary>The bolts of the grid, by their connectors' unique ids.</summary>
        public IDictionary<int, IConnector> AllConnectors { get; set; } = new Dictionary<int, IConnector>();

        /// <summary>The plates each connector joins, by the connector's unique id.</summary>
        public IDictionary<int, IList<IPlate>> AllConnectedPlatesConnector { get; set; } = new Dictionary<int, IList<IPlate>>();

        /// <summary>The ids of the joined plates that are fillers.</summary>
        public IList<int> FillerPlatesIDs { get; set; } = new List<int>();

        /// <summary>The area in shear: the tensile stress area where the thread is in the shear plane, else the shank's.</summary>
        public double GetShearArea()
        {
            return CrossThread ? TensionArea : GrossArea;
        }
    }
}
