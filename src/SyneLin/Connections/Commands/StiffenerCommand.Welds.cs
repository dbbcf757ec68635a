/*
 * Builds stiffener plates for a connected beam and gives welds their geometry. FindStiffenerPlate
 * can grow an outline from the beam's stiffener outline and passes it to CreateStiffenerPlate.
 * CreateStiffenerPlate maps that outline onto a plane that crosses the beam line, adds the plate
 * to the connection model and welds it to each possible parent plate. AddStiffenerWelds sets the
 * geometry of a weld between two plates, and ComputeWeldAngle measures the angle between two
 * vectors in a plate's local plane.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using ClipperLib;
using SyneLin.Connections.Data;
using SyneLin.Connections.Extension;
using SyneLin.Connections.Geometry;
using SyneLin.Connections.Model;
using System;
using System.Linq;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Command for adding a plate.
	/// </summary>
	public sealed partial class StiffenerCommand : ConnectionCommandBase
	{

		private static void AddStiffenerWelds (StiffenerGeometry geometry, IPlate parent, LineSegment3D intersectionLine, IPlate addPlate)
		{
			// A NoWeld type, or a parent beam of solid type, ends the method before any weld is
			// fetched or changed.
			if (geometry.Parameter.Weld.WeldTypeCode == WeldTypeCode.NoWeld) {
				return;
			}
			if (Model.PlateExtension.GetParentBeam(addPlate) is IConnectedBeam beam && beam.GetBeamType() == Model.BeamType.Solid) {
				return;
			}
			Point3D parentPoint = intersectionLine.GetStart().ToMedia();
			var normalPlateSurface = addPlate.GetPlateGeometry();
			// This is the vector from the start of the intersection line to its projection onto
			// addPlate's plane along that plane's normal, so it shifts the line onto the plate
			// surface.
			Vector3D direction = normalPlateSurface.ProjectPoint(parentPoint,
				normalPlateSurface.Normal) - parentPoint;

			var plateWeld = Model.PlateExtension.GetPlateWeld(geometry.ConnectionModel.GetModel(), geometry.ExecutionContext,
				addPlate, parent, geometry.Parameter.Weld);
			var weldGeometry = StiffenerBasedWeldGeometry.Create ();
			var intersectionBorder = new PolyLine3D ();
			intersectionBorder.Add (intersectionLine);
			// The moved polyline becomes the weld border, and the unmoved intersectionBorder
			// becomes the weld line.
			var weldPoints = new PolyLine3D(intersectionBorder);
            weldPoints.Move(direction);
			weldGeometry.BorderPolyLine = weldPoints;
			weldGeometry.PolyLine = intersectionBorder;
			plateWeld.WeldGeometry = weldGeometry;
		}


		/// <summary>
		/// Calculates the rotation angle between the two vectors projected to the plane of the plate.
		/// </summary>
		private static double ComputeWeldAngle(IPlate parentPlate, ref Vector3D colPlate, ref Vector3D beamPlate)
		{
			const double PI = Math.PI;
			const double eps = 1E-10;
			double res;
			// count rotation
			var planeBottomPlate = parentPlate.GetPlateGeometry();

			// Both inputs are treated as points, projected onto the parent plate plane along its
			// normal, then used again as vectors.
			var projectedColumnEnd = (Vector3D)planeBottomPlate.ProjectPoint((Point3D)colPlate, planeBottomPlate.Normal);
			projectedColumnEnd.Normalize();

			var projectedBeamStart = (Vector3D)planeBottomPlate.ProjectPoint((Point3D)beamPlate, planeBottomPlate.Normal);

			// A beam vector that projects to near zero length has no direction, so the angle is 0
			// and no normalization is tried.
			if (projectedBeamStart.Length.IsZero(1e-6))
			{
				return 0;
			}

			projectedBeamStart.Normalize();

			projectedColumnEnd = parentPlate.LCS.TransformToLCS(projectedColumnEnd);

			projectedBeamStart = parentPlate.LCS.TransformToLCS(projectedBeamStart);

			// atan2(-x, y) is the angle of the column vector turned by -90°. For example, beam
			// (1,0) and column (0,1) give 0 - 0 = 0. Each atan2 lies in (-π, π], so the difference
			// can fall outside that range.
			res = Math.Atan2(projectedBeamStart.Y, projectedBeamStart.X)
				- Math.Atan2(-projectedColumnEnd.X, projectedColumnEnd.Y);
			// Exactly ±π/2 is swapped to the opposite sign. For example, beam (0,1) and column
			// (0,1) give π/2, which is returned as -π/2.
			if (res.IsEqual(-PI / 2, eps))
			{
				res += PI;
			}
			else if (res.IsEqual(PI / 2, eps))
			{
				res -= PI;
			}
			return res;
		}

		internal static IPlate FindStiffenerPlate(ConnectionContext context)
		{
			// Only the first candidate parent is used here, and its thickness sizes the offset.
			IPlate parentPlate = GetPossibleParentsForStiffeners(context.Beam).FirstOrDefault();
			IPolyLine2D outline = null;
			if (context.Parameter.PlateShape == PlateShapeCode.OwnerShape)
			{
				IPolyLine2D beamOutline = BuildStiffenerOutline(context.Beam).ToPolyLine2D();
				var offsets = context.Parameter.Offsets;
				// Uses the first value of the first offset list, or 0 when there are no lists or
				// the first list is empty.
				double offset = !offsets.Any() || offsets[0].Count <= 0 ? 0.0 : offsets[0][0].Value;
				// Grows the outline by half the parent thickness plus the offset, with mitered
				// corners, and keeps only the first polygon. For shapes other than OwnerShape the
				// outline stays null.
				outline = ClipperTools.OffsetPolyLine(new ClipperScale(5.0, 1e8, false), beamOutline,
					parentPlate.Thickness / 2.0 + offset, JoinType.jtMiter, EndType.etClosedPolygon, 0.0, true, 5.0)
					.FirstOrDefault();
			}

			return CreateStiffenerPlate(context.ExecutionContext, context.ConnectionModel, context.Parameter,
				context.Beam, context.Thickness, context.Material, outline);
		}

		internal static IPlate CreateStiffenerPlate(IScriptExecutionContext scriptContext, IConnectionModel connection,
			IStiffenerParam param, IConnectedBeam beam, double thickness,
			IMaterial material, IPolyLine2D polyLine2D)
		{
			if (IsWebStiffener(beam))
			{
				if (!IsWeb(beam))
				{
					throw new InvalidOperationException(Localizer.WebStiffenerCanBeAssignedWebOnly());
				}
			}

			var plane = GetStiffenerPlane(beam);
			var parentPlates = GetPossibleParentsForStiffeners(beam);
			var beamLine = GetStraightLine(beam);

			// The sign of the dot product tells whether the plane normal points against the beam
			// direction. A negative value flips the normal.
			var rotationData = beamLine.Direction.Dot(plane.Normal);

			if (rotationData < 0)
			{
				plane.SetNormal(plane.Normal.Multiply(-1));
			}

			//move down according to the thickness of the plate
			plane = plane.MoveAlongZ(thickness / 2.0);

			IMatrix44 beamMatrix = beam.GetLCS();

			Matrix44 matrix = new Matrix44(beamMatrix);

			//set origin
			matrix.SetOrigin(plane.GetIntersection(ref beamLine).ToIPoint3D());
			matrix.SetXAxis(beamMatrix.GetXAxis());
			matrix.SetYAxis(beamMatrix.GetYAxis());
			matrix.SetZAxis(beamMatrix.GetZAxis());

			IPolyLine3D points = polyLine2D.ToPolyLine3D(matrix);
			
			//correction in case beam is not perpendicular to the plane
			if (!rotationData.Abs().IsEqual(1.0, 1e-10))
			{
				matrix.SetZAxis(plane.Normal.ToVector3D());
				var projectedAxis = plane.ProjectPoint(beamMatrix.GetYAxis().ToMediaPoint(), beamLine.Direction);

				var yAxis1 = projectedAxis.ToIPoint3D().VectorTo(matrix.GetOrigin());
				matrix.SetYAxis(yAxis1.GetNormalized());
				var xAxis1 = matrix.GetYAxis().Cross(matrix.GetZAxis());
				matrix.SetXAxis(xAxis1.GetNormalized());

				foreach (var segment in points.Segments)
				{
					var startPoint = plane.ProjectPoint(segment.StartPoint.ToMedia(), beamLine.Direction).ToIPoint3D();
					segment.StartPoint.X = startPoint.X;
					segment.StartPoint.Y = startPoint.Y;
					segment.StartPoint.Z = startPoint.Z;
					var endPoint = plane.ProjectPoint(segment.EndPoint.ToMedia(), beamLine.Direction).ToIPoint3D();
					segment.EndPoint.X = endPoint.X;
					segment.EndPoint.Y = endPoint.Y;
					segment.EndPoint.Z = endPoint.Z;
				}
			}

			IPlate newPlate = PlateSurface.Create();
			//set the parameters into the plate
			newPlate.SetParameter(param);
			newPlate.SetParentBeam(ConnectionPartType.Stiffener);
			newPlate.SetCoordSystem(matrix);
			newPlate.SetMaterialThickness(thickness);
			newPlate.SetMaterial(material);
			newPlate.GetBorder().Add(points);

			//place plate
			newPlate.PlacePlate();
			// The plate returned by the model replaces the local one, and the welds below attach
			// to that returned plate.
			newPlate = connection.GetModel().AddNewPlateSurface(scriptContext, newPlate);

            foreach (var colPlate in parentPlates)
			{
                if (WeldTypeCode.NoWeld != param.Weld.WeldTypeCode)
				{
                    // Each weld returned for a parent plate gets its geometry replaced by a
                    // flipped copy.
                    WeldTools.AddWeldToPlate(scriptContext, connection, colPlate, newPlate, param.Weld, null, false).ForEach(
                        x =>
                        x.WeldGeometry = x.WeldGeometry.CreateFlippedWeldGeometry()
                        );
                }
            }

            return newPlate;
		}
    }
}
