/*
 * Builds a 2D schematic of a beam made of members laid end to end along X, with supports, node
 * labels and bay dimensions on the positive-Y side and a band of distributed loads and point-load
 * arrows on the negative-Y side. Both constructors store their inputs, sum the member lengths into
 * maxLength, set HeightCoeff and then call Draw, so every size that depends on them is fixed
 * before anything is drawn. Draw sets sizes by view state, then draws beams and supports, line
 * loads and point loads, in that order. Editable labels and dimensions are bound to
 * DimensionWSBindingClass instances that pass edited values on to the Handler callbacks of the
 * inputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CI;
using Pelvilor.DataModel;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// All geometry is added to the Scene2D base through AddLine, AddText, AddRectangle and
    /// AddDimension while the constructor runs, so a change of input needs a new scene.
    /// </summary>
    public class WindSnowScene : Scene2D
    {
        /// <summary>A shallow copy: the change notifications of the eaves screen hand on the scene as it stood.</summary>
        public WindSnowScene Clone() => (WindSnowScene)MemberwiseClone();

        /// <summary>
        /// Thin pen shared by all instances for the ordinates and arrowheads of distributed loads.
        /// </summary>
        public static Pen ArrowPen { get; } = new Pen(Brushes.Gray, 1);
        /// <summary>
        /// Twice as thick as ArrowPen; used for point-load arrows so that they stand out from the
        /// distributed-load ordinates.
        /// </summary>
        public static Pen ArrowPenPL { get; } = new Pen(Brushes.Gray, 2);

        /// <summary>
        /// One segment of distributed load; the segments are drawn one after another, each starting
        /// where the previous one ended.
        /// </summary>
        public class LineLoad
        {
            /// <summary>
            /// Intensity at the start of the segment, in the same unit as EndValue; both are scaled
            /// against the largest value before drawing.
            /// </summary>
            public double BegValue { get; set; }

            public double EndValue { get; set; }

            /// <summary>
            /// Only read when a length dimension is drawn, whose value is EndPos minus BegPos.
            /// </summary>
            public double BegPos { get; set; }

            /// <summary>
            /// Used as the length of the segment, not as an absolute coordinate: DrawLineLoads adds
            /// it to the running X after each segment.
            /// </summary>
            public double EndPos { get; set; }

            /// <summary>
            /// Called with the edited value multiplied back by 1000 when the bound value label is
            /// changed.
            /// </summary>
            public Action<double> Handler { get; set; }

            /// <summary>
            /// Passed to the length dimension so that an edit of that dimension reaches the caller.
            /// </summary>
            public Action<double> HandlerLength { get; set; }

            /// <summary>
            /// When true, a length dimension is drawn over the segment at the height of the largest
            /// load.
            /// </summary>
            public bool Dimension { get; set; }
        }

        /// <summary>
        /// A concentrated load drawn as a single arrow with an "F" label.
        /// </summary>
        public class PointLoad
        {
            /// <summary>
            /// The load is skipped when both Value and Value2 are zero within 1e-9.
            /// </summary>
            public double Value { get; set; }

            public double Value2 { get; set; }

            /// <summary>
            /// Offset from the previous drawn load of the same bay, or from the bay start for the
            /// first one, because DrawPointLoads accumulates it.
            /// </summary>
            public double Position { get; set; }

            public Action<double> Handler { get; set; }

            public Action<double> HandlerLength { get; set; }

            public bool Dimension { get; set; }

            /// <summary>
            /// 0 repeats the group in six bays starting at bayLength times 0 to 5; any other value
            /// k draws it once in the bay starting at bayLength times (k - 1).
            /// </summary>
            public int BayIndex { get; set; }

            /// <summary>
            /// Number shown after "F" in the label.
            /// </summary>
            public int Index { get; set; }
        }

        /// <summary>
        /// One member of the beam; members are laid end to end in list order.
        /// </summary>
        public class MemberInfo
        {
            public double Length { get; set; }

            /// <summary>
            /// A break at either end shortens the drawn rectangle by 0.2 scene units at that end,
            /// leaving a visible gap to the neighbour.
            /// </summary>
            public bool BreakBegin { get; set; }

            public bool BreakEnd { get; set; }

            /// <summary>
            /// Selects the darker blue fill for the rectangle.
            /// </summary>
            public bool Connector { get; set; }
        }

        /// <summary>
        /// Kind of support symbol; DrawMainSupport adds a line under the triangle only for Free,
        /// and draws every other kind as the triangle alone.
        /// </summary>
        public enum SupportDraw
        {
            Fixed,
            Free,
            Wall,
            RigidSection
        }

        /// <summary>
        /// A support at an absolute X position; consecutive supports also define the bay
        /// dimensions.
        /// </summary>
        public class SupportInfo
        {
            public double Position { get; set; }

            public SupportDraw Support { get; set; }

            /// <summary>
            /// Passed to the bay dimension that ends at this support.
            /// </summary>
            public Action<double> Handler { get; set; }
        }

        /// <summary>
        /// Text label placed near a support; TopLeft and TopRight alignment shift it a tenth of
        /// bayLength to the right and to the left.
        /// </summary>
        public class SupportNodeInfo
        {
            public double Position { get; set; }

            public string Name { get; set; }

            public Alignment Alignment { get; set; }
        }


        private readonly IList<LineLoad> lineLoads;
        private readonly IList<PointLoad> pointLoads;
        private readonly bool drawDimensionsForpointLoads;
        /// <summary>
        /// Order matters: DrawMainBeams places each member right after the sum of the preceding
        /// lengths.
        /// </summary>
        private readonly IList<MemberInfo> membersInfo;
        /// <summary>
        /// Length of one bay; sets where bay-indexed point loads start and how far node labels are
        /// shifted.
        /// </summary>
        private double bayLength;
        private readonly IList<SupportInfo> supportInfo;
        private readonly IList<SupportNodeInfo> supportNodeInfo;
        private readonly bool uplift;
        private readonly bool fromright;
        private readonly bool drawbeams;
        private readonly bool drawBaysDimensions;
        private const double MainColumnStrokeThickness = 0.016;
        /// <summary>
        /// DXF and Print override several sizes in Draw; any other state keeps the defaults derived
        /// from maxLength.
        /// </summary>
        private readonly ViewState viewState;
        /// <summary>
        /// Half the drawn beam height: the beam rectangle spans from -MainColumnWidth to
        /// +MainColumnWidth, and supports, labels and dimensions are spaced in multiples of it.
        /// </summary>
        private double MainColumnWidth = 0.2;
        /// <summary>
        /// Distance of the load baseline from the beam axis on the negative-Y side.
        /// </summary>
        private double LoadPosY = 0.3;
        /// <summary>
        /// Sum of all member lengths, computed in the constructors; most sizes of arrows, fonts and
        /// load heights are proportional to it.
        /// </summary>
        private double maxLength = 0;

        /// <summary>
        /// Scene without loads: lineLoads and pointLoads stay null, so DrawLineLoads returns at
        /// once and point loads are skipped; bay dimensions are on by default here.
        /// </summary>
        public WindSnowScene(
            IList<MemberInfo> membersInfo,
            double bayLength,
            IList<SupportInfo> supportInfo,
            IList<SupportNodeInfo> supportNodeInfo,
            bool drawbeams,
            bool fromright = false,
            bool drawBaysDimensions = true,
            ViewState viewState = ViewState.Default,
            double maxLoadValue = 0,
            double heightCoeff = 1) : base(null)
        {
            this.membersInfo = membersInfo;
            this.bayLength = bayLength;
            this.supportInfo = supportInfo;
            this.supportNodeInfo = supportNodeInfo;
            this.fromright = fromright;
            this.drawbeams = drawbeams;
            this.drawBaysDimensions = drawBaysDimensions;
            this.viewState = viewState;
            this.maxLoadValue = maxLoadValue;
            // Must run before Draw because Draw and every drawing method read maxLength.
            foreach (var mi in membersInfo)
            {
                maxLength += mi.Length;
            }

            // Set before Draw since Draw divides by it; a zero coefficient would give an infinite
            // beam width.
            HeightCoeff = heightCoeff;

            Draw();
        }

        /// <summary>
        /// Full scene with loads; unlike the other constructor, bay dimensions are off by default,
        /// and uplift selects the arrowhead style of the distributed loads.
        /// </summary>
        public WindSnowScene(
            IList<LineLoad> lineLoads,
            IList<PointLoad> pointLoads,
            bool drawDimensionsForpointLoads,
            IList<MemberInfo> membersInfo,
            double bayLength,
            IList<SupportInfo> supportInfo,
            IList<SupportNodeInfo> supportNodeInfo,
            bool uplift,
            bool drawbeams,
            bool fromright = false,
            bool drawBaysDimensions = false,
            ViewState viewState = ViewState.Default,
            double maxLoadValue = 0,
            double heightCoeff = 1) : base(null)
        {
            this.lineLoads = lineLoads;
            this.pointLoads = pointLoads;
            this.drawDimensionsForpointLoads = drawDimensionsForpointLoads;
            this.membersInfo = membersInfo;
            this.bayLength = bayLength;
            this.supportInfo = supportInfo;
            this.supportNodeInfo = supportNodeInfo;
            this.uplift = uplift;
            this.fromright = fromright;
            this.drawbeams = drawbeams;
            this.drawBaysDimensions = drawBaysDimensions;
            this.viewState = viewState;
            this.maxLoadValue = maxLoadValue;
            foreach (var mi in membersInfo)
            {
                maxLength += mi.Length;
            }

            HeightCoeff = heightCoeff;

            Draw();
        }

        /// <summary>
        /// Chooses sizes for the view state, then draws in order: beams, supports, line loads and
        /// point loads.
        /// </summary>
        private void Draw()
        {
            // Default beam half-height, e.g. members of total length 30 with HeightCoeff 1 give 30
            // / 5 / 1 = 6.
            MainColumnWidth = maxLength / 5 / HeightCoeff;

            // DXF output uses fixed sizes independent of the beam length.
            if (viewState == ViewState.DXF)
            {
                HeightPict = 15;
                MainColumnWidth = 0.2;
                Point begPoint = new Point();
                Point endPoint = new Point();

                // Add dummy line to be able dynamically change line color
                begPoint = new Point();
                begPoint.X = 0;
                begPoint.Y = 0;
                endPoint = new Point();
                endPoint.X = 0;
                endPoint.Y = -maxLength / 5;
                // A thin white vertical line from the origin to -maxLength / 5 on the load side of
                // the drawing.
                this.AddLine(begPoint, endPoint, new Pen(Brushes.White, 0.1));
            }

            // Print mode ends with a fixed half-height of 0.1 and moves the load baseline to
            // maxLength / 30, e.g. 1 for a beam 30 long.
            if (viewState == ViewState.Print)
            {
                HeightPict = 15;
                MainColumnWidth = maxLength / 50;
                MainColumnWidth = 0.1;
                LoadPosY = maxLength / 30;
            }

            // Supports are drawn together with the beams, so supportInfo must be non-empty
            // whenever drawbeams is true.
            if (drawbeams)
            {
                DrawMainBeams();
                DrawMainSupports();
            }


            DrawLineLoads(fromright);

            if (pointLoads != null)
            {
                DrawPointLoads();
            }
        }

        /// <summary>
        /// Draws the main supports.
        /// </summary>
        private void DrawMainSupports()
        {
            // Start of the first bay dimension; with an empty supportInfo the property access
            // fails with a NullReferenceException.
            double posMin = supportInfo!.FirstOrDefault()!.Position;
            int ypos = 6;
            foreach (var info in supportInfo)
            {
                DrawMainSupport(info.Position, info.Support);
                // The dimension runs from the previous support to this one at Y = 6 times
                // MainColumnWidth, and its number is the support's absolute position; for the
                // first support both ends coincide, so CreateDimension draws nothing.
                if (drawBaysDimensions)
                    CreateDimension(
                        new Point(posMin, MainColumnWidth * ypos),
                        new Point(info.Position, MainColumnWidth * ypos), 15, DimTextPosition.Below, info.Position,
                        info.Handler);
                // The next dimension starts at this support.
                posMin = info.Position;
            }

            if (supportNodeInfo != null)
                foreach (var info in supportNodeInfo)
                {
                    var point = new Point();
                    point.X = info.Position;
                    // The shift moves TopLeft labels right and TopRight labels left, so they stay
                    // clear of the support symbol.
                    if (info.Alignment == Alignment.TopLeft)
                        point.X += bayLength / 10;
                    if (info.Alignment == Alignment.TopRight)
                        point.X -= bayLength / 10;
                    // Labels sit at 4 times MainColumnWidth, between the support triangles and the
                    // bay dimensions.
                    point.Y = MainColumnWidth * 4;
                    AddText(info.Name.ToString(), point, FontSize, Brushes.Black, Brushes.Transparent, null,
                        info.Alignment);
                }
        }

        /// <summary>
        /// Draws the main support.
        /// </summary>
        private void DrawMainSupport(double position, SupportDraw support)
        {
            // Size of the symbol, e.g. MainColumnWidth 0.2 gives r = 0.6: base half-width 0.2 and
            // height 0.3; Print mode uses a fixed 0.4.
            var r = MainColumnWidth * 3;
            if (viewState == ViewState.Print)
                r = 0.4;
            Point begPoint = new Point();
            begPoint.X = position;
            begPoint.Y = MainColumnWidth;
            Point endPoint = new Point();
            endPoint.X = position - r / 3;
            endPoint.Y = MainColumnWidth + r / 2;
            AddLine(begPoint, endPoint, DefaultPen);

            begPoint.X = endPoint.X;
            begPoint.Y = endPoint.Y;
            endPoint.X = position + r / 3;
            endPoint.Y = MainColumnWidth + r / 2;
            AddLine(begPoint, endPoint, DefaultPen);

            begPoint.X = endPoint.X;
            begPoint.Y = endPoint.Y;
            endPoint.X = position;
            endPoint.Y = MainColumnWidth;
            AddLine(begPoint, endPoint, DefaultPen);

            // The extra line lies r / 5 beyond the triangle base and has the same width.
            if (support == SupportDraw.Free)
            {
                begPoint.X = position - r / 3;
                begPoint.Y = MainColumnWidth + r / 2 + r / 5;
                endPoint.X = position + r / 3;
                endPoint.Y = MainColumnWidth + r / 2 + r / 5;
                AddLine(begPoint, endPoint, DefaultPen);
            }
        }

        /// <summary>
        /// Adds the specified pos.
        /// </summary>
        /// <param name="pos">The pos.</param>
        /// <param name="element">The element.</param>
        public void Add(Vector pos, UIElement element)
        {
            // Converts the vector to a point and forwards to the base Add.
            Add(element, (Point)pos);
        }

        /// <summary>
        /// Draws the main beams rectangle.
        /// </summary>
        public void DrawMainBeams()
        {
            double lengthOnScene = 0;
            foreach (var member in membersInfo)
            {
                DrawMainBeam(lengthOnScene, member.Length, member.BreakBegin, member.BreakEnd, member.Connector);
                lengthOnScene += member.Length;
            }
        }

        /// <summary>
        /// Draws the point loads.
        /// </summary>
        public void DrawPointLoads()
        {
            Point begPoint = new Point();
            Point endPoint = new Point();

            // Each arrow is a vertical stroke from the load baseline out by maxLength / 35, with
            // the arrowhead at the baseline end and the "F" label at the outer end.
            begPoint.Y = -LoadPosY;
            endPoint.Y = -LoadPosY - maxLength / 35;
            // Groups keep the input order of loads within a bay, which matters because positions
            // accumulate.
            var loadsGroups = pointLoads.GroupBy(c => c.BayIndex).ToList();
            foreach (IGrouping<int, PointLoad> loadsGroup in loadsGroups)
            {
                // Bay index 0 draws the same group of loads in six bays.
                if (loadsGroup.Key == 0)
                    for (var i = 0; i < 6; i++)
                    {
                        Point textPointPlus = new Point();
                        Point textPointMinus = new Point();
                        textPointPlus.X = bayLength * i;
                        textPointMinus.X = bayLength * i;

                        // Each load moves the running X by its Position; a skipped zero load does
                        // not move it, so the next load's offset counts from the last drawn one.
                        foreach (var item in loadsGroup)
                        {
                            if (item.Value.IsZero(1e-9) && item.Value2.IsZero(1e-9))
                                continue;
                            var pointindex = item.Index;
                            textPointMinus.X += item.Position;
                            begPoint.X = textPointMinus.X;
                            endPoint.X = textPointMinus.X;

                            AddLine(begPoint, endPoint, ArrowPenPL);
                            // Dimensions of bay-0 loads sit at a quarter of the arrow's
                            // mid-height; those of numbered bays use 1.6 as the divisor and sit
                            // further out.
                            textPointPlus.Y = textPointMinus.Y = (begPoint.Y + endPoint.Y) / 4;

                            AddArrow(begPoint, maxLength / 130, ArrowPenPL);
                            AddText("F" + pointindex.ToString(), endPoint, FontSize, Brushes.Black, Brushes.Transparent,
                                null, Alignment.BottomCenter);
                            if (drawDimensionsForpointLoads)
                            {
                                // Dimension from the previous load (or the bay start) to this
                                // load, e.g. bayLength 6, bay index 2 and positions 1.5 and 2 put
                                // arrows at X 7.5 and 9.5 and dimensions of 1.5 and 2.
                                CreateDimension(textPointPlus, textPointMinus, 5, DimTextPosition.Above,
                                    textPointMinus.X - textPointPlus.X, null);
                            }

                            // The next dimension starts at this load.
                            textPointPlus.X = textPointMinus.X;
                        }
                    }
                else
                {
                    Point textPointPlus = new Point();
                    Point textPointMinus = new Point();
                    // Bay k starts at bayLength times (k - 1), so index 1 is the first bay.
                    textPointPlus.X = bayLength * (loadsGroup.Key - 1);
                    textPointMinus.X = bayLength * (loadsGroup.Key - 1);

                    foreach (var item in loadsGroup)
                    {
                        if (item.Value.IsZero(1e-9) && item.Value2.IsZero(1e-9))
                            continue;
                        var pointindex = item.Index;
                        textPointMinus.X += item.Position;
                        begPoint.X = textPointMinus.X;
                        endPoint.X = textPointMinus.X;

                        AddLine(begPoint, endPoint, ArrowPenPL);
                        textPointPlus.Y = textPointMinus.Y = (begPoint.Y + endPoint.Y) / 1.6;

                        AddArrow(begPoint, maxLength / 130, ArrowPenPL);
                        AddText("F" + pointindex.ToString(), endPoint, FontSize, Brushes.Black, Brushes.Transparent,
                            null, Alignment.BottomCenter);
                        if (drawDimensionsForpointLoads)
                            CreateDimension(textPointPlus, textPointMinus, 5, DimTextPosition.Above,
                                textPointMinus.X - textPointPlus.X, null);
                        textPointPlus.X = textPointMinus.X;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the pos from all members before position mi
        /// </summary>
        /// <param name="memberInfo">mi.</param>
        /// <returns>Position on main beam</returns>
        private double GetPos(MemberInfo memberInfo)
        {
            double pos = 0;
            foreach (MemberInfo member in membersInfo)
            {
                if (ReferenceEquals(memberInfo, member))
                    return pos;
                pos += member.Length;
            }

            return pos;
        }

        /// <summary>
        /// Draws the member loads.
        /// </summary>
        public void DrawLineLoads(bool fromright)
        {
            if (lineLoads == null)
                return;
            double posX = 0;
            double maxValue = 0;
            // A maxLoadValue of 0 means the scale comes from the largest BegValue or EndValue;
            // passing it lets several scenes share a scale.
            if (maxLoadValue.IsEqual(0, 1e-10))
            {
                foreach (LineLoad ll in lineLoads)
                {
                    // Starting from 0 means negative values never raise the maximum.
                    maxValue = Math.Max(maxValue, ll.BegValue);

                    maxValue = Math.Max(maxValue, ll.EndValue);
                }

                // Keeps the divisor nonzero when all loads are zero or negative.
                if (maxValue.IsEqual(0, 1e-10))
                    maxValue = 0.1;
            }
            else
            {
                maxValue = maxLoadValue;
            }

            Point textPointPlus = new Point();
            Point textPointMinus = new Point();

            textPointPlus.X = 0;
            textPointPlus.Y = -LoadPosY;
            textPointMinus.X = maxLength;
            textPointMinus.Y = -LoadPosY;
            // Baseline over the whole beam length, drawn even when the segments do not cover it.
            AddLine(textPointPlus, textPointMinus, DefaultPen);
            var firstLoad = true;
            // Target spacing of the ordinates, e.g. a beam 30 long gives 0.6.
            double dilek = Math.Abs(maxLength) / 50;
            int PocDil = (int)(Math.Abs(maxLength) / dilek);
            foreach (LineLoad pp in lineLoads)
            {
                // Number of ordinate intervals per segment, clamped to 2 through 30, e.g. EndPos 6
                // gives 10 intervals of 0.6 and EndPos 30 gives 50, clamped to 30 intervals of 1.
                PocDil = (int)(Math.Abs(pp.EndPos) / dilek);
                if (PocDil < 2)
                    PocDil = 2;
                if (PocDil > 30)
                    PocDil = 30;
                double distance = Math.Abs(pp.EndPos / PocDil);
                (var valueBeg, var valueEnd) = RecalcValue(maxValue, pp.BegValue, pp.EndValue);
                // The scale maxLength / HeightPict / maxValue turns a load value into a drawn
                // height.
                DrawUniformOnBeam(posX, PocDil, distance, pp.EndPos, maxLength / HeightPict * 1 / maxValue,
                    valueBeg, valueEnd, maxValue, false);
                if (firstLoad)
                {
                    // The label shows the start value, or the end value when drawing from the
                    // right, placed at the top of that ordinate.
                    double value = pp.BegValue;
                    if (fromright)
                        value = pp.EndValue;

                    var strVal = ToString(value, UnitConverters.SurfaceLoadConverter);
                    Point textPointV2 = new Point();

                    if (fromright == false)
                    {
                        textPointV2.Y = -valueBeg * maxLength / HeightPict * 1 / maxValue - LoadPosY;
                        textPointV2.X = posX;
                    }
                    else
                    {
                        textPointV2.Y = -valueEnd * maxLength / HeightPict * 1 / maxValue - LoadPosY;
                        textPointV2.X = posX + pp.EndPos;
                    }


                    Binding bind = null;
                    var posAligment = Alignment.BottomLeft;
                    if (fromright)
                        posAligment = Alignment.BottomRight;
                    if (pp.Handler != null)
                    {
                        // The bound value is the load divided by 1000, and an edit is multiplied
                        // back by 1000 before it reaches Handler.
                        var bindingClass = new DimensionWSBindingClass
                        {
                            Value = value / 1000
                        };

                        // Subscribed after Value is set in the initializer, so creating the
                        // binding does not call Handler.
                        bindingClass.PropertyChanged += (sender, e) => { pp.Handler(bindingClass.Value * 1000); };
                        bind = new Binding("Value");
                        bind.Converter = UnitConverters.GLConverter;
                        bind.Source = bindingClass;
                        bind.Mode = BindingMode.TwoWay;
                        AddText(strVal, textPointV2, FontSize, Brushes.Black, Brushes.Transparent, bind, posAligment);
                    }
                    else
                    {
                        AddText(strVal, textPointV2, FontSize, Brushes.Black,
                            Brushes.Transparent, posAligment: posAligment);
                    }
                }

                if (pp.Dimension)
                {
                    Point textPointDim1 = new Point();

                    // The value cancels out, so both ends sit at the height of the largest load,
                    // maxLength / HeightPict above the baseline.
                    textPointDim1.Y = -maxValue * maxLength / HeightPict * 1 / maxValue - LoadPosY;
                    textPointDim1.X = posX;
                    Point textPointDim2 = new Point();
                    textPointDim2.Y = -maxValue * maxLength / HeightPict * 1 / maxValue - LoadPosY; ;
                    textPointDim2.X = posX + pp.EndPos;
                    var dimOneMember =
                        lineLoads.Count == 1; // Если нагрузка только одна, значит работаем в режиме одного элемента 
                    CreateDimension(textPointDim1, textPointDim2, 25, DimTextPosition.Above,
                        pp.EndPos - pp.BegPos, pp.HandlerLength, dimOneMember);
                }

                // EndPos acts as the segment length, so the next segment starts where this one
                // ends.
                posX += pp.EndPos;
            }

            // The unit label goes at the end opposite to the value label, at the height of the
            // largest load.
            if (lineLoads.Any())
            {
                if (!fromright)
                {
                    textPointMinus.Y = -maxValue * maxLength / HeightPict * 1 / maxValue - LoadPosY;
                    AddText("kN/m²", textPointMinus, FontSize, Brushes.Black,
                        Brushes.Transparent, posAligment: Alignment.BottomRight);
                }
                else
                {
                    textPointPlus.Y = -maxValue * maxLength / HeightPict * 1 / maxValue - LoadPosY;
                    AddText("kN/m²", textPointPlus, FontSize, Brushes.Black,
                        Brushes.Transparent, posAligment: Alignment.BottomLeft);
                }
            }
        }

        /// <summary>
        /// Recalcs the value.
        /// </summary>
        private (double, double) RecalcValue(
            double maxV,
            double begValue,
            double endValue)
        {
            double valueBeg = begValue;
            double valueEnd = endValue;
            if (!begValue.IsEqual(0, 1e-10))
                valueBeg = (maxV - 0.3 * maxV) / maxV * valueBeg + 0.3 * maxV;
            if (!endValue.IsEqual(0, 1e-10))
                valueEnd = (maxV - 0.3 * maxV) / maxV * valueEnd + 0.3 * maxV;

            return (valueBeg, valueEnd);
        }

        /// <summary>
        /// Draws the main beam rectangle.
        /// </summary>
        /// <param name="x1">Начало стержня.</param>
        /// <param name="length">Длина на сцене.</param>
        /// <param name="BreakBegin">Break start of beam.</param>
        /// <param name="BreakEnd">Break end of beam.</param>
        private void DrawMainBeam(double x1, double length, bool BreakBegin, bool BreakEnd, bool connector)
        {
            double xB = x1;
            double xE = x1 + length;

            if (BreakBegin)
                xB = xB + 0.2;
            if (BreakEnd)
                xE = xE - 0.2;

            var begPoint = new Rect(new Point(xB, MainColumnWidth), new Point(xE, -MainColumnWidth));
            SolidColorBrush brush = BlueBrush;
            if (connector)
                brush = BlueBrushDark;

            var pen = new Pen(Brushes.Black, 0.8);
            AddRectangle(begPoint, pen, brush);
        }

        /// <summary>
        /// Draws the uniform load on the main beam.
        /// </summary>
        private void DrawUniformOnBeam(
            double x1,
            int PocDil,
            double dilek,
            double length,
            double scale,
            double LoadBeg,
            double LoadEnd,
            double maxLoad,
            bool fromRight)
        {
            double dx = 0;
            Point? begPoint = null;
            Point? endPoint = null;
            Point posPoint = new Point();
            Point dirPoint = new Point();
            posPoint.Y = -LoadPosY;
            // When the start and end values are equal, every ordinate keeps this height.
            dirPoint.Y = -LoadBeg * scale - LoadPosY;
            for (int i = 1; i <= PocDil + 1; i++)
            {
                posPoint.X = dx + x1;
                dirPoint.X = dx + x1;
                // Point is a struct, so this keeps the top of the first ordinate and is not
                // changed by later edits of dirPoint.
                begPoint ??= dirPoint;

                if (i == PocDil + 1)
                    endPoint = dirPoint;

                {
                    if (!LoadBeg.IsEqual(LoadEnd, 1e-10))
                    {
                        // лінійна інтерполяцiя
                        double UD = (dx - 0) / length;
                        double DD = 1 - UD;
                        if (fromRight)
                        {
                            dirPoint.Y = ((UD * (-LoadEnd)) + (DD * (-LoadBeg))) * scale - LoadPosY;
                        }
                        else
                        {
                            dirPoint.Y = ((UD * (-LoadEnd)) + (DD * (-LoadBeg))) * scale - LoadPosY;
                        }
                    }
                }

                AddLine(posPoint, dirPoint, ArrowPen);
                if (fromRight)
                {
                    dx += dilek;
                }
                else
                {
                    dx += dilek;
                }

                // Zero segments still get ordinates and a closing line, but no arrowheads.
                if (!(LoadBeg.IsEqual(0, 1e-10) && LoadEnd.IsEqual(0, 1e-10)))
                {
                    if (uplift)
                    {
                        // With uplift, the arrowhead sits at the top of the ordinate with its
                        // barbs toward the baseline; otherwise it sits on the baseline with its
                        // barbs pointing away from it; either way its size is maxLoad times scale
                        // / 5, i.e. maxLength / HeightPict / 5.
                        AddArrowUplift(dirPoint, maxLoad * scale / 5);
                    }
                    else
                    {
                        AddArrow(posPoint, maxLoad * scale / 5, ArrowPen);
                    }
                }
            }

            // Closing line over the ordinate tops, which draws the sloped edge of a varying load.
            AddLine(begPoint.Value, endPoint.Value, DefaultPen);
        }

        /// <summary>
        /// Converts value to string using specified converter, converter parameter and using or not unit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="converter">The converter.</param>
        /// <param name="converterParameter">The converter parameter.</param>
        /// <param name="withUnit">if set to <c>true</c> [with unit].</param>
        /// <returns>Corverted string</returns>
        protected string ToString(
            double value,
            IValueConverter converter,
            object converterParameter = null,
            bool withUnit = false)
        {
            // Without a unit the converter result is cast directly, so a converter that returns no
            // string fails here.
            if (!withUnit)
                return (string)converter.Convert(value, typeof(string), converterParameter ?? "default",
                    System.Globalization.CultureInfo.CurrentUICulture);
            string valstr = converter.Convert(value, typeof(string), converterParameter ?? "default",
                System.Globalization.CultureInfo.CurrentUICulture) as string;
            // The unit text is obtained by converting 1 with the "signOnly" parameter, and it is
            // joined to the value with a space.
            var unit = converter.Convert(1d, typeof(string), "signOnly",
                    System.Globalization.CultureInfo.CurrentUICulture) as
                string;
            return string.Format("{0} {1}", valstr, unit);
        }

        /// <summary>
        /// Adds the arrow uplift.
        /// </summary>
        private void AddArrowUplift(Point begPoint, double v)
        {
            Point endPoint = new Point();
            endPoint.Y = begPoint.Y + v;
            endPoint.X = begPoint.X - v / 3;

            AddLine(begPoint, endPoint, ArrowPen);

            endPoint = new Point();
            endPoint.Y = begPoint.Y + v;
            endPoint.X = begPoint.X + v / 3;
            AddLine(begPoint, endPoint, ArrowPen);
        }

        /// <summary>
        /// Adds the arrow.
        /// </summary>
        private void AddArrow(Point begPoint, double v, Pen pen)
        {
            Point endPoint = new Point();
            endPoint.Y = begPoint.Y - v;
            endPoint.X = begPoint.X - v / 3;

            AddLine(begPoint, endPoint, pen);

            endPoint = new Point();
            endPoint.Y = begPoint.Y - v;
            endPoint.X = begPoint.X + v / 3;
            AddLine(begPoint, endPoint, pen);
        }

        /// <summary>
        /// Creates the dimension.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="pos">The position.</param>
        private Dimension2D CreateDimension(Point start, Point end, double offset, DimTextPosition pos, double value,
            Action<double> handler, bool hideDim = false, bool ignoreBound = false, bool error = false)
        {
            // Returns null when both ends share an X coordinate within 1e-10, so callers must
            // allow for a null result.
            if (start.X.IsEqual(end.X, 1e-10))
                return null;

            Binding bind = null;
            Brush dimColor = Brushes.Black;
            // A handler makes the dimension editable: the binding class sends each changed value
            // to the handler, and the text takes the dimensions colour.
            if (handler != null)
            {
                var bindingClass = new DimensionWSBindingClass { Value = value };

                bindingClass.PropertyChanged += (sender, e) => { handler(bindingClass.Value); };
                bind = new Binding("Value");
                bind.Converter = UnitConverters.GLConverter;
                bind.Source = bindingClass;
                dimColor = DimensionsBrush;
            }

            // Red overrides the editable colour.
            if (error)
                dimColor = Brushes.Red;

            var pen = new Pen(Brushes.Black, 0.4);
            return (Dimension2D)this.AddDimension(start, end, offset, false, pos, bind, null, FontSize,
                pen, dimColor, null, DimEndings.BothClosed, null, SceneItemRenderSpecification.None, "",
                true,
                ignoreBound);
        }

        /// <summary>
        /// 0 selects automatic scaling in DrawLineLoads.
        /// </summary>
        private double maxLoadValue;
        /// <summary>
        /// Divisor of maxLength giving the drawn height of the largest load; 25 by default, 15 in
        /// DXF and Print mode.
        /// </summary>
        private double HeightPict = 25;

        private const int FontSize = 11;
        private static readonly SolidColorBrush BlueBrush = new SolidColorBrush(Color.FromRgb(0x00, 0x80, 0xB0));
        private static readonly SolidColorBrush BlueBrushDark = new SolidColorBrush(Color.FromRgb(0x00, 0x50, 0x91));

        private static readonly SolidColorBrush DimensionsBrush = new SolidColorBrush(Color.FromRgb(0x00, 0x76, 0x9C));

        /// <summary>
        /// Overwritten by both constructors before Draw reads it.
        /// </summary>
        private double HeightCoeff = 25;

        /// <summary>
        /// Dimension binding class.
        /// </summary>
        private class DimensionWSBindingClass : INotifyPropertyChanged
        {
            public double Value
            {
                get => value;
                set
                {
                    // Exact comparison: setting the same value again raises no notification and
                    // calls no handler.
                    if (this.value == value)
                    {
                        return;
                    }

                    this.value = value;
                    RaisePropertyChanged("Value");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            private void RaisePropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            private double value;
        }
    }
}
