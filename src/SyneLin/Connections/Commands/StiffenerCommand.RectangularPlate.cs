/*
 * Builds a stiffener plate outline and adds the plate to the connection model, welded to the
 * plates it touches. One path starts from the member's cross-section bounding rectangle, widens it
 * by the stiffener parameters and passes the resulting 2D outline to another overload. The other
 * path takes a prepared StiffenerGeometry and an orientation. It traces a closed 3D outline in the
 * local plane: a rectangle, a chamfered hexagon, or chamfers reduced by offsets. It then registers
 * the plate, welds the edges lying on the web and flanges, and finalizes it.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Diagnostics;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Commands
{
    public sealed partial class StiffenerCommand : ConnectionCommandBase
    {
        /// <summary>
        /// Rejects members for which IsWeb is true. It then turns the cross section's absolute
        /// bounding rectangle into a closed 2D outline and delegates to the overload that takes
        /// that outline. A parameter that is zero within 1e-9 leaves its rectangle edge unchanged.
        /// </summary>
        private static SyneLin.Connections.Model.IPlate BuildStiffenerPlate(IScriptExecutionContext executionContext, IConnectionModel iconnectionModel, IStiffenerParam stiffenerCommand, IConnectedBeam connectedBeam, double gap, IMaterial existingMaterial)
        {
            if (StiffenerCommand.IsWeb(connectedBeam))
            {
                throw SyneLin.Connections.Model.Exceptions.UserVisibleException.GeneralError(Tr.AMemberOfASupportedWebCannotBeStiffened);
            }
            // TopLeft and BottomRight are copied into local Point values, so the edits below do
            // not change rect until it is rebuilt.
            System.Windows.Rect rect = CI.StructModel.BasicTypes.CrossSectionHelper.ComputeAbsoluteRectangle(((IConnectedPart)connectedBeam).CrossSection);
            System.Windows.Point topLeft = rect.TopLeft;
            System.Windows.Point bottomRight = rect.BottomRight;
            // Thickness pushes the right (max X) side outward. A rectangle from X=-100 to 100 with
            // Thickness 10 ends at X=110.
            if (!(stiffenerCommand.Thickness).IsZero(1e-9))
            {
                bottomRight.X += stiffenerCommand.Thickness;
            }
            // Gap pushes the left (min X) side outward, so with Gap 5 the same example starts at
            // X=-105.
            if (!(stiffenerCommand.Gap).IsZero(1e-9))
            {
                topLeft.X -= stiffenerCommand.Gap;
            }
            // A nonzero Diameter replaces the height and centres it on Y=0. Diameter 40 gives Y
            // from -20 to 20, whatever the section depth.
            if (!(stiffenerCommand.Diameter).IsZero(1e-9))
            {
                topLeft.Y = -stiffenerCommand.Diameter / 2.0;
                bottomRight.Y = stiffenerCommand.Diameter / 2.0;
            }
            // Rebuilding the Rect from the edited corners is what applies the changes. Rect built
            // from two points takes the smallest rectangle containing both.
            rect = new System.Windows.Rect(topLeft, bottomRight);
            IPolyLine2D polyLine = rect.ToPolyLine();
            return StiffenerCommand.CreateStiffenerPlate(executionContext, iconnectionModel, stiffenerCommand, connectedBeam, gap, existingMaterial, polyLine);
        }

        /// <summary>
        /// Copies parameter, thickness and material into a new plate and sets its local axes from
        /// orientation. It traces the outline with x between the flange side x1 and the web centre
        /// x2, and y between the two edges, transforming each point to global coordinates.
        /// Afterwards it adds the plate to the model, welds the contacting edges and finalizes it.
        /// </summary>
        private static SyneLin.Connections.Model.IPlate CreateStiffenerPlate(
   Matrix44 orientation,
   StiffenerCommand.StiffenerGeometry genericPlate)
        {
            SyneLin.Connections.Model.IPlate plate = new SyneLin.Connections.Model.Plate();
            plate.Parameter = genericPlate.Parameter;
            plate.Type = ConnectionPartType.Stiffener;
            // The outline points below are transformed with this same orientation matrix, so they
            // lie in the plate's local plane.
            plate.ExchLocalCoord(orientation);
            plate.Thickness = genericPlate.Thickness;
            plate.Material = genericPlate.Material;
            // Segments are added to the plate's own outline in loop order, and each branch ends at
            // its first point to close the loop.
            CI.Geometry3D.IPolyLine3D geom3D = plate.Region.Outline;
            double x1 = genericPlate.FlangeSideCoordinate;
            double x2 = genericPlate.WebCenterCoordinate;
            // Parameter.Thickness moves the left edge down in y and Parameter.Gap moves the right
            // edge up. A nonzero value also drops the flange weld on that side.
            double leftOffset = genericPlate.Parameter.Thickness;
            double rightOffset = genericPlate.Parameter.Gap;
            double leftEdge = genericPlate.LeftEdgeCoordinate - leftOffset;
            double rightEdge = genericPlate.RightEdgeCoordinate + rightOffset;
            CI.Geometry3D.LineSegment3D rightFlangeSegment;
            CI.Geometry3D.LineSegment3D leftFlangeSegment;
            CI.Geometry3D.LineSegment3D webSegment;
            // Only FIN stiffeners with a nonzero chamfer get a chamfered outline; every other case
            // gets the four-sided rectangle in the else branch.
            if (genericPlate.Parameter.IsStiffenerForFIN() && !(genericPlate.ChamferSize).IsZero(1e-9))
            {
                // With any offset the chamfers are built one side at a time, because an offset
                // side may keep a smaller chamfer or none at all.
                if (leftOffset > 0.0 || rightOffset > 0.0)
                {
                    // The first segment, at index 0, runs along the flange side x1 from the right
                    // edge to the left edge.
                    CI.Geometry3D.IPoint3D ip3d1 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x1, rightEdge, 0.0));
                    CI.Geometry3D.IPoint3D ip3d2 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x1, leftEdge, 0.0));
                    CI.Geometry3D.LineSegment3D lineSegment3D1 = new CI.Geometry3D.LineSegment3D(ip3d1, ip3d2);
                    geom3D.AddSegment(lineSegment3D1);
                    int webSegmentIndex;
                    CI.Geometry3D.IPoint3D ip3d3;
                    CI.Geometry3D.IPoint3D ip3d6;
                    // The left chamfer survives only while the offset is smaller than
                    // MirroredZLength.
                    if (leftOffset < genericPlate.MirroredZLength)
                    {
                        webSegmentIndex = 3;
                        // Both chamfer legs shrink by the factor 1 - offset/MirroredZLength. With
                        // MirroredZLength 20, MirroredYLength 30 and leftOffset 5, the factor is
                        // 0.75, giving legs of 15 in z and 22.5 in y.
                        double chamferYLength = genericPlate.MirroredYLength * (1.0 - leftOffset / genericPlate.MirroredZLength);
                        CI.Geometry3D.IPoint3D ip3d4 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2 + chamferYLength, leftEdge, 0.0));
                        double chamferZLength = genericPlate.MirroredZLength * (1.0 - leftOffset / genericPlate.MirroredZLength);
                        ip3d3 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2, leftEdge - chamferZLength, 0.0));
                        leftFlangeSegment = new CI.Geometry3D.LineSegment3D(ip3d2, ip3d4);
                        geom3D.AddSegment(leftFlangeSegment);
                        CI.Geometry3D.LineSegment3D lineSegment3D3 = new CI.Geometry3D.LineSegment3D(ip3d4, ip3d3);
                        geom3D.AddSegment(lineSegment3D3);
                    }
                    else
                    {
                        // When the offset is at least MirroredZLength the left corner is square.
                        // Only one segment (index 1) precedes the web edge, so the web goes in at
                        // index 2.
                        webSegmentIndex = 2;
                        ip3d3 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2, leftEdge, 0.0));
                        leftFlangeSegment = new CI.Geometry3D.LineSegment3D(ip3d2, ip3d3);
                        geom3D.AddSegment(leftFlangeSegment);
                    }
                    // The right side mirrors the left. The web end ip3d6 comes first, the chamfer
                    // runs from it to ip3d5, and the flange edge runs back to ip3d1 to close the
                    // loop.
                    if (rightOffset < genericPlate.MirroredZLength)
                    {
                        double chamferZLength = genericPlate.MirroredZLength * (1.0 - rightOffset / genericPlate.MirroredZLength);
                        ip3d6 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2, rightEdge + chamferZLength, 0.0));
                        // The y leg also divides rightOffset by MirroredZLength, matching the
                        // factor used on the left side.
                        double chamferYLength = genericPlate.MirroredYLength * (1.0 - rightOffset / genericPlate.MirroredZLength);
                        CI.Geometry3D.IPoint3D ip3d5 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2 + chamferYLength, rightEdge, 0.0));
                        CI.Geometry3D.LineSegment3D lineSegment3D3 = new CI.Geometry3D.LineSegment3D(ip3d6, ip3d5);
                        geom3D.AddSegment(lineSegment3D3);
                        rightFlangeSegment = new CI.Geometry3D.LineSegment3D(ip3d5, ip3d1);
                        geom3D.AddSegment(rightFlangeSegment);
                    }
                    else
                    {
                        // For a square right corner, the flange edge runs straight from the web
                        // end back to ip3d1.
                        ip3d6 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2, rightEdge, 0.0));
                        rightFlangeSegment = new CI.Geometry3D.LineSegment3D(ip3d6, ip3d1);
                        geom3D.AddSegment(rightFlangeSegment);
                    }
                    webSegment = new CI.Geometry3D.LineSegment3D(ip3d3, ip3d6);
                    // The web edge goes back in at webSegmentIndex 3 (after the lower chamfer) or webSegmentIndex 2
                    // (after the lower flange edge). This keeps the segments in loop order from
                    // ip3d3 to ip3d6. Appending it at the end would break the closed outline.
                    geom3D.InsertSegment(webSegmentIndex, webSegment);
                }
                else
                {
                    // With no offsets, full chamfers at both web-side corners give six points
                    // traced ip3d1, ip3d3, ip3d4, ip3d5, ip3d6, ip3d2 and back to ip3d1. Here
                    // webSegment is the edge at x2 between the two chamfer ends.
                    CI.Geometry3D.IPoint3D ip3d1 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2 + genericPlate.MirroredYLength, rightEdge, 0.0));
                    CI.Geometry3D.IPoint3D ip3d2 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2, rightEdge + genericPlate.MirroredZLength, 0.0));
                    CI.Geometry3D.IPoint3D ip3d3 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x1, rightEdge, 0.0));
                    CI.Geometry3D.IPoint3D ip3d4 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x1, leftEdge, 0.0));
                    CI.Geometry3D.IPoint3D ip3d5 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2 + genericPlate.MirroredYLength, leftEdge, 0.0));
                    CI.Geometry3D.IPoint3D ip3d6 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2, leftEdge - genericPlate.MirroredZLength, 0.0));
                    rightFlangeSegment = new CI.Geometry3D.LineSegment3D(ip3d1, ip3d3);
                    CI.Geometry3D.LineSegment3D lineSegment3D2 = new CI.Geometry3D.LineSegment3D(ip3d3, ip3d4);
                    leftFlangeSegment = new CI.Geometry3D.LineSegment3D(ip3d4, ip3d5);
                    CI.Geometry3D.LineSegment3D lineSegment3D4 = new CI.Geometry3D.LineSegment3D(ip3d5, ip3d6);
                    webSegment = new CI.Geometry3D.LineSegment3D(ip3d6, ip3d2);
                    CI.Geometry3D.LineSegment3D lineSegment3D6 = new CI.Geometry3D.LineSegment3D(ip3d2, ip3d1);
                    geom3D.AddSegment(rightFlangeSegment);
                    geom3D.AddSegment(lineSegment3D2);
                    geom3D.AddSegment(leftFlangeSegment);
                    geom3D.AddSegment(lineSegment3D4);
                    geom3D.AddSegment(webSegment);
                    geom3D.AddSegment(lineSegment3D6);
                }
            }
            else
            {
                // The rectangle is traced web-right, flange-right, flange-left, web-left;
                // webSegment is the edge at x2.
                CI.Geometry3D.IPoint3D ip3d6_1 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2, rightEdge, 0.0));
                CI.Geometry3D.IPoint3D ip3d7_1 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x1, rightEdge, 0.0));
                CI.Geometry3D.IPoint3D ip3d8 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x1, leftEdge, 0.0));
                CI.Geometry3D.IPoint3D ip3d9 = orientation.TransformToGCS(new CI.Geometry3D.Point3D(x2, leftEdge, 0.0));
                rightFlangeSegment = new CI.Geometry3D.LineSegment3D(ip3d6_1, ip3d7_1);
                CI.Geometry3D.LineSegment3D lineSegment3D2_1 = new CI.Geometry3D.LineSegment3D(ip3d7_1, ip3d8);
                leftFlangeSegment = new CI.Geometry3D.LineSegment3D(ip3d8, ip3d9);
                webSegment = new CI.Geometry3D.LineSegment3D(ip3d9, ip3d6_1);
                geom3D.AddSegment(rightFlangeSegment);
                geom3D.AddSegment(lineSegment3D2_1);
                geom3D.AddSegment(leftFlangeSegment);
                geom3D.AddSegment(webSegment);
            }
            plate.IsOutline();
            // AddPlate returns the plate that is kept from here on, and the welds and
            // FinalizeComputing use that returned instance.
            plate = genericPlate.ExecutionContext.Model.AddPlate(genericPlate.Beam, plate);
            // A flange weld is made only when the plate sits on that edge with no offset.
            // ConnectedPlates index 1 is the web, and indices 0 and 2 are the flanges, swapped
            // when IsMirrored.
            if ((rightOffset).IsZero(1e-9))
            {
                SyneLin.Connections.Model.IPlate rightFlangePlate = genericPlate.ConnectedPlates[genericPlate.IsMirrored ? 2 : 0];
                if (rightFlangePlate != null)
                {
                    StiffenerCommand.AddStiffenerWelds(genericPlate, plate, rightFlangeSegment, rightFlangePlate);
                }
            }
            // A web weld is added whenever a web plate exists, along whichever webSegment the
            // chosen branch built.
            SyneLin.Connections.Model.IPlate webPlate = genericPlate.ConnectedPlates[1];
            if (webPlate != null)
            {
                StiffenerCommand.AddStiffenerWelds(genericPlate, plate, webSegment, webPlate);
            }
            if ((leftOffset).IsZero(1e-9))
            {
                SyneLin.Connections.Model.IPlate leftFlangePlate = genericPlate.ConnectedPlates[genericPlate.IsMirrored ? 0 : 2];
                if (leftFlangePlate != null)
                {
                    StiffenerCommand.AddStiffenerWelds(genericPlate, plate, leftFlangeSegment, leftFlangePlate);
                }
            }
            // Finalizing comes only after all welds are attached.
            plate.FinalizeComputing();
            return plate;
        }
    }
}
