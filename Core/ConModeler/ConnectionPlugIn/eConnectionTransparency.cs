namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Whether a connection's parts are drawn opaque or transparent.
    /// </summary>
    public enum eConnectionTransparency
    {
        None,
        Transparent
    }
}
