namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// How a connection's pictures are drawn: the load case whose results they show, and whether
    /// the bolts' forces and the analysis mesh are drawn.
    /// </summary>
    public class ConnectionDrawingSetup
    {
        public int ActualIdLoadCase { get; set; }

        public bool BoltForces { get; set; }

        public bool DrawMesh { get; set; }
    }
}
