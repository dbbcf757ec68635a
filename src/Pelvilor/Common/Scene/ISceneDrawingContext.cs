/*
 * Drawing target with one method per primitive; each returns an int except DrawDimension, which
 * returns a Rect.
 */
using System.Windows;

namespace Pelvilor.Common.Scene
{
    public interface ISceneDrawingContext
    {
        int DrawLine(Line2D line);

        int DrawText(Text2D text);

        int DrawPolygon(Polygon2D polygon);

        int DrawRectangle(Rectangle2D rect);

        int DrawUIElement(UIElementItem item);

        Rect DrawDimension(Dimension2D dimension);

        int DrawCircle(Circle2D circle);
    }
}
