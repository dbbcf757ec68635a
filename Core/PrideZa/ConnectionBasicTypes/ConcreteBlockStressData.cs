using CI.Geometry3D;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The contact stresses under a base plate on a concrete block in one load case: the resultant
    /// compression and the point it acts at (global system).
    /// </summary>
    public class ConcreteBlockStressData
    {
        public double NormalForceResultant { get; set; }

        public IPoint3D CompressionCenter { get; set; }
    }
}
