namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// Target of a render pass, matched against SceneItemRenderSpecification.
    /// </summary>
    public enum RenderType : int
    {
        /// <summary>
        /// Rendering in View
        /// </summary>
        View = 0,

        /// <summary>
        /// Rendering in Report
        /// </summary>
        Report = 1
    }
}
