using CI.Geometry3D;
using SyneLin.Connections.Topology;
using System;
using System.Collections.Generic;
using System.Linq;
using Media3D = System.Windows.Media.Media3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// Provides tools for handling connection model items and their identifiers.
    /// </summary>
    public static class ConnectionModelTools
    {
        #region Identifier coding 

        /// <summary>
        /// Gets the unique identifier from <see cref="IConnectionPart.OperationId"/> and <see cref="IConnectionPart.OperationSubId"/> 
        /// values.
        /// </summary>
        /// <param name="operationId">Operation Id identifier of the object.</param>
        /// <param name="operationSubId">Operation SubId identifier of the object.</param>
        /// <returns>Unique identifier.</returns>
        public static uint GetIdentifier(uint operationId, uint operationSubId)
        {
            // Packs operationId into the low 16 bits and operationSubId into the high 16 bits. For
            // example, 5 and 3 give 5 + 3 * 65536 = 196613. An operationId of 65536 or more
            // carries into the sub-id bits, and any sub-id bits above the 16th are shifted out.
            return operationId + (operationSubId << 16);
        }

        /// <summary>
        /// Gets the identifier of the objects Operation from object Unique identifier. 
        /// See <see cref="IConnectionPart.UniqueId"/>.
        /// </summary>
        /// <param name="id">Unique identifier.</param>
        /// <returns>Operation Id identifier of the object.</returns>
        public static uint GetOperationId(uint id)
        {
            // Reverses the low half of GetIdentifier, so 196613 gives 5. The round trip is exact
            // only while the operationId was below 65536.
            return id & 0xFFFF;
        }

        /// <summary>
        /// Gets the sub identifier of the objects Operation from object Unique identifier. 
        /// See <see cref="IConnectionPart.UniqueId"/>.
        /// </summary>
        /// <param name="id">Unique identifier.</param>
        /// <returns>The sub identifier of the objects Operation.</returns>
        public static uint GetOperationSubId(uint id)
        {
            // Reverses the high half of GetIdentifier, so 196613 gives 3.
            return (id & 0xFFFF0000) >> 16;
        }

        /// <summary>
        /// Masks the node Id from reference point id.
        /// </summary>
        /// <param name="id">The reference point Id.</param>
        /// <returns>The node ID</returns>
        public static int MaskNodeId(int id)
        {
            // Keeps the low 14 bits, so the result always lies in 0..16383, even for a negative
            // id. For example, 0x4005 gives 5.
            const int idMask = 0x3FFF;

            return id & idMask;
        }
        #endregion

        /// <summary>
        /// Finds the main member in group of beams those join adjacent joint panel. These joined beams must be downward collinear. (see <see cref="CI.Geometry3D.StraightLine.IsDownwardCollinear"/>)
        /// The Main member is the member whose axis has the smallest projection into the ZX plane or, for equal projections, the member whose axis point lies lowest.
        /// </summary>
        /// <param name="beams">Group of beams that are at joint panel, downward collinear</param>
        /// <returns>The main member of beams group</returns>
        public static IConnectedBeam FindMainMember(IEnumerable<IConnectedBeam> beams)
        {
            // minX holds the Y coordinate of the chosen beam's axis point, and lastMin holds its
            // ZX projection length. Both start at MaxValue, so the first candidate always wins.
            // The result is null when the sequence is empty or every beam is skipped.
            double minX = double.MaxValue, lastMin = double.MaxValue;
            IConnectedBeam result = null;
            foreach (IConnectedBeam beam in beams)
            {
                // Beams with any end flag shared by Both and StraightBeamEnds never take part.
                if ((beam.BeamEnds & BeamEnd.Both & BeamEnd.StraightBeamEnds) > 0) continue;

                if (beam is IBeamSegmentStub) continue;                                       // stubs are not main members

                // A beam that is not at either end (X0 differs from both 0 and 1 by more than
                // 1e-10) wins at once. It overrides any beam picked earlier, and later beams are
                // not examined.
                if (!beam.BeamPosition.X0.IsEqualTo(0, 1e-10) && !beam.BeamPosition.X0.IsEqualTo(1, 1e-10))
                {
                    result = beam;                                                            // if the beam position is not at a topo beam end, the beam is main member
                    break;
                }

                StraightLine l = beam.BeamAxis;                                                 // create line from first beam end and direction vector           
                var point = l.Point;

                var v = l.Direction;
                // This is the length of the direction without its Y part. A direction of (0, 1, 0)
                // gives 0 and (1, 0, 0) gives 1, so the beam closest to the Y axis wins.
                double normX = Math.Sqrt(v.X * v.X + v.Z * v.Z);                                 // project direction vector into ZX plain, this is X-axis of the beam.                               

                bool averageMin = false;
                // Projections within 1e-6 of each other count as a tie and are settled by the Y
                // comparison below.
                if (normX.IsLesser(lastMin, 1e-6))
                {
                    averageMin = true;
                }
                else if (normX.IsEqualTo(lastMin, 1e-6)) // if the beams have the same alignment
                {
                    if (point.Y.IsLesser(minX, 1e-10))                                                       // lower beam is preferred
                    {
                        averageMin = true;
                    }
                }

                if (averageMin)
                {
                    // Both values come from the same beam, so later ties are compared against the
                    // current winner.
                    lastMin = normX;
                    minX = point.Y;
                    result = beam;
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the main member in group of beams those join adjacent joint panel. These joined beams must be downward collinear. (<see cref="BeamPosition.IsDownwardCollinear(BeamPosition, double)"/>).
        /// The Main member is the member whose axis has the smallest projection into the ZX plane or, for equal projections, the member whose axis point lies lowest.
        /// </summary>
        /// <param name="beams">Group of beams that are at joint panel, downward collinear</param>
        /// <returns>The main member of beams group</returns>
        public static IConnectedBeamPosition FindMainMember(IEnumerable<IConnectedBeamPosition> beams)
        {
            // Same selection as the IConnectedBeam overload, but without the end-flag and stub
            // filters.
            double minX = double.MaxValue, lastMin = double.MaxValue;
            IConnectedBeamPosition result = null;
            foreach (IConnectedBeamPosition beamPosition in beams)
            {
                // if the beam position is not at a topo beam end, the beam is main member
                if (!beamPosition.X0.IsEqualTo(0, 1e-10) && !beamPosition.X0.IsEqualTo(1, 1e-10))
                {
                    result = beamPosition;
                    break;
                }

                StraightLine l = beamPosition.BeamAxis;                                                 // create line from first beam end and direction vector           
                Media3D.Point3D point = l.Point;

                Media3D.Vector3D v = l.Direction;
                double normX = Math.Sqrt(v.X * v.X + v.Z * v.Z);                                 // project direction vector into ZX plain, this is X-axis of the beam.                               

                bool averageMin = false;
                if (normX.IsLesser(lastMin, 1e-6))
                {
                    averageMin = true;
                }
                else if (normX.IsEqualTo(lastMin, 1e-6)) // if the beams have the same alignment
                {
                    if (point.Y.IsLesser(minX, 1e-10))                                                       // lower beam is preferred
                    {
                        averageMin = true;
                    }
                }

                if (averageMin)
                {
                    lastMin = normX;
                    minX = point.Y;
                    result = beamPosition;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the parallel plates to vector.
        /// </summary>
        /// <param name="plates">The plates.</param>
        /// <param name="v">The v.</param>
        /// <param name="parallelPlates">The parallel plates.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns></returns>
        public static bool GetParallelPlatesToVector(IEnumerable<IPlate> plates, Media3D.Vector3D v, out List<IPlate> parallelPlates, double tolerance = 1e-6)
        {
            // The out list is always created, so callers get an empty list rather than null when
            // false is returned for null input or no match.
            parallelPlates = new List<IPlate>();
            if (plates == null) return false;
            foreach (var plate in plates)
            {
                // External plates are never returned.
                if (plate.Location == ConnectionPartType.ExternalPlate) continue;
                // A zero dot product means the plate normal is perpendicular to v, so v lies in
                // the plate plane. Because v is not normalized here, the tolerance applies to the
                // raw product and scales with the length of v.
                if (Media3D.Vector3D.DotProduct(plate.PlaneOrientation.Outline.Plane.Normal.Direction, v).IsEqualTo(0, tolerance))
                    parallelPlates.Add(plate);
            }
            bool res = parallelPlates.Count > 0;
            if (res)
            {
                // Callers receive the plates in id order rather than input order.
                parallelPlates.Sort(PlateExtensions.ComparePlatesById);
            }
            return res;
        }

        /// <summary>
        /// Gets the perpendicular plates to vector.
        /// </summary>
        /// <param name="plates">The plates.</param>
        /// <param name="v">The v.</param>
        /// <param name="perpendicularPlates">The perpendicular plates.</param>
        /// <param name="precision">The precision.</param>
        /// <returns></returns>
        public static bool GetPerpendicularPlatesToVector(IEnumerable<IPlate> plates, Media3D.Vector3D v, out List<IPlate> perpendicularPlates, double precision = 1e-6)
        {
            perpendicularPlates = new List<IPlate>();
            if (plates == null) return false;
            // Vector3D is a struct, so only the local copy is normalized and the caller's vector
            // is unchanged. Normalizing lets the match be tested against 1.
            v.Normalize();
            foreach (IPlate plate in plates)
            {
                if (plate.Location == ConnectionPartType.ExternalPlate) continue;
                // The absolute value accepts normals pointing either way along v, which means the
                // plate plane is perpendicular to v.
                if (Math.Abs(Media3D.Vector3D.DotProduct(plate.PlaneOrientation.Outline.Plane.Normal.Direction, v)).IsEqualTo(1, precision))
                    perpendicularPlates.Add(plate);
            }
            bool res = perpendicularPlates.Count > 0;
            if (res)
            {
                perpendicularPlates.Sort(PlateExtensions.ComparePlatesById);
            }
            return res;
        }

        /// <summary>
        /// Check if the outline is valid.
        /// </summary>
        /// <param name="plate">The plate.</param>
        /// <returns>true if valid.</returns>
        public static bool CheckPlateOutline(this IPlate plate)
        {
            // This method never returns false. A zero width, height or thickness throws
            // ArgumentException, checked in that order, so only the first zero dimension is
            // reported. type stays null for Unknown plates, so their messages carry no plate
            // description.
            string type = null;
            if (plate.Location != ConnectionPartType.Unknown)
            {
                string annotation = Resources.ResConModel.PlatePartType;
                string beam = plate.Beam != null ? Resources.ResConModel.ConnectedBeam + plate.Beam.Name : null;
                type = string.Format(annotation, plate.Name, plate.Location, beam);
            }

            //default pos is Y z , x. So check if the width is not 0
            if (plate.PlaneOrientation.Outline.BoundingBox.Size.Y.IsEqualTo(0))
            {
                throw new ArgumentException(string.Format(ErrorStrings.PlateOutlineWidthZeroExceptionMsg, type));
            }
            //default pos is Y z , x. So check if the height is not 0
            if (plate.PlaneOrientation.Outline.BoundingBox.Size.Z.IsEqualTo(0))
            {
                throw new ArgumentException(string.Format(ErrorStrings.PlateOutlineHeightZeroExceptionMsg, type));
            }
            //default pos is Y z , x. So check if the thickness is not 0
            if (plate.PlaneOrientation.Outline.BoundingBox.Size.X.IsEqualTo(0))
            {
                throw new ArgumentException(string.Format(ErrorStrings.PlateThicknessZeroExceptionMsg, type));
            }
            return true;
        }
    }
}
