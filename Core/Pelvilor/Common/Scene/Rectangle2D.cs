using System.Windows;
using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// Scene item for an axis-aligned rectangle.
    /// </summary>
    public class Rectangle2D : SceneItemBase
    {
        public Rectangle2D(Rect rect, Pen pen, Brush brush, object tag, bool isSelectable, SceneItemRenderSpecification spec = SceneItemRenderSpecification.None)
        {
            Rect = rect;
            Pen = pen;
            Brush = brush;
            Tag = tag;
            IsSelectable = isSelectable;
            RenderSpec = spec;
        }

        public Rect Rect { get; }
        public Pen Pen { get; }
        public Brush Brush { get; }
        public override Rect Bounds => Rect;
        public override object Tag { get; protected set; }

        public override void OnRender(ISceneDrawingContext ctx, RenderType renderType = RenderType.View)
        {
            if (!CanRender(renderType))
                return;
            ctx.DrawRectangle(this);
        }
    }
}
