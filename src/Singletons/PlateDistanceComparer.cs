/*
 * Orders plates by the absolute distance of each plate's plane from a point fixed at construction,
 * so sorting puts farther plates first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace Singletons
{
	internal sealed class PlateDistanceComparer : IComparer<SyneLin.Connections.Model.IPlate>
	{
		private Point3D referencePoint;

		public PlateDistanceComparer(ref Point3D referencePoint)
		{
			this.referencePoint = referencePoint;
		}

		public int Compare(SyneLin.Connections.Model.IPlate x, SyneLin.Connections.Model.IPlate y)
		{
			double xDistance = x.Plane.GetDistanceToPoint(ref this.referencePoint);
			double yDistance = y.Plane.GetDistanceToPoint(ref this.referencePoint);
			// For example, distances 5 and -3 give -1, so x comes before y; equal magnitudes
			// return 1.
			if (!(Math.Abs(xDistance) <= Math.Abs(yDistance)))
			{
				return -1;
			}
			return 1;
		}
	}
}
