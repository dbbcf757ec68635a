namespace GALVENO.Results.Presenter
{
    /// <summary>
    /// Class representing the node results.
    /// </summary>
    public class NodeResult : INodeResult
    {
        /// <summary>
        /// Initializes a new instance of the NodeResult class.
        /// </summary>
        public NodeResult()
        {
            Value = 0;
        }

        /// <summary>
        /// Initializes a new instance of the NodeResult class.
        /// </summary>
        /// <param name="idnode">The node id.</param>
        /// <param name="value">The result value.</param>
        public NodeResult(int idnode, double value)
        {
            this.Idnode = idnode;
            this.Value = value;
        }

        /// <summary>
        /// Gets the node id.
        /// </summary>
        public int Idnode { get; set; }

        /// <summary> 
        /// Gets the result value.
        /// </summary>
        public double Value { get; set; }
    }
}
