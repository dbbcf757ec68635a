using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The stresses of a weld's elements along its length; a weld checked as one piece has one element.
    /// </summary>
    public class WeldStressValuesElements : List<WeldStressValuesElement>
    {
    }
}
