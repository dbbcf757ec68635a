namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Outcome of one kind of check (plates, bolts, welds) of a connection.
    /// </summary>
    public class SummaryCheckResData : BaseCheckResData
    {
    }
}
