namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Outcome of one kind of check (plates, bolts, welds) of a connection.
    /// </summary>
    public class SummaryCheckResData : BaseCheckResData
    {
        /// <summary>
        /// The check's value as the summary writes it (its share of the limit).
        /// </summary>
        public string UnityCheckMessage { get; set; }

        /// <summary>
        /// What the line's message tells of.
        /// </summary>
        public enum MessageContext
        {
            None,
            Analysis
        }

        /// <summary>
        /// The check's value: its largest unity check.
        /// </summary>
        public double CheckValue { get => MaxUnityCheck; set => MaxUnityCheck = value; }

        public MessageContext MsgContext { get; set; }

        public string TxtMessage { get; set; }
    }
}
