/*
 * Builds stiffener plates for a connection. Each method creates a plate with the stiffener's
 * material, thickness and local transformation, and traces its outline as a closed chain of line
 * segments. The segments are laid out in the local plane (z = 0) and converted to global
 * coordinates. The plate is then rebuilt through the connection's plate factory, and chosen
 * outline edges are welded to whichever web end plates are present. CreateStiffenerPlate2 uses the
 * stiffener's offset, extension and gap and cuts at most one corner, while
 * CreateBasicStiffenerPlate ignores those values and cuts all four corners when a partial hole
 * applies. Edges are named by side: web at xWeb, flange at xFlange, bottom at y and top at yV.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.Geometry3D;
using ConnectionPartType = SyneLin.Connections.Data.ConnectionPartType;

namespace SyneLin.Connections.Commands
{
    public sealed partial class StiffenerCommand : ConnectionCommandBase
    {
        /// <summary>
        /// Builds the stiffener outline from the offset, extension and gap. Only the bottom and web
        /// edges can receive welds, so LSBottom and LSWeb must be assigned on every branch.
        /// </summary>
        static IPlate CreateStiffenerPlate2(Matrix44 _transLCS, StiffenerGeometry _tubParams)
        {
            #region Create stiffener plate
            IPlate stiffenerPlate = PlateFactory.NewPlate();
            stiffenerPlate.SetEdges(_tubParams.Stiffener);
            stiffenerPlate.PlateType = ConnectionPartType.Plate;
            stiffenerPlate.Transformation = _transLCS;
            stiffenerPlate.Material = _tubParams.Material;
            stiffenerPlate.Thickness = _tubParams.Thickness;
            // Each branch below appends segments head to tail, so the last segment ends where the
            // first one starts and the outline is closed.
            IPolyLine3D lstStiffenerOutline = Polyline3DFactory.CreateWithOffset(stiffenerPlate.Outline);
            #endregion

            #region Vypocty pozic ohybu pro vystuhy
            double xFlange = _tubParams.FlangeSideCoordinate;
            double xWeb = _tubParams.WebCenterCoordinate;

            double o = _tubParams.Stiffener.Offset;
            double s = _tubParams.Stiffener.Extension;
            // y is the bottom edge, moved down by the offset o. yV is the top edge, pulled in by
            // the gap and pushed out by the extension. For example, left 0, right 200, gap 5,
            // extension 3 and offset 4 give y = -4 and yV = 198.
            double y = _tubParams.LeftEdgeCoordinate - o;
            double yV = _tubParams.RightEdgeCoordinate - _tubParams.Stiffener.Gap + s;
            #endregion

            #region Vytvorim mezilehle body pro vystuhu dole
            LineSegment3D LSTop;
            LineSegment3D LSFlange;
            LineSegment3D LSBottom;
            LineSegment3D LSWeb;
            // A partial hole with a non-zero web end cut height (tolerance 1e-9) cuts the bottom
            // web corner. Otherwise the plate is a plain rectangle.
            if (_tubParams.Stiffener.IsPartialHole && !MathUtils.IsZero(_tubParams.WebEndCutHeight, 1e-9))
            {
                // With a positive offset the cut shrinks as o grows and disappears once o reaches
                // MirroredZLength. An offset of zero or less falls through to the full cut below.
                if (o > 0)
                {
                    IPoint3D flange_yV_dP = _transLCS.TransformToGCS(new Point3D(xFlange, yV, 0));
                    IPoint3D flange_y_dP = _transLCS.TransformToGCS(new Point3D(xFlange, y, 0));
                    LSFlange = Line3DFactory.Create(flange_yV_dP, flange_y_dP);
                    lstStiffenerOutline.Add(LSFlange);

                    IPoint3D web_y_dP;
                    if (o < _tubParams.MirroredZLength)
                    {
                        // Both legs of the cut scale by (1 - o/MirroredZLength). For example,
                        // MirroredYLength 20, MirroredZLength 10 and o 4 give legs of 12 and 6.
                        // The web end of the cut lands at y - (MirroredZLength - o) =
                        // LeftEdgeCoordinate - MirroredZLength, so it does not move with o.
                        double offsetX1 = _tubParams.MirroredYLength * (1 - o / _tubParams.MirroredZLength);
                        IPoint3D web_x_y_dP = _transLCS.TransformToGCS(new Point3D(xWeb + offsetX1, y, 0));
                        double offsetY = _tubParams.MirroredZLength * (1 - o / _tubParams.MirroredZLength);
                        web_y_dP = _transLCS.TransformToGCS(new Point3D(xWeb, y - offsetY, 0));

                        LSBottom = Line3DFactory.Create(flange_y_dP, web_x_y_dP);
                        lstStiffenerOutline.Add(LSBottom);

                        LineSegment3D LSCut = Line3DFactory.Create(web_x_y_dP, web_y_dP);
                        lstStiffenerOutline.Add(LSCut);
                    }
                    else
                    {
                        // When o is at or beyond MirroredZLength there is no cut, and the bottom
                        // edge runs straight to the web corner.
                        web_y_dP = _transLCS.TransformToGCS(new Point3D(xWeb, y, 0));
                        LSBottom = Line3DFactory.Create(flange_y_dP, web_y_dP);
                        lstStiffenerOutline.Add(LSBottom);
                    }

                    IPoint3D web_yV_dP = _transLCS.TransformToGCS(new Point3D(xWeb, yV, 0));
                    LSWeb = Line3DFactory.Create(web_y_dP, web_yV_dP);
                    lstStiffenerOutline.Add(LSWeb);
                    LSTop = Line3DFactory.Create(web_yV_dP, flange_yV_dP);
                    lstStiffenerOutline.Add(LSTop);
                }
                else
                {
                    // Full cut: the bottom edge stops MirroredYLength short of the web, and the
                    // web edge starts MirroredZLength below y. LSCut joins the two ends.
                    IPoint3D web_yV_dP = _transLCS.TransformToGCS(new Point3D(xWeb, yV, 0));
                    IPoint3D flange_yV_dP = _transLCS.TransformToGCS(new Point3D(xFlange, yV, 0));
                    IPoint3D flange_y_dP = _transLCS.TransformToGCS(new Point3D(xFlange, y, 0));
                    IPoint3D web_x_y_dP = _transLCS.TransformToGCS(new Point3D(xWeb + _tubParams.MirroredYLength, y, 0));
                    IPoint3D web_y_dP = _transLCS.TransformToGCS(new Point3D(xWeb, y - _tubParams.MirroredZLength, 0));
                    LSTop = Line3DFactory.Create(web_yV_dP, flange_yV_dP);
                    LSFlange = Line3DFactory.Create(flange_yV_dP, flange_y_dP);
                    LSBottom = Line3DFactory.Create(flange_y_dP, web_x_y_dP);
                    LineSegment3D LSCut = Line3DFactory.Create(web_x_y_dP, web_y_dP);
                    LSWeb = Line3DFactory.Create(web_y_dP, web_yV_dP);
                    lstStiffenerOutline.Add(LSTop);
                    lstStiffenerOutline.Add(LSFlange);
                    lstStiffenerOutline.Add(LSBottom);
                    lstStiffenerOutline.Add(LSCut);
                    lstStiffenerOutline.Add(LSWeb);
                }
            }
            else
            {
                // Without a partial hole the outline is a four-edge rectangle spanning xFlange to
                // xWeb and y to yV.
                IPoint3D web_yV_dP = _transLCS.TransformToGCS(new Point3D(xWeb, yV, 0));
                IPoint3D flange_yV_dP = _transLCS.TransformToGCS(new Point3D(xFlange, yV, 0));
                IPoint3D flange_y_dP = _transLCS.TransformToGCS(new Point3D(xFlange, y, 0));
                IPoint3D web_y_dP = _transLCS.TransformToGCS(new Point3D(xWeb, y, 0));
                LSTop = Line3DFactory.Create(web_yV_dP, flange_yV_dP);
                LSFlange = Line3DFactory.Create(flange_yV_dP, flange_y_dP);
                LSBottom = Line3DFactory.Create(flange_y_dP, web_y_dP);
                LSWeb = Line3DFactory.Create(web_y_dP, web_yV_dP);
                lstStiffenerOutline.Add(LSTop);
                lstStiffenerOutline.Add(LSFlange);
                lstStiffenerOutline.Add(LSBottom);
                lstStiffenerOutline.Add(LSWeb);
            }
            #endregion

            stiffenerPlate.RemoveIrrelevantPoints();

            // The plate is rebuilt through the connection's plate factory for the member. The
            // welds below are attached to this returned plate, not to the one built above.
            stiffenerPlate = PlateFactory.Create(_tubParams.Connection.GetPlateFactory(), _tubParams.Member, stiffenerPlate);

            // The bottom edge is welded to the first web end plate only at zero offset, where it
            // lies on LeftEdgeCoordinate. Any offset moves it off that line.
            if (MathUtils.IsZero(o, 1e-9))
            {
                // Slots 0 and 1 of WebEndPlates are read here. A null slot means no plate on that
                // side and no weld.
                var webEndPlate = _tubParams.WebEndPlates[0];

                if (webEndPlate != null)
                {
                    AddStiffenerWelds(_tubParams, stiffenerPlate, LSBottom, webEndPlate);
                }
            }

            // The web edge is welded to the second web end plate whatever the offset is.
            var webEndPlate2 = _tubParams.WebEndPlates[1];
            if (webEndPlate2 != null)
            {
                AddStiffenerWelds(_tubParams, stiffenerPlate, LSWeb, webEndPlate2);
            }
            // This second pass runs on the factory-made plate, because the first pass ran on the
            // plate that was replaced.
            stiffenerPlate.RemoveIrrelevantPoints();
            return stiffenerPlate;
        }
        /// <summary>
        /// Unlike CreateStiffenerPlate2, the stiffener spans exactly LeftEdgeCoordinate to
        /// RightEdgeCoordinate. A partial hole cuts all four corners instead of one.
        /// </summary>
        static IPlate CreateBasicStiffenerPlate(Matrix44 _transLCS, StiffenerGeometry _tubParams)
        {
            #region Create stiffener plate
            IPlate stiffenerPlate = PlateFactory.NewPlate();

            stiffenerPlate.SetEdges(_tubParams.Stiffener);
            stiffenerPlate.PlateType = ConnectionPartType.Plate;
            stiffenerPlate.Transformation = _transLCS;
            stiffenerPlate.Material = _tubParams.Material;
            stiffenerPlate.Thickness = _tubParams.Thickness;
            IPolyLine3D lstStiffenerOutline = Polyline3DFactory.CreateWithOffset(stiffenerPlate.Outline);
            #endregion

            #region Vypocty pozic ohybu pro vystuhy

            double xFlange = _tubParams.FlangeSideCoordinate;
            double xWeb = _tubParams.WebCenterCoordinate;
            // o and s are fixed at zero, so y and yV are the raw edge coordinates and no gap is
            // subtracted.
            double o = 0;
            double s = 0;
            double y = _tubParams.LeftEdgeCoordinate - o;
            double yV = _tubParams.RightEdgeCoordinate + s;
            #endregion

            // vytvorim mezilehle body pro vystuhu dole
            LineSegment3D LSTop;
            LineSegment3D LSFlange;
            LineSegment3D LSBottom;
            LineSegment3D LSWeb;
            // Each corner is cut by MirroredYLength along x, inward from the web or flange, and by
            // MirroredZLength along y, outside the y to yV band. This gives eight segments. For
            // example, with xWeb 0, xFlange 100, y 0, yV 200 and lengths 15 and 10: top runs
            // (15,200)-(85,200), flange (100,210)-(100,-10), bottom (85,0)-(15,0) and web
            // (0,-10)-(0,210).
            if (_tubParams.Stiffener.IsPartialHole && !MathUtils.IsZero(_tubParams.WebEndCutHeight, 1e-9))
            {
                IPoint3D web_yV_dP = _transLCS.TransformToGCS(new Point3D(xWeb + _tubParams.MirroredYLength, yV, 0));
                IPoint3D web_v_dP = _transLCS.TransformToGCS(new Point3D(xWeb, yV + _tubParams.MirroredZLength, 0));
                IPoint3D flange_yV_dP = _transLCS.TransformToGCS(new Point3D(xFlange - _tubParams.MirroredYLength, yV, 0));
                IPoint3D flange_v_dP = _transLCS.TransformToGCS(new Point3D(xFlange, yV + _tubParams.MirroredZLength, 0));
                IPoint3D flange_y_dP = _transLCS.TransformToGCS(new Point3D(xFlange - _tubParams.MirroredYLength, y, 0));
                IPoint3D flange_x_dP = _transLCS.TransformToGCS(new Point3D(xFlange, y - _tubParams.MirroredZLength, 0));
                IPoint3D web_y_dP = _transLCS.TransformToGCS(new Point3D(xWeb + _tubParams.MirroredYLength, y, 0));
                IPoint3D web_x_dP = _transLCS.TransformToGCS(new Point3D(xWeb, y - _tubParams.MirroredZLength, 0));
                LSTop = Line3DFactory.Create(web_yV_dP, flange_yV_dP);
                LineSegment3D LSC1 = Line3DFactory.Create(flange_yV_dP, flange_v_dP);
                LSFlange = Line3DFactory.Create(flange_v_dP, flange_x_dP);
                LineSegment3D LSC2 = Line3DFactory.Create(flange_x_dP, flange_y_dP);
                LSBottom = Line3DFactory.Create(flange_y_dP, web_y_dP);
                LineSegment3D LSC3 = Line3DFactory.Create(web_y_dP, web_x_dP);
                LSWeb = Line3DFactory.Create(web_x_dP, web_v_dP);
                LineSegment3D LSC4 = Line3DFactory.Create(web_v_dP, web_yV_dP);

                lstStiffenerOutline.Add(LSTop);
                lstStiffenerOutline.Add(LSC1);
                lstStiffenerOutline.Add(LSFlange);
                lstStiffenerOutline.Add(LSC2);
                lstStiffenerOutline.Add(LSBottom);
                lstStiffenerOutline.Add(LSC3);
                lstStiffenerOutline.Add(LSWeb);
                lstStiffenerOutline.Add(LSC4);
            }
            else
            {
                IPoint3D web_yV_dP = _transLCS.TransformToGCS(new Point3D(xWeb, yV, 0));
                IPoint3D flange_yV_dP = _transLCS.TransformToGCS(new Point3D(xFlange, yV, 0));
                IPoint3D flange_y_dP = _transLCS.TransformToGCS(new Point3D(xFlange, y, 0));
                IPoint3D web_y_dP = _transLCS.TransformToGCS(new Point3D(xWeb, y, 0));
                LSTop = Line3DFactory.Create(web_yV_dP, flange_yV_dP);
                LSFlange = Line3DFactory.Create(flange_yV_dP, flange_y_dP);
                LSBottom = Line3DFactory.Create(flange_y_dP, web_y_dP);
                LSWeb = Line3DFactory.Create(web_y_dP, web_yV_dP);
                lstStiffenerOutline.Add(LSTop);
                lstStiffenerOutline.Add(LSFlange);
                lstStiffenerOutline.Add(LSBottom);
                lstStiffenerOutline.Add(LSWeb);
            }

            bool ff = stiffenerPlate.RemoveIrrelevantPoints();

            // As in CreateStiffenerPlate2, the welds below go onto the plate returned by the
            // factory.
            stiffenerPlate = PlateFactory.Create(_tubParams.Connection.GetPlateFactory(), _tubParams.Member, stiffenerPlate);

            // Up to five web end plates are welded: slot 0 to the top, slot 1 to the web, slot 2
            // to the bottom, and both slots 3 and 4 to the flange edge. When corners are cut, only
            // these straight edges are welded, not the LSC segments.
            IPlate WebEndPlate1 = _tubParams.WebEndPlates[0];
            if (WebEndPlate1 != null)
            {
                AddStiffenerWelds(_tubParams, stiffenerPlate, LSTop, WebEndPlate1);
            }

            IPlate WebEndPlate01 = _tubParams.WebEndPlates[1];
            if (WebEndPlate01 != null)
            {
                AddStiffenerWelds(_tubParams, stiffenerPlate, LSWeb, WebEndPlate01);
            }

            IPlate a = _tubParams.WebEndPlates[2];
            if (a != null)
            {
                AddStiffenerWelds(_tubParams, stiffenerPlate, LSBottom, a);
            }

            IPlate b = _tubParams.WebEndPlates[3];
            if (b != null)
            {
                AddStiffenerWelds(_tubParams, stiffenerPlate, LSFlange, b);
            }

            IPlate c = _tubParams.WebEndPlates[4];
            if (c != null)
            {
                AddStiffenerWelds(_tubParams, stiffenerPlate, LSFlange, c);
            }

            // Points are pruned again on the factory-made plate before it is returned.
            stiffenerPlate.RemoveIrrelevantPoints();
            return stiffenerPlate;
        }
    }
}
