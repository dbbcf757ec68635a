using System.Collections.Generic;
using System.Linq;
using CI.Analysis;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// A connector's internal forces in each of its shear planes, in the connector's system; the
    /// tension N is the same in every plane.
    /// </summary>
    public class BoltInternalForcesShearPlanes : List<IInternalForce>
    {
        public BoltInternalForcesShearPlanes()
        {
        }

        public BoltInternalForcesShearPlanes(IEnumerable<IInternalForce> forces)
            : base(forces)
        {
        }

        /// <summary>The connector's tension, read from its first shear plane.</summary>
        public double GetTensionForce()
        {
            return this.First().N;
        }
    }
}
