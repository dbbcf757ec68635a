using System.Windows;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// Base of the scene items: bounds, selection, tag and the render specification that decides
    /// in which output (view or report) the item is drawn.
    /// </summary>
    public abstract class SceneItemBase : ISceneItem
    {
        public abstract Rect Bounds { get; }

        public bool IsSelectable { get; set; }

        public abstract object Tag { get; protected set; }

        public SceneItemRenderSpecification RenderSpec { get; protected set; }

        public abstract void OnRender(ISceneDrawingContext ctx, RenderType renderType = RenderType.View);

        /// <summary>
        /// OnlyForReport items are drawn in reports only, OnlyForView items in the view only.
        /// </summary>
        protected bool CanRender(RenderType renderType)
        {
            switch (RenderSpec)
            {
                case SceneItemRenderSpecification.OnlyForReport:
                    return renderType == RenderType.Report;
                case SceneItemRenderSpecification.OnlyForView:
                    return renderType == RenderType.View;
                default:
                    return true;
            }
        }
    }
}
