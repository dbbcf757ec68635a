namespace ConModeler.ConnectionPlugIn.ViewModel
{
    /// <summary>
    /// What the connection's 3D scene draws besides its model, handed to the scene's regeneration.
    /// Only the connection editor's interface names it in the build.
    /// </summary>
    public class AdditionalPresentationData
    {
    }
}
