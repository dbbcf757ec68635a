namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// How a connection's pictures are drawn: the load case whose results they show, whether the
    /// bolts' forces and the analysis mesh are drawn, which presentation of the results is shown (read on nodes or elements) and
    /// whether the model is shown deformed, the task and the view it is drawn for, its projection and
    /// transparency.
    /// </summary>
    public class ConnectionDrawingSetup
    {
        public int ActualIdLoadCase { get; set; }

        public bool BoltForces { get; set; }

        public bool DrawMesh { get; set; }

        public eSelectedPresentation SelectedPresentation { get; set; }

        public eResultNodesElements ResultNodesElements { get; set; }

        public bool AnalysisModelDeformed { get; set; }

        public TaskIdent ActualTaskID { get; set; }

        public eSceneView SceneView { get; set; }

        public bool PerspectiveProjection { get; set; }

        public eConnectionTransparency Transparency { get; set; }
    }
}
