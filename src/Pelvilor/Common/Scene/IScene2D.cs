/*
 * 2D drawing scene. The Add methods each create one scene item from a UI element, line, polygon,
 * text, dimension or circle and return it, and Items and Bounds expose the scene's contents and
 * extent. OnRender draws onto an ISceneDrawingContext for either view or report output. Each item
 * carries a SceneItemRenderSpecification that can restrict it to one of those outputs.
 */
using CI.SceneDrw2D;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
    public interface IScene2D
    {
        Rect Bounds { get; }
        IList<ISceneItem> Items { get; }

        /// <summary>
        /// isSelectable defaults to false, so items are not selectable unless requested;
        /// ISceneItem.IsSelectable has a setter to change this later.
        /// </summary>
        ISceneItem Add(UIElement element, Point position, DependencyProperty prop = null, BindingBase binding = null, bool isSelectable = false, Alignment alignment = Alignment.BottomLeft, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None);

        ISceneItem AddLine(Point from, Point to, Pen pen, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None, bool isSelectable = false);

        ISceneItem AddPolygon(IList<Point> points, Pen pen, Brush brush, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None);

        ISceneItem AddText(string text, Point position, double fontSize, SolidColorBrush background, SolidColorBrush foreground, BindingBase valueBinding, Alignment alignment = Alignment.BottomLeft, bool isSelectable = false, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None);

        ISceneItem AddDimension(Point beginingPoint, Point endingPoint, double offset, bool offsetScaleable, DimTextPosition position, BindingBase valueBinding, BindingBase parameterBinding, int fontSize, Pen pen, Brush brush, Brush parameterBrush = null, DimEndings endings = DimEndings.BothClosed, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None, string tooltip = "", bool enebled = true, bool ignoreBound = false);

        ISceneItem AddCircle(Point center, double radius, Pen pen, Brush brush, object tag = null, bool isSelectable = false, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None);

        /// <summary>
        /// renderType defaults to View. Pass RenderType.Report for report output; the enum comments
        /// say OnlyForReport items appear only there and OnlyForView items only in the view.
        /// </summary>
        void OnRender(ISceneDrawingContext ctx, RenderType renderType = RenderType.View);
    }
}
