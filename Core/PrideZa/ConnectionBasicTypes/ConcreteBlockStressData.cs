using CI.Geometry3D;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The contact stresses under a base plate on a concrete block in one load case: the resultant
    /// compression, its area, the supporting area about it and the point it acts at (global system).
    /// </summary>
    public class ConcreteBlockStressData
    {
        public double NormalForceResultant { get; set; }

        /// <summary>The area of the contact stresses (m2).</summary>
        public double StressArea { get; set; }

        /// <summary>The concrete's supporting area about it (A2 / Ac1, m2).</summary>
        public double SupportingArea { get; set; }

        public IPoint3D CompressionCenter { get; set; }
    }
}
