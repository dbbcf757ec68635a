using System.Windows;
using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// Scene item for a straight line between two points.
    /// </summary>
    public class Line2D : SceneItemBase
    {
        public Line2D(Point from, Point to, Pen pen, object tag, bool isSelectable, SceneItemRenderSpecification spec = SceneItemRenderSpecification.None)
        {
            From = from;
            To = to;
            Pen = pen;
            Tag = tag;
            IsSelectable = isSelectable;
            RenderSpec = spec;
        }

        public Point From { get; }
        public Point To { get; }
        public Pen Pen { get; }
        public override Rect Bounds => new Rect(From, To);
        public override object Tag { get; protected set; }

        public override void OnRender(ISceneDrawingContext ctx, RenderType renderType = RenderType.View)
        {
            if (!CanRender(renderType))
                return;
            ctx.DrawLine(this);
        }
    }
}
