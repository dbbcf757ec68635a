using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace CI.SceneDrw2D
{
    /// <summary>
    /// A 2D scene that graph presenters draw into and reports render to images: it keeps the items
    /// added to it (lines, filled regions, texts, inserted scenes and stacks of them), so that they can be read back.
    /// Bounds is the union of the items' bounds; an angle is in radians.
    /// </summary>
    public class Scene2D
    {
        /// <summary>
        /// A fill of the scene's items.
        /// </summary>
        public class Brush
        {
            public Brush(Color color)
            {
                Color = color;
            }

            public Color Color { get; }
        }

        /// <summary>
        /// A stroke of the scene's lines: its colour and thickness.
        /// </summary>
        public class Pen
        {
            public Pen(Color color, double thickness)
            {
                Color = color;
                Thickness = thickness;
            }

            public Color Color { get; }

            public double Thickness { get; }
        }

        /// <summary>
        /// Which point of a text its position is.
        /// </summary>
        public enum TextAlign
        {
            Start,
            MiddleCenter,
            TopRight
        }

        /// <summary>
        /// How the scene's coordinates are shown.
        /// </summary>
        public enum TypeCoordinate
        {
            Default,
            Linear
        }

        public class CoordinateSetup
        {
            public TypeCoordinate Coordinate { get; set; }
        }

        /// <summary>
        /// An item of the scene.
        /// </summary>
        public abstract class Item
        {
            public abstract Rect Bounds { get; }
        }

        public class Line : Item
        {
            public Point Start { get; set; }

            public Point End { get; set; }

            public Pen Pen { get; set; }

            public override Rect Bounds => new Rect(Start, End);
        }

        /// <summary>
        /// A text; its extent is taken as 0.6 of its height a character, as no font is measured here.
        /// </summary>
        public class Text : Item
        {
            public string Value { get; set; }

            public double Height { get; set; }

            public Point Position { get; set; }

            public double Angle { get; set; }

            public TextAlign Align { get; set; }

            public Brush Brush { get; set; }

            public string FontName { get; set; }

            public override Rect Bounds
            {
                get
                {
                    double height = Math.Abs(Height), width = (Value ?? string.Empty).Length * height * 0.6;
                    var box = Align == TextAlign.Start ? new Rect(0, 0, width, height)
                        : Align == TextAlign.MiddleCenter ? new Rect(-width / 2, -height / 2, width, height)
                        : new Rect(-width, -height, width, height);
                    return Place(box, 1, Angle, Position);
                }
            }
        }

        /// <summary>
        /// A closed region filled with a brush, its edge drawn with a pen (none where null).
        /// </summary>
        public class Polygon : Item
        {
            public IList<Point> Points { get; set; }

            public Brush Fill { get; set; }

            public Pen Pen { get; set; }

            public override Rect Bounds => Points.Aggregate(Rect.Empty, (all, point) => Rect.Union(all, point));
        }

        /// <summary>
        /// A scene inserted into this one: scaled, turned by Angle and moved to InsertPoint.
        /// </summary>
        public class BlockInsert : Item
        {
            public Scene2D Block { get; set; }

            public double Scale { get; set; }

            public double Angle { get; set; }

            public Point InsertPoint { get; set; }

            public override Rect Bounds => Block == null ? Rect.Empty : Place(Block.Bounds, Scale, Angle, InsertPoint);
        }

        /// <summary>
        /// Scenes inserted one after another from InsertPoint: downwards (towards a smaller y) when
        /// vertical, to the right when horizontal, with the offset's size between two of them.
        /// </summary>
        public class BlockInsertStack : Item
        {
            public enum Orientation
            {
                Vertical,
                Horizontal
            }

            public Orientation Direction { get; set; }

            public double Offset { get; set; }

            public Pen Frame { get; set; }

            public IList<BlockInsert> Inserts { get; } = new List<BlockInsert>();

            public override Rect Bounds => Union(Inserts);
        }

        public IList<Item> Items { get; } = new List<Item>();

        public CoordinateSetup Coordinate { get; set; }

        public Rect Bounds => Union(Items);

        public void ClearItems()
        {
            Items.Clear();
        }

        public Line AddLine(Point start, Point end, Pen pen)
        {
            return Add(new Line { Start = start, End = end, Pen = pen });
        }

        public Polygon AddPolygon(IList<Point> points, Brush fill, Pen pen)
        {
            return Add(new Polygon { Points = points, Fill = fill, Pen = pen });
        }

        public Text AddText(string text, double height, Point position, double angle, TextAlign align, Brush brush = null, string fontName = null)
        {
            return Add(new Text { Value = text, Height = height, Position = position, Angle = angle, Align = align, Brush = brush, FontName = fontName });
        }

        public BlockInsert AddBlockInsert(Scene2D block, double scale, double angle, Point insertPoint)
        {
            return Add(new BlockInsert { Block = block, Scale = scale, Angle = angle, InsertPoint = insertPoint });
        }

        public BlockInsertStack AddBlockInsertStack(IList<Scene2D> blocks, double angle, Point insertPoint, double offset, BlockInsertStack.Orientation orientation, Pen frame)
        {
            var stack = new BlockInsertStack { Direction = orientation, Offset = offset, Frame = frame };
            bool vertical = orientation == BlockInsertStack.Orientation.Vertical;
            double next = vertical ? insertPoint.Y : insertPoint.X;
            foreach (var block in blocks)
            {
                Rect bounds = block.Bounds.IsEmpty ? new Rect(0, 0, 0, 0) : block.Bounds;
                Point at = vertical ? new Point(insertPoint.X, next - bounds.Bottom) : new Point(next - bounds.Left, insertPoint.Y);
                next += vertical ? -(bounds.Height + Math.Abs(offset)) : bounds.Width + Math.Abs(offset);
                stack.Inserts.Add(new BlockInsert { Block = block, Scale = 1, Angle = angle, InsertPoint = Turn(at, angle, insertPoint) });
            }

            return Add(stack);
        }

        private T Add<T>(T item) where T : Item
        {
            Items.Add(item);
            return item;
        }

        private static Rect Union(IEnumerable<Item> items)
        {
            return items.Aggregate(Rect.Empty, (all, item) => Rect.Union(all, item.Bounds));
        }

        private static Point Turn(Point point, double angle, Point centre)
        {
            double cos = Math.Cos(angle), sin = Math.Sin(angle), x = point.X - centre.X, y = point.Y - centre.Y;
            return new Point(centre.X + (x * cos) - (y * sin), centre.Y + (x * sin) + (y * cos));
        }

        private static Rect Place(Rect box, double scale, double angle, Point at)
        {
            if (box.IsEmpty)
            {
                return Rect.Empty;
            }

            var corners = new[] { box.TopLeft, box.TopRight, box.BottomLeft, box.BottomRight }
                .Select(p => Turn(new Point(p.X * scale, p.Y * scale), angle, new Point(0, 0)))
                .Select(p => new Point(p.X + at.X, p.Y + at.Y)).ToList();
            return corners.Skip(1).Aggregate(new Rect(corners[0], corners[0]), (all, p) => Rect.Union(all, p));
        }
    }
}
