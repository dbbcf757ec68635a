/*
 * Decides whether design members lie near a connection point by treating the point as the centre
 * of a sphere. GetSphereRadius computes the radius by taking the largest bounding-box diagonal
 * among the begin cross-sections of every 1D element of the members connected to the point, then
 * multiplying it. If the point has no members, or the largest diagonal is 0.01 or less, it uses a
 * fixed default radius instead. The three public tests each pass their own multiplier (10, 5 and
 * 2). Each then checks the given member's 1D elements against the sphere, either by counting
 * segment intersections or by testing whether both end points lie inside. GetElements flattens a
 * design member into those elements and yields nothing for null.
 */
using CI;
using CI.Common.CheckMember;
using CI.Geometry3D;
using CI.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.StructModel.Libraries.CrossSection;

namespace StructuralModelTools
{
	public static class ConnectionPointSphereTool
	{
		/// <summary>
		/// Returned when the point has no connected members or when their largest diagonal is 0.01
		/// or less.
		/// </summary>
		public const double DefaultSphereRadius = 0.05;

		public const double SphereRadiusMultiplicator = 10;

		/// <summary>
		/// Gets sphere radius based on connected members
		/// </summary>
		/// <returns>radius or defaultValue</returns>
		public static double GetSphereRadius(IConnectionPoint connectionPoint, double sphereRadiusMultiplicator = SphereRadiusMultiplicator)
		{
			double result = DefaultSphereRadius;

			if (connectionPoint.ConnectedMembers().Count > 0)
			{
				// Set sphere radius. If CP has members sets as max cross-sectional diagonal from members (bounding box Sqrt(height²+width²)) * sphereRadiusMultiplicator.
				double csDiagonal = connectionPoint.ConnectedMembers().Max(m => GetElements(m.GetDesignMember() as IDesignMember).Select(e => e?.CrossSectionBegin).Where(c => c != null).MaxOrDefault(c =>
				{
					System.Windows.Rect bb = c.GetBoundingRect();
					return Math.Sqrt(Math.Pow(bb.Width, 2) + Math.Pow(bb.Height, 2));
				}, 0));
				// A 0.3 by 0.4 bounding box gives a diagonal of 0.5, so the default multiplier of
				// 10 yields a radius of 5. A member with no sections contributes 0 and falls back
				// to the default radius.
				if (csDiagonal > 0.01)
				{
					result = csDiagonal * sphereRadiusMultiplicator;
				}
			}

			return result;
		}

		public static bool IsMemberInConnectionSphere(IConnectionPoint connectionPoint, IDesignMember designMember)
		{
			double radius = ConnectionPointSphereTool.GetSphereRadius(connectionPoint, SphereRadiusMultiplicator);
			var centre = connectionPoint.GetPoint3D();
			// True if any element crosses the sphere or lies wholly within it; a null member has
			// no elements and gives false.
			return GetElements(designMember).Any(e => e.GetNumberOfSphereIntersections(centre, radius) > 0 || e.IsElementInsideOfSphere(centre, radius));
		}

		public static bool IsMemberInsideOfConnectionSphere(IConnectionPoint connectionPoint, IDesignMember designMember)
		{
			double radius = ConnectionPointSphereTool.GetSphereRadius(connectionPoint, 5);
			IPoint3D centre = connectionPoint.GetPoint3D();
			// All returns true on an empty sequence, so a null member or one with no 1D elements
			// counts as inside.
			return GetElements(designMember).All(x => x.IsElementInsideOfSphere(centre, radius));
		}

		public static int GetNumberOfConnectionSphereIntersections(IConnectionPoint connectionPoint, IDesignMember designMember)
		{
			double radius = ConnectionPointSphereTool.GetSphereRadius(connectionPoint, 2);
			IPoint3D centre = connectionPoint.GetPoint3D();
			// Totals the intersection counts over all elements; a null member gives zero.
			return GetElements(designMember).Select(e => e.GetNumberOfSphereIntersections(centre, radius)).Sum();
		}

		private static bool IsElementInsideOfSphere(this IElement1D e, IPoint3D centre, double radius)
		{
			var ll = e.LineSegment;

			// An element counts as inside only when both end points of its segment are inside the
			// sphere.
			if (ll.StartPoint.IsInsideSphere(centre, radius, 0))
			{
				return ll.EndPoint.IsInsideSphere(centre, radius, 0);
			}

			return false;
		}

		private static int GetNumberOfSphereIntersections(this IElement1D e, IPoint3D centre, double radius)
		{
			var ll = e.LineSegment;
			// The result is read as a collection of intersections, and a null result counts as
			// zero.
			var intersections = ll.StartPoint.DistanceBetween(ll.EndPoint, centre, radius);
			if (intersections == null)
			{
				return 0;
			}
			return intersections.Count;
		}

		private static IEnumerable<IElement1D> GetElements(IDesignMember designMember)
		{
			if (designMember == null)
			{
				return Enumerable.Empty<IElement1D>();
			}

			// Only members of type IMember1D contribute; their Elements1D are concatenated in
			// member order.
			return designMember.Members.OfType<IMember1D>().SelectMany(m => m.Elements1D);
		}
	}
}
