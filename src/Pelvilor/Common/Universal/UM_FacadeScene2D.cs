/*
 * Builds the 2D drawings for a facade beam. One is a vertical scheme with joints, supports,
 * struts, span dimensions and optional lateral point loads. The other is a horizontal scheme of
 * point loads with a dimension for each spacing. Model lengths are multiplied by size (1000) to
 * get scene coordinates, so a bay of 6 spans 6000 scene units. CreateScene2D draws the frame, then
 * the joints, then the loads, then the struts onto one Scene2D, and GetCanvasUniversalModule wraps
 * that scene for report rendering. Every dimension goes through CreateDimension, which makes it
 * editable and reports typed values back when a handler is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CI;
using Pelvilor.Common.Behaviours;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;

using Point = System.Windows.Point;

namespace Pelvilor.Common.Universal
{
    public static class UM_FacadeScene2D
    {
        /// <summary>
        /// Scale from model lengths to scene units; every length read from FacadeData or passed as
        /// a beam length is multiplied by it.
        /// </summary>
        private const double size = 1000;        
        /// <summary>
        /// X of the vertical beam's axis in the facade scheme; the beam, joints, supports and
        /// struts are all positioned relative to it.
        /// </summary>
        private const double xPos = 200; 
        private const int FontSize = 11;

        /// <summary>
        ///     Возвращает объект класса DrawingCanvas, используемый для отображения схемы сечения
        /// </summary>                     
        /// <returns>DrawingCanvas</returns>
        public static DrawingCanvas GetCanvasUniversalModule(FacadeData universalData, int numStruts)
        {
            // No point loads and no bay-length handler are passed, so every dimension in the
            // report scene is read-only.
            var scene2D = CreateScene2D(universalData, false, null, null, numStruts);
            // Clears IgnoreBound on every Dimension2D in the finished scene before it is handed to
            // the report canvas.
            foreach (var dimension2D in scene2D.Items.OfType<Dimension2D>())
            {
                dimension2D.IgnoreBound = false;
            }
            return new DrawingCanvas
            {
                Scene2D = scene2D,
                RenderType = RenderType.Report
            };
        }

        public static Scene2D CreateScene2D(FacadeData facadeData, bool drawPointLoads,
            LoadWidthMemberHandler loadWidthMemberHandler,
            DoubleHandler handlerBayLength, int numStruts)
        {
            var scene = new Scene2D();
            // Beam drawing width is a twentieth of the scaled bay: BayLength 6 gives 6*1000/20 =
            // 300. The frame, connections and struts all size themselves from this value.
            var widthbeam = facadeData.BayLength * size / 20;

            DrawMainFrame(scene, facadeData, facadeData.BayLength, widthbeam, handlerBayLength);
            DrawConnection(scene, facadeData,widthbeam);

            // Loads are drawn only when the caller asks for them and the data has load forces
            // enabled; with TwoBeams the spacing between them is halved in DrawPointForcesZ.
            if (drawPointLoads && facadeData.IsLoadForces)
            {
                DrawPointForcesZ(scene, facadeData.LoadForces, facadeData.BayLength,
                    facadeData.StaticScheme == StaticScheme.TwoBeams);
            }

          
            DrawStructs(facadeData, scene, widthbeam, numStruts);

            return scene;
        }

        private static void DrawPointForcesZ(Scene2D scene, List<LoadForce> loadForces, double beamLength, bool twoBeams)
        {
            // A null list simply means no loads are drawn on the vertical scheme.
            if (loadForces == null)
            {
                return;
            }

            var widthbeam = beamLength * size / 20;
            double TW = 1;
            if (twoBeams)
            {
                TW = 2;
            }
            // The arrow tip sits a full beam width left of the axis, and the label is moved
            // further left by 1000/3*TW, which is 333.3 for one beam or 666.7 for two.
            var arrowTip = new Point { X = - widthbeam + xPos };
            var labelPoint = new Point { X = -widthbeam - 1000 / 3.0 * TW + xPos };

            // Placement starts at the far end of the beam (Y = beamLength*size) and each drawn
            // force steps back toward Y = 0.
            var tempPoint = new Point() { Y = beamLength * size };

            // Forces are grouped by Index, and only the first entry of each group with a nonzero
            // Value or Value2 is drawn, because the loop breaks after it. The counter i counts
            // every visited entry, skipped zero ones included, so a group whose first entry is
            // zero and second is not is labelled F2.
            var groops = loadForces.GroupBy(c => c.Index).ToList();
            int i = 0;
            foreach (var groop in groops)
            {
                foreach (var val in groop)
                {
                    i++;
                    if (val.Value.IsZero() && val.Value2.IsZero())
                    {
                        continue;
                    }


                    // Positions accumulate: with beamLength 6, TW 2 and DistanceToPrevious 1.5, Y
                    // goes from 6000 to 6000 - 1500/2 = 5250.
                    tempPoint.Y += -val.DistanceToPrevious * size / TW;
                    arrowTip.Y = tempPoint.Y;
                    labelPoint.Y = tempPoint.Y;

                    scene.AddLine(arrowTip, labelPoint, ArrowPenPL);

                    // The arrowhead length is 100 scene units per beam, so it doubles for
                    // TwoBeams.
                    AddArrowZ(scene, arrowTip, 100 * TW, ArrowPenPL);

                    scene.AddText("F" + i, labelPoint, FontSize, Brushes.Black, Brushes.Transparent, null,
                        Alignment.BottomCenter);

                    break;
                }
            }
        }

        /// <summary>
        /// This is the horizontal counterpart of DrawPointForcesZ. Forces advance along +X from 0,
        /// and a dimension is added between each drawn force and the previous one, starting from X
        /// = 0. loadForces must not be null, because GroupBy is called on it directly.
        /// </summary>
        private static void DrawPointForces(Scene2D scene, List<LoadForce> loadForces, double beamLength, bool twoBeams)
        {
            var widthbeam = beamLength * size / 20;
            double TW = 1;
            if (twoBeams)
            {
                TW = 2;
            }
            // The arrow tip is half a beam width on the -Y side of the axis, with the label
            // 1000/3*TW further out. widthbeam here uses /20, not the /40 used by
            // CreatePoinLoadScene2D.
            var arrowTip = new Point { Y = -widthbeam / 2 };
            var labelPoint = new Point { Y = -widthbeam / 2 - 1000 / 3.0 * TW };

            var dimStart = new Point();
            var dimEnd = new Point();

            dimStart.X = 0;
            dimEnd.X = 0;
            var groops = loadForces.GroupBy(c => c.Index).ToList();
            int i = 0;
            foreach (var groop in groops)
            {
                foreach (var val in groop)
                {
                    i++;
                    if (val.Value.IsZero() && val.Value2.IsZero())
                    {
                        continue;
                    }


                    // Distances accumulate unscaled by TW: DistanceToPrevious values 1 and 2 put
                    // the forces at X 1000 and 3000.
                    dimEnd.X += val.DistanceToPrevious * size;
                    arrowTip.X = dimEnd.X;
                    labelPoint.X = dimEnd.X;


                    // The spacing dimensions run on the +Y side, 2.3 beam widths from the axis,
                    // opposite the arrows.
                    dimStart.Y = dimEnd.Y = 2.3 * widthbeam;

                    scene.AddLine(arrowTip, labelPoint, ArrowPenPL);

                    AddArrow(scene, arrowTip, 100 * TW, ArrowPenPL);

                    scene.AddText("F"  + i, labelPoint, FontSize, Brushes.Black, Brushes.Transparent, null,
                        Alignment.BottomCenter);

                    // Dividing by size converts the span back to model units, so a force at 3000
                    // after one at 1000 shows 2. No handler is passed, so these dimensions are
                    // read-only.
                    CreateDimension(scene, dimStart, dimEnd, 3, DimTextPosition.Above,
                        (dimEnd.X - dimStart.X) / size, null);
                    // The next dimension starts where this force is, so the dimensions chain end
                    // to end.
                    dimStart.X = dimEnd.X;
                    break;
                }
            }
        }

        /// <summary>
        /// Draws two strokes from the tip to Y - v and X ± v/3, forming a V that opens toward -Y,
        /// where the label line runs. For v = 100 the strokes end at (x-33.3, y-100) and (x+33.3,
        /// y-100).
        /// </summary>
        private static void AddArrow(Scene2D scene, Point begPoint, double v, Pen pen)
        {
            var strokeEnd = new Point() { Y = begPoint.Y - v, X = begPoint.X - v / 3.0 };
            scene.AddLine(begPoint, strokeEnd, pen);

            strokeEnd = new Point() { Y = begPoint.Y - v, X = begPoint.X + v / 3.0 };
            scene.AddLine(begPoint, strokeEnd, pen);
        }

        /// <summary>
        /// The same V rotated a quarter turn: the strokes end at X - v and Y ± v/3, so the head
        /// opens toward -X and points at the beam.
        /// </summary>
        private static void AddArrowZ(Scene2D scene, Point begPoint, double v, Pen pen)
        {
            var strokeEnd = new Point() { X = begPoint.X - v, Y = begPoint.Y - v / 3.0 };
            scene.AddLine(begPoint, strokeEnd, pen);

            strokeEnd = new Point() { X = begPoint.X - v, Y = begPoint.Y + v / 3.0 };
            scene.AddLine(begPoint, strokeEnd, pen);
        }



        public static Pen FramePen { get; } = new Pen(Brushes.Black, 2);
        private static readonly SolidColorBrush BlueBrush =
            new SolidColorBrush(Color.FromRgb(0x00, 0x80, 0xB0));

        public static Pen ArrowPenPL { get; } = new Pen(Brushes.Gray, 2);

        private static void DrawLoadWidth(Scene2D scene, FacadeData facadeData, LoadWidthMemberHandler loadWidthMemberHandler)
        {
            CreateDimension(scene, new Point { X = size, Y = facadeData.BayLength / 2 * size },
                new Point
                {
                    X = 2000,
                    Y = facadeData.BayLength / 2 * size - facadeData.BayLength / 5 * size / 1.2
                },
                20,
                DimTextPosition.Above, facadeData.LoadWidth,
                loadWidthMemberHandler.Handler);
        }

        /// <summary>
        /// Text colour used only for dimensions that have an edit handler, which marks them as
        /// editable.
        /// </summary>
        private static readonly SolidColorBrush DimensionsBrush =
            new SolidColorBrush(Color.FromRgb(0x00, 0x76, 0x9C));

        /// <summary>
        /// numStruts -1 selects default positions; a positive count spaces that many struts evenly.
        /// 0 and any other negative value draw no struts. Y values are passed in model units and
        /// DrawStruct scales them.
        /// </summary>
        private static void DrawStructs(FacadeData facadeData, Scene2D scene, double widthbeam, int numStruts)
        {
            if (numStruts == -1)
            {
                // Default TwoBeams struts sit at three quarters and one quarter of the bay, one
                // per half; a single beam gets one strut at mid-span.
                if (facadeData.StaticScheme == StaticScheme.TwoBeams)
                {
                    DrawStruct(facadeData, scene, new Point { X = xPos, Y = facadeData.BayLength - facadeData.BayLength / 4 },
                        widthbeam);
                    DrawStruct(facadeData, scene,
                        new Point { X = xPos, Y = facadeData.BayLength - (facadeData.BayLength / 4) * 3 }, widthbeam);
                }
                else
                {
                    DrawStruct(facadeData, scene, new Point { X = xPos, Y = facadeData.BayLength - facadeData.BayLength / 2 },
                        widthbeam);
                }

                return;
            }


            if (numStruts > 0)
            {

                if (facadeData.StaticScheme == StaticScheme.TwoBeams)
                {
                    // Each half is split into numStruts+1 equal gaps, and each pass draws one
                    // strut in the upper half and its twin in the lower half. For BayLength 6 and
                    // 2 struts, betw = 1, giving Y = 5, 4 in one half and 2, 1 in the other.
                    double betw = facadeData.BayLength / 2 / (numStruts + 1);
                    double strutOffset = 0;
                    for (int i = 0; i < numStruts; i++)
                    {

                        DrawStruct(facadeData, scene, new Point { X = xPos, Y = facadeData.BayLength - strutOffset - betw },
                            widthbeam);
                        DrawStruct(facadeData, scene, new Point { X = xPos, Y = facadeData.BayLength/2 - strutOffset - betw },
                            widthbeam);
                        strutOffset += betw;
                    }

                }
                else
                {
                    // For BayLength 6 and 2 struts, betw = 2, so struts are drawn at Y = 4 and Y =
                    // 2, with the ends left free.
                    double betw = facadeData.BayLength  / (numStruts + 1);
                    double strutOffset = 0;
                    for (int i = 0; i < numStruts; i++)
                    {
                        DrawStruct(facadeData, scene, new Point { X = xPos, Y = facadeData.BayLength - strutOffset - betw },
                            widthbeam);
                       
                        strutOffset += betw;
                    }
                }

                

            }

        }

        /// <summary>
        /// Draws a black line from xPos + widthbeam to xPos + 2.5*widthbeam at the scaled Y. A grey
        /// circle of radius widthbeam/4 marks the inner end, where the line starts. The start X
        /// comes from p1.X, but the end X comes from xPos; callers pass p1.X = xPos.
        /// </summary>
        private static void DrawStruct(FacadeData facadeData, Scene2D scene, Point p1, double widthbeam)
        {
            var Grey = Brushes.Gray;
            var pos1 = new Point();
            var pos2 = new Point();
            pos2.X = p1.X + widthbeam;
            pos2.Y = p1.Y *size;
            pos1.X = xPos + widthbeam + 1.5 * widthbeam;
            pos1.Y = p1.Y * size;
            scene.AddLine(pos2, pos1, new Pen(Brushes.Black, 2));
            pos1.X = p1.X + widthbeam;
            pos1.Y = p1.Y * size;
            scene.AddCircle(pos1, widthbeam / 4, new Pen(Brushes.Black, 1), Grey);
        }

        private static void DrawConnection(Scene2D scene, FacadeData facadeData, double width)
        {
            double connectionSize;
            // Each joint is a square of side 2*connectionSize centred on the beam axis; BayLength
            // 6 gives connectionSize 240. Each square carries its name both as a rectangle tag and
            // as a text label at a corner.
            connectionSize = facadeData.BayLength * size /25;
            var grpen = new Pen(Brushes.Green, 2);

            scene.AddRectangle(new Rect(new Point(xPos - connectionSize, facadeData.BayLength * size - connectionSize),
                new Point(xPos + connectionSize, facadeData.BayLength * size + connectionSize)),
                grpen, Brushes.Transparent, true, "J1");
            scene.AddText("J1", new Point(xPos - connectionSize, facadeData.BayLength * size - connectionSize),
            FontSize, Brushes.Black, Brushes.Transparent, null, Alignment.BottomRight);
            // J1 at the far end (Y = BayLength*size) gets a support 1.2 beam widths right of the
            // axis, drawn without the extra line. J2 at Y = 0 and J3 get supports at one beam
            // width, drawn with the extra line.
            DrawSupport(scene, connectionSize * 1, xPos + width * 1.2, facadeData.BayLength * size,false);
           
            scene.AddRectangle(new Rect(new Point(xPos - connectionSize, 0 - connectionSize),
                new Point(xPos + connectionSize, 0 + connectionSize)),
            grpen, Brushes.Transparent, true, "J2");
            scene.AddText("J2", new Point(xPos - connectionSize, 0 + connectionSize),
                FontSize, Brushes.Black, Brushes.Transparent, null, Alignment.TopRight);
            DrawSupport(scene, connectionSize *1, xPos + width ,0,true);
            // The mid-span joint J3 exists only when the scheme has two beams.
            if (facadeData.StaticScheme == StaticScheme.TwoBeams)
            {
                scene.AddRectangle(new Rect(new Point(xPos - connectionSize, facadeData.BayLength / 2 * size - connectionSize),
                    new Point(xPos + connectionSize, facadeData.BayLength / 2 * size + connectionSize)),
                    grpen, Brushes.Transparent, true, "J3");
                scene.AddText("J3", new Point(xPos - connectionSize, facadeData.BayLength / 2 * size - connectionSize),
                    FontSize, Brushes.Black, Brushes.Transparent, null, Alignment.BottomRight);
                DrawSupport(scene, connectionSize * 1, xPos + width, facadeData.BayLength /2 * size, true);
            }
          
        }

        private static void DrawMainFrame(Scene2D scene, FacadeData facadeData, double length,
            double widthbeam, DoubleHandler handlerBayLength)
        {
            // The beam is a blue rectangle centred on xPos, one widthbeam wide, from Y = 0 to
            // length*size.
            var beam = new Rect(new Point(xPos - widthbeam / 2, 0), new Point(xPos + widthbeam / 2, length * size));

            var Blue = BlueBrush;
            var pen = new Pen(Brushes.Black, 0.5);
            scene.AddRectangle(beam, pen, Blue, false);

            // Dimensions run two beam widths right of the axis. TwoBeams gets one dimension per
            // half, both showing facadeData.BayLength and both feeding the same handler; otherwise
            // one dimension spans the whole bay. A null handlerBayLength leaves them read-only.
            if (facadeData.StaticScheme == StaticScheme.TwoBeams)
            {
                CreateDimension(scene, new Point { X = xPos + widthbeam * 2, Y = 0 },
                    new Point { X = xPos + widthbeam * 2, Y = facadeData.BayLength/2 * size },
                    40, DimTextPosition.Below, facadeData.BayLength, handlerBayLength?.Handler);
                CreateDimension(scene, new Point { X = xPos + widthbeam * 2, Y = facadeData.BayLength / 2 * size },
                    new Point { X = xPos + widthbeam * 2, Y = facadeData.BayLength * size },
                    40, DimTextPosition.Below, facadeData.BayLength, handlerBayLength?.Handler);
            }
            else
            {
                CreateDimension(scene, new Point { X = xPos + widthbeam * 2, Y = 0 },
                    new Point { X = xPos + widthbeam * 2, Y = facadeData.BayLength * size },
                    40, DimTextPosition.Below, facadeData.BayLength, handlerBayLength?.Handler);
            }
        }

        /// <summary>
        /// Draws a triangle with its apex at (x, y) and a vertical base at x + w spanning y - h to
        /// y + h, where w = 1.2*sizeS and h = sizeS. sizeS 240 gives w 288 and a base 480 tall.
        /// When posuv is set, a parallel line is added h/3 beyond the base.
        /// </summary>
        private static void DrawSupport(Scene2D scene, double sizeS, double x, double y, bool posuv)
        {
            var w = sizeS * 1.2;
            var h = sizeS * 1;
            var pos1 = new Point();
            var pos2 = new Point();
            pos1.X = 0 + x;
            pos1.Y = 0 + y;
            pos2.X = w + x;
            pos2.Y = h + y;
            scene.AddLine(pos1, pos2, new Pen(Brushes.Black, 1));

            pos1 = new Point();
            pos1.X = w + x;
            pos1.Y = h + y;
            pos2 = new Point();
            pos2.X = w + x;
            pos2.Y = -h + y;
            scene.AddLine(pos1, pos2, new Pen(Brushes.Black, 1));

            pos1 = new Point();
            pos1.X = w + x;
            pos1.Y = -h + y;
            pos2 = new Point();
            pos2.X = 0 + x;
            pos2.Y = 0 + y;
            scene.AddLine(pos1, pos2, new Pen(Brushes.Black, 1));

            if (posuv)
            {
                pos1 = new Point();
                pos1.X = w + x + h / 3;
                pos1.Y = h + y;
                pos2 = new Point();
                pos2.X = w + x +  h / 3;
                pos2.Y = y - h ;
                scene.AddLine(pos1, pos2, new Pen(Brushes.Black, 1));
            }
        }

        /// <summary>
        /// With a handler, the dimension value lives in a DimensionBindingClass whose changes are
        /// passed to the handler, and the text takes DimensionsBrush. Without one, the binding is
        /// OneWay and the text stays black. error overrides either colour with red.
        /// </summary>
        private static void CreateDimension(Scene2D scene, Point start, Point end, double offset, DimTextPosition pos,
            double value, Action<double> handler, bool ignoreBound = false, bool error = false)
        {
            DimensionBindingClass dimension;
            var binding = (Binding)null;
            Brush txtCol = Brushes.Black;
            if (handler != null)
            {
                dimension = new DimensionBindingClass() { Value = value };
                // The lambda captures dimension and reads its current Value, so the handler
                // receives the edited value, converted back by GLConverter, after each change.
                dimension.PropertyChanged += (sender, e) => { handler(dimension.Value); };
                // No Mode is set, so the binding uses the target property's default mode; only the
                // read-only branch forces OneWay.
                binding = new Binding(nameof(DimensionBindingClass.Value))
                {
                    Converter = UnitConverters.GLConverter,
                    Source = dimension
                };
                txtCol = DimensionsBrush;
            }
            else
            {
                var dimensionBinding = new DimensionBindingClass() { Value = value };
                binding = new Binding(nameof(DimensionBindingClass.Value))
                {
                    Converter = UnitConverters.GLConverter,
                    Source = dimensionBinding,
                    Mode = BindingMode.OneWay
                };
            }

            if (error)
            {
                txtCol = Brushes.Red;
            }

            var pen = new Pen(Brushes.Black, 0.4);
            // The dimension uses a thin 0.4 black pen with closed endings at both ends, and
            // ignoreBound is passed through unchanged.
            scene.AddDimension(start, end, offset, false, pos,
                binding, null, FontSize, pen, txtCol, null, DimEndings.BothClosed, null,
                SceneItemRenderSpecification.None, "", true, ignoreBound);
        }

        /// <summary>
        ///     Отображения точечных нагрузок
        /// </summary>
        public static Scene2D CreatePoinLoadScene2D(double beamLength, bool twoBeams, List<LoadForce> loadForces)
        {
            var scene = new Scene2D();
            // The beam here is half as thick as in the facade scheme: beamLength 6 gives 6000/40 =
            // 150.
            var widthbeam = beamLength * size / 40;

            DrawMainFrameX(scene, beamLength, twoBeams, widthbeam);

            DrawPointForces(scene, loadForces, beamLength, twoBeams);
            return scene;
        }

        /// <summary>
        /// Draws the horizontal beam from X = 0. twoBeams doubles its length into two spans of
        /// bayLength, with a plain support at X = 0, a freeX support at the far end, and another
        /// freeX support at the joint between spans. Support size always comes from one bay's
        /// length.
        /// </summary>
        private static void DrawMainFrameX(Scene2D scene, double bayLength, bool twoBeams, double widthbeam)
        {
            var fullLen = bayLength;
            if (twoBeams)
            {
                fullLen *= 2;
            }

            var beam = new Rect(new Point(0, -widthbeam / 2), new Point(fullLen * size, widthbeam / 2));

            var Blue = BlueBrush;
            var pen = new Pen(Brushes.Black, 0.5);
            scene.AddRectangle(beam, pen, Blue);

            DrawSupportX(scene, bayLength * size, 0, widthbeam, false);
            DrawSupportX(scene, bayLength * size, fullLen * size, widthbeam, true);

            if (twoBeams)
            {
                DrawSupportX(scene, bayLength * size, bayLength * size, widthbeam, true);
            }
        }

        /// <summary>
        /// Draws a triangle whose apex touches the beam's +Y edge at (position, widthbeam), with a
        /// horizontal base at y + h running from x - w to x + w. w = h = beamLength/30*1.2, so a
        /// 6000 span gives 240. freeX adds a full-width line half a height below the base.
        /// </summary>
        private static void DrawSupportX(Scene2D scene, double beamLength, double position, double widthbeam, bool freeX)
        {
            var w = beamLength / 30 * 1.2; ;
            var h = beamLength / 30 * 1.2;
            var x = position;
            var y = widthbeam;

            var begPoint = new Point { X = x, Y = y };
            var endPoint = new Point { X = x - w, Y = y + h };

            scene.AddLine(begPoint, endPoint, Scene2D.DefaultPen);

            begPoint.X = endPoint.X;
            begPoint.Y = endPoint.Y;
            endPoint.X = x + w;
            endPoint.Y = y + h;

            scene.AddLine(begPoint, endPoint, Scene2D.DefaultPen);

            begPoint.X = endPoint.X;
            begPoint.Y = endPoint.Y;
            endPoint.X = x;
            endPoint.Y = y;

            scene.AddLine(begPoint, endPoint, Scene2D.DefaultPen);

            if (freeX)
            {

                begPoint.X = x - w;
                begPoint.Y = widthbeam + h + h / 2;
                endPoint.X = x + w;
                endPoint.Y = widthbeam + h + h / 2;

                scene.AddLine(begPoint, endPoint, Scene2D.DefaultPen);
            }
        }
    }
}
