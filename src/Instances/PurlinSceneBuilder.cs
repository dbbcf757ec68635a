/*
 * Builds report drawings of a continuous purlin line: a bare support layout, a snow or snow-drift
 * load, wind uplift and pressure zones, and point loads. Each public Create…View method turns
 * SameSpanData or EavesData into LineLoadData or PointLoadData lists and hands them to a static
 * Create…Scene builder. It then passes the returned WindSnowScene to Plot2D, which wraps it in a
 * DrawingCanvas. The scene builders fill fresh member, support and node lists through
 * generateEndConditions or generateBaseEndConditions, and convert loads with generateLoad, before
 * constructing the scene. Nothing is kept between calls: every list is created per call and handed
 * into the scene.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Xaml;
using System.Windows.Controls;
using System.Windows;
using System.Resources;
using Pelvilor.Resources;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Common = Pelvilor.Common;
namespace Instances
{
    /// <summary>
    /// Holds no fields, and every method works only on its arguments, so one instance can serve any
    /// number of views and the static builders can be called without one.
    /// </summary>
    internal class PurlinSceneBuilder
    {
        /// <summary>
        /// Returns an int per system, and callers divide it by 30 with integer division before it
        /// is converted to the memberLineWidth double. So 400/30 gives 13, 500/30 gives 16 and
        /// 700/30 gives 23, with the fraction dropped before the conversion.
        /// </summary>
        public int GetSystemSpanLimit(SameSpanData calcData)
        {
            switch (calcData.System)
            {
                case TalvedexSystem.CS250_275:
                    return 400;
                case TalvedexSystem.CS350_275:
                    return 500;
                // ModZ and ModZ_2 share the same limit of 700, the largest of the cases.
                case TalvedexSystem.ModZ:
                    return 700;
                case TalvedexSystem.ModZ_2:
                    return 700;
                // Any other TalvedexSystem value falls back to the same 400 as CS250_275.
                default:
                    return 400;
            }
        }

        /// <summary>
        /// Draws the support layout alone, with no loads, as a Span view. Because it goes through
        /// CreateBaseScene and so generateBaseEndConditions, it gets the short per-system layout: 1
        /// span for CS250_275, 2 for CS350_275, 5 for ModZ and 4 for ModZ_2, rather than the longer
        /// one the load views draw.
        /// </summary>
        public UIElement CreateSameSpanView(SameSpanData calcData)
        {
            // Span and beam length both take BayLength, and no length handler is attached. The
            // positional flags bind to isUniformSnow true, isWindComponent false, heightOffset 0,
            // isLateralRestraint true and shiftDimension true. The last argument is the truncated
            // line width, for example 23 for ModZ.
            return Plot2D(CreateBaseScene(ViewState.Span,
                                                      calcData.System,
                                                      calcData.BayLength,
                                                      calcData.BayLength,
                                                      null,
                                                      true,
                                                      false,
                                                      0,
                                                      true, true, GetSystemSpanLimit(calcData) / 30));
         }

        /// <summary>
        /// Draws a single eaves purlin member, BeamLength long, between a wall at 0 and a rigid
        /// section at BeamLength. The EavesPurlin state makes generateBaseEndConditions skip its
        /// system switch, so the fixed CS250_275 passed here does not change the picture.
        /// </summary>
        public UIElement CreateEavesView(EavesData calcData)
        {
            // No memberLineWidth is given, so the default of 1 applies instead of the span-limit
            // width the other views pass.
            return Plot2D(CreateBaseScene(ViewState.EavesPurlin,
                                                      TalvedexSystem.CS250_275,
                                                      calcData.BeamLength,
                                                      calcData.BeamLength,
                                                      null,
                                                      true, false,
                                                      0,
                                                      true, true));
        }
        /// <summary>
        /// Draws the snow load along the whole line of bays, either flat or with a drift segment
        /// first, on the long Span layout from generateEndConditions.
        /// </summary>
        public UIElement CreateSnowDriftView(SameSpanData calcData)
        {
            // Each entry is one consecutive load segment. Only its Length is given, and there is
            // no start position, so list order decides where a segment falls.
            var loadsLineUniform = new List<LineLoadData>();

            // The total loaded length is BayLength × (5 + midCoef). This equals the running member
            // length of the Span layout in generateEndConditions: 6.2 spans for CS250_275,
            // CS350_275 and ModZ_2, and 6.1 for ModZ, hence the 1.1 override. With BayLength 6 the
            // total is 37.2, or 36.6 for ModZ.
            double midCoef = 1.2;
            if (calcData.System == TalvedexSystem.ModZ)
                midCoef = 1.1;
            // With a drift, the line is split in two. The first segment runs from the drift value
            // to the regular snow load, and the rest stays flat at the snow load.
            if (calcData.IsSnowDrifts)
            {
                // Drift segment: it starts at SnowDrifts.Value, ends at SnowLoad and is
                // SnowDrifts.Length long. Dimension is true only on this segment of the two, the
                // one whose length comes straight from the input.
                loadsLineUniform.Add(new LineLoadData()
                {
                    ValueBeg = calcData.SnowDrifts.Value,
                    ValueEnd = calcData.SnowLoad,
                    Handler = null,
                    Length = calcData.SnowDrifts.Length,
                    Dimension = true,
                    HandlerLength = null
                });
                // The remainder takes the rest of the total, so both segments together cover it
                // exactly. With BayLength 6 on CS350_275 and a drift length of 2.5, this gives
                // 37.2 − 2.5 = 34.7. HandlerLength is not set here, unlike on the drift segment.
                loadsLineUniform.Add(new LineLoadData()
                {
                    ValueBeg = calcData.SnowLoad,
                    ValueEnd = calcData.SnowLoad,
                    Handler = null,
                    Length = calcData.BayLength * 5 + calcData.BayLength * midCoef - (calcData.SnowDrifts.Length),
                    Dimension = false
                });
            }
            else
            {
                // Without a drift, one uniform segment covers the full total. Dimension and
                // HandlerLength keep their defaults.
                loadsLineUniform.Add(new LineLoadData()
                {
                    ValueBeg = calcData.SnowLoad,
                    ValueEnd = calcData.SnowLoad,
                    Handler = null,
                    Length = calcData.BayLength * 5 + calcData.BayLength * midCoef
                });
            }

            // isUniformSnow and isWindComponent are both false, heightOffset is 0 and
            // shiftDimension is true, with the truncated span-limit width as memberLineWidth.
            // Because the view state is Span, CreateSnowLoadScene also passes true in its
            // viewState == ViewState.Span slot.
            return Plot2D(CreateSnowLoadScene(ViewState.Span,
                                                      calcData.System,
                                                      calcData.BayLength,
                                                      calcData.BayLength,
                                                      null,
                                                      loadsLineUniform,
                                                      false, false,
                                                      0,
                                                      true, GetSystemSpanLimit(calcData) / 30));
        }

        /// <summary>
        /// Shared last step of every public view: it takes a finished scene and returns a canvas
        /// set to the Report render type. Every Dimension2D item in the scene has IgnoreBound set
        /// to false first, whatever the scene builder left there.
        /// </summary>
        private static DrawingCanvas Plot2D(WindSnowScene scene)
        {
            // OfType keeps only the Dimension2D items of scene.Items. The loop changes those items
            // in place, and the same scene object then goes into the canvas.
            foreach (var it in scene.Items.OfType<Dimension2D>())
                it.IgnoreBound = false;
           
            // The canvas is created after the loop, so it receives the items already adjusted.
            var drawCanvas = new DrawingCanvas()
            {
                Scene2D = scene,
                RenderType = RenderType.Report
            };

           

            return drawCanvas;
            
            
        }

        /// <summary>
        /// Picks which uplift zone set to draw. The second set is used only when the second uplift
        /// zone list exists and only the second wind calculation is enabled. In every other case
        /// the first set is shown.
        /// </summary>
        public UIElement CreateUpliftView(SameSpanData calcData)
        {
            var show = true;
            // The null check looks at the second uplift list, which must be present to allow the
            // switch.
            if (calcData.WindZonesUplift2 != null)
                if (!calcData.CalculateWindLoad && calcData.CalculateWindLoad2)
                    show = false;

            // isUplift true and isUniform false go to the zone builder. Both ternaries test the
            // same show flag, so the zone list and its zone count always come from the same set.
            return getGraphWindZones(calcData, show ? calcData.WindZonesUplift : calcData.WindZonesUplift2, show ? calcData.NumberOfWindZonesUplift : calcData.NumberOfWindZonesUplift2, true, false);

        }
        /// <summary>
        /// Applies the same selection rule as CreateUpliftView to the pressure lists. The second
        /// set is drawn only when WindZonesPressure2 is non-null, the first wind calculation is off
        /// and the second is on.
        /// </summary>
        public UIElement CreatePressureView(SameSpanData calcData)
        {
            var show = true;
            if (calcData.WindZonesPressure2 != null)
                if (!calcData.CalculateWindLoad && calcData.CalculateWindLoad2)
                    show = false;

            // isUplift is false here. isUniform is the negation of IsLoadForces, so the pressure
            // zones are drawn as uniform only when IsLoadForces is false.
            return getGraphWindZones(calcData, show ? calcData.WindZonesPressure : calcData.WindZonesPressure2, show ? calcData.NumberOfWindZonesPressure : calcData.NumberOfWindZonesPressure2, false, !calcData.IsLoadForces);

        }
        /// <summary>
        /// Draws the point loads from calcData.LoadForces on the long Span layout. Each LoadForce
        /// becomes one PointLoadData, but generateLoad later keeps only the first load for each
        /// Index, so forces that share an Index appear once.
        /// </summary>
        public UIElement CreateLoadForceView(SameSpanData calcData)
        {
            var pointLoad = new List<PointLoadData>();
            // Loads are built in LoadForces order, and that order decides which force survives
            // when several share an Index. A null LoadForces throws at Count.
            for (int i = 0; i < calcData.LoadForces.Count; i++)
            {
                var loadForce = calcData.LoadForces[i];

                // Position is filled from DistanceToPrevious and Handler is null. Dimension and
                // HandlerLength are not set and keep their defaults.
                pointLoad.Add(new PointLoadData()
                {
                    Value = loadForce.Value,
                    Value2 = loadForce.Value2,
                    Handler = null,
                    Index = loadForce.Index,
                    Position = loadForce.DistanceToPrevious,
                    BayIndex = loadForce.BayIndex,
                });
            }

            // The arguments bind to isUniformSnow true, isWindComponent false, heightOffset 0,
            // isLateralRestraint false and shiftDimension true, plus the truncated span-limit
            // width. isLateralRestraint false here overrides the builder's default of true.
            return Plot2D(CreatePointLoadScene(ViewState.Span,
                                                      calcData.System,
                                                      calcData.BayLength,
                                                      calcData.BayLength,
                                                      null,
                                                      pointLoad,
                                                      true,
                                                      false,
                                                      0,
                                                      false,
                                                      true,
                                                      GetSystemSpanLimit(calcData) / 30));
        }

        /// <summary>
        /// Turns a list of wind zones into consecutive line-load segments over the full loaded
        /// length. Only the first numberOfWindZones entries are used. Each but the last keeps its
        /// own Length, and the last takes whatever is left of the total, so the segment lengths add
        /// up to BayLength × (5 + midCoef).
        /// </summary>
        private UIElement getGraphWindZones(SameSpanData calcData, List<WindZone> windZones, int numberOfWindZones, bool isUplift, bool isUniform)
        {
            // Filled in zone order. generateLoad copies the segments into scene line loads in the
            // same order.
            var loadsLine = new List<LineLoadData>();

            // This is the same total as in the snow drift view and matches the Span layout: 6.2
            // spans, or 6.1 for ModZ. For BayLength 5 on ModZ, restLength starts at 25 + 5.5 =
            // 30.5.
            double midCoef = 1.2;
            if (calcData.System == TalvedexSystem.ModZ)
                midCoef = 1.1;
            double restLength = calcData.BayLength * 5 + calcData.BayLength * midCoef;

            // The loop stops one short of the smaller of the list size and the requested count,
            // which leaves that last zone for the remainder. With 4 zones and numberOfWindZones 3,
            // i runs over 0 and 1. With numberOfWindZones 1 the loop does not run, and a single
            // segment covers everything.
            for (int i = 0; i < windZones.Count - 1 && i < numberOfWindZones - 1; i++)
            {
                var zone = windZones[i];
                loadsLine.Add(new LineLoadData()
                {
                    ValueBeg = zone.Value,
                    ValueEnd = zone.Value,
                    Handler = null,
                    Length = zone.Length,
                    HandlerLength = null,
                    Dimension = true
                });
                // restLength ends as the total minus the lengths of the zones already drawn. With
                // a total of 30.5 and zones of 2 and 4, it becomes 24.5.
                restLength -= zone.Length;
            }

            // The index is min(Count − 1, numberOfWindZones − 1), so a count above the list size
            // falls back to the list's last zone. An empty list or a count of zero gives index −1,
            // which throws ArgumentOutOfRangeException from the List indexer.
            var lastZone = windZones[Math.Min(windZones.Count - 1, numberOfWindZones - 1)];
            // The final segment uses the zone's own Value but not its own Length. Dimension is
            // false here, while every earlier zone segment has it set to true.
            loadsLine.Add(new LineLoadData()
            {
                ValueBeg = lastZone.Value,
                ValueEnd = lastZone.Value,
                Handler = null,
                Length = restLength,
                HandlerLength = null,
                Dimension = false
            });

            // Zone scenes always use the Span view state. isUplift and isUniform pass straight
            // through, shiftDimension is true and the line width is the truncated span limit.
            return Plot2D(CreateZoneScene(ViewState.Span,
                            calcData.System,
                            calcData.BayLength,
                            calcData.BayLength,
                            null,
                            loadsLine,
                            isUplift,
                            isUniform,
                            true,
                            GetSystemSpanLimit(calcData) / 30));
        }

        /// <summary>
        /// Builds a scene with members, supports and nodes only. No load lists are created, and it
        /// calls a different WindSnowScene constructor from the load builders. The layout comes
        /// from generateBaseEndConditions, which for the Span state draws fewer bays than
        /// generateEndConditions.
        /// </summary>
        internal static WindSnowScene CreateBaseScene(ViewState viewState,
                                                                  TalvedexSystem talvedexSystem,
                                                                  double span,
                                                                  double beamLength,
                                                                  Action<double> handlerBeamLength,
                                                                  bool isUniformSnow = true,
                                                                  bool isWindComponent = false,
                                                                  double heightOffset = 0,
                                                                  bool isLateralRestraint = true,
                                                                  bool shiftDimension=true,
                                                                  double memberLineWidth=1)
        {
            // The lists are fresh on each call. generateBaseEndConditions appends to them and the
            // scene receives them directly, so no two scenes share a list.
            var memberList = new List<WindSnowScene.MemberInfo>();
            var supportList = new List<WindSnowScene.SupportInfo>();
            var nodeList = new List<WindSnowScene.SupportNodeInfo>();

            // The handler is attached to the second support of each layout drawn; each caller in
            // this class passes null.
            generateBaseEndConditions(viewState, talvedexSystem, span, beamLength, handlerBeamLength, memberList, supportList, nodeList, isWindComponent,shiftDimension);

            // After the three lists and the span come isUniformSnow, isWindComponent, a fixed
            // true, the view state, heightOffset and memberLineWidth.
            return new WindSnowScene(memberList,
                                      span,
                                      supportList,
                                      nodeList,

                                      isUniformSnow,
                                      isWindComponent,
                                      true,
                                      viewState,
                                      heightOffset,
                                      memberLineWidth);
        }

        /// <summary>
        /// Builds a wind zone scene: the layout from generateEndConditions and the zone segments
        /// from generateLoad, with no point loads.
        /// </summary>
        internal static WindSnowScene CreateZoneScene(ViewState viewState,
                                                              TalvedexSystem talvedexSystem,
                                                              double span,
                                                              double beamLength,
                                                              Action<double> handlerBeamLength,
                                                              List<LineLoadData> loadsLine,
                                                              bool isUplift,
                                                              bool isUniform,
                                                              bool shiftDimension = true,
                                                              double memberLineWidth = 1)
        {
            // Five fresh lists per call. The point list stays empty because generateLoad receives
            // null for point loads, yet it is still passed to the scene.
            var loadLineList = new List<WindSnowScene.LineLoad>();
            var loadPointList = new List<WindSnowScene.PointLoad>();
            var memberList = new List<WindSnowScene.MemberInfo>();
            var supportList = new List<WindSnowScene.SupportInfo>();
            var nodeList = new List<WindSnowScene.SupportNodeInfo>();

            generateEndConditions(viewState, talvedexSystem, span, beamLength, handlerBeamLength, memberList, supportList, nodeList, shiftDimension, false);
            generateLoad(loadsLine, null, loadLineList, loadPointList, shiftDimension);
            // isUplift appears twice: once as given and once negated, in the slot where the snow
            // and point builders pass whether the view is Span. heightOffset is fixed at 0, and
            // the flag after the point list is false.
            return new WindSnowScene(loadLineList,
                                      loadPointList,
                                      false,
                                      memberList,
                                      span,
                                      supportList,
                                      nodeList,
                                      isUplift,
                                      isUniform,
                                      false,
                                      !isUplift,
                                      viewState,
                                      0,
                                      memberLineWidth);
        }

        /// <summary>
        /// Builds a snow scene. generateEndConditions draws the layout and generateLoad converts
        /// the segments from CreateSnowDriftView; the scene gets an empty point-load list.
        /// </summary>
        internal static WindSnowScene CreateSnowLoadScene(ViewState viewState,
                                                              TalvedexSystem talvedexSystem,
                                                              double span,
                                                              double beamLength,
                                                              Action<double> handlerBeamLength,
                                                              List<LineLoadData> loadsLine,
                                                              bool isUniformSnow = false,
                                                              bool isWindComponent = false,
                                                              double heightOffset = 0,
                                                              bool shiftDimension = true,
                                                              double memberLineWidth = 1)
        {
            var loadLineList = new List<WindSnowScene.LineLoad>();
            var loadPointList = new List<WindSnowScene.PointLoad>();
            var memberList = new List<WindSnowScene.MemberInfo>();
            var supportList = new List<WindSnowScene.SupportInfo>();
            var nodeList = new List<WindSnowScene.SupportNodeInfo>();

            // isWindComponent and shiftDimension are read only in the DoubleSpan branch. For Span
            // and EavesPurlin the layout does not depend on them.
            generateEndConditions(viewState, talvedexSystem, span, beamLength, handlerBeamLength, memberList, supportList, nodeList, isWindComponent, shiftDimension);
            generateLoad(loadsLine, null, loadLineList, loadPointList, shiftDimension);
            // Unlike the zone builder, the uplift argument is fixed at false, and the Span flag is
            // derived from viewState rather than from a load flag.
            return new WindSnowScene(loadLineList,
                                      loadPointList,
                                      false,
                                      memberList,
                                      span,
                                      supportList,
                                      nodeList,
                                      false,
                                      isUniformSnow, isWindComponent, viewState == ViewState.Span,
                                      viewState,

                                      heightOffset,
                                      memberLineWidth);
        }

        /// <summary>
        /// Builds a point-load scene. It differs from the snow builder by converting PointLoadData
        /// instead of line segments, and by passing isLateralRestraint on to the scene.
        /// </summary>
        internal static WindSnowScene CreatePointLoadScene(ViewState viewState,
                                                              TalvedexSystem talvedexSystem,
                                                              double span,
                                                            double beamLength,
                                                              Action<double> handlerBeamLength,
                                                              List<PointLoadData> loadLine,
                                                              bool isUniformSnow = true,
                                                              bool isWindComponent = false,
                                                              double heightOffset = 0,
                                                              bool isLateralRestraint = true,
                                                              bool shiftDimension = true,
                                                              double memberLineWidth = 1)
        {
            var loadLineList = new List<WindSnowScene.LineLoad>();
            var loadPointList = new List<WindSnowScene.PointLoad>();
            var memberList = new List<WindSnowScene.MemberInfo>();
            var supportList = new List<WindSnowScene.SupportInfo>();
            var nodeList = new List<WindSnowScene.SupportNodeInfo>();

            generateEndConditions(viewState, talvedexSystem, span, beamLength, handlerBeamLength, memberList, supportList, nodeList, isWindComponent, shiftDimension);
            // Null is passed for line loads, so the line list given to the scene stays empty.
            generateLoad(null, loadLine, loadLineList, loadPointList, shiftDimension);
            // isLateralRestraint goes into the slot that the other load builders fill with a fixed
            // false.
            return new WindSnowScene(loadLineList,
                                      loadPointList,
                                      isLateralRestraint,
                                       memberList,
                                       span,
                                       supportList,
                                       nodeList,
                                       false,
                                       isUniformSnow,
                                       isWindComponent,
                                       viewState == ViewState.Span,
                                       viewState,
                                       heightOffset,
                                       memberLineWidth);
        }

        /// <summary>
        /// Converts load descriptions into scene load items by appending to the given lists. Either
        /// input may be null, and its output list is then left unchanged. Line loads are copied one
        /// for one in order, while point loads are reduced to one per Index.
        /// </summary>
        static void generateLoad(IEnumerable<LineLoadData> loadsLine, IEnumerable<PointLoadData> loadsPoint, IList<WindSnowScene.LineLoad> loadLineList, IList<WindSnowScene.PointLoad> loadPointList, bool shiftDimension)
        {
            // Each segment's Length is stored as EndPos as it is; no running sum is built here, so
            // list order is all that separates the segments.
            if (loadsLine != null)
                foreach (var ln in loadsLine)
                    loadLineList.Add(new WindSnowScene.LineLoad()
                    {
                        BegValue = ln.ValueBeg,
                        EndValue = ln.ValueEnd,
                        EndPos = ln.Length,
                        Handler = ln.Handler,
                        HandlerLength  = ln.HandlerLength,
                        Dimension = ln.Dimension
                    });
            if (loadsPoint != null)
            {
                // GroupBy keeps groups in the order each Index first appears, and items within a
                // group in source order. ToList builds all the groups before any load is added.
                // Loads with Index 2, 0, 2 give two groups: 2 first, then 0.
                foreach (var ln in loadsPoint.GroupBy(ld => ld.Index).ToList())
                {
                   
                    // The break after the first Add keeps only the first load of each group. With
                    // Index 2, 0, 2 the second Index-2 load is dropped, and two point loads
                    // result.
                    foreach (var m in ln)
                    {
                        // Every field, including Handler, HandlerLength and BayIndex, is copied as
                        // it is.
                        loadPointList.Add(new WindSnowScene.PointLoad()
                        {
                            Index = m.Index,
                            Value = m.Value,
                            Value2 = m.Value2,
                            Position = m.Position,
                            Handler = m.Handler,
                            HandlerLength = m.HandlerLength,
                            Dimension = m.Dimension,
                            BayIndex = m.BayIndex
                            
                        }); break;
                    }
                }
            }



        }

        /// <summary>
        /// Fills the member, support and node lists for the layout used by load scenes. EavesPurlin
        /// gives one member, and DoubleSpan gives two spans with an optional 0.2·span extra member.
        /// Any other state picks a six-bay pattern by system whose members reach 6.1 or 6.2 spans,
        /// the same length the snow and wind views load; a system outside the switch adds nothing.
        /// </summary>
        private static void generateEndConditions(ViewState viewState, TalvedexSystem talvedexSystem, double span, double beamLength, Action<double> handlerBeamLength, IList<WindSnowScene.MemberInfo> memberList, IList<WindSnowScene.SupportInfo> supportList, IList<WindSnowScene.SupportNodeInfo> nodeList, bool isWindComponent=false,bool shiftDimension=false)
        {
            // Eaves layout: one member of length span between a wall at 0 and a rigid section at
            // span, with two labelled nodes. The system is not read in this branch.
            if (viewState == ViewState.EavesPurlin)
            {
                memberList.Add(new WindSnowScene.MemberInfo()
                {
                    Length = span
                });

                supportList.Add(new WindSnowScene.SupportInfo()
                {
                    Position = 0,
                    Support = WindSnowScene.SupportDraw. Wall
                });
                // The length handler sits on the rigid section at span, not on the wall.
                supportList.Add(new WindSnowScene.SupportInfo()
                {
                    Position = span,
                    Support = WindSnowScene.SupportDraw. RigidSection,
                    Handler = handlerBeamLength
                });
                // Both nodes in this branch use TopLeft alignment.
                nodeList.Add(new WindSnowScene.SupportNodeInfo()
                {
                    Position = 0,
                    Name = "11/899",
                    Alignment = Common.Scene.Alignment.TopLeft
                });
                nodeList.Add(new WindSnowScene.SupportNodeInfo()
                {
                    Position = span,
                    Name = "11/902",
                    Alignment = Common.Scene.Alignment.TopLeft
                });
            }
            else if (viewState == ViewState.DoubleSpan)
            {
                // offset is a fraction of span. At 0.2 the supports start after a leading 0.2·span
                // member, and at 0 they start at the origin. Only the wind-component arrangement
                // uses it.
                var offset = 0.2;
                // The wind-component order puts beamLength first and span second, and the other
                // order reverses them. Neither arrangement adds nodes.
                if (isWindComponent)
                {
                    // The leading member and the 0.2 offset go together. Without shiftDimension
                    // the member is skipped and offset drops to 0, so the first support still sits
                    // where the members begin.
                    if (shiftDimension)
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2
                        });
                    else
                        offset = 0;
                    memberList.Add(new WindSnowScene.MemberInfo()
                    {
                        Length = beamLength
                    });
                    memberList.Add(new WindSnowScene.MemberInfo()
                    {
                        Length = span
                    });
                    // With span 6, beamLength 5 and shiftDimension, supports fall at 1.2, 6.2 and
                    // 12.2. Without shiftDimension they fall at 0, 5 and 11.
                    supportList.Add(new WindSnowScene.SupportInfo()
                    {
                        Position = span * offset,
                        Support = WindSnowScene.SupportDraw.Wall
                    });
                    supportList.Add(new WindSnowScene.SupportInfo()
                    {
                        Position = span * offset + beamLength,
                        Support = WindSnowScene.SupportDraw. RigidSection,
                        Handler = handlerBeamLength
                    });
                    supportList.Add(new WindSnowScene.SupportInfo()
                    {
                        Position = span * offset + span +  beamLength,
                        Support = WindSnowScene.SupportDraw. RigidSection
                    });
                }
                else
                {
                    // Non-wind order: span then beamLength, with supports at 0, span and span +
                    // beamLength. With span 6 and beamLength 5 that is 0, 6 and 11.
                    memberList.Add(new WindSnowScene.MemberInfo()
                    {
                        Length = span
                    });
                    memberList.Add(new WindSnowScene.MemberInfo()
                    {
                        Length = beamLength
                    });
                    // Here the 0.2·span member is added after the two spans instead of before
                    // them, and the supports get no offset.
                    if(shiftDimension)
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span*0.2
                        });
                    supportList.Add(new WindSnowScene.SupportInfo()
                    {
                        Position = 0,
                        Support = WindSnowScene.SupportDraw. Wall
                    });
                    supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span ,
                        Support = WindSnowScene.SupportDraw. RigidSection,
                        Handler = handlerBeamLength
                    });
                    supportList.Add(new WindSnowScene.SupportInfo()
                   {
                       Position = span + beamLength,
                       Support = WindSnowScene.SupportDraw. RigidSection
                   });
                }
            }
            else
            {
                // Span layouts: seven supports at 0 to 6·span for each listed system, with the
                // members split differently per system. Member lengths sum to 6.2·span, except for
                // ModZ at 6.1·span. A system outside the four cases adds nothing to any list.
                switch (talvedexSystem)
                {
                    case TalvedexSystem.CS250_275:
                        // CS250_275: six full-span members with break flags at each joint between
                        // them, then a 0.2·span tail, for 6.2·span in all. The first member has
                        // only BreakEnd and the tail only BreakBegin, so the outer ends carry no
                        // break.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span,
                            BreakEnd=true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span,
                            BreakEnd = true,
                            BreakBegin=true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span,
                            BreakEnd = true,
                            BreakBegin = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span,
                            BreakEnd = true,
                            BreakBegin = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span,
                            BreakEnd = true,
                            BreakBegin = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span,
                            BreakEnd = true,
                            BreakBegin = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span*0.2,
                             BreakBegin=true
                        });
                        // A wall at 0, then rigid sections at each multiple of span. Only the one
                        // at span gets the length handler.
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = 0,
                            Support = WindSnowScene.SupportDraw. Wall
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span,
                            Support = WindSnowScene.SupportDraw. RigidSection,
                            Handler = handlerBeamLength
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 2,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 3,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 4,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 5,
                            Support = WindSnowScene.SupportDraw. RigidSection

                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 6,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        // Nodes: one at 0, then two at each support from span to 6·span, aligned
                        // TopRight and TopCenter, 13 in all. The labels are fixed strings, and the
                        // same strings reappear in the other systems' node lists.
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = 0,
                            Name = "11/899",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span,
                            Name = "11/902",
                            Alignment = Common.Scene.Alignment.TopRight
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span,
                            Name = "11/905",
                            Alignment = Common.Scene.Alignment.TopCenter
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 2,
                            Name = "11/908",
                            Alignment = Common.Scene.Alignment.TopRight
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 2,
                            Name = "15/535",
                            Alignment = Common.Scene.Alignment.TopCenter
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 3,
                            Name = "15/538",
                            Alignment = Common.Scene.Alignment.TopRight
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 3,
                            Name = "15/541",
                            Alignment = Common.Scene.Alignment.TopCenter
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 4,
                            Name = "15/544",
                            Alignment = Common.Scene.Alignment.TopRight
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 4,
                            Name = "15/547",
                            Alignment = Common.Scene.Alignment.TopCenter
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 5,
                            Name = "15/550",
                            Alignment = Common.Scene.Alignment.TopRight
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 5,
                            Name = "15/555",
                            Alignment = Common.Scene.Alignment.TopCenter
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 6,
                            Name = "15/560",
                            Alignment = Common.Scene.Alignment.TopRight
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 6,
                            Name = "15/565",
                            Alignment = Common.Scene.Alignment.TopCenter
                        });
                        break;
                    case TalvedexSystem.CS350_275:
                        // CS350_275: running member ends are 0.9, 1.1, 2.0, 2.9, 3.1, 4.0, 4.9,
                        // 5.1, 6.0 and 6.2 spans. The 0.2·span connectors straddle the supports at
                        // 1, 3 and 5 spans, while BreakEnd/BreakBegin pairs meet at 2, 4 and 6
                        // spans.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.9
                        });
                        // This connector runs from 0.9 to 1.1 spans, centred on the support at
                        // span.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.9,
                            BreakEnd = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.9,
                            BreakBegin = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.9,
                            BreakEnd = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.9,
                            BreakBegin = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.9,
                            BreakEnd = true
                        });
                        // Last piece: a 0.2·span tail with BreakBegin after the break at 6 spans,
                        // bringing the total to 6.2.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            BreakBegin = true
                        });
                        // The same seven supports as CS250_275.
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = 0,
                            Support = WindSnowScene.SupportDraw. Wall
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span,
                            Support = WindSnowScene.SupportDraw. RigidSection,
                            Handler = handlerBeamLength
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 2,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 3,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 4,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 5,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 6,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        // Ten nodes: single TopLeft labels at 0, 1, 3 and 5 spans, where the wall
                        // or a connector sits. TopRight/TopCenter pairs sit at 2, 4 and 6 spans,
                        // where break pairs meet.
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = 0,
                            Name = "11/899",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span,
                            Name = "11/902",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 2,
                            Name = "11/905",
                            Alignment = Common.Scene.Alignment.TopRight

                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 2,
                            Name = "11/908",
                            Alignment = Common.Scene.Alignment.TopCenter
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 3,
                            Name = "15/535",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 4,
                            Name = "15/538",
                            Alignment = Common.Scene.Alignment.TopRight
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 4,
                            Name = "15/541",
                            Alignment = Common.Scene.Alignment.TopCenter
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 5,
                            Name = "15/544",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 6,
                            Name = "15/547",
                            Alignment = Common.Scene.Alignment.TopRight
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 6,
                            Name = "15/550",
                            Alignment = Common.Scene.Alignment.TopCenter
                        });
                        break;
                    case TalvedexSystem.ModZ:
                        // ModZ: a 0.9·span first piece, then 0.2·span connectors alternating with
                        // 0.8·span pieces, with running ends 0.9, 1.1, 1.9, 2.1 and so on up to
                        // 5.9 and 6.1. Each connector straddles a support from span to 6·span, and
                        // the last one ends the line at 6.1 spans, matching the 1.1 midCoef.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.9
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.8
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.8
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.8
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.8
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.8
                        });
                        // Final connector, from 5.9 to 6.1 spans, around the support at 6·span; no
                        // piece follows it.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        // Seven supports, 0 to 6·span, as in the other systems.
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = 0,
                            Support = WindSnowScene.SupportDraw. Wall
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span,
                            Support = WindSnowScene.SupportDraw. RigidSection,
                            Handler = handlerBeamLength
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 2,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 3,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 4,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 5,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 6,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        // One TopLeft node per support, seven in all, with no paired labels.
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = 0,
                            Name = "11/899",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span,
                            Name = "11/902",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 2,
                            Name = "11/905",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 3,
                            Name = "11/908",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 4,
                            Name = "15/535",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 5,
                            Name = "15/538",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 6,
                            Name = "15/541",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        break;
                    case TalvedexSystem.ModZ_2:
                        // ModZ_2: no connector or break flags. Running ends are 0.85, 1.3, 1.85,
                        // 2.15, 2.85, 3.15, 3.85, 4.15, 4.85, 5.15, 5.85 and 6.2 spans. The
                        // 0.3·span pieces straddle the supports at 2, 3, 4 and 5 spans.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.85
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.45
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.55
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.3
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.7
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.3
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.7
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.3
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.7
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.3
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.7
                        });
                        // The closing 0.35·span piece runs from 5.85 to 6.2 spans, over the
                        // support at 6·span. It brings the total to 6.2 spans, as for CS250_275
                        // and CS350_275.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.35
                        });
                        // Seven supports again; only the one at span carries the handler.
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = 0,
                            Support = WindSnowScene.SupportDraw. Wall
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span,
                            Support = WindSnowScene.SupportDraw. RigidSection,
                            Handler = handlerBeamLength
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 2,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 3,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 4,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 5,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 6,
                            Support = WindSnowScene.SupportDraw. RigidSection
                        });

                        // One TopLeft node per support, with the same seven labels as ModZ.
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = 0,
                            Name = "11/899",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span,
                            Name = "11/902",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 2,
                            Name = "11/905",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 3,
                            Name = "11/908",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 4,
                            Name = "15/535",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 5,
                            Name = "15/538",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 6,
                            Name = "15/541",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        break;

                }

            }
        }

        /// <summary>
        /// Fills the same lists for the load-free support drawing. The EavesPurlin and DoubleSpan
        /// branches build the same items as in generateEndConditions. For other states each system
        /// gets a shorter layout: 1 span for CS250_275, 2 for CS350_275, 5 for ModZ and 4 for
        /// ModZ_2, each ending on its last support with no tail.
        /// </summary>
        private static void generateBaseEndConditions(ViewState viewState, TalvedexSystem talvedexSystem, double span, double beamLength, Action<double> handlerBeamLength, IList<WindSnowScene.MemberInfo> memberList, IList<WindSnowScene.SupportInfo> supportList, IList<WindSnowScene.SupportNodeInfo> nodeList, bool isWindComponent = false, bool shiftDimension = false)
        {
            // The same eaves layout as the load-scene version: one member, a wall and a rigid
            // section, and two TopLeft nodes.
            if (viewState == ViewState.EavesPurlin)
            {
                memberList.Add(new WindSnowScene.MemberInfo()
                {
                    Length = span
                });

                supportList.Add(new WindSnowScene.SupportInfo()
                {
                    Position = 0,
                    Support = WindSnowScene.SupportDraw.Wall
                });
                supportList.Add(new WindSnowScene.SupportInfo()
                {
                    Position = span,
                    Support = WindSnowScene.SupportDraw.RigidSection,
                    Handler = handlerBeamLength
                });
                nodeList.Add(new WindSnowScene.SupportNodeInfo()
                {
                    Position = 0,
                    Name = "11/899",
                    Alignment = Common.Scene.Alignment.TopLeft
                });
                nodeList.Add(new WindSnowScene.SupportNodeInfo()
                {
                    Position = span,
                    Name = "11/902",
                    Alignment = Common.Scene.Alignment.TopLeft
                });
            }
            else if (viewState == ViewState.DoubleSpan)
            {
                // The same DoubleSpan rule as in generateEndConditions: offset 0.2 with a leading
                // member only for the wind arrangement with shiftDimension, otherwise 0.
                var offset = 0.2;
                if (isWindComponent)
                {
                    if (shiftDimension)
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2
                        });
                    else
                        offset = 0;
                    memberList.Add(new WindSnowScene.MemberInfo()
                    {
                        Length = beamLength
                    });
                    memberList.Add(new WindSnowScene.MemberInfo()
                    {
                        Length = span
                    });
                    supportList.Add(new WindSnowScene.SupportInfo()
                    {
                        Position = span * offset,
                        Support = WindSnowScene.SupportDraw.Wall
                    });
                    supportList.Add(new WindSnowScene.SupportInfo()
                    {
                        Position = span * offset + beamLength,
                        Support = WindSnowScene.SupportDraw.RigidSection,
                        Handler = handlerBeamLength
                    });
                    supportList.Add(new WindSnowScene.SupportInfo()
                    {
                        Position = span * offset + span + beamLength,
                        Support = WindSnowScene.SupportDraw.RigidSection
                    });
                }
                else
                {
                    memberList.Add(new WindSnowScene.MemberInfo()
                    {
                        Length = span
                    });
                    memberList.Add(new WindSnowScene.MemberInfo()
                    {
                        Length = beamLength
                    });
                    if (shiftDimension)
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2
                        });
                    supportList.Add(new WindSnowScene.SupportInfo()
                    {
                        Position = 0,
                        Support = WindSnowScene.SupportDraw.Wall
                    });
                    supportList.Add(new WindSnowScene.SupportInfo()
                    {
                        Position = span,
                        Support = WindSnowScene.SupportDraw.RigidSection,
                        Handler = handlerBeamLength
                    });
                    supportList.Add(new WindSnowScene.SupportInfo()
                    {
                        Position = span + beamLength,
                        Support = WindSnowScene.SupportDraw.RigidSection
                    });
                }
            }
            else
            {
                // A system outside the four cases leaves all three lists empty.
                switch (talvedexSystem)
                {
                    case TalvedexSystem.CS250_275:
                        // CS250_275: a single span from wall to rigid section, with BreakEnd set
                        // to false rather than the break flags of the six-bay version.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span,
                            BreakEnd = false
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = 0,
                            Support = WindSnowScene.SupportDraw.Wall
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span,
                            Support = WindSnowScene.SupportDraw.RigidSection,
                            Handler = handlerBeamLength
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = 0,
                            Name = "11/899",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span,
                            Name = "11/902",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        break;
                    case TalvedexSystem.CS350_275:
                        // CS350_275: pieces of 0.9·span, a 0.2·span connector and 0.9·span, with
                        // running ends 0.9, 1.1 and 2.0. The connector straddles the middle
                        // support, and the line ends on the support at 2·span.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.9
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.9,
                            BreakEnd = false
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = 0,
                            Support = WindSnowScene.SupportDraw.Wall
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span,
                            Support = WindSnowScene.SupportDraw.RigidSection,
                            Handler = handlerBeamLength
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 2,
                            Support = WindSnowScene.SupportDraw.RigidSection
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = 0,
                            Name = "11/899",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span,
                            Name = "11/902",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 2,
                            Name = "11/905",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        break;
                    case TalvedexSystem.ModZ:
                        // ModZ: pieces of 0.85, 0.3 connector, 0.75, 0.2 connector, 0.8, 0.2
                        // connector, 0.75, 0.3 connector and 0.85 spans. Running ends are 0.85,
                        // 1.15, 1.9, 2.1, 2.9, 3.1, 3.85, 4.15 and 5.0. Each connector straddles
                        // one of the four inner supports, and the total lands on the support at
                        // 5·span.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.85
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.3,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.75
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.8
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.2,
                            Connector = true
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.75
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.3,
                            Connector = true
                        });
                        // This piece mirrors the first one, so the member pattern is symmetric
                        // about 2.5 spans.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.85
                        });
                        // Six supports, 0 to 5·span.
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = 0,
                            Support = WindSnowScene.SupportDraw.Wall
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span,
                            Support = WindSnowScene.SupportDraw.RigidSection,
                            Handler = handlerBeamLength
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 2,
                            Support = WindSnowScene.SupportDraw.RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 3,
                            Support = WindSnowScene.SupportDraw.RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 4,
                            Support = WindSnowScene.SupportDraw.RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 5,
                            Support = WindSnowScene.SupportDraw.RigidSection
                        });
                        // Six TopLeft nodes whose labels run forward to the middle and then repeat
                        // in reverse, like the mirrored members. The nodes at 3, 4 and 5 spans
                        // reuse the labels of the nodes at 2, 1 and 0.
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = 0,
                            Name = "11/899",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span,
                            Name = "11/902",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 2,
                            Name = "11/905",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 3,
                            Name = "11/905",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 4,
                            Name = "11/902",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 5,
                            Name = "11/899",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        break;
                    case TalvedexSystem.ModZ_2:
                        // ModZ_2: pieces of 0.85, 0.45, 0.55, 0.3, 0.7, 0.3 and 0.85 spans, with
                        // running ends 0.85, 1.3, 1.85, 2.15, 2.85, 3.15 and 4.0. There are no
                        // connector flags, and the line ends on the support at 4·span.
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.85
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.45
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.55
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.3
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.7
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.3
                        });
                        memberList.Add(new WindSnowScene.MemberInfo()
                        {
                            Length = span * 0.85
                        });
                        // Five supports, 0 to 4·span.
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = 0,
                            Support = WindSnowScene.SupportDraw.Wall
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span,
                            Support = WindSnowScene.SupportDraw.RigidSection,
                            Handler = handlerBeamLength
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 2,
                            Support = WindSnowScene.SupportDraw.RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 3,
                            Support = WindSnowScene.SupportDraw.RigidSection
                        });
                        supportList.Add(new WindSnowScene.SupportInfo()
                        {
                            Position = span * 4,
                            Support = WindSnowScene.SupportDraw.RigidSection
                        });

                        // Five TopLeft nodes; the nodes at 3 and 4 spans reuse the labels of the
                        // nodes at span and 0.
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = 0,
                            Name = "11/899",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span,
                            Name = "11/902",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 2,
                            Name = "11/905",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 3,
                            Name = "11/902",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        nodeList.Add(new WindSnowScene.SupportNodeInfo()
                        {
                            Position = span * 4,
                            Name = "11/899",
                            Alignment = Common.Scene.Alignment.TopLeft
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Describes one line-load segment before generateLoad turns it into a
        /// WindSnowScene.LineLoad. Segments carry no start position and are converted in list
        /// order.
        /// </summary>
        public class LineLoadData
        {
            /// <summary>
            /// Value at the start of the segment. Uniform segments set ValueEnd to the same number,
            /// while the drift segment uses SnowDrifts.Value here and SnowLoad at the end.
            /// </summary>
            public double ValueBeg { get; set; }
            public double ValueEnd { get; set; }
            /// <summary>
            /// Segment length, copied into LineLoad.EndPos. Each view in this class makes the
            /// lengths of its list add up to BayLength × (5 + midCoef).
            /// </summary>
            public double Length{ get; set; }
            /// <summary>
            /// Copied into LineLoad.Handler. Every LineLoadData built in this class leaves it null,
            /// and HandlerLength too.
            /// </summary>
            public Action<double> Handler { get; set; }
            public Action<double> HandlerLength { get; set; }
            /// <summary>
            /// The setter is internal, so only code in this assembly can set it. In this class it
            /// is true for the drift segment and for every zone segment but the last.
            /// </summary>
            public bool Dimension { get; internal set; }
        }

        /// <summary>
        /// Describes one point load before conversion; generateLoad keeps only the first
        /// PointLoadData for each Index.
        /// </summary>
        public class PointLoadData
        {
            public double Value { get; set; }
            /// <summary>
            /// Filled from LoadForce.DistanceToPrevious by CreateLoadForceView and copied unchanged
            /// into the scene's PointLoad.
            /// </summary>
            public double Position { get; set; }
            public Action<double> Handler { get; set; }
            public Action<double> HandlerLength { get; set; }
            /// <summary>
            /// Internal setter, like those below. CreateLoadForceView sets BayIndex, Value2 and
            /// Index, but leaves Dimension at its default.
            /// </summary>
            public bool Dimension { get; internal set; }
            public int BayIndex { get; internal set; }
            public double Value2 { get; internal set; }
            /// <summary>
            /// Grouping key in generateLoad: loads with equal Index collapse into the one listed
            /// first.
            /// </summary>
            public int Index { get; internal set; }
        }
    }
}
