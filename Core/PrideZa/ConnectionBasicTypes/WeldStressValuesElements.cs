using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The stresses of a weld's elements along its length, by the element's index; a weld checked as
    /// one piece has one element.
    /// </summary>
    public class WeldStressValuesElements : Dictionary<int, WeldStressValuesElement>
    {
    }
}
