using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// Scene item for a text placed at a point; the alignment tells which corner or middle of the
    /// text sits on the point. A value binding, when given, supplies the shown text.
    /// </summary>
    public class Text2D : SceneItemBase
    {
        public Text2D(string text, Point position, double fontSize, SolidColorBrush background, SolidColorBrush foreground, BindingBase valueBinding, Alignment alignment, bool isSelectable, object tag, SceneItemRenderSpecification spec = SceneItemRenderSpecification.None)
        {
            Text = text;
            Position = position;
            FontSize = fontSize;
            Background = background;
            Foreground = foreground;
            ValueBinding = valueBinding;
            Alignment = alignment;
            IsSelectable = isSelectable;
            Tag = tag;
            RenderSpec = spec;
        }

        public string Text { get; set; }
        public Point Position { get; }
        public double FontSize { get; }
        public SolidColorBrush Background { get; }
        public SolidColorBrush Foreground { get; }
        public BindingBase ValueBinding { get; }
        public Alignment Alignment { get; }
        public FontWeight FontWeight { get; set; } = FontWeights.Normal;
        public override Rect Bounds => new Rect(Position, Position);
        public override object Tag { get; protected set; }

        public override void OnRender(ISceneDrawingContext ctx, RenderType renderType = RenderType.View)
        {
            if (!CanRender(renderType))
                return;
            ctx.DrawText(this);
        }
    }
}
