namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// Where an item is drawn, checked against the RenderType of each pass.
    /// </summary>
    public enum SceneItemRenderSpecification : int
    {
        /// <summary>
        /// Items will be rendered in View and Report
        /// </summary>
        None = 0,
        /// <summary>
        /// Items will be rendered in Report only.
        /// </summary>
        OnlyForReport = 1,
        /// <summary>
        /// Items will be rendered in View only.
        /// </summary>
        OnlyForView = 2,
        BeforeModules = 3,
        SimpleSymmetry = 4
    }
}
