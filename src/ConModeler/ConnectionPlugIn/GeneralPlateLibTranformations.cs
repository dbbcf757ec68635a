/*
 * Converts a general-plate library item whose plate is tied to a column into one tied to neither:
 * it reads the plate's local coordinate system, stores its origin and rotation angles in slots 9
 * to 14, then resets slot 8.
 */
namespace ConModeler.ConnectionPlugIn
{
	using SyneLin.Connections.Data;
	using SyneLin.OpenModel.Geometry3D;
	using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;
	using SyneLin.WsLib;

	public static class GeneralPlateLibTranformations
	{
		/// <summary>
		/// Transform libData for generalPlate plugin
		/// </summary>
		public static void TransformToJoint(LibItemData libData)
		{
			PlateRelatedTo relatedTo = libData.ReadEnum<PlateRelatedTo>(8);

			// Items not tied to a column are left unchanged.
			if (relatedTo != PlateRelatedTo.Column)
				return;

			var lcs = GetPlateLcs(libData);

			Point3D lcsOrigin = lcs.Item1;
			Point3D lcs0 = lcs.Item2;
			Point3D lcs1 = lcs.Item3;
			Point3D lcs2 = lcs.Item4;

			libData.WriteDouble(9, lcsOrigin.X);
			libData.WriteDouble(10, lcsOrigin.Y);
			libData.WriteDouble(11, lcsOrigin.Z);

			var rotations = LcsTransformations.GetPlateRotations(lcs0, lcs1, lcs2);
			double rotX = rotations.Item1;
			double rotY = rotations.Item2;
			double rotZ = rotations.Item3;

			libData.WriteDouble(12, rotX);
			libData.WriteDouble(13, rotY);
			libData.WriteDouble(14, rotZ);
			// With slot 8 reset, a second call returns at the column check and leaves slots 9 to
			// 14 as written.
			libData.WriteEnum<PlateRelatedTo>(8, PlateRelatedTo.Neither);
		}

		private static (Point3D, Point3D, Point3D, Point3D) GetPlateLcs(LibItemData libData)
		{
			// The first twelve values are read as the origin followed by three more coordinate
			// triples, in X, Y, Z order.
			var lcsValues = GeneralPlateLibCmd.GetPlateLcs(libData);
			var origin = new Point3D() { X = lcsValues[0], Y = lcsValues[1], Z = lcsValues[2] };
			var t1 = new Point3D() { X = lcsValues[3], Y = lcsValues[4], Z = lcsValues[5] };
			var t2 = new Point3D() { X = lcsValues[6], Y = lcsValues[7], Z = lcsValues[8] };
			var t3 = new Point3D() { X = lcsValues[9], Y = lcsValues[10], Z = lcsValues[11] };
			return (origin, t1, t2, t3);
		}
	}
}
