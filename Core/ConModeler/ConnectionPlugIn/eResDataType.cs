namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The kind of result data a connection's presentation shows; None is the model without results.
    /// </summary>
    public enum eResDataType
    {
        None
    }
}
