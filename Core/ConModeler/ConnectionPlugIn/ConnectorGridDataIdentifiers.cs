namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The property ids of a connector grid operation's library data: its fastener (a bolt assembly or a weld), the
    /// kind of part a bolt assembly joins, and the kind of item that part was chosen as.
    /// </summary>
    public enum ConnectorGridDataIdentifiers
    {
        Fastener = 1,
        BoltAssemblyPartType = 2,
        BoltAssemblySelectionType = 3,
    }
}
