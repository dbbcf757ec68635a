using System.Windows;
using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// Scene item for a circle given by centre and radius, drawn through the scene drawing context.
    /// </summary>
    public class Circle2D : SceneItemBase
    {
        /// <param name="c">Circle Center</param>
        /// <param name="radius">Circle radius</param>
        /// <param name="p">Pen for outline</param>
        /// <param name="b">Brush for fill</param>
        /// <param name="isSelectable">Set to true, if you want to be able to select the item</param>
        /// <param name="tag">User associated data</param>
        public Circle2D(Point c, double radius, Pen p, Brush b, object tag, bool isSelectable, SceneItemRenderSpecification spec = SceneItemRenderSpecification.None)
        {
            Center = c;
            Radius = radius;
            IsSelectable = isSelectable;
            pen = p;
            Tag = tag;
            brush = b; 
            RenderSpec = spec;
        }

        /// <summary>
        /// The rectangle spans the two opposite corners, giving a square of side 2 × Radius around
        /// the centre.
        /// </summary>
        public override Rect Bounds => new Rect(Center + new Vector(Radius, Radius), Center + new Vector(-Radius, -Radius));

        public Point Center { get; }
        public double Radius { get; }
        public Pen pen { get; }
        public Brush brush { get; }
        public override object Tag { get; protected set; }

        public override void OnRender(ISceneDrawingContext ctx, RenderType render = RenderType.View)
        {
            // Skips drawing when the render specification does not allow this render type.
            if (!CanRender(render))
                return;
            ctx.DrawCircle(this);
        }
    }
}
