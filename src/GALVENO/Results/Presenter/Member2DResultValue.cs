using System.Collections.Generic;

namespace GALVENO.Results.Presenter
{
    /// <summary>
    /// Class representing the member2D result value.
    /// </summary>
    public class Member2DResultValue : IMember2DResultValue
    {
        /// <summary>
        /// Initializes a new instance of the Member2DResultValue class.
        /// </summary>
        public Member2DResultValue()
        {
            ElementResults = new Dictionary<int, IElementResultValue>();
        }

        /// <summary>
        /// Gets the elements results; The key is the 1D element id.
        /// </summary>
        public IDictionary<int, IElementResultValue> ElementResults { get; private set; }
    }
}
