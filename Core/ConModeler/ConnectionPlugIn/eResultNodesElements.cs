namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Where the results of a connection's plates are read for drawing.
    /// </summary>
    public enum eResultNodesElements
    {
        OnNodes
    }
}
