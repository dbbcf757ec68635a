using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The shear of each base plate on a concrete block in one load case, by the block's id.
    /// </summary>
    public class BasePlateShearData : Dictionary<int, BasePlateShearDataItem>
    {
    }
}
