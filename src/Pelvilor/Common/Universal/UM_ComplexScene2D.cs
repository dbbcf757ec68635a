/*
 * Builds a WPF 2D drawing of a rectangular frame of members for the Scene2D renderer. The drawing
 * holds beams, labels, load-width bands, connections, dimensions, load areas, stiffeners and
 * point-force markers, and each layer is switched by a UM_Scene2DSettings flag. Geometry positions
 * are fractions of the frame's width and length scaled by 1000, with y flipped so that position 0
 * lies at y = Length·1000. CreateScene2D calls the private draw helpers in a fixed order, each
 * adding shapes to the one scene, and GetCanvasUniversalModule wraps the result for report
 * rendering. Optional handlers turn dimension and load-width labels into bound values that call
 * back when they change, and stiffeners highlight on mouse hover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using CI;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using Line = System.Windows.Shapes.Line;
using Point = System.Windows.Point;
using System.Windows.Data;
using System.ComponentModel;
using Pelvilor.Common.Behaviours;

namespace Pelvilor.Common.Universal
{
    public static partial class UM_ComplexScene2D
    {
        /// <summary>
        /// Scale factor applied to every geometry length and position, so a frame value of 6
        /// becomes 6000 scene units; labels divide by it again to show the value in geometry units.
        /// </summary>
        private const double size = 1000;

        /// <summary>
        /// Thin gray pen used for the four outer frame edges in DrawMainFrame.
        /// </summary>
        public static Pen FramePen { get; } = new(Brushes.Gray, 1.0);

        /// <summary>
        /// Fill for members below the last calculation level; GetColorByLevelOfCalculation switches
        /// to BlueBrushDark for the last level.
        /// </summary>
        private static readonly SolidColorBrush BlueBrush = new SolidColorBrush(Color.FromRgb(0, 128, 176));
        /// <summary>
        /// Same color as BlueBrush but a separate instance, because DrawLoadArea sets this brush's
        /// Opacity to 0.1; sharing BlueBrush would make beam fills translucent as well.
        /// </summary>
        private static readonly SolidColorBrush BlueBrushLoadArea = new SolidColorBrush(Color.FromRgb(0, 128, 176));
        private static readonly SolidColorBrush BlueBrushDark = new SolidColorBrush(Color.FromRgb(0, 80, 145));
        /// <summary>
        /// Its Dashes collection is assigned to unconfirmed stiffener lines, both when they are
        /// created and when the hover ends in OnStiffenerMouseEvent.
        /// </summary>
        private static readonly DashStyle StiffenerDashes = new DashStyle(new double[] {5, 5}, 0);
        private static readonly Color StiffenerHighlightColor = Color.FromRgb(247, 79, 25);
        private static readonly Color StiffenerColor = Color.FromRgb(120, 120, 120);
        /// <summary>
        /// Text color for dimensions that carry an edit handler; dimensions without a handler use
        /// black.
        /// </summary>
        private static readonly SolidColorBrush DimensionsBrush = new SolidColorBrush(Color.FromRgb(0, 118, 156));

        private const float StiffenerThickness = 1;
        /// <summary>
        /// Font size passed to AddDimension; the text calls in this class pass the literal 11
        /// instead.
        /// </summary>
        private const int FontSize = 11;

        /// <summary>
        /// Builds the scene in report mode with no position or load-width handlers and wraps it in
        /// a DrawingCanvas with report rendering and a bounding scale of 80.
        /// </summary>
        public static DrawingCanvas GetCanvasUniversalModule(UniversalData universalData, UM_Scene2DSettings uM_Scene2DSettings)
        {
            var scene = CreateScene2D(universalData, uM_Scene2DSettings, null, null, null, null, null, true);

            // Every Dimension2D gets IgnoreBound = false, so dimensions count toward the scene
            // bounds; if CreateScene2D returned null, the ?? fallback gives an empty sequence and
            // the canvas receives a null Scene2D.
            foreach (var dim in scene?.Items.OfType<Dimension2D>() ?? Enumerable.Empty<Dimension2D>())
                dim.IgnoreBound = false;


            return new DrawingCanvas()
            {
                Scene2D = scene,
                RenderType = RenderType.Report,
                BoundingScale = 80.0,
            };
        }

        /// <summary>
        /// Layers are added in this order: the frame; then, per member, load widths, the beam and
        /// its label; then connections, dimensions or spacer lines, and load areas; finally a
        /// second member pass adds struts and point forces. positionHandlerX and positionHandlerY
        /// must hold at least as many entries as PositionsX and PositionsY, because index i + 1 is
        /// read for each segment. positionX and positionY are bound only to the overall width and
        /// length dimensions.
        /// </summary>
        public static Scene2D CreateScene2D(
            UniversalData universalData, 
            UM_Scene2DSettings uM_Scene2DSettings, 
            List<PositionHandler> positionHandlerX, 
            List<PositionHandler> positionHandlerY, 
            Action<double> positionX,
            Action<double> positionY,
            LoadWidthHandler loadWidthHandler,
            bool fromReport)
        {
            // Each early exit returns null, which GetCanvasUniversalModule handles through its
            // null-conditional loop.
            if (universalData == null)
                return null;
            if (uM_Scene2DSettings == null)
                return null;

            if (!universalData.Geometry.Members.Any())
                return null;

            // Highest level among all members; members at this level are drawn wider and darker,
            // and members at lower levels are shortened at their ends.
            var lastLevelOfCalculation = universalData.Geometry.Members.Max(c => c.LevelOfCalculation);
            var scene = new Scene2D(null);
            // Frame length in scene units; y values are computed as lengthInMm minus the scaled
            // position, so position 0 lands at y = lengthInMm and position 1 at y = 0.
            var lengthInMm = universalData.Geometry.Length * size;

            // Base beam width is one hundredth of the larger frame side in scene units. Example:
            // width 6 and length 4 give max(6000, 4000) / 100 = 60, so last-level beams become 120
            // wide and stiffener circles get radius 30.
            var widthbeam = Math.Max(universalData.Geometry.Width * size, universalData.Geometry.Length * size) / 100;



            // The frame lines are added before any member item.
            DrawMainFrame(scene, universalData.Geometry, size);



            if (universalData?.Geometry?.Members == null || !universalData.Geometry.Members.Any())
                return default;

            // Half the side of the connection and point-force markers, and it depends on the frame
            // width only: width 7 gives 7000 / 70 = 100, so each marker is a 200 by 200 square.
            var point = universalData.Geometry.Width * size / 70;

            // First member pass: the load-width bands of each member are added before its beam
            // rectangle and label.
            foreach (var m in universalData.Geometry.Members)
            {
                //create points
                DataModel.Universal.Point p1 = new()
                {
                    X = m.X1.Position * universalData.Geometry.Width * size,
                    Y = lengthInMm -m.Y1.Position * lengthInMm
                };

                // Positions are fractions of the frame. Example: width 6 with X2.Position 0.5
                // gives X = 3000, and length 4 with Y2.Position 0.25 gives Y = 4000 - 1000 = 3000.
                Pelvilor.DataModel.Universal.Point p2 = new()
                {
                    X = m.X2.Position * universalData.Geometry.Width * size,
                    Y = lengthInMm - m.Y2.Position * lengthInMm
                };

                if (uM_Scene2DSettings.LoadWidth)
                {
                    // The member's handler entry is looked up by Id; with no LoadWidthHandler or
                    // no match it is null, and the labels stay static.
                    DrawLoadWidth(scene, universalData, p1, p2, m, lastLevelOfCalculation, loadWidthHandler?.Members.Find(c => c.Id == m.Id));
                }

                // The width uses this member's level, while the cut uses level + 1. A member one
                // level below the last is therefore shortened at each end by half the last-level
                // width.
                DrawMainBeam(scene, m, m.DoubleProfile, p1, p2, GetWidthByLevelOfCalculation(widthbeam, m.LevelOfCalculation, lastLevelOfCalculation),
                    GetWidthByLevelOfCalculation(widthbeam, m.LevelOfCalculation + 1, lastLevelOfCalculation),
                    m.LevelOfCalculation, lastLevelOfCalculation, widthbeam / 5);

                if (uM_Scene2DSettings.Symbols)
                {
                    DrawSymbols(scene, widthbeam, p1, m, lastLevelOfCalculation);
                }
            }

            if (uM_Scene2DSettings.Connections)
            {
                foreach (var connection in universalData.Connections)
                {
                    // A new green pen is created for each connection. With ConnectionsRec the
                    // marker is a square of side 2·point centered on the connection and tagged
                    // with its name, and the name text is added in every case at the corner (x −
                    // point, y + point).
                    var connectionPen = new Pen(Brushes.Green, 2);

                    if (uM_Scene2DSettings.ConnectionsRec)
                        scene.AddRectangle(
                            new Rect(
                                new Point(
                                    connection.X.Position * universalData.Geometry.Width * size - point,
                                    lengthInMm - connection.Y.Position * universalData.Geometry.Length * size - point),
                                new Point(
                                    connection.X.Position * universalData.Geometry.Width * size + point,
                                    lengthInMm - connection.Y.Position * universalData.Geometry.Length * size + point)),
                            connectionPen,
                            Brushes.Transparent,
                            true,
                            connection.Name,
                            SceneItemRenderSpecification.None);

                    // The literal 1000 and Length * 1000 equal size and lengthInMm, so the text
                    // corner matches the marker's corner.
                    scene.AddText(connection.Name,
                        new Point(connection.X.Position * universalData.Geometry.Width * 1000 - point,
                            lengthInMm - connection.Y.Position * universalData.Geometry.Length * 1000 + point),
                        11,
                        Brushes.Black,
                        Brushes.Transparent,
                        null,
                        Alignment.TopLeft,
                        false,
                        null,
                        SceneItemRenderSpecification.None);
                }
            }

            if (uM_Scene2DSettings.Dimensions)
            {
                // Horizontal chain dimensions are drawn only when there is more than one member;
                // the vertical chain below has no such check.
                if (universalData.Geometry.Members.Count > 1)
                {
                    // One dimension is added per adjacent pair of X positions, 20 units outside
                    // the y = 0 edge. Its value is the segment length in unscaled geometry units;
                    // for example, positions 0.2 and 0.5 with width 6 give 1.8.
                    for (int i = 0; i < universalData.Geometry.PositionsX.Count - 1; i++)
                    {
                        Positions current = universalData.Geometry.PositionsX[i];
                        Positions next = universalData.Geometry.PositionsX[i + 1];

                        Action<double> positionXAction = null;

                        // Index i + 1 selects the handler of the segment's end position, so the
                        // list needs an entry for every position, including the first.
                        if (positionHandlerX != null)
                            positionXAction = positionHandlerX[i + 1].Handler;

                        CreateDimension(
                            scene,
                            new Point(current.Position * universalData.Geometry.Width * size, -20),
                            new Point(next.Position * universalData.Geometry.Width * size, -20),
                            20,
                            DimTextPosition.Above,
                            next.Position * universalData.Geometry.Width - current.Position * universalData.Geometry.Width,
                            positionXAction);
                    }
                }

                // Same chain along Y at x = -20, with each y flipped the same way as the member
                // points.
                for (int i = 0; i < universalData.Geometry.PositionsY.Count - 1; i++)
                {
                    Positions current = universalData.Geometry.PositionsY[i];
                    Positions next = universalData.Geometry.PositionsY[i + 1];

                    Action<double> positionYAction = null;

                    if (positionHandlerY != null)
                        positionYAction = positionHandlerY[i + 1].Handler;

                    CreateDimension(
                        scene,
                        new Point(-20, lengthInMm - current.Position * lengthInMm),
                        new Point(-20, lengthInMm - next.Position * lengthInMm),
                        20,
                        DimTextPosition.Above,
                        next.Position * universalData.Geometry.Length - current.Position * universalData.Geometry.Length,
                        positionYAction);
                }

                // Overall width dimension 20 units beyond the y = Length·size edge, bound to
                // positionX.
                CreateDimension(
                    scene,
                    new Point(0, universalData.Geometry.Length * size + 20),
                    new Point(universalData.Geometry.Width * size, universalData.Geometry.Length * size + 20),
                    20,
                    DimTextPosition.Below,
                    universalData.Geometry.Width,
                    positionX);

                // Overall length dimension 20 units beyond the x = Width·size edge, bound to
                // positionY.
                CreateDimension(
                    scene,
                    new Point(universalData.Geometry.Width * size + 20, 0 * lengthInMm),
                    new Point(universalData.Geometry.Width * size + 20, universalData.Geometry.Length * size),
                    20,
                    DimTextPosition.Below,
                    universalData.Geometry.Length,
                    positionY);
            }
            else
            {
                // Without dimensions, two white lines run from 220 units before the x = 0 and y =
                // 0 edges to 200 units past the far edges, so the scene's extent still reaches
                // beyond the frame on those sides.
                Pen penBack = new Pen(Brushes.White, 1);

                double a = 220;

                scene.AddLine(new Point(universalData.Geometry.Width * size + 200, -a), new Point(-a, -a),
                    penBack, null, SceneItemRenderSpecification.None);
                scene.AddLine(new Point(-a, universalData.Geometry.Length * size + 200), new Point(-a, -a),
                    penBack, null, SceneItemRenderSpecification.None);
            }

            if (uM_Scene2DSettings.LoadArea)
            {
                // Load areas are added after the dimensions and before the second member pass.
                for (int i = 0; i < universalData.LoadAreas.Count; i++)
                {
                    LoadArea ar = universalData.LoadAreas[i];
                    DrawLoadArea(scene, ar, universalData, fromReport);
                }
            }

            // Second member pass: recomputes the same endpoints as the first pass and adds struts
            // and point forces after the load areas.
            foreach (var m in universalData.Geometry.Members)
            {
                //create points
                DataModel.Universal.Point p1 = new()
                {
                    X = m.X1.Position * universalData.Geometry.Width * size,
                    Y = lengthInMm - m.Y1.Position * lengthInMm
                };

                Pelvilor.DataModel.Universal.Point p2 = new()
                {
                    X = m.X2.Position * universalData.Geometry.Width * size,
                    Y = lengthInMm - m.Y2.Position * lengthInMm
                };

                if (uM_Scene2DSettings.Struts)
                {
                    // Important points are reduced to one per BeginPos using exact equality,
                    // points produced by point forces are dropped, and the rest are sorted.
                    // Consecutive entries then bound the segments that DrawStruct matches to
                    // member.Struts by index.
                    var points = MemberDataHelper.GetMemberImportantPoints(universalData, m)
                        .Distinct(IsSameImportantPoint)
                        .Where(f => f.FromPointForces == false)
                        .OrderBy(f => f.BeginPos)
                        .ToList();

                    DrawStruct(universalData, uM_Scene2DSettings.NonConfirmStruts, points, scene, widthbeam, p1, p2, m);
                } 

                // Point forces need both the PointForce setting and IsLoadForces on the data.
                if (uM_Scene2DSettings.PointForce && universalData.IsLoadForces)
                {
                    var isHorizontal = MemberDataHelper.IsHorizontal(p1, p2);
                    var redPen = new Pen(Brushes.Red, 1);

                    // Running offset along the member in scene units. Each force sits at sum plus
                    // its own DistanceToPrevious, then sum advances by that distance; for example,
                    // distances 1.0 and 0.5 put the markers 1000 and 1500 units from p1.
                    var sum = 0.0;
                    // Forces are taken in list order for this member, so the order of PointForces
                    // defines the chain of DistanceToPrevious values.
                    foreach (var pf in universalData.PointForces.Where(pf => pf.MemberId == m.Id))
                    {
                        //skip when both values are zero, only the distance is accumulated
                        if (pf.Value.IsZero() && pf.Value2.IsZero())
                        {
                            sum += pf.DistanceToPrevious * size;
                            continue;
                        }

                        // Horizontal members advance in +x from p1, and vertical members advance
                        // in -y from p1, matching the flipped y axis.
                        if (isHorizontal)
                        {
                            // Two crossing lines and an outlined square form the marker; only the
                            // square carries the tag "PF" + member id.
                            scene.AddLine(
                                new Point(
                                    p1.X + sum + pf.DistanceToPrevious * size - point,
                                    p1.Y - point),
                                new Point(
                                    p1.X + sum + pf.DistanceToPrevious * size + point,
                                    p1.Y + point),
                                redPen,
                                null,
                                SceneItemRenderSpecification.None);

                            scene.AddLine(
                                new Point(
                                    p1.X + sum + pf.DistanceToPrevious * size + point,
                                    p1.Y - point),
                                new Point(
                                    p1.X + sum + pf.DistanceToPrevious * size - point,
                                    p1.Y + point),
                                redPen,
                                null,
                                SceneItemRenderSpecification.None);

                            scene.AddRectangle(
                                new Rect(
                                    new Point(
                                    p1.X + sum + pf.DistanceToPrevious * size - point, 
                                        p1.Y - point),
                                        new Point(
                                    p1.X + sum + pf.DistanceToPrevious * size + point,
                                        p1.Y + point)),
                                redPen,
                                Brushes.Transparent,
                                true,
                                "PF" + pf.MemberId,
                                SceneItemRenderSpecification.None);
                        }
                        else
                        {
                            scene.AddLine(
                                new Point(
                                    p1.X - point,
                                    p1.Y - sum - pf.DistanceToPrevious * size - point),
                                new Point(
                                    p1.X + point,
                                    p1.Y - sum - pf.DistanceToPrevious * size + point),
                                redPen,
                                null,
                                SceneItemRenderSpecification.None);

                            scene.AddLine(
                                new Point(
                                    p1.X + point,
                                    p1.Y - sum - pf.DistanceToPrevious * size - point),
                                new Point(
                                    p1.X - point,
                                    p1.Y - sum - pf.DistanceToPrevious * size + point),
                                redPen,
                                null,
                                SceneItemRenderSpecification.None);

                            scene.AddRectangle(
                                new Rect(
                                    new Point(
                                        p1.X - point,
                                        p1.Y - sum -pf.DistanceToPrevious * size - point),
                                        new Point(
                                        p1.X + point,
                                        p1.Y - sum - pf.DistanceToPrevious * size + point)),
                                redPen,
                                Brushes.Transparent,
                                true,
                                "PF" + pf.MemberId,
                                SceneItemRenderSpecification.None);
                        }

                        // Advancing after drawing makes the next force's DistanceToPrevious count
                        // from this one.
                        sum += pf.DistanceToPrevious * size;
                    }
                }
            }

            return scene;
        }

        /// <summary>
        /// Adds the area's label at the center of its corner box and, outside reports, a smaller
        /// translucent rectangle around that center tagged with the area key. p1 takes X2/Y1 and p2
        /// takes X1/Y2; the inset is applied symmetrically from both corners, so the rectangle does
        /// not depend on which corner is which.
        /// </summary>
        private static void DrawLoadArea(Scene2D scene, LoadArea ar, UniversalData universalData, bool fromReport)
        {
            double lengthInMm = universalData.Geometry.Length * size;

            Point p1 = new()
            {
                X = ar.X2.Position * universalData.Geometry.Width * size,
                Y = lengthInMm - ar.Y1.Position * universalData.Geometry.Length * size
            };

            Point p2 = new()
            {
                X = ar.X1.Position * universalData.Geometry.Width  * size,
                Y = lengthInMm - ar.Y2.Position * universalData.Geometry.Length * size
            };


            Pen blackPen = new Pen(Brushes.Black, 0.5);

            // This is the shared static brush, not a copy, so the opacity set here stays on
            // BlueBrushLoadArea for every later load area.
            var backGrItem = BlueBrushLoadArea;
            backGrItem.Opacity = 0.1;

            // Inset fractions: the rectangle keeps the middle 28% of the width and 36% of the
            // height; for example, an area 1000 wide spans from 360 to 640.
            double stepx = 0.36;
            double stepy = 0.32;

            // Static label: with value 0 and no handler, CreateText creates no binding.
            CreateText(scene, new Point((p2.X + p1.X) / 2, (p2.Y + p1.Y) / 2),
                0.0, GetLoadAreaString(ar), null, Pelvilor.Common.Scene.Alignment.MiddleCenter);


            // Reports show only the label.
            if (!fromReport)
                scene.AddRectangle(
                new Rect(
                    new Point(
                    p2.X + ((p1.X - p2.X) * stepx),
                    p2.Y + ((p1.Y - p2.Y) * stepy)),
                                               new Point(
                    p1.X - ((p1.X - p2.X) * stepx),
                    p1.Y - ((p1.Y - p2.Y) * stepy))),
                blackPen,
                backGrItem,
                true,
                ar.Key,
                SceneItemRenderSpecification.None);
        }

        /// <summary>
        /// Known load area types map to localized resource strings; any other value shows its enum
        /// name.
        /// </summary>
        private static string GetLoadAreaString(LoadArea ar)
        {
            switch (ar.LoadAreaType)
            {
                case LoadAreaType.ZeroValue :
                    return Resources.Properties.Resources.UM_NoValues;
                case LoadAreaType.Load1:
                    return Resources.Properties.Resources.UM_Load1;
                case LoadAreaType.Load2:
                    return Resources.Properties.Resources.UM_Load2;
                default:
                    return ar.LoadAreaType.ToString();
            }
        }

        /// <summary>
        /// Draws stiffeners for each segment between consecutive sorted points that has a matching
        /// entry in mb.Struts; segments past Struts.Count are skipped. Each stiffener is made of
        /// several items: a visible black line, a transparent 200-wide hover line that highlights
        /// it, a circle next to the beam, and a transparent line added through AddLine. All of them
        /// use the id S&lt;memberId&gt;#&lt;segment number&gt;.
        /// </summary>
        private static void DrawStruct(UniversalData universalData, bool nonConfirmStruts, List<MemberImportantPoint> sortedPoints, Scene2D scene, double widthbeam, DataModel.Universal.Point p1, DataModel.Universal.Point p2, MemberData mb)
        {

            Point endPoint = new();
            Point begPoint = new();

            //test if member is horizontal
            bool horizontal = MemberDataHelper.IsHorizontal(p1, p2);

            //get position of beam
            double pos = (universalData.Geometry.Length / 2) * size;
            // multiplicator makes stiffeners point toward the frame's center line. For a
            // horizontal member with p1.Y greater than half the length it is 1, so offsets
            // subtract from y; otherwise it is -1 and they add. Vertical members use the same test
            // against half the width in x.
            double multiplicator = -1;

            if (!horizontal)
            {
                pos = (universalData.Geometry.Width / 2) * size;
                multiplicator = 1;

                if (pos < p1.X)
                    multiplicator = -1;
            }
            else
            {
                if (pos < p1.Y)
                    multiplicator = 1;
            }

            var brushStiff1 = Brushes.Gray;

            var brushStiff2 = Brushes.Gray;

            //create pens for confirmed and not confirmed stiffeners
            Pen scaledPen = new Pen(Brushes.Transparent, 7.0);
            // Both pens are transparent, so the final AddLine of each stiffener is invisible;
            // penScaler is what makes placeholders look thinner.
            Pen notConfirmPen = new Pen(Brushes.Transparent, 7.0);

            float penScaler = 2;

            // Extra length of the visible stiffener beyond the beam on horizontal members;
            // vertical members use 120 for that and use offset only for the transparent line.
            float offset = 40;

            for (int i = 0; i < sortedPoints.Count - 1; i++)
            {
                double currentPoint = sortedPoints[i].BeginPos;
                double nextPoint = sortedPoints[i + 1].BeginPos;

                // Segment i uses Struts[i]; the count check keeps the index in range when there
                // are fewer strut entries than segments.
                if (mb.Struts.Any() && i < mb.Struts.Count)
                {
                    //if there is no stiffener create one to hold description
                    var strutsCount = Math.Max(mb.Struts[i].StrutsCount, 1);

                    //create position from dimension between 
                    var posDiff = (nextPoint - currentPoint) / (strutsCount + 1);

                    // Stiffeners are evenly spaced: posDiff = segment / (count + 1), and
                    // currentPoint advances by posDiff after each one. Example: a segment from 0
                    // to 3 with count 2 gives posDiff 1 and stiffeners at 1 and 2; a count of 0
                    // becomes one placeholder at 1.5.
                    for (int k = 0; k < strutsCount; k++)
                    {
                        // penScaler is reset on every iteration, because a placeholder lowers it
                        // to 0.6.
                        var penStiffen = scaledPen;
                        penScaler = 2;
                        bool dot = false;
                        
                        //draw a non existing stiffener only if not confirmed struts should be shown
                        if(mb.Struts[i].StrutsCount == 0)
                        {
                            // A zero count gives one dashed placeholder at 0.6 scale when
                            // nonConfirmStruts is set; otherwise continue skips it, and the loop
                            // has only that one iteration.
                            if(nonConfirmStruts)
                            {
                                dot = true;
                                penStiffen = notConfirmPen;
                                penScaler = 0.6f;
                            }
                            else
                                continue;
                        }

                        // Both ids are identical, built from the member id and the 1-based segment
                        // number, so all items of the segments' stiffeners share one tag.
                        var strutId1 = "S" + mb.Id + "#" + (i + 1);
                        var strutId2 = "S" + mb.Id + "#" + (i + 1);

                        // Declared inside the loop so that each pair of hover lambdas captures its
                        // own line and dot.
                        Line line = null;

                        if (horizontal)
                        {
                            // The line starts at currentPoint + posDiff along the member and
                            // 2·widthbeam off the axis toward the frame center.
                            begPoint.X = p1.X + currentPoint * size + posDiff * size;
                            begPoint.Y = p1.Y - multiplicator * widthbeam - multiplicator * widthbeam;

                            // endPoint here is an offset relative to begPoint, as CreateLine
                            // expects: X is 0 and Y is the line length 2·widthbeam + offset in the
                            // chosen direction.
                            endPoint.X = 0;
                            endPoint.Y = -multiplicator * widthbeam - multiplicator * offset - multiplicator * widthbeam;

                            line = CreateLine(scene, begPoint, endPoint, brushStiff1);

                            line.Stroke = Brushes.Black;
                            // 15 × penScaler gives 30 for confirmed stiffeners and 9 for
                            // placeholders.
                            line.StrokeThickness = 15 * penScaler;

                            line.Tag = strutId1;
                            if(mb.Struts[i].StrutsCount == 0)
                                line.StrokeDashArray = StiffenerDashes.Dashes;

                            // Invisible twin of the visible line with a 200-wide stroke that
                            // serves as the hover target; entering it turns the visible line red
                            // and solid, and leaving it restores black.
                            var lineHelper = CreateLine(scene, begPoint, endPoint, brushStiff2);

                            // The circle is centered 1.5·widthbeam off the axis with radius
                            // widthbeam/2, so it spans 1 to 2 widthbeams and ends where the
                            // visible line starts.
                            endPoint.X = p1.X + currentPoint * size + posDiff * size;
                            endPoint.Y = p1.Y - multiplicator * widthbeam / 2 - multiplicator * widthbeam;

                            scene.AddCircle(endPoint, widthbeam / 2, new Pen(Brushes.Black, penScaler), brushStiff2, strutId2, true);

                            lineHelper.StrokeThickness = 200;
                            lineHelper.Tag = strutId1;
                            lineHelper.Stroke = Brushes.Transparent;
                            lineHelper.Cursor = Cursors.Hand;
                            lineHelper.MouseEnter += (sender, e) => { OnStiffenerMouseEvent(true, line, dot); };
                            lineHelper.MouseLeave += (sender, e) => { OnStiffenerMouseEvent(false, line, dot); };

                            lineHelper.Tag = strutId1;

                            // Reset to absolute coordinates for the final AddLine, which takes
                            // both ends in scene space.
                            endPoint = new();
                            begPoint = new();


                            begPoint.X = p1.X + currentPoint * size + posDiff * size;
                            begPoint.Y = p1.Y - multiplicator * widthbeam - multiplicator * widthbeam;

                            endPoint.X = p1.X + currentPoint * size + posDiff * size;
                            endPoint.Y = p1.Y - multiplicator * widthbeam - (multiplicator * offset * 3 ) - multiplicator * widthbeam;

                            // Drawn with a transparent pen and tagged with the strut id; in the
                            // horizontal case it runs 3·offset from the same start.
                            scene.AddLine(begPoint, endPoint, penStiffen, strutId1, SceneItemRenderSpecification.None, true);
                        }
                        else
                        {
                            // The vertical case mirrors the horizontal one in x: it starts
                            // 2·widthbeam off the axis, subtracts the position along the member
                            // from p1.Y, and gives the visible line the relative end
                            // (±(2·widthbeam + 120), 0).
                            begPoint.X = p1.X + multiplicator * widthbeam + multiplicator * widthbeam;
                            begPoint.Y = p1.Y - currentPoint * size - posDiff * size;

                            endPoint.X = multiplicator * widthbeam + multiplicator * 120 + multiplicator * widthbeam;
                            endPoint.Y = 0;

                            line = CreateLine(scene, begPoint, endPoint, brushStiff1);
                            line.Stroke = Brushes.Black;
                            line.StrokeThickness = 15 * penScaler;
                            if (mb.Struts[i].StrutsCount == 0)
                                line.StrokeDashArray = StiffenerDashes.Dashes;

                            var lineHelper = CreateLine(scene, begPoint, endPoint, brushStiff2);

                            endPoint.X = p1.X + multiplicator * widthbeam / 2 + multiplicator * widthbeam;
                            endPoint.Y = p1.Y - currentPoint * size - posDiff * size;

                            scene.AddCircle(endPoint, widthbeam / 2, new Pen(Brushes.Black, penScaler), brushStiff2, strutId2, true);

                            lineHelper.StrokeThickness = 200;
                            lineHelper.Tag = strutId1;
                            lineHelper.Stroke = Brushes.Transparent;
                            lineHelper.Cursor = Cursors.Hand;
                            lineHelper.MouseEnter += (sender, e) => { OnStiffenerMouseEvent(true, line, dot); };
                            lineHelper.MouseLeave += (sender, e) => { OnStiffenerMouseEvent(false, line, dot); };

                            endPoint = new();
                            begPoint = new();

                            begPoint.X = p1.X + multiplicator * widthbeam + multiplicator * widthbeam;
                            begPoint.Y = p1.Y - currentPoint * size - posDiff * size;

                            endPoint.X = p1.X + multiplicator * widthbeam + multiplicator * offset + multiplicator * widthbeam;
                            endPoint.Y = p1.Y - currentPoint * size - posDiff * size;

                            scene.AddLine(begPoint, endPoint, penStiffen, strutId1, SceneItemRenderSpecification.None, true);
                        }

                        // Moves to the next evenly spaced slot.
                        currentPoint += posDiff;
                    }
                }
            }
        }

        /// <summary>
        /// Highlighting sets red, thickness 30 and a solid stroke. Un-highlighting restores black
        /// at thickness 30, or thickness 15 with the stiffener dashes when dot marks a placeholder.
        /// </summary>
        private static void OnStiffenerMouseEvent(bool highlight, Shape shape, bool dot)
        {
            if (highlight)
            {
                shape.Stroke = Brushes.Red;
                shape.StrokeThickness = 30;
                shape.StrokeDashArray = null;
                return;
            }

            shape.Stroke = Brushes.Black;

            float penScaler = 2;

            if (dot)
            {
                penScaler = 1.0f;
                shape.StrokeDashArray = StiffenerDashes.Dashes;
            }

            shape.StrokeThickness = 15 * penScaler;
        }

        /// <summary>
        /// The Line keeps X1/Y1 at 0, so X2/Y2 are relative to where the scene places the element
        /// at begPoint; callers must pass endPoint as an offset, not as an absolute point.
        /// </summary>
        private static Line CreateLine(Scene2D scene, Point begPoint, Point endPoint, Brush br)
        {
            var line = new Line
            {
                X2 = endPoint.X,
                Y2 = endPoint.Y,
            };

            line.Stroke = br;

            scene.Add(line, begPoint, null, null, false, Alignment.BottomLeft, SceneItemRenderSpecification.None);

            return line;
        }

        /// <summary>
        /// The label text is "2x " for double profiles plus the member name, or P&lt;id&gt; when
        /// the name is null. It is offset diagonally from p1 by widthbeam in +x and -y, or by
        /// 2·widthbeam at the last level, where the beam is twice as wide.
        /// </summary>
        private static void DrawSymbols(Scene2D scene, double widthbeam, DataModel.Universal.Point p1, MemberData mb, int lastLevelOfCalculation)
        {
            double difference = -widthbeam;

            if (lastLevelOfCalculation == mb.LevelOfCalculation)
            {
                difference = -widthbeam * 2;
            }

            string db = mb.DoubleProfile ? "2x "  : "";

            string hl = mb.Name ?? $"P{mb.Id}";

            scene.AddText(db + hl,
                new Point(p1.X - difference, p1.Y + difference),
                11,
                Brushes.Black,
                Brushes.Transparent,
                null,
                Alignment.BottomLeft,
                false,
                null,
                SceneItemRenderSpecification.None);
        }

        /// <summary>
        /// Draws each left and right load-width entry as its own band along its stretch of the
        /// member, with a label showing its depth. Begin and end become scene offsets via
        /// GetPosition × bay length × size, and the depth is the helper's left or right width ×
        /// size × Distance. Each band passes only one side non-zero, so it extends to one side of
        /// the member. When a handler is given, LeftWidth and RightWidth need an entry for every
        /// index.
        /// </summary>
        private static void DrawLoadWidth(Scene2D scene, UniversalData data, DataModel.Universal.Point p1, DataModel.Universal.Point p2, MemberData mb, int lastLevelOfCalculation, LoadWidthsMemberHandler loadWidthsMemberHandler)
        {
            // Negative unit for label offsets, equal to -widthbeam; for example, 5 * point shifts
            // a label five widthbeams toward smaller x.
            double point = -(Math.Max(data.Geometry.Width * size, data.Geometry.Length * size) / 100);

            var horizontal = MemberDataHelper.IsHorizontal(p1, p2);
 
            //initialize distances
            double distLoadL = 0;
            double distLoadR = 0;

            var bayLength = MemberDataHelper.GetBayLength(data, mb);

            for (int i = 0; i < mb.LoadWidthLeft.Count; i++)
            {
                var loadWidthL = mb.LoadWidthLeft[i];

                // Example: a GetPosition result of 0.25 and a bay length of 4 give fromL = 0.25 ×
                // 4 × 1000 = 1000 scene units from p1.
                var fromL = MemberDataHelper.GetPosition(horizontal, mb, loadWidthL.BeginPoint.Position) * bayLength * size;
                var toL = MemberDataHelper.GetPosition(horizontal, mb, loadWidthL.EndPoint.Position) * bayLength * size;

                distLoadL = MemberDataHelper.GetLeftLoadWidth(data, mb, loadWidthL) * size * loadWidthL.Distance;
                distLoadR = 0;

                DataModel.Universal.Point p1L, p2L;
                if (horizontal)
                {
                    // Horizontal bands run in +x from p1, and vertical ones in -y, matching how
                    // the members' points are placed.
                    p1L = new DataModel.Universal.Point { X = p1.X + fromL, Y = p1.Y};
                    p2L = new DataModel.Universal.Point{ X = p1.X + toL, Y = p2.Y };
                }
                else
                {
                    p1L = new() { X = p1.X, Y = p1.Y - fromL };
                    p2L = new() { X = p2.X, Y = p1.Y - toL };
                }

                AddLoadWidthToScene(scene, p1L, p2L, horizontal, distLoadL, distLoadR, mb.LevelOfCalculation, lastLevelOfCalculation);

                if (horizontal)
                {
                    // The label shows the depth divided by size, back in geometry units with two
                    // decimals, and is bound to the matching handler when one exists.
                    CreateText(scene,
                        new Point
                        {
                            X = (p1L.X + p2L.X) / 2 + 5 * point,
                            Y = p1L.Y + point * 1
                        },
                        distLoadL /size,
                        (distLoadL / size).ToString("F2"),
                        loadWidthsMemberHandler?.LeftWidth[i].Handler,
                        Alignment.BottomLeft);
                }
                else
                {
                    CreateText(scene,
                        new Point
                        {
                            X = p1L.X + point * 5,
                            Y = (p1L.Y + p2L.Y) / 2 - point * 3,
                        },
                        distLoadL / size,
                        (distLoadL / size).ToString("F2"),
                        loadWidthsMemberHandler?.LeftWidth[i].Handler,
                        Alignment.TopLeft);
                }
            }

            for (int i = 0; i < mb.LoadWidthRight.Count; i++)
            {
                var loadWidthR = mb.LoadWidthRight[i];

                var fromR = MemberDataHelper.GetPosition(horizontal, mb, loadWidthR.BeginPoint.Position) * bayLength * size;
                var toR = MemberDataHelper.GetPosition(horizontal, mb, loadWidthR.EndPoint.Position) * bayLength * size;

                distLoadR = MemberDataHelper.GetRightLoadWidth(data, mb, loadWidthR) * size * loadWidthR.Distance;
                distLoadL = 0;

                DataModel.Universal.Point p1R, p2R;
                if (horizontal)
                {
                    p1R = new DataModel.Universal.Point { X = p1.X + fromR, Y = p1.Y };
                    p2R = new DataModel.Universal.Point { X = p1.X + toR, Y = p2.Y };
                }
                else
                {
                    p1R = new DataModel.Universal.Point { X = p1.X, Y = p1.Y - fromR };
                    p2R = new DataModel.Universal.Point { X = p2.X, Y = p1.Y - toR };
                }

                AddLoadWidthToScene(scene, p1R, p2R, horizontal, distLoadL, distLoadR, mb.LevelOfCalculation, lastLevelOfCalculation);

                if (horizontal)
                {
                    // Right labels change offset and alignment depending on whether a handler
                    // exists; without one the ?. access passes null and the text stays static.
                    if (loadWidthsMemberHandler == null)
                    {
                        CreateText(scene,
                            new Point
                            {
                                X = (p1R.X + p2R.X) / 2 - 1 * point,
                                Y = p1R.Y - point * 0.5
                            },
                            distLoadR / size,
                            (distLoadR / size).ToString("F2"),
                            loadWidthsMemberHandler?.RightWidth[i].Handler,
                            Alignment.TopLeft);
                    }
                    else
                    {
                        CreateText(scene,
                            new Point
                            {
                                X = (p1R.X + p2R.X) / 2 - 1 * point,
                                Y = p1R.Y - point * 3
                            },
                            distLoadR / size,
                            (distLoadR / size).ToString("F2"),
                            loadWidthsMemberHandler?.RightWidth[i].Handler,
                            Alignment.TopRight);
                    }
                }
                else
                {
                    if (loadWidthsMemberHandler == null)
                    {
                        CreateText(scene,
                            new Point
                            {
                                X = p1R.X - point,
                                Y = (p1R.Y + p2R.Y) / 2 + 3 * point
                            },
                            distLoadR / size,
                            (distLoadR / size).ToString("F2"),
                            loadWidthsMemberHandler?.RightWidth[i].Handler,
                            Alignment.TopLeft);
                    }
                    else
                    {
                        CreateText(scene,
                            new Point
                            {
                                X = p1R.X - point,
                                Y = (p1R.Y + p2R.Y) / 2 + 1 * point
                            },
                            distLoadR / size,
                            (distLoadR / size).ToString("F2"),
                            loadWidthsMemberHandler?.RightWidth[i].Handler,
                            Alignment.TopRight);
                    }
                }
            }
        }

        /// <summary>
        /// With a handler, the text is bound through GLConverter to a DimensionBindingClass holding
        /// value, and any PropertyChanged on it calls the handler with the new Value; the local
        /// function captures that instance. Without a handler only the string v is shown.
        /// </summary>
        private static void CreateText(Scene2D scene, Point start, double value, string v, Action<double> handler, Alignment alignment = Alignment.BottomLeft)
        {
            Binding textBinding = null;

            if (handler != null)
            {
                var dimensionsBindingClass = new DimensionBindingClass { Value = value };

                dimensionsBindingClass.PropertyChanged += DimensionsBindings_PropertyChanged;

                void DimensionsBindings_PropertyChanged(object sender, PropertyChangedEventArgs e)
                {
                    handler.Invoke(dimensionsBindingClass.Value);
                }

                textBinding = new Binding("Value")
                {
                    Converter = UnitConverters.GLConverter,
                    Source = dimensionsBindingClass
                };
            }

            scene.AddText(v,
                new Point
                {
                    X = start.X,
                    Y = start.Y
                },
                11,
                Brushes.Black,
                Brushes.Transparent,
                textBinding,
                alignment,
                false,
                null,
                SceneItemRenderSpecification.None);
        }


        /// <summary>
        /// Builds the band rectangle in absolute coordinates. Horizontal bands span from p1.Y -
        /// left to p2.Y + right, and vertical ones from p1.X - left + right to p2.X. DrawLoadWidth
        /// passes one of the depths as 0, so a left depth of 500 on a horizontal member spans y
        /// from p1.Y - 500 to p2.Y.
        /// </summary>
        private static void AddLoadWidthToScene(Scene2D scene, DataModel.Universal.Point p1, DataModel.Universal.Point p2, bool horizontal, double distLoadL, double distLoadR,
            int levelOfCalculation, int lastLevelOfCalculation)
        {
            Rect newR;
            if(horizontal)
                newR = new Rect(new Point(p1.X, p1.Y - distLoadL), new Point(p2.X, p2.Y + distLoadR));
            else
                newR = new Rect(new Point(p1.X - distLoadL + distLoadR, p1.Y), new Point(p2.X, p2.Y));

            // A new brush per band, so the 0.2 opacity affects only this band; its color follows
            // how many levels below the last this member is.
            var rectangle = new Path
            {
                Fill = new SolidColorBrush(GetColorByLevelOfCalculationLoad(levelOfCalculation, lastLevelOfCalculation)),
                Stroke = Brushes.Red,
                StrokeThickness = 1,
                Data = new RectangleGeometry(newR)
            };

            rectangle.Fill.Opacity = 0.2;

            // ZIndex -2 places the band behind elements that keep the default ZIndex.
            System.Windows.Controls.Panel.SetZIndex(rectangle, -2);

            // The default Vector is (0,0), so the absolute rectangle is added without a shift.
            Add(scene, default, rectangle);
        }

        /// <summary>
        /// Draws the outer frame as four separate lines between (0,0) and (Width·size,
        /// Length·size); the size parameter hides the class constant but receives the same value
        /// from CreateScene2D.
        /// </summary>
        private static void DrawMainFrame(Scene2D scene, DataModel.Universal.Geometry geometry, double size)
        {
            Point endPoint = new();
            Point begPoint = new();

            begPoint.X = 0;
            begPoint.Y = geometry.Length * size;
            endPoint.X = geometry.Width * size;
            endPoint.Y = geometry.Length * size;

            scene.AddLine(begPoint, endPoint, FramePen, null, SceneItemRenderSpecification.None);

            begPoint.X = geometry.Width * size;
            begPoint.Y = geometry.Length * size;
            endPoint.X = geometry.Width * size;
            endPoint.Y = 0;

            scene.AddLine(begPoint, endPoint, FramePen, null, SceneItemRenderSpecification.None);

            begPoint.X = geometry.Width * size;
            begPoint.Y = 0;
            endPoint.X = 0;
            endPoint.Y = 0;

            scene.AddLine(begPoint, endPoint, FramePen, null, SceneItemRenderSpecification.None);

            begPoint.X = 0;
            begPoint.Y = 0;
            endPoint.X = 0;
            endPoint.Y = geometry.Length * size;

            scene.AddLine(begPoint, endPoint, FramePen, null, SceneItemRenderSpecification.None);
        }


        /// <summary>
        /// Draws a member as a filled rectangle of the given width around segment a1–a2, tagged
        /// M&lt;id&gt;; double profiles are 1.3 times wider and get a white line along the axis.
        /// Members below the last level are shortened at each end by cut / 2. Example: widthbeam 60
        /// and last level 3 give a level 2 member width 60 and cut 120, so it stops 60 short at
        /// each end, where a level 3 beam 120 wide has its edge.
        /// </summary>
        private static void DrawMainBeam(Scene2D scene, MemberData mb, bool doubledProfile, DataModel.Universal.Point a1, DataModel.Universal.Point a2, double width, double cut, int levelOfCalculation, int lastLevelOfCalculation, double strokeThickness)
        {
            //holds position of second profile
            double posX = 0;
            double posX1 = 0;
            double posY = 0;

            if(doubledProfile)
                width = width * 1.3;

            // posX shortens the rectangle, while posX1 or posY shortens the white line along x for
            // horizontal members or along y for vertical ones.
            if (levelOfCalculation != lastLevelOfCalculation)
            {
                posX = cut / 2;
                if(MemberDataHelper.IsHorizontal(a1,a2))
                    posX1 = cut / 2;
                else
                    posY = cut / 2;
            }

            Rect newR;

            var backGr = GetColorByLevelOfCalculation(levelOfCalculation, lastLevelOfCalculation);
            Pen blackPen = new Pen(GetBrushByLevelOfCalculation(levelOfCalculation), 0.5);

            var id = "M" + mb.Id;

            if (MemberDataHelper.IsHorizontal(a1,a2))
            {
                newR = new Rect(new Point(a1.X + posX, a1.Y + width / 2), new Point(a2.X - posX, a2.Y - width / 2));
                scene.AddRectangle(newR, blackPen, backGr, true, id,  SceneItemRenderSpecification.None);
            }
            else
            {
                // The shortening assumes a1 has the smaller position fraction: a1.X < a2.X for
                // horizontal members, and a1.Y > a2.Y for vertical ones because y is flipped.
                newR = new Rect(new Point(a1.X - width / 2, a1.Y - posX), new Point(a2.X + width / 2, a2.Y + posX));
                scene.AddRectangle(newR, blackPen, backGr, true, id, SceneItemRenderSpecification.None);
            }

            if (doubledProfile)
            {
                Pen whitePen = new Pen(Brushes.White, 1);

                Point endP;
                Point begP;

                // The white line runs between a2 and a1 and is pulled in at each end by the same
                // half cut.
                begP = new Point()
                {
                    Y = a2.Y + posY,
                    X = a2.X - posX1
                };

                endP = new Point()
                {
                    Y = a1.Y - posY,
                    X = a1.X + posX1
                };

                scene.AddLine(endP, begP, whitePen, null, SceneItemRenderSpecification.None);
            }
        }

        /// <summary>
        /// Create dimension in the scene 
        /// </summary>
        /// <param name="scene">Scene</param>
        /// <param name="start">Start point</param>
        /// <param name="end">End Pointm</param>
        /// <param name="offset">Offset from starto to end point</param>
        /// <param name="pos">dimension position, above is for horizontal pos, below is for vertical</param>
        /// <param name="value">the value of the measure in meters</param>
        /// <param name="ignoreBound">if ignore bound, if false dimension will be calculated for the size of scene</param>
        /// <param name="error">if ther is a need to show error inside dimension</param>
        private static void CreateDimension(Scene2D scene, Point start, Point end, double offset, DimTextPosition pos, double value, 
            Action<double> handler,
            bool ignoreBound = false, bool error = false)
        {
            // With a handler, the binding source raises PropertyChanged into the handler and the
            // text uses DimensionsBrush. Without one, the value is still shown through
            // GLConverter, but nothing listens for changes. error overrides either brush with red.
            Binding textBinding = null;
            Brush typeBrush = Brushes.Black;

            if(handler != null)
            {
                var dimensionsBindingClass = new DimensionBindingClass
                {
                    Value = value
                };

                dimensionsBindingClass.PropertyChanged += DimensionsBindings_PropertyChanged;

                void DimensionsBindings_PropertyChanged(object sender, PropertyChangedEventArgs e)
                {
                    handler.Invoke(dimensionsBindingClass.Value);
                }

                textBinding = new Binding("Value")
                {
                    Converter = UnitConverters.GLConverter,
                    Source = dimensionsBindingClass
                };

                typeBrush = DimensionsBrush;
            }
            else
            {
                var dimensions = new DimensionBindingClass
                {
                    Value = value
                };

                textBinding = new Binding("Value")
                {
                    Converter = UnitConverters.GLConverter,
                    Source = dimensions
                };
            }

            if (error)
            {
                typeBrush = Brushes.Red;
            }

            var dimLinePen = new Pen(Brushes.Black, 0.4);

            // The dimension line is black at 0.4 with closed endings at both ends, and ignoreBound
            // is passed through as the last argument.
            scene.AddDimension(start, end, offset, false, pos, textBinding, null, FontSize,
                dimLinePen, typeBrush, null, DimEndings.BothClosed, null, SceneItemRenderSpecification.None, "", true, ignoreBound);
        }

        /// <summary>
        /// The element must be a FrameworkElement; otherwise the as-cast yields null and the
        /// SetValue call throws a NullReferenceException. pos is converted to a Point for placement
        /// with bottom-left alignment.
        /// </summary>
        public static void Add(Scene2D scene, Vector pos, UIElement element, object tag = null, bool isSelectable = false)
        {
            (element as FrameworkElement).SetValue(FrameworkElement.TagProperty, tag);
            scene.Add(element, (Point)pos, null, null, isSelectable, Alignment.BottomLeft, SceneItemRenderSpecification.None);
        }

        /// <summary>
        /// Every level, including the default case, returns black.
        /// </summary>
        private static Brush GetBrushByLevelOfCalculation(int levelOfCalculation)
        {
            switch (levelOfCalculation)
            {
                case 1: return Brushes.Black;
                case 2: return Brushes.Black;
                case 3: return Brushes.Black;
                default: return Brushes.Black;
            }
        }

        /// <summary>
        /// Dark blue for the last level, lighter blue for all other levels.
        /// </summary>
        private static SolidColorBrush GetColorByLevelOfCalculation(int levelOfCalculation, int lastLevelOfCalculation)
        {
            return levelOfCalculation == lastLevelOfCalculation ? BlueBrushDark : BlueBrush;
        }

        /// <summary>
        /// Color by distance below the last level: 0 gives green, 1 brown and 2 red; any other
        /// difference, including a negative one, gives black.
        /// </summary>
        private static Color GetColorByLevelOfCalculationLoad(int levelOfCalculation, int lastLevelOfCalculation)
        {

            switch (lastLevelOfCalculation - levelOfCalculation)
            {
                case 2: return Colors.Red;
                case 1: return Colors.Brown;
                case 0: return Colors.Green;
                default: return Colors.Black;
            }
        }

        /// <summary>
        /// Last-level members are drawn at twice the base width; for example, a base of 60 gives
        /// 120.
        /// </summary>
        private static double GetWidthByLevelOfCalculation(double widthbeam, int levelOfCalculation, int lastLevelOfCalculation)
        {
            if (lastLevelOfCalculation == levelOfCalculation)
            {
                return widthbeam * 2;
            }

            return widthbeam;
        }

        /// <summary>
        /// Exact double comparison of BeginPos, used by Distinct in CreateScene2D, so positions
        /// that differ only by rounding stay separate.
        /// </summary>
        private static bool IsSameImportantPoint(MemberImportantPoint a, MemberImportantPoint b)
        {
            return a.BeginPos == b.BeginPos;
        }
    }
}
