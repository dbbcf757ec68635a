using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of one bolt of a connection: its forces, resistances and unity checks.
    /// </summary>
    public class BoltCheckResData
    {
        public string Name { get; set; }

        public string BoltAssemblyName { get; set; }

        public double BoltTensionForce { get; set; }

        /// <summary>
        /// The shear force in each shear plane.
        /// </summary>
        public IList<double> BoltShearForces { get; set; } = new List<double>();

        public double BoltBearingResistance { get; set; }

        public double UnityCheckTension { get; set; }

        public double UnityCheckShearMax { get; set; }

        public double UnityCheckBearing { get; set; }

        public double InteractionTensionShear { get; set; }

        public double MaxUnityCheck { get; set; }

        public bool CheckStatus { get; set; }
    }
}
