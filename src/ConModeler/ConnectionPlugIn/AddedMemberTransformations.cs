/*
 * Converts an added member placed by start and end points into structure-relative placement by
 * turning the points into rotations and writing them back. Entries whose id 15 value is not the
 * enum default are left alone.
 */
using System;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Geometry3D;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	public static class AddedMemberTransformations
	{
		public static void TransformToRotations(LibItemData libData)
		{
			if (libData.ReadEnum<MemberRelatedTo>(15) != default(MemberRelatedTo))
				return;
			
			PlacementDefinitionType definitionType = PlacementDefinitionType.RelativeToStructure;
			// A missing id 36 counts as structure-relative, so nothing is converted.
			if (libData.ContainsId(36))
				definitionType = libData.ReadEnum<PlacementDefinitionType>(36);
			if (definitionType == PlacementDefinitionType.RelativeToStructure)
				return;
			if (definitionType != PlacementDefinitionType.Points)
				throw new NotImplementedException();
			
			Point3D startPoint = libData.ReadObject<Point3D>(38);
			Point3D endPoint = libData.ReadObject<Point3D>(39);
			double rotationZ = libData.ReadDouble(4);
			
			(double rotationX, double rotationY, double rotationOut) = LcsTransformations.GetMemberRotations(startPoint, endPoint);
			
			// After this write, a second call returns early, so the conversion runs only once.
			libData.WriteEnum(36, PlacementDefinitionType.RelativeToStructure);
			libData.WriteDouble(2, rotationX);
			libData.WriteDouble(3, rotationY);
			// The existing value at id 4 is kept and offset, so 10 plus a computed 5 gives 15.
			libData.WriteDouble(4, rotationOut + rotationZ);
		}
	}
}
