/*
 * Converts segment library data, in place, from the AxisSegment placement form into either the
 * AxisDirections or the RotationAngles form. Both public methods read the placement type stored
 * under id 21, treating a missing entry as RotationAngles. They compute rotations from the two
 * points at ids 27 and 28, then rewrite the type and angle entries on the same LibItemData.
 * Because the type is rewritten, a second call on the same data finds the target form and leaves
 * it unchanged.
 */
using System;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Geometry3D;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Tranformations of Segment LibItemData between AxisDirections and RotationAngles representation
    /// </summary>
    public static class SegmentLibTranformations
    {
        /// <summary>
        /// Transforms the lib data to AxisDirections representation.
        /// </summary>
        /// <param name="libData"></param>
        public static void TransformToDirection(LibItemData libData)
        {
            // A missing id 21 counts as RotationAngles, so this method throws for such data rather
            // than converting it.
            var definitionType = PlacementDefinitionType.RotationAngles;
            if (libData.ContainsId(21))
            {
                definitionType = libData.ReadEnum<PlacementDefinitionType>(21);
            }

            if (definitionType == PlacementDefinitionType.AxisDirections)
            {
                // do nothing, already using Direction approach
            }
            else if (definitionType != PlacementDefinitionType.AxisSegment)
            {
                throw new NotImplementedException();
            }
            else
            {
                Point3D sp = libData.ReadObject<Point3D>(27);
                Point3D ep = libData.ReadObject<Point3D>(28);
                double rollAngle = libData.ReadDouble(4);

                var (alfa, beta, gamma) = LcsTransformations.GetMemberRotations(sp, ep);

                libData.WriteEnum(21, PlacementDefinitionType.AxisDirections);

                // The roll at id 4 is replaced by the computed gamma plus the old roll; for
                // example, a gamma of 30 and a roll of 10 store 40.
                libData.WriteDouble(4, gamma + rollAngle);
            }
        }

        /// <summary>
        /// Transforms the lib data to Rotations representation.
        /// </summary>
        /// <param name="libData"></param>
        public static void TransformToRotations(LibItemData libData)
        {
            var definitionType = PlacementDefinitionType.RotationAngles;
            if (libData.ContainsId(21))
            {
                definitionType = libData.ReadEnum<PlacementDefinitionType>(21);
            }

            if (definitionType == PlacementDefinitionType.RotationAngles)
            {
                // do nothing, already using Rotation approach
            }
            else if (definitionType != PlacementDefinitionType.AxisSegment)
            {
                // Any type other than RotationAngles or AxisSegment, including AxisDirections,
                // throws here.
                throw new NotImplementedException();
            }
            else
            {
                Point3D sp = libData.ReadObject<Point3D>(27);
                Point3D ep = libData.ReadObject<Point3D>(28);
                double rollAngle = libData.ReadDouble(4);

                var (alpha, beta, gamma) = LcsTransformations.GetMemberRotations(sp, ep);

                libData.WriteEnum(21, PlacementDefinitionType.RotationAngles);

                // Ids 2 and 3 receive alpha and beta, while id 4 again takes gamma plus the prior
                // roll.
                libData.WriteDouble(2, alpha);
                libData.WriteDouble(3, beta);
                libData.WriteDouble(4, gamma + rollAngle);
            }
        }
    }
}
