using System.Windows;
using System.Windows.Data;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// Scene item that places a WPF element at a point; the binding, when given, is set on the
    /// element's property.
    /// </summary>
    public class UIElementItem : SceneItemBase
    {
        public UIElementItem(UIElement element, Point position, DependencyProperty property, BindingBase binding, bool isSelectable, Alignment alignment, SceneItemRenderSpecification spec = SceneItemRenderSpecification.None)
        {
            Element = element;
            Position = position;
            Property = property;
            Binding = binding;
            IsSelectable = isSelectable;
            Alignment = alignment;
            RenderSpec = spec;
        }

        public UIElement Element { get; }
        public Point Position { get; }
        public DependencyProperty Property { get; }
        public BindingBase Binding { get; }
        public Alignment Alignment { get; }
        public override Rect Bounds => new Rect(Position, Position);
        public override object Tag { get; protected set; }

        public override void OnRender(ISceneDrawingContext ctx, RenderType renderType = RenderType.View)
        {
            if (!CanRender(renderType))
                return;
            ctx.DrawUIElement(this);
        }
    }
}
