using CI;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Collections.Generic;


namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// This class should contain static functions working with 3DModel.
    /// </summary>
    public static class PresenterOperations
    {
        /// <summary>
        /// This gets point, where beam should start drawing.
        /// When the beam is in the joint (position on ref line is 0.5), this point is the ConnectionPoint,
        /// otherwise the end of the reference line is moved by 0.1 m along the beam.
        /// </summary>
        public static IPoint3D BeamModelReferenceLineStart(IConnectedBeam beam)
        {
            // Offset of 0.1 m along the beam's local X axis, away from the joint.
            double meterTolerance = 0.1;
            IList<IPoint3D> beamPoints = GeomOperation.GetPolylinePoints(beam.ReferenceLine);
            IPoint3D pt = null;

            // IsEqual compares with a tolerance, so positions close to 0.5 also count as the joint
            // case.
            if (beam.PositionOnRefLine.IsEqual(0.5))
            {
                // Beam is in the joint, when position on refLine is 0.5
                pt = new Point3D(beam.ConnectionPoint);
            }
            else
            {

                // The cast yields null when LCS is not a Matrix44, and the transform call below
                // would then throw.
                Matrix44 matrix = beam.LCS as Matrix44;

                if (beam.PositionOnRefLine < 0.5)
                {
                    // Point in beam's LCS
                    IPoint3D lp = new Point3D(meterTolerance, 0, 0);
                    pt = matrix.TransformToGCS(lp); // add 10cm because beam sticks into wall
                }
                else
                {
                    // Point in beam's LCS
                    IPoint3D lp = new Point3D(-meterTolerance, 0, 0);
                    // Transform point to global coordinates and subtract beams origin
                    lp = matrix.TransformToGCS(lp);
                    // Only the direction and length of the offset are kept, so the same shift can
                    // be applied to the last reference line point.
                    Vector3D vec = GeomOperation.Subtract(lp, matrix.Origin);
                    // For a beam ending at the joint the start is measured from the last polyline
                    // point, 0.1 m back along the negative local X direction.
                    pt = GeomOperation.Add(beamPoints[beamPoints.Count - 1], vec);
                }
            }

            return pt;
        }

        /// <summary>
        /// Gets a list of lines showing beam's reference lines. List contains two lines, when beam's position on reference line is 0.5 - because in this position we want to show the broken line
        /// </summary>
        public static IList<IPolyLine3D> BeamModelReferenceLine(IConnectedBeam beam)
		{
			IList<IPolyLine3D> lines = new List<IPolyLine3D>();

			// Default shortening used when the beam has no stub; a stub replaces it with the
			// length of its first segment.
			double stubTolerance = 0.15;

			if (beam.PositionOnRefLine.IsEqual(0.5))
			{ // in this case we will have two lines - draw broken line in a joint
                IPolyLine3D line1 = new PolyLine3D(beam.ReferenceLine);
				IPolyLine3D line2 = new PolyLine3D(beam.ReferenceLine);
				// The gap runs from 30% to 70% of the line length; for a 10 m line the drawn parts
				// are 0 to 3 m and 7 to 10 m.
				IPoint3D breakPoint1 = GeomOperation.GetPointOnPolyLine(line1, 0.3);
				IPoint3D breakPoint2 = GeomOperation.GetPointOnPolyLine(line2, 0.7);
				line1[line1.Count - 1].EndPoint = breakPoint1;
				line2[0].StartPoint = breakPoint2;
				lines.Add(line1);
				lines.Add(line2);
			}
			else
			{
				if (beam.Stub != null)
				{
					// A stub is cast to IConnectedBeam, so a stub of another type gives null and
					// throws here.
					stubTolerance = GeomOperation.GetLength(beam.Stub.ReferenceLine[0]);
				}

				IPolyLine3D line = new PolyLine3D(beam.ReferenceLine);
				lines.Add(line);
				Matrix44 matrix = beam.LCS as Matrix44;
                IList<IPoint3D> beamPoints = GeomOperation.GetPolylinePoints(beam.ReferenceLine);

                if (beam.PositionOnRefLine < 0.5)
				{
					// Point in beam's LCS
					IPoint3D lp = new Point3D(stubTolerance, 0, 0);
					// The new start lies stubTolerance along local X from the LCS origin.
					lp = matrix.TransformToGCS(lp); // move the start by the stub tolerance
					line[0].StartPoint = lp;

                }
				else
				{
					// Point in beam's LCS
					IPoint3D lp = new Point3D(-stubTolerance, 0, 0);
					// Transform point to global coordinates and subtract beams origin
					lp = matrix.TransformToGCS(lp);
					Vector3D vec = GeomOperation.Subtract(lp, matrix.Origin);
					// The end is pulled back from the last point by stubTolerance, the same way as
					// in BeamModelReferenceLineStart.
					lp = GeomOperation.Add(beamPoints[beamPoints.Count - 1], vec);
					line[line.Count - 1].EndPoint = lp;

				}
			}

			return lines;
		}

		/// <summary>
		/// Quadrant in the XZ plane counted anticlockwise from +X+Z; zero coordinates count as
		/// positive, so the origin is quadrant 1.
		/// </summary>
		public static int GetQuadrant(IPoint3D pt)
		{
			bool positiveX = (pt.X >= 0);
			bool positiveZ = (pt.Z >= 0);
			if (positiveX & positiveZ)
			{
				return 1;
			}

			if ((!positiveX & positiveZ))
			{
				return 2;
			}

			if (!positiveX && !positiveZ)
			{
				return 3;
			}

			return 4;
		}
	}
}
