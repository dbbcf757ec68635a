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
    }
}
