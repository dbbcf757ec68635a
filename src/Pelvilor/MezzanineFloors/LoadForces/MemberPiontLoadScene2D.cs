/*
 * Draws a beam load diagram into a Scene2D, in full, from inside the constructor. It draws a
 * triangle support at each end, a horizontal beam from 0 to FloorBeamLength, and a transparent
 * bounding rectangle. Point forces appear as long labelled arrows and distributed forces as rows
 * of short arrows joined by a line, with dimensions underneath. Every size scales with
 * FloorBeamLength. The id argument picks the pens and, when 2, leaves out all dimensions. The
 * distributed list is kept in a property because dimension labels read Dx2 back through data
 * binding.
 */
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CI;
using System.Windows.Data;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Shapes;

namespace Pelvilor.MezzanineFloors.LoadForces;

public class MemberPiontLoadScene2D
{
    public List<LoadForce> LoadForces { get; set; }
    /// <summary>
    /// Binding paths built in Draw name this property with this object as Source. It must therefore
    /// hold the same list Draw iterates.
    /// </summary>
    public List<DistributedForce> DistributedForcesViewModels { get; }

    /// <summary>
    /// Font size for every force label drawn by Draw.
    /// </summary>
    protected const int FontSizeWhole = 12;
    protected double MainColumnStrokeThickness = 0.16;

    /// <summary>
    /// Colour of the dimension lines.
    /// </summary>
    protected SolidColorBrush MainColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 118, 156));

    protected static readonly SolidColorBrush BlueBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(130, 216, 244));
    protected static readonly SolidColorBrush BlueBrushBeam = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 128, 176));

    public MemberPiontLoadScene2D
        (
            Scene2D scene,
            double X,
            double Y,
            double FloorBeamLength,
            List<LoadForce> loadForces,
            List<DistributedForce> distributedForcesViewModels,
            int id
        )
    {
        // Both properties are assigned before Draw, because the OneTime bindings created during
        // Draw read DistributedForcesViewModels immediately. The X and Y arguments are not
        // forwarded: Draw always gets 0, 0.
        LoadForces = loadForces;
        DistributedForcesViewModels = distributedForcesViewModels;
        Draw(scene, 0, 0, FloorBeamLength, LoadForces, DistributedForcesViewModels, id);
    }

    private void Draw(
        Scene2D scene,
        double X,
        double Y,
        double FloorBeamLength,
        List<LoadForce> LoadForces,
        List<DistributedForce> distributedForcesViewModels,
        int id)
    {
        // Example with FloorBeamLength 6: width = 0.3, heigth = sqrt(0.09 + 0.0225) ≈ 0.335,
        // heigth2 ≈ 0.084.
        double width = FloorBeamLength / 20;
        double heigth = Math.Sqrt(Math.Pow(width, 2) + Math.Pow(width / 2, 2));
        double heigth2 = heigth / 4;

        // The apex sits on the beam at (X, Y) and the base lies heigth further along +Y, under the
        // beam.
        var polygon = new List<Point>() { new Point(X, Y), new Point(X + width / 2, Y + heigth), new Point(X - width / 2, Y + heigth) }.Close();


        scene.AddPolygon(polygon,
            Scene2D.DefaultPen,
            Brushes.Transparent,
            tag: null);
        // The same triangle moved by the beam length gives the right-end support.
        scene.AddPolygon(MovePolygon(polygon, new Vector(FloorBeamLength, 0)),
           Scene2D.DefaultPen,
           Brushes.Transparent,
           tag: null);
        // This horizontal line lies heigth2 below the base of the right triangle; the second
        // endpoint's heigth / 4 equals heigth2. It matches the extra line DrawSupport adds when
        // posuv is true.
        scene.AddLine(new Point(X + FloorBeamLength - width / 2, Y + heigth + heigth2), new Point(X + FloorBeamLength + width / 2, Y + heigth + heigth / 4), Scene2D.DefaultPen);
        scene.AddLine(new Point(X, Y), new Point(X + FloorBeamLength, Y), Scene2D.DefaultPen);

        double local_x = X, prev_x = X;
        // len is the length of a point-force arrow (L/6), offsetZ1 that of a distributed-force
        // arrow (L/12). offsetx3 is the arrowhead width and offsetx4 the gap between an arrow and
        // its label.
        double len = FloorBeamLength / 6;
        double offsetZ1 = FloorBeamLength / 12;
        double offsetx3 = len / 4;
        double offsetx4 = len / 10;

        // The rectangle spans from just above the point-force arrows (1.05 × len) to L/18 below
        // the right support's extra line, and is given the tag "PF1".
        scene.AddRectangle(new Rect(
           new Point(X - width / 2, Y - len * 1.05),
           new Point(X + FloorBeamLength + width / 2, Y + heigth + heigth2 + FloorBeamLength / 18)), Scene2D.TransparentPen, Brushes.Transparent, true, "PF1");

        Pen pen = null, pen2 = null;
        var textpen = new Pen(Brushes.Black, Scene2D.DefaultPen.Thickness);

        // With id 0 the point forces get a thick dark blue pen and the distributed forces a thin
        // light blue one. With id 1 these swap. With id 2 both are doubled, with light blue for
        // point forces and dark blue for distributed ones. Any other id leaves both pens null.
        switch (id)
        {
            case 0:
                pen2 = new Pen(Brushes.DarkBlue, Scene2D.DefaultPen.Thickness * 2);
                pen = new Pen(Brushes.LightBlue, Scene2D.DefaultPen.Thickness);
                break;
            case 1:
                pen = new Pen(Brushes.DarkBlue, Scene2D.DefaultPen.Thickness * 2);
                pen2 = new Pen(Brushes.LightBlue, Scene2D.DefaultPen.Thickness);
                break;
            case 2:
                pen2 = new Pen(Brushes.LightBlue, Scene2D.DefaultPen.Thickness * 2);
                pen = new Pen(Brushes.DarkBlue, Scene2D.DefaultPen.Thickness * 2);
                break;
        }

        if (LoadForces != null)
        {
            // Groups keep the order in which each Index first appears. local_x accumulates
            // DistanceToPrevious over every item visited, whether or not it is drawn. n counts
            // every visited item, so label numbers run on across groups.
            var arr_loadForces = LoadForces.GroupBy(c => c.Index).ToList();
            int n = 0;
            foreach (var id_group in arr_loadForces)
            {
                foreach (var Item in id_group)
                {
                    n++;
                    prev_x = local_x;
                    local_x += Item.DistanceToPrevious;
                    // In each group only the first item with a nonzero Value or Value2 is drawn;
                    // the break then leaves that group. Later items in the group are not visited
                    // and add no distance. Example: a group whose distances are 1 and 2, both
                    // items loaded, draws one arrow at 1 and local_x stays 1.
                    if (!Item.Value.IsZero() || !Item.Value2.IsZero())
                    {
                        if (id != 2)
                        {
                            // Dimensions the step from the previous item's position to this one,
                            // placed just below the supports.
                            scene.AddDimension(new Point(prev_x, Y + heigth + heigth2),
                                    new Point(local_x, Y + heigth + heigth2),
                                    20, false, DimTextPosition.Above,
                                        pen: textpen,
                                        colorLine: MainColor);

                        }
                        string tag = "PF" + n.ToString();

                        scene.AddLine(new Point(local_x - offsetx4, Y - len - len / 2),
                            new Point(local_x - offsetx4 + 2, Y - len),
                            new Pen(Brushes.White, Scene2D.DefaultPen.Thickness * 2));

                        var sp = new StackPanel() { };
                        scene.Add(sp, new Point(local_x + offsetx4, Y - len));

                        // The arrow runs from Y - len down to the beam line, so its head touches
                        // the beam at local_x.
                        DrawArrow(scene, local_x, Y - len, len, offsetx3, pen2);
                        scene.AddText(Pelvilor.Resources.Properties.Resources.ForceShort + n.ToString(), new Point(local_x - offsetx4, Y - len), FontSizeWhole, Brushes.Black,
                                      Brushes.Transparent, alignment: Alignment.MiddleRight, tag: tag);
                        break;
                    }
                }
            }
        }

        if (distributedForcesViewModels != null && distributedForcesViewModels.Any())
        {
            // prevDx1 is the start of the current load and prevDx2 the end of the previous one.
            // Example: loads (Dx1 0.3, Dx2 1) and (Dx1 0.5, Dx2 2) span 0.3–1.3 and 1.8–3.8.
            double prevDx2 = 0;
            double prevDx1 = distributedForcesViewModels[0].Dx1;
            local_x = 0;
            for (int k = 0; k < distributedForcesViewModels.Count; k++)
            {
                // A load whose three values are all zero is not drawn, but the positions still
                // advance so the later loads keep their places.
                if (distributedForcesViewModels[k].ValuePermanent.IsEqual(0) && distributedForcesViewModels[k].ValueSupplementary.IsEqual(0) && distributedForcesViewModels[k].ValueImposed.IsEqual(0))
                {
                    if (k < distributedForcesViewModels.Count - 1)
                    {
                        prevDx2 = prevDx1 + distributedForcesViewModels[k].Dx2;
                        prevDx1 = prevDx2 + distributedForcesViewModels[k + 1].Dx1;
                    }
                    continue;
                }
                Binding bind = null;
                if (id != 2)
                {
                    // The gap before the load is dimensioned only when Dx1 is nonzero. It is
                    // passed bind while bind is still null.
                    if (!distributedForcesViewModels[k].Dx1.IsEqual(0))
                    {
                        scene.AddDimension(new Point(prevDx2, Y + heigth + heigth2 * 10),
                            new Point(prevDx1, Y + heigth + heigth2 * 10),
                            10, false, DimTextPosition.Above,
                                pen: textpen,
                                colorLine: MainColor,
                                text: bind);
                    }

                    // For k = 2 the path is "DistributedForcesViewModels[2].Dx2". The length label
                    // is read once from this object and formatted by GLConverter.
                    bind = new Binding($"{nameof(DistributedForcesViewModels)}[{k}].{nameof(DistributedForce.Dx2)}")
                    {
                        Source = this,
                        Mode = BindingMode.OneTime,
                        Converter = UnitConverters.GLConverter
                    };
                    // Length dimensions sit at 10 × heigth2 below the beam, lower than the
                    // point-force dimensions.
                    scene.AddDimension(new Point(prevDx1, Y + heigth + heigth2 * 10),
                        new Point(prevDx1 + distributedForcesViewModels[k].Dx2, Y + heigth + heigth2 * 10),
                            10, false, DimTextPosition.Above,
                                pen: textpen,
                                colorLine: MainColor,
                                text: bind);
                }

                string tag = "DF" + (k + 1).ToString();
                scene.AddText(Pelvilor.Resources.Properties.Resources.DistributedShort + (k + 1).ToString(),
                    new Point(prevDx1 + distributedForcesViewModels[k].Dx2 / 2, Y - offsetZ1),
                    FontSizeWhole,
                    Brushes.Black,
                    Brushes.Transparent,
                    alignment: Alignment.TopCenter,
                    tag: tag);
                // Arrows are always drawn at both ends. A load longer than L/10 gets a middle
                // arrow; one longer than L/2 gets arrows at its quarter, half and three-quarter
                // points instead. Example with L = 6: Dx2 0.5 gives 2 arrows, 1 gives 3, 4 gives
                // 5.
                DrawArrow(scene, prevDx1, Y - offsetZ1, offsetZ1, offsetx3, pen);
                if (distributedForcesViewModels[k].Dx2 > FloorBeamLength / 10)
                {
                    if (distributedForcesViewModels[k].Dx2 > FloorBeamLength / 2)
                    {
                        DrawArrow(scene, prevDx1 + distributedForcesViewModels[k].Dx2 / 4, Y - offsetZ1, offsetZ1, offsetx3, pen);
                        DrawArrow(scene, prevDx1 + distributedForcesViewModels[k].Dx2 / 2, Y - offsetZ1, offsetZ1, offsetx3, pen);
                        DrawArrow(scene, prevDx1 + distributedForcesViewModels[k].Dx2 - distributedForcesViewModels[k].Dx2 / 4, Y - offsetZ1, offsetZ1, offsetx3, pen);
                    }
                    else
                    {
                        DrawArrow(scene, prevDx1 + distributedForcesViewModels[k].Dx2 / 2, Y - offsetZ1, offsetZ1, offsetx3, pen);
                    }
                }

                DrawArrow(scene, prevDx1 + distributedForcesViewModels[k].Dx2, Y - offsetZ1, offsetZ1, offsetx3, pen);
                // This line joins the arrow tails. It uses -offsetZ1 rather than Y - offsetZ1,
                // which gives the same point because Draw is only called with Y 0.
                scene.AddLine(new Point(prevDx1, -offsetZ1), new Point(prevDx1 + distributedForcesViewModels[k].Dx2, -offsetZ1), pen);
                if (k < distributedForcesViewModels.Count - 1)
                {
                    prevDx2 = prevDx1 + distributedForcesViewModels[k].Dx2;
                    prevDx1 = prevDx2 + distributedForcesViewModels[k + 1].Dx1;
                }
            }
        }
    }

    /// <summary>
    /// Draws a shaft from (X, Y) to (X, Y + Length). The head is at the far end: two strokes each
    /// reaching Width / 2 sideways and Width back toward the start. Tag and RenderSpec are passed
    /// to all three lines.
    /// </summary>
    private void DrawArrow(Scene2D scene, double X, double Y, double Length, double Width, Pen pen, object Tag = null, SceneItemRenderSpecification RenderSpec = default)
    {
        var point = new Point(X, Y + Length);
        scene.AddLine(new Point(X, Y), point, pen, Tag, RenderSpec);
        Vector vec = new Vector(Width / 2, -Width);
        scene.AddLine(point, point + vec, pen, Tag, RenderSpec);

        vec = new Vector(-Width / 2, -Width);
        scene.AddLine(point, point + vec, pen, Tag, RenderSpec);
    }

    /// <summary>
    /// Returns a new list with every point shifted by Vec; the input list is left unchanged.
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

    protected void DrawMainRect(Scene2D scene, double x1, double y, double width, double length, SolidColorBrush brush, double strokeThickness)
    {
        // width is half the thickness: the rectangle runs from y - width to y + width, and from x1
        // to x1 + length.
        var rect = new Rect(new Point(x1, width + y), new Point(x1 + length, y - width));
        var p = new System.Windows.Shapes.Path()
        {
            Fill = brush,
            Stroke = System.Windows.Media.Brushes.Black,
            StrokeThickness = strokeThickness,
            Data = new RectangleGeometry(rect)
        };
        // A z-index of -2 keeps the rectangle behind elements that have a higher z-index.
        Panel.SetZIndex(p, -2);
        Add(scene, default, p);
    }

    /// <summary>
    /// element must be a FrameworkElement, otherwise the cast yields null and setting Tag throws.
    /// The vector is used directly as the position.
    /// </summary>
    public void Add(Scene2D scene, Vector pos, UIElement element, object tag = null, bool isSelectable = false)
    {
        (element as FrameworkElement).SetValue(FrameworkElement.TagProperty, tag);

        scene.Add(element, (Point)pos, isSelectable: isSelectable);
    }

    /// <summary>
    /// Draws a triangle with its apex at (x, y) and a 1.8-wide base 1.5 below it, in fixed units
    /// that do not scale with the beam. When posuv is true, a second base line is drawn 0.5 further
    /// down.
    /// </summary>
    protected void DrawSupport(Scene2D scene, double x, double y, bool posuv)
    {
        var width = 0.9;
        var height = 1.5;
        scene.AddLine(new Point { X = 0 + x, Y = 0 + y }, new Point { X = -width + x, Y = height + y }, new Pen(Brushes.Black, 1));
        scene.AddLine(new Point { X = -width + x, Y = height + y }, new Point { X = width + x, Y = height + y }, new Pen(Brushes.Black, 1));
        scene.AddLine(new Point { X = width + x, Y = height + y }, new Point { X = 0 + x, Y = 0 + y }, new Pen(Brushes.Black, 1));
        if (posuv)
            scene.AddLine(new Point { X = -width + x, Y = height + y + height / 3 }, new Point { X = width + x, Y = height + y + height / 3 }, new Pen(Brushes.Black, 1));
    }
}
