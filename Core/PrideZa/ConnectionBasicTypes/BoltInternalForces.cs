using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The internal forces of every connector in one load case, by the connector's id.
    /// </summary>
    public class BoltInternalForces
    {
        public IDictionary<int, BoltInternalForcesShearPlanes> BoltsForces { get; set; } = new Dictionary<int, BoltInternalForcesShearPlanes>();
    }
}
