using System.Collections.Generic;

namespace GALVENO.Results.Presenter
{
    /// <summary>
    /// Class representing the element result value.
    /// </summary>
    public class ElementResultValue : IElementResultValue
    {
        /// <summary>
        /// Initializes a new instance of the ElementResultValue class.
        /// </summary>
        public ElementResultValue()
        {
            NodeResults = new Dictionary<int, INodeResult>();
        }

        /// <summary>
        /// Gets the nodes results; The key is the endNode id.
        /// </summary>
        public IDictionary<int, INodeResult> NodeResults { get; private set; }
    }
}
