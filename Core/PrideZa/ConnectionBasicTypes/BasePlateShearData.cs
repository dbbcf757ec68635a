using System.Collections.Generic;
using CI.Geometry3D;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The shear of each base plate on a concrete block in one load case, by the block's id, as a
    /// vector in the base plate's system.
    /// </summary>
    public class BasePlateShearData : Dictionary<int, Vector3D>
    {
    }
}
