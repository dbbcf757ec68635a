/*
 * Draws a simply supported beam under point loads: a triangular support at each end, the beam
 * line, a numbered downward arrow per force, and a chain of dimensions below giving each force's
 * distance from the previous one and then the rest of the span. All sizes scale with the beam
 * length, so the picture keeps its proportions for any span. The constructor stores LoadForces and
 * draws at once.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using System.Windows.Data;
using Pelvilor.DataModel;
using Path = System.Windows.Shapes.Path;
using Pelvilor.Resources.Properties;


namespace Pelvilor.Common.Universal
{
    public class MemberPiontLoadScene2D : Scene2D
    {
        protected const int FontSizeWhole = 12;
        protected double MainColumnStrokeThickness = 0.16;        
        protected SolidColorBrush MainColor = new SolidColorBrush(Color.FromRgb(0, 118, 156));
        public List<PointForceViewModel> LoadForces { get; set; }


        public MemberPiontLoadScene2D(double X, double Y, double FloorBeamLength, List<PointForceViewModel> loadForces): base(null)
        {
            LoadForces = loadForces;          
            Draw(0, 0, FloorBeamLength, LoadForces);
        }

        private void Draw(double X, double Y, double FloorBeamLength, List<PointForceViewModel> LoadForces)
        {
            // size is 1/20 of the span and r, the support height, is the hypotenuse of size and
            // size/2; a span of 6 gives size 0.3, r about 0.335 and supH about 0.084.
            double size = FloorBeamLength / 20;
            double r = Math.Sqrt(Math.Pow(size, 2) + Math.Pow(size / 2, 2));

            double supH = r / 4;

            // The apex sits on the beam end and the base is size wide at depth r; moving a copy by
            // FloorBeamLength gives the right support.
            var support = new List<Point>()
            {new Point(X, Y), new Point(X + size/2, Y+r), new Point(X-size/2, Y+r) }.Close();

            //uloziste A
            AddPolygon(support,                Scene2D.DefaultPen, Brushes.Transparent);
           //uloziste B
            AddPolygon(MovePolygon(support, new Vector(FloorBeamLength, 0)), Scene2D.DefaultPen, Brushes.Transparent);
           
            
            //poloha pod nosnikem
            AddLine(new Point(X + FloorBeamLength - size / 2, Y + r + supH), new Point(X + FloorBeamLength + size / 2, Y + r + r / 4), DefaultPen);

            // linka nosniku
            AddLine(new Point(X, Y), new Point(X + FloorBeamLength, Y), DefaultPen);


            //kota dole
            double xPosition = X;
            // x_0 is the running sum of DistanceToPrevious: distances 1 and 2 put forces at 1 and
            // 3, with dimensions 0–1, 1–3 and then 3 to the span end. With no forces only the
            // final dimension is drawn, covering the whole span.
            double x_0 = X;
            // For a span of 6, the arrows are 0.75 tall, their heads are 0.1875 wide, and the
            // labels sit 0.075 from the arrow.
            double heightArrow = FloorBeamLength / 8;
            double baseArrow = heightArrow / 4;
            double textOffsetKnee = FloorBeamLength / 80;
            for (int i = 0; i < LoadForces.Count; i++)
            {
                xPosition = x_0;
                x_0 += LoadForces[i].DistanceToPrevious;
                // The path names the LoadForces property on this object, so renaming it breaks the
                // text; with OneTime, later edits to a distance do not update it.
                Binding bnd = new Binding($"{nameof(LoadForces)}[{i}].{nameof(PointForceViewModel.DistanceToPrevious)}") { Source = this, Mode = BindingMode.OneTime, Converter = UnitConverters.GLConverter };
                AddDimension(new Point(xPosition, Y + r + supH), new Point(x_0, Y + r + supH), 20, false, (DimTextPosition.Below), bnd, fontSize: FontSizeWhole, colorLine: MainColor);

                //textik sily
                AddText(Pelvilor.Resources.Properties.Resources.ForceShort + (i + 1).ToString(), new Point(x_0 - textOffsetKnee, Y - heightArrow), FontSizeWhole,
                    Brushes.Black, Brushes.Transparent, alignment: Alignment.TopRight);

                //pripojovaci bod sily
                var p = new StackPanel();
                Add(p, new Point(x_0 + textOffsetKnee, Y - heightArrow));

                //seba sila
                DrawArrow(x_0, Y - heightArrow, heightArrow, baseArrow);
            }
            //dalsi kota dole
            AddDimension(new Point(x_0, Y + r + supH), new Point(X + FloorBeamLength, Y + r + supH), 20, false, DimTextPosition.Below, fontSize: FontSizeWhole, colorLine: MainColor);



            //pozadi
            AddRectangle(new Rect(new Point(X - size / 2, Y - heightArrow * 1.05), new Point(X + FloorBeamLength + size / 2, Y + r + supH + FloorBeamLength / 18)), TransparentPen, Brushes.Transparent);


        }


        /// <summary>
        /// The tail is at (X, Y) and the tip is Length lower. Both head strokes go back up by Width
        /// and out by Width/2, drawn at twice the default pen thickness.
        /// </summary>
        private void DrawArrow(double X, double Y, double Length, double Width, object Tag = null, SceneItemRenderSpecification RenderSpec = SceneItemRenderSpecification.None)
        {
            var p = new Point(X, Y + Length);
            var pen = new Pen(Brushes.Black, DefaultPen.Thickness * 2);

            AddLine(new Point(X, Y), p, pen, Tag, RenderSpec);

            Vector v = new Vector(Width / 2, -Width);
            AddLine(p, p + v, pen, Tag, RenderSpec);
            v = new Vector(-Width / 2, -Width);
            AddLine(p, p + v, pen, Tag, RenderSpec);
        }


        /// <summary>
        /// Returns a new list with each point shifted by Vec and leaves the input as it was.
        /// </summary>
        private IList<Point> MovePolygon(IList<Point> Polygon, Vector Vec)
        {
            var res = new List<Point>();
            for (int i = 0; i < Polygon.Count; i++)
            {
                res.Add(Polygon[i] + Vec);
            }
            return res;
        }

        /// <summary>
        /// The rectangle runs length from x1 and spans width on each side of y. ZIndex -2 puts it
        /// behind its siblings, and the zero offset works because the geometry already holds
        /// absolute coordinates.
        /// </summary>
        protected void DrawMainRect(double x1, double y, double width, double length, SolidColorBrush brush, double strokeThickness)
        {
            Rect myRect = new Rect(new Point(x1, width + y),
                         new Point(x1 + length, (y - width)));
            Path path = new Path();
            path.Fill = brush;
            path.Stroke = Brushes.Black;
            path.StrokeThickness = strokeThickness;
            path.Data = new RectangleGeometry(myRect);
            Panel.SetZIndex(path, -2);

            Add(new Vector(), path);
        }
       
        /// <summary>
        /// element must be a FrameworkElement; otherwise the cast gives null and setting Tag
        /// throws.
        /// </summary>
        public void Add(Vector pos, UIElement element, object tag= null, bool isSelectable=false )
        {
            (element as FrameworkElement).SetValue(FrameworkElement.TagProperty, tag);
            Add(element, (Point)pos, null, null, isSelectable);
        }

        protected void DrawSupport(double x, double y, bool posuv)
        {
            double dl = (0.5 * 1.8);
            double  wid= 1.5;

            Point p1 = new Point { X = 0 + x, Y = 0 + y };
            Point p2 = new Point { X = -dl + x, Y = wid + y };
            AddLine(p1, p2, new Pen(Brushes.Black, 1.0));

            p1 = new Point { X = -dl + x, Y = wid + y };
            p2 = new Point { X = +dl + x, Y = wid + y };
            AddLine(p1, p2, new Pen(Brushes.Black, 1.0));
       
            p1 = new Point { X = +dl+ x, Y = wid + y };
            p2 = new Point { X = 0+ x, Y = 0+y };
            AddLine(p1, p2, new Pen(Brushes.Black, 1.0));

            if (posuv)
            {
                p1 = new Point { X = -dl + x, Y = wid + y + (wid/3.0) };
                p2 = new Point { X = +dl + x, Y = wid + y+ (wid / 3.0) };
                AddLine(p1, p2, new Pen(Brushes.Black, 1.0));
            }
        }

        protected static readonly SolidColorBrush BlueBrush = new SolidColorBrush(Color.FromRgb(130, 216, 244));
        protected static readonly SolidColorBrush BlueBrushBeam = new SolidColorBrush(Color.FromRgb(0, 128, 176));
    }
}
