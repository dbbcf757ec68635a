/*
 * Builds the geometry for stiffeners on a connected beam. BuildStiffenerOutline makes one 2D edge
 * per supporting plate from where two of that plate's outline segments cross a plane normal to the
 * beam's rotation axis, then joins the edges into one clockwise polygon. BuildStiffenerPolyLine
 * offsets that polygon by half the first supporting plate's thickness plus a gap and records which
 * outline segment lies on each plate. ClipPolyLinePair trims a contour and edge pair against a
 * plate, GetBeamWidth measures the cross-section, and ApplyCutPlanes runs CreateStiffeners once
 * per cut plane over one shared state.
 */
#nullable enable

using SyneLin.Connections.Model;

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI;
using CI.Geometry3D;
using CI.Geometry2D;
using Point = System.Windows.Point;
using Point3D = CI.Geometry3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;
using Matrix44 = CI.Geometry3D.Matrix44;
using WmPoint3D = System.Windows.Media.Media3D.Point3D;
using WmVector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	public sealed partial class StiffenerCommand : ConnectionCommandBase
	{
		/// <summary>
		/// Returns default, with both items null, when the contour's first segment is not a line
		/// segment. Only the returned tuple carries the clipped pair, but in the fallback branch
		/// Move is called on the passed edge object itself.
		/// </summary>
		private static (PolyLine3D, PolyLine3D) ClipPolyLinePair(PolyLine3D contour, PolyLine3D connectedEdge, WmVector3D rotationAxis, IUncoiledSegment segment)
		{
			var segment3D = contour.GetSegment(0) as ILineSegment3D;
			if (segment3D == null)
			{
				return default;
			}
			Point3D beamPosition = new Point3D(segment3D.StartPoint);
			// beamPosition is the segment start shifted by the rotation axis vector, so
			// vectPosBeam below equals that axis vector.
			beamPosition.Add(rotationAxis.ToVector3D());

			Vector3D vectBeamSec = segment3D.EndPoint - segment3D.StartPoint;
			Vector3D vectPosBeam = beamPosition - segment3D.StartPoint;

			// The cross product is normal to both the segment and the rotation axis, so plane1
			// contains the segment and is spanned by it and the axis.
			Vector3D dirWeldZ = vectBeamSec.GetCrossProduct(vectPosBeam)!;

			Plane3D plane1 = new Plane3D();
			plane1.SetDirVector(dirWeldZ.ToMediaVector3D());
			plane1.SetOrigin(segment3D.StartPoint.ToMediaPoint3D());

			List<Line3D> intersectionLines = segment.Plate.Contour.Outline.ToPolygon3D().GetIntersectionLines(plane1);
			// Exactly one intersection line means one chord through the plate outline; no line, or
			// several lines, falls back to shifting the edge by the rotation axis.
			if (intersectionLines.Count == 1)
			{
				LineSegment3D edgeSegment = new LineSegment3D();
				edgeSegment.StartPoint = intersectionLines[0].P1.ToPoint3D();
				edgeSegment.EndPoint = intersectionLines[0].P2.ToPoint3D();
				connectedEdge = new PolyLine3D(new ISegment3D[] { edgeSegment });

				// The start and end planes are normal to the segment and pass through the chord's
				// ends, so intersecting them with segment3D projects each chord end onto the
				// segment's line; e.g. a segment along X from (0,0,0) and a chord end at (3,5,0)
				// gives (3,0,0).
				Plane3D startPlane = new Plane3D();
				startPlane.SetDirVector(vectBeamSec.ToMediaVector3D());
				startPlane.SetOrigin(edgeSegment.StartPoint.ToMediaPoint3D());
				WmPoint3D startPoint = startPlane.GetIntersection(segment3D);

				Plane3D endPlane = new Plane3D();
				endPlane.SetDirVector(vectBeamSec.ToMediaVector3D());
				endPlane.SetOrigin(edgeSegment.EndPoint.ToMediaPoint3D());
				WmPoint3D endPoint = endPlane.GetIntersection(segment3D);

				LineSegment3D contourSegment = new LineSegment3D();
				contourSegment.StartPoint = startPoint.ToPoint3D();
				contourSegment.EndPoint = endPoint.ToPoint3D();
				contour = new PolyLine3D(new ISegment3D[] { contourSegment });
			}
			else
			{
				connectedEdge.Move(rotationAxis);
			}
			return (contour, connectedEdge);
		}

		private static IPolygon2D BuildStiffenerOutline(IConnectedBeam connectedBeam)
		{
			WmPoint3D rotateAxsisPoint = new WmPoint3D(0.0, 0.0, 0.0);
			// The cast throws if the rotation axis is not a StraightLine; the plane passes through
			// the global origin with its normal along the axis.
			Plane3D rotateAxisPlane = new Plane3D(rotateAxsisPoint, ((StraightLine)connectedBeam.RotationAxis).Direction);
			ICollection<IPlate> supportingPlates = connectedBeam.ConnectedBeamSegment.GetSupportingPlates();
			IList<SupportedEdge> supportedEdges = connectedBeam.GetSupportedEdges();
			// When supported edges exist, only plates whose contour holds one of those edge
			// segments are kept, and a triple segment is compared through its FirstSegment.
			if (supportedEdges != null && supportedEdges.Count > 0)
			{
				IEnumerable<ISegment3D> supportingSegments = connectedBeam.GetSupportedEdges().Select((SupportedEdge edge) => edge.Segment);
				supportingPlates = supportingPlates
				.Where<IPlate>((IPlate plate) => plate.Contour.Segments.Select<ISegment3D, ISegment3D>((ISegment3D segment) => segment is ITripleSegment3D ? ((ITripleSegment3D)segment).FirstSegment : segment)
										.Any((ISegment3D segment) => supportingSegments.Contains(segment)))
				.ToList<IPlate>();
			}
			IMatrix44 transformMatrix44 = connectedBeam.GetGlobalTransformationMatrix();
			List<IPolyLine2D> paths = new List<IPolyLine2D>();
			Point polyline2DStart = default(Point);
			Point polyline2DEnd = default(Point);
			foreach (IPlate supportingPlate in supportingPlates)
			{
				// A negative index means the plate lacks that edge, and the plate then adds
				// nothing.
				ConnectedBeamTools.GetConnectedEdgesIndex(connectedBeam, supportingPlate, out int connectionIndex, out int startBoltIndex);
				if (connectionIndex >= 0 && startBoltIndex >= 0)
				{
					WmPoint3D posPoint = rotateAxisPlane.GetIntersection(supportingPlate.Contour.Outline.GetSegment(connectionIndex) as LineSegment3D);
					// Each crossing point goes through the beam's global transformation matrix,
					// and its X and Z become the 2D coordinates while Y is dropped.
					posPoint = transformMatrix44.Transform(posPoint);
					polyline2DStart = new Point(posPoint.X, posPoint.Z);
					posPoint = rotateAxisPlane.GetIntersection(supportingPlate.Contour.Outline.GetSegment(startBoltIndex) as LineSegment3D);
					posPoint = transformMatrix44.Transform(posPoint);
					polyline2DEnd = new Point(posPoint.X, posPoint.Z);

					LineSegment2D segment2D = new LineSegment2D(polyline2DEnd);
					PolyLine2D supportingPlateEdge = new PolyLine2D(1);
					supportingPlateEdge.StartPoint = polyline2DStart.ToIdaComPoint2D();
					supportingPlateEdge.AddSegments(new ISegment2D[] { segment2D });
					// An edge is skipped when an earlier path has the same two ends within 1e-6 in
					// either direction, so a shared edge is added once.
					bool isNewEdge = true;
					foreach (IPolyLine2D item in paths)
					{
						IdaComPoint2D first = item.StartPoint;
						IdaComPoint2D last = item.Segments.Last().EndPoint;
						if (first.IsEqualWithTolerance1(polyline2DStart.ToIdaComPoint2D(), 1e-06) && last.IsEqualWithTolerance1(polyline2DEnd.ToIdaComPoint2D(), 1e-06) ||
							first.IsEqualWithTolerance1(polyline2DEnd.ToIdaComPoint2D(), 1e-06) && last.IsEqualWithTolerance1(polyline2DStart.ToIdaComPoint2D(), 1e-06))
						{
							isNewEdge = false;
							break;
						}
					}
					if (isNewEdge)
					{
						paths.Add(supportingPlateEdge);
					}
				}
			}
			// Joining links the one-segment paths end to end within 1e-6; if nothing joins, the
			// empty Polygon2D is returned.
			IPolyLine2D[] joinedPolyLines = paths.GetJoinedPolyLines(1e-06).ToArray<IPolyLine2D>();
			IPolygon2D maxPolygon = new Polygon2D();
			if (joinedPolyLines != null && joinedPolyLines.Count<IPolyLine2D>() >= 1)
			{
				// The joined polyline with the most points is taken; OrderBy is stable, so among
				// equal counts the last one in joined order wins.
				maxPolygon = joinedPolyLines.OrderBy<IPolyLine2D, int>((IPolyLine2D polyline) => polyline.Count).Last<IPolyLine2D>().GetNearlySegments(2);
				// Duplicate points are removed by exact equality, unlike the tolerance checks
				// around it.
				maxPolygon = new Polygon2D(maxPolygon.Distinct((Point point1, Point point2) => point1 == point2));
				// The polygon is closed only when its first and last points differ by more than
				// 1e-5, and its order is then made clockwise.
				if (!maxPolygon[0].IsEqualWithTolerance1(maxPolygon[maxPolygon.Count - 1], 1E-05))
				{
					maxPolygon.Close();
				}
				if (!maxPolygon.IsClockwise())
				{
					maxPolygon.Reverse();
				}
			}

			return maxPolygon;
		}

		private static IPolyLine2D BuildStiffenerPolyLine(IConnectedBeam connectedBeam, double offseST, Matrix44 transformMatrix44, out IList<(IPlate Plate, int BoltInex)> o_boltToPlate)
		{
			IPolyLine2D polyLine2D = BuildStiffenerOutline(connectedBeam).ToPolyLine();
			// First throws when the beam segment has no supporting plates.
			IPlate iplate = connectedBeam.ConnectedBeamSegment.GetSupportingPlates().First();
			OffsetData offset = new OffsetData(5, 1e+08, false);
			// The outline is offset by -(thickness / 2 + offseST), e.g. thickness 10 and offseST 2
			// give -7, and only the first offset result is kept.
			IPolyLine2D polyline2D = Polygon2D.Offset(offset, polyLine2D, -iplate.Thickness / 2.0 - offseST, ClipperLib.JoinType.jtMiter, ClipperLib.EndType.etClosedPolygon, 0.0, true, 5.0).FirstOrDefault<IPolyLine2D>();
			// A missing result or one whose winding differs from the outline leaves o_boltToPlate
			// empty; the offset polyline, possibly null, is returned either way.
			bool windingKept = polyline2D != null && polyLine2D.Segments.IsClockwise() == polyline2D.Segments.IsClockwise();
			o_boltToPlate = new List<(IPlate, int)>();
			if (windingKept)
			{
				// The un-offset outline is moved to 3D with transformMatrix44, so the stored
				// indices refer to its segments.
				IList<ISegment3D> bolt3DToW3D = polyLine2D.ToPolyLine3D(transformMatrix44).Segments.ToList();
				foreach (IPlate item in connectedBeam.ConnectedBeamSegment.GetSupportingPlates())
				{
					// For each plate, the first segment whose two ends the plate contour reports
					// as SegmentCrossed within 1e-5 is recorded, so a plate gets at most one
					// entry.
					for (int i = 0; i < bolt3DToW3D.Count; i++)
					{
						ISegment3D segment3D2 = bolt3DToW3D[i];
						IntersectionResults intersectionResults = item.Contour.GetPointPosition(segment3D2.StartPoint, 0.00001);
						IntersectionResults intersectionResults2 = item.Contour.GetPointPosition(segment3D2.EndPoint, 0.00001);
						if (intersectionResults == IntersectionResults.SegmentCrossed && intersectionResults2 == IntersectionResults.SegmentCrossed)
						{
							o_boltToPlate.Add((item, i));
							break;
						}
					}
				}
				return polyline2D;
			}
			return polyline2D;
		}

		private static double GetBeamWidth(IConnectedBeam connectedBeam)
		{
			// Width is the horizontal extent of the 2D bounding box of the cross-section outline.
			Rect beamRectangle = CI.Geometry2D.GeomTools2D.GetBoundingBox2D(connectedBeam.GetCrossSectionOutline());
			return beamRectangle.Width;
		}

		private static void ApplyCutPlanes(IEnumerable<(WmPoint3D, Plane3D)> cutPlanes, ref StiffenerState state)
		{
			foreach ((WmPoint3D, Plane3D) cutPlane in cutPlanes)
			{
				// The cut point is copied into a local because it is passed by ref, so whatever
				// CreateStiffeners writes to it is lost after the call.
				WmPoint3D cutPoint = cutPlane.Item1;
				// Bounds, Origin and Direction are passed by ref from state, so their updates
				// carry into the next cut plane and back to the caller.
				CreateStiffeners(state.ExecutionContext, state.ConnectionModel, state.Parameter, state.Beam, state.CrossSection, ref state.Bounds, state.Plates, ref state.Origin, ref state.Direction, state.Plate, state.Material2, ref cutPoint, cutPlane.Item2);
			}
		}
	}
}
