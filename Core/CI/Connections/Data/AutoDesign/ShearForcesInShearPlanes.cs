using System.Collections.Generic;
using CI.Geometry3D;

namespace CI.Connections.Data.AutoDesign
{
    /// <summary>
    /// A bolt's shear in each of its shear planes, with the bolt's system that they are given in.
    /// </summary>
    public class ShearForcesInShearPlanes
    {
        public ShearForcesInShearPlanes(IMatrix44 boltLCS)
        {
            BoltLCS = boltLCS;
        }

        public IMatrix44 BoltLCS { get; }

        public IList<InternalShearForces> ShearForces { get; } = new List<InternalShearForces>();

        public void AddShearForces(InternalShearForces shearForces)
        {
            ShearForces.Add(shearForces);
        }
    }
}
