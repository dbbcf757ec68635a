using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// Scene item for a closed polygon, outlined by a pen and filled by a brush.
    /// </summary>
    public class Polygon2D : SceneItemBase
    {
        public Polygon2D(IList<Point> points, Pen pen, Brush brush, object tag, SceneItemRenderSpecification spec = SceneItemRenderSpecification.None)
        {
            Points = points;
            Pen = pen;
            Brush = brush;
            Tag = tag;
            RenderSpec = spec;
        }

        public IList<Point> Points { get; }
        public Pen Pen { get; }
        public Brush Brush { get; }
        public override object Tag { get; protected set; }

        public override Rect Bounds
        {
            get
            {
                var bounds = Rect.Empty;
                foreach (var p in Points)
                    bounds.Union(p);
                return bounds;
            }
        }

        public override void OnRender(ISceneDrawingContext ctx, RenderType renderType = RenderType.View)
        {
            if (!CanRender(renderType))
                return;
            ctx.DrawPolygon(this);
        }
    }
}
