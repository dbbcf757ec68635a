/*
 * Draws a mezzanine floor's girder, the column joints at its ends, a beam stub and small square
 * beam buttons into a Scene2D, using sizes held by the view model. DrawGirder draws the girder
 * body and a length dimension bound two-way to GirderLength, then calls DrawPillow once for each
 * end. DrawFirstBeam draws a beam stub above or below a point and places a DrawDisableButton
 * square beside it; CreateLine adds Line shapes that the caller restyles afterwards. Beam and
 * button sizes come from BeamsCroppedLength and the profiles' Hp value, and the selectable squares
 * carry tags such as "W"+id, a plain id or 100000000.
 */
using Prism.Events;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Line = System.Windows.Shapes.Line;
using Properties = Pelvilor.Resources.Properties;

namespace Pelvilor.MezzanineFloors.ViewModels;

public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
{
    private void DrawFirstBeam(Scene2D scene, double X, double Y, double DistanceToGirder, string ProfileBeamName,
        int BeamId, BeamsOrientation BeamOr, Brush color, bool usewall)
    {
        // A missing beam profile name draws nothing at all, not even the button.
        if (ProfileBeamName == null) return;

        ProfileChars beamProfileChars = ProfileBeamName?.GetProfileChars(CountryCode);
        ProfileChars girderProfileCharse = ProfileGirderStructureName?.GetProfileChars(CountryCode);
        // bw is the beam profile's Hp value and sets the stub's drawn width, centred on X.
        double bw = beamProfileChars[ProfileChar.Hp];
        SolidColorBrush stc = Brushes.Gray;
        // Stroke width is lineThickness * 15 * scale, which is 0.003 normally and 0.006 when
        // usewall doubles the scale.
        float lineThickness = 1, scale = 0.0002f;
        if (usewall) scale *= 2;
        // The Up branch runs the beam from the girder toward smaller Y; the else branch mirrors
        // every Y offset to run toward larger Y.
        if (BeamOr == BeamsOrientation.Up)
        {
            // The button sits just right of the stub, at bw/3 past its right edge and halfway
            // along the cropped length.
            var tx = X + bw / 2 + bw / 3;
            var ty = Y - BeamsCroppedLength / 2;
            DrawDisableButton(scene, tx, ty, BeamId, BeamOr);
            // Filled body of the stub from DistanceToGirder to BeamsCroppedLength away from Y,
            // with an invisible outline so only the fill shows.
            scene.AddRectangle(
                new Rect(new Point(X - bw / 2, Y - DistanceToGirder), new Point(X + bw / 2, Y - BeamsCroppedLength)),
                new Pen(Brushes.Transparent, 0), color, false, null, SceneItemRenderSpecification.BeforeModules);
            // CreateLine takes its second point as the Line's own X2/Y2, so (bw, 0) gives a
            // horizontal stroke exactly one beam width long.
            Line line = CreateLine(scene, new Point(X - bw / 2, Y - DistanceToGirder), new Point(bw, 0),
                stc);
            line.Stroke = Brushes.Black;
            line.StrokeThickness = lineThickness * 15 * scale;
            // Without a wall the edge strokes are dashed; with a wall they stay solid and are
            // twice as thick.
            if (!usewall)
                line.StrokeDashArray = StiffenerDashes.Dashes;

            // A solid default-pen line over the same end edge, so that edge shows solid even when
            // the stroke above is dashed.
            scene.AddLine(new Point(X - bw / 2, Y - DistanceToGirder),
                new Point(X + bw / 2, Y - DistanceToGirder), Scene2D.DefaultPen, null);

            // Left edge of the stub, drawn with the same style as the end edge.
            line = CreateLine(scene, new Point(X - bw / 2, Y - DistanceToGirder),
                new Point(0, Y - BeamsCroppedLength + bw * 2), stc);
            line.Stroke = Brushes.Black;
            line.StrokeThickness = lineThickness * 15 * scale;
            if (!usewall)
                line.StrokeDashArray = StiffenerDashes.Dashes;

            // Right edge, matching the left one at X + bw/2.
            line = CreateLine(scene, new Point(X + bw / 2, Y - DistanceToGirder),
                new Point(0, Y - BeamsCroppedLength + bw * 2), stc);
            line.Stroke = Brushes.Black;
            line.StrokeThickness = lineThickness * 15 * scale;
            if (!usewall)
                line.StrokeDashArray = StiffenerDashes.Dashes;
        }
        else
        {
            var tx = X + bw / 2 + bw / 3;
            var ty = Y + BeamsCroppedLength / 2;
            DrawDisableButton(scene, tx, ty, BeamId, BeamOr);
            scene.AddRectangle(
                new Rect(new Point(X - bw / 2, Y + DistanceToGirder), new Point(X + bw / 2, Y + BeamsCroppedLength)),
                new Pen(Brushes.Transparent, 0), color, false, null, SceneItemRenderSpecification.BeforeModules);

            Line line = CreateLine(scene, new Point(X - bw / 2, Y + DistanceToGirder), new Point(bw, 0),
                stc);
            line.Stroke = Brushes.Black;
            line.StrokeThickness = lineThickness * 15 * scale;
            if (!usewall)
                line.StrokeDashArray = StiffenerDashes.Dashes;

            line = CreateLine(scene, new Point(X - bw / 2, Y + DistanceToGirder),
                new Point(0, Y + BeamsCroppedLength - bw * 2), stc);
            line.Stroke = Brushes.Black;
            line.StrokeThickness = lineThickness * 15 * scale;
            if (!usewall)
                line.StrokeDashArray = StiffenerDashes.Dashes;

            line = CreateLine(scene, new Point(X + bw / 2, Y + DistanceToGirder),
                new Point(0, Y + BeamsCroppedLength - bw * 2), stc);
            line.Stroke = Brushes.Black;
            line.StrokeThickness = lineThickness * 15 * scale;
            if (!usewall)
                line.StrokeDashArray = StiffenerDashes.Dashes;
        }
    }

    /// <summary>
    /// The Line keeps X1/Y1 at 0 and takes endPoint as X2/Y2, so endPoint is measured in the
    /// shape's own coordinates while scene.Add places the shape at begPoint; the shape is returned
    /// so callers can change Stroke, thickness and dashes after it is added.
    /// </summary>
    private static Line CreateLine(Scene2D scene, Point begPoint, Point endPoint, Brush br)
    {
        var line = new Line { X2 = endPoint.X, Y2 = endPoint.Y };
        line.Stroke = br;
        scene.Add(line, begPoint, null, null, false, Alignment.BottomLeft, SceneItemRenderSpecification.BeforeModules);
        return line;
    }

    /// <summary>
    /// Draws a square of side BeamsCroppedLength/6 at (X, Y); when the matching Walls entry is set
    /// it adds two black strokes inside it and a black frame.
    /// </summary>
    private void DrawDisableButton(Scene2D scene, double X, double Y, int Id, BeamsOrientation Or)
    {
        Pen pen = new Pen(Brushes.LightGray, Scene2D.DefaultPen.Thickness * 1.6);
        Pen framePen = new Pen(Brushes.DarkGray, Scene2D.DefaultPen.Thickness);
        // Walls is read at Id - 1 and only for Id > 0, so an Id of 0 or less never touches the
        // list and always gets the plain frame.
        if (Id > 0 && Walls[Id - 1])
            pen = new Pen(Walls[Id - 1] ? Brushes.Black : Brushes.LightGray, Scene2D.DefaultPen.Thickness * 1.6);
        // Example: BeamsCroppedLength 0.6 gives length 0.1 and offset 0.0125.
        double length = BeamsCroppedLength / 6;
        double offset = length / 8;
        // For Down the square moves up by its own size, so with Y at its top or bottom edge it
        // lies on the same side of Y as for Up.
        if (Or == BeamsOrientation.Down)
            Y -= length;
        if (Id > 0 && Walls[Id - 1])
        {
            // With the example sizes the first stroke runs from (X+0.025, Y+0.05) to (X+0.05,
            // Y+0.08125) and the second from there up to (X+0.08125, Y+0.01875).
            scene.AddLine(new Point(X + offset * 2, Y + length / 2),
                new Point(X + length - length / 2, Y + length - offset * 1.5), pen, null,
                SceneItemRenderSpecification.BeforeModules);
            scene.AddLine(new Point(X + length / 2, Y + length - offset * 1.5),
                new Point(X + length - offset * 1.5, Y + offset * 1.5), pen, null,
                SceneItemRenderSpecification.BeforeModules);

            // The frame is selectable whenever Id >= 0 and is tagged with "W" plus the id, in both
            // branches.
            scene.AddRectangle(new Rect(new Point(X, Y), new Point(X + length, Y + length)),
                new Pen(Brushes.Black, 1),
                Brushes.Transparent, Id >= 0, "W" + Id, SceneItemRenderSpecification.BeforeModules);
        }
        else
            scene.AddRectangle(new Rect(new Point(X, Y), new Point(X + length, Y + length)),
                framePen, Brushes.Transparent, Id >= 0, "W" + Id, SceneItemRenderSpecification.BeforeModules);
    }

    /// <summary>
    /// Draws two crossing diagonals in a square of side BeamsCroppedLength/6, moved right by a
    /// tenth of that side, with the caller's pen.
    /// </summary>
    private void DrawRemovingButton(Scene2D scene, double X, double Y, int Id, BeamsOrientation Or, Pen pen)
    {
        double Length = BeamsCroppedLength / 6;
        double offset = Length / 10;
        if (Or == BeamsOrientation.Down)
            Y -= Length;
        scene.AddLine(new Point(X + offset, Y), new Point(X + Length + offset, Y + Length), pen, null,
            SceneItemRenderSpecification.BeforeModules);
        scene.AddLine(new Point(X + offset, Y + Length), new Point(X + Length + offset, Y), pen, null,
            SceneItemRenderSpecification.BeforeModules);
        // Invisible hit rectangle over the cross, tagged with the integer Id itself rather than a
        // "W" string.
        scene.AddRectangle(new Rect(new Point(X + offset, Y), new Point(X + Length + offset, Y + Length)),
            new Pen(Brushes.Transparent, 0),
            Brushes.Transparent, Id >= 0, Id, SceneItemRenderSpecification.BeforeModules);
    }

    /// <summary>
    /// Xp is the left column's position and Y the girder's joint line; the girder body is inset by
    /// BetweenPillarAndGirder at both ends.
    /// </summary>
    private void DrawGirder(Scene2D scene, double Xp, double Xdim, double X1, double Y, Brush color)
    {
        double bw = ProfileGirderStructure[ProfileChar.Hp];
        double GirderConnPlateThickness_L = 0;
        // Only screwed-sideways girders shift the body: the Y below adds 2 *
        // GirderConnPlateThickness, moving it that far toward larger Y.
        if (GirderType == GirderTypeEnum.ScrewedSideways)
            GirderConnPlateThickness_L = GirderConnPlateThickness;
        // The body's bottom edge normally sits half a plate thickness above Y, so the girder lies
        // just above the connection plate.
        scene.AddRectangle(
            new Rect(Xp + BetweenPillarAndGirder,
                Y - bw - this.GirderConnPlateThickness / 2 + 2 * GirderConnPlateThickness_L,
                GirderLength - 2 * BetweenPillarAndGirder, bw), Scene2D.DefaultPen,
            color, false, null);

        // Welded-sideways girders get a second rectangle of the same size just below the plate,
        // half a plate thickness below Y.
        if (GirderType == GirderTypeEnum.WeldedSideways)
            scene.AddRectangle(
                new Rect(Xp + BetweenPillarAndGirder, Y + this.GirderConnPlateThickness / 2,
                    GirderLength - 2 * BetweenPillarAndGirder, bw), Scene2D.DefaultPen, color,
                false, null);

        // Two-way binding through GLConverter, so editing the dimension's text writes a new
        // GirderLength back into this view model.
        BindingBase lengthBinding = new ValidationBinding("GirderLength")
            { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
        // The dimension spans Xdim to X1 + GirderLength and sits BeamsCroppedLength above the
        // girder's top edge.
        scene.AddDimension(new Point(Xdim, Y - bw - BeamsCroppedLength),
            new Point(X1 + GirderLength, Y - bw - BeamsCroppedLength), 44, false,
            DimTextPosition.Inside, lengthBinding, null, FontSizeWhole, Scene2D.DefaultPen, MainColor, null,
            DimEndings.Triangle);
        // One joint at each end: Left at Xp, Right at Xp + GirderLength, matching the girder span.
        DrawPillow(scene, Xp, Y, PillowOrientation.Left, MainColor);
        DrawPillow(scene, Xp + GirderLength, Y, PillowOrientation.Right,
            MainColor);
        // End labels "1" and "2", moved 0.2 outward from each end; their background brush has
        // alpha 0 and so is invisible.
        scene.AddText("1", new Point(Xp - 0.2, Y + StrutHolderDiameter), 14, Brushes.Black,
            new SolidColorBrush(Color.FromArgb(0, 250, 250, 250)), null, Alignment.MiddleLeft, isSelectable: true);
        scene.AddText("2", new Point(Xp + 0.2 + GirderLength, Y + StrutHolderDiameter), 14,
            Brushes.Black, new SolidColorBrush(Color.FromArgb(0, 250, 250, 250)), null, Alignment.MiddleRight,
            isSelectable: true);
    }

    private void DrawPillow(Scene2D scene, double X, double Y, PillowOrientation Or, Brush color)
    {
        double length = 0, width = 0, thickness = 0;
        // GetProfileDim fills the column's length, width and wall or flange thickness through the
        // ref arguments.
        GetProfileDim(ref length, ref width, ref thickness);
        double plateLength = GirderConnPlateLength;

        IList<Point> points;
        // Tube columns draw as an outer rectangle plus an inner one inset by thickness; other
        // columns draw as two flanges joined by a web at mid length.
        if (CrossSectionTypeOfColumn == CrossSectionTypeOfColumn.Tube ||
            CrossSectionTypeOfColumn == CrossSectionTypeOfColumn.TubeWith2Ch)
            points = new List<Point>
            {
                new(X, Y),
                new(X, Y + length),
                new(X - width, Y + length),
                new(X - width, Y),
                new(X, Y),
                new(X - thickness, Y + thickness),
                new(X - thickness, Y + length - thickness),
                new(X - width + thickness, Y + length - thickness),
                new(X - width + thickness, Y + thickness),
                new(X - thickness, Y + thickness)
            }.Close();
        else
            points = new List<Point>
            {
                new(X, Y),
                new(X, Y + length),
                new(X - thickness, Y + length),
                new(X - thickness, Y + length / 2 + thickness / 2),
                new(X - width + thickness, Y + length / 2 + thickness / 2),
                new(X - width + thickness, Y + length),
                new(X - width, Y + length),

                new(X - width, Y),
                new(X - width + thickness, Y),
                new(X - width + thickness, Y + length / 2 - thickness / 2),
                new(X - thickness, Y + length / 2 - thickness / 2),
                new(X - thickness, Y)
            }.Close();

        // Every point moves up by length/2 so the outline is centred on Y; a Right joint also
        // moves right by width, putting the column right of X instead of left.
        for (int i = 0; i < points.Count; i++)
        {
            points[i] += new Vector(0, -length / 2);
            if (Or == PillowOrientation.Right)
                points[i] += new Vector(width, 0);
        }

        var text = Resources.Properties.Resources.JoinShort + "1";
        if (Or == PillowOrientation.Left)
            scene.AddText(text, new Point(X + length / 2, Y - length / 16), FontSizeWhole, MainColor,
                new SolidColorBrush(Color.FromArgb(0, 250, 250, 250)), null, Alignment.BottomLeft, true,
                100000000);
        else
            scene.AddText(text, new Point(X - length / 2, Y - length / 16), FontSizeWhole, MainColor,
                new SolidColorBrush(Color.FromArgb(0, 250, 250, 250)), null, Alignment.BottomRight,
                true, 100000000);

        // The plate runs GirderConnPlateLength from X, or BetweenPillarAndGirder for screwed
        // girders, and is negated for Right so it always points toward the girder.
        double GCT = GirderConnPlateLength;
        if (GirderType == GirderTypeEnum.ScrewedSideways)
            GCT = BetweenPillarAndGirder;
        if (Or == PillowOrientation.Right)
            GCT = -GCT;

        // WPF's Rect built from two points normalizes corners, so the negative GCT on the Right
        // side still gives a valid rectangle.
        scene.AddRectangle(new Rect(new Point(X, Y - GirderConnPlateThickness / 2),
                new Point(X + GCT, Y + GirderConnPlateThickness / 2)), Scene2D.DefaultPen,
            Brushes.WhiteSmoke, false);
        // The column outline is added after the plate so it is drawn over the plate's end.
        scene.AddPolygon(points, Scene2D.DefaultPen, color);

        // Transparent selectable area covering the column and plate, tagged 100000000 like the
        // joint label; for Left it starts at X - width, for Right at X - plateLength.
        if (Or == PillowOrientation.Left)
            scene.AddRectangle(new Rect(new Point(X - width, Y - length / 2), new Size(width + plateLength, length)),
                new Pen(Brushes.Transparent, 0), Brushes.Transparent, true, 100000000);
        else
            scene.AddRectangle(new Rect(new Point(X - plateLength, Y - length / 2), new Size(width + plateLength, length)),
                new Pen(Brushes.Transparent, 0), Brushes.Transparent, true, 100000000);
    }
}
