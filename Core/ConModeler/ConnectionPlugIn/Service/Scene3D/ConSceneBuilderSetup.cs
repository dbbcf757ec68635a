namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// What the connection's 3D scene tasks draw: the editor's drawing setup.
    /// </summary>
    public class ConSceneBuilderSetup
    {
        public ConnectionDrawingSetup DrawSetup { get; set; }
    }
}
