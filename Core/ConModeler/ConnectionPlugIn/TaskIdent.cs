namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The task of the connection editor that the drawing is set up for.
    /// </summary>
    public enum TaskIdent
    {
        SchemaAndLoads,
        ModelCetailer,
        Fatigue
    }
}
