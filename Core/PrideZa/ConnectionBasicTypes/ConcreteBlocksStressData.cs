using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The contact stresses of each concrete block in one load case, by the block's id.
    /// </summary>
    public class ConcreteBlocksStressData : Dictionary<int, ConcreteBlockStressData>
    {
    }
}
