namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The view of a connection's scene that the editor sets: typical, along or against an axis,
    /// 3D, the user's own, fitted, or zoomed to a box drawn.
    /// </summary>
    public enum eSceneView
    {
        Typical,
        ViewX,
        ViewMinusX,
        ViewY,
        ViewMinusY,
        ViewZ,
        ViewMinusZ,
        View3D,
        ViewOwn,
        ZoomFit,
        SelectBox
    }
}
