using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace Singletons
{
	internal sealed class PlateDistanceComparer : IComparer<SyneLin.Connections.Model.IPlate>
	{
		private Point3D referencePoint;

		/// <summary>
		/// Point3D is a struct, so later changes to the caller's variable do not affect ordering.
		/// </summary>
		public PlateDistanceComparer(ref Point3D referencePoint)
		{
			this.referencePoint = referencePoint;
		}

		public int Compare(SyneLin.Connections.Model.IPlate x, SyneLin.Connections.Model.IPlate y)
		{
			double num5 = StaticHolder006.c949c1f9717b25ab294829b24496140f0(SingletonHolder08910.c4b4a9b57e2cf43911d0d352e2916ab93(x), ref this.referencePoint);
			double num6 = StaticHolder006.c949c1f9717b25ab294829b24496140f0(SingletonHolder08910.c4b4a9b57e2cf43911d0d352e2916ab93(y), ref this.referencePoint);
			// x sorts first only when its value exceeds y's; equal values return 1, so this never
			// returns 0.
			if (!(SingletonHolder09310.c949c1f9717b25ab294829b24496140f0(num5) <= SingletonHolder09310.c949c1f9717b25ab294829b24496140f0(num6)))
			{
				return -1;
			}
			return 1;
		}
	}
}
