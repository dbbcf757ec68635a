namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check results of one connection, as the connection engine fills them and the mezzanine
    /// floor's ConnectionResult holds them. Its members come in with the engine's check code.
    /// </summary>
    public class CheckResultsData
    {
    }
}
