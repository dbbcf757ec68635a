using System;

namespace Pelvilor.DataModel
{
    /// <summary>
    /// Bit values let one field hold several structures, such as Roof | Wall = 3; default 0 matches
    /// no member.
    /// </summary>
    [Flags]
    public enum CombinationStructure
    {
        Roof = 1,
        Wall = 2,
        Floor = 4
    }
}
