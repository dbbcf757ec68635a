/*
 * One drawable scene element with bounds, tag, selectability and render specification; it draws
 * itself on a context.
 */
using CI.SceneDrw2D;
using System.Windows;

namespace Pelvilor.Common.Scene
{
    public interface ISceneItem
    {
        Rect Bounds { get; }
        bool IsSelectable { get; set; }
        object Tag { get; }
        SceneItemRenderSpecification RenderSpec { get; }

        void OnRender(ISceneDrawingContext ctx, RenderType renderType = RenderType.View);
    }
}
