/*
 * Turns members stored as position values into real coordinates by multiplying X by Geometry.Width
 * and Y by Geometry.Length. It also lists the positions along a member where something acts on it.
 * GetMemberImportantPoints collects three kinds of point: crossing members from the calculation
 * level one below, the member's two ends, and nonzero point forces placed by summing their
 * offsets. Orientation and connection tests compare positions with IsEqualD, whose default
 * tolerance is 1e-10. The load-width helpers measure from the member's first point either to a
 * related member or to the edge of the geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.DataModel.Universal
{
	public static class MemberDataHelper
	{
		/// <summary>
		/// Returns both ends in scaled units; for example X1.Position 0.25 with Width 12 gives X 3,
		/// and Y1.Position 0.5 with Length 8 gives Y 4.
		/// </summary>
		public static (Point p1, Point p2) GetPoints(this MemberData mb, UniversalData data)
		{
			return (new Point
			{
				X = mb.X1.Position * data.Geometry.Width,
				Y = mb.Y1.Position * data.Geometry.Length,
			},
			new Point
			{
				X = mb.X2.Position * data.Geometry.Width,
				Y = mb.Y2.Position * data.Geometry.Length,
			});
		}

		/// <summary>
		/// The result is not sorted: it holds connected members first, then the two ends, then
		/// point forces. Every BeginPos is a scaled distance from the member's first end along its
		/// own axis.
		/// </summary>
		public static List<MemberImportantPoint> GetMemberImportantPoints(UniversalData data, MemberData memberData)
		{
			var famPoints = new List<MemberImportantPoint>();
			// Candidates are the members whose LevelOfCalculation is exactly one below this
			// member's level.
			var listMembers = GetListMemberReaction(memberData.Id, data);

			var lenth = GetBayLength(data, memberData);
			// This uses the scaled-point overload, so the tolerance is applied after scaling.
			var horizontal = IsHorizontal(memberData, data);

			MemberImportantPoint memberImportantPoint = null;
			foreach (var item in listMembers)
			{
				var mbConected = data.Geometry.Members.FirstOrDefault(c => c.Id == item.Id);
                if (MembersAreConnected(memberData , mbConected))
                {
                    // The default measures along Y for a non-horizontal member. For example, Y1
                    // 0.2 on this member and 0.5 on the other, with Length 10, gives 3.
                    var position = (mbConected.Y1.Position - memberData.Y1.Position) * data.Geometry.Length;

                    if (horizontal)
                    {
                        position = (mbConected.X1.Position - memberData.X1.Position) * data.Geometry.Width;
                    }

                    memberImportantPoint = new MemberImportantPoint() { MemberData = mbConected, BeginPos = position, FromPointForces = false };
                    famPoints.Add(memberImportantPoint);
                }
			}

			// Both ends are always added, at 0 and at the full bay length, with no MemberData and
			// ConnectionPoint set.
			memberImportantPoint = new MemberImportantPoint() { MemberData = null, BeginPos = 0, ConnectionPoint = true };
			famPoints.Add(memberImportantPoint);
			memberImportantPoint = new MemberImportantPoint() { MemberData = null, BeginPos = lenth, ConnectionPoint = true };
			famPoints.Add(memberImportantPoint);

			// Forces are read only when the list exists and the IsLoadForces switch is on.
			if (data.PointForces != null&& data.IsLoadForces)
			{
				var pointForces = data.PointForces.Where(c => c.MemberId == memberData.Id);

				double positionPoint = 0;
				foreach (var force in pointForces)
				{
					// A force whose two values are both zero adds no point, but its distance is
					// still summed below. With distances 1, 2 and 3 where the middle force is
					// zero, points land at 1 and 6.
					if (!force.Value.IsEqualD(0) || !force.Value2.IsEqualD(0))
					{
						memberImportantPoint = new MemberImportantPoint() { MemberData = null, BeginPos = positionPoint + force.DistanceToPrevious, FromPointForces = true, LocalEffect = force.LocalEffect, P1 = force.Value, P2 = force.Value2 };
						famPoints.Add(memberImportantPoint);
					}

					positionPoint += force.DistanceToPrevious;
				}
			}

			return famPoints;
		}

		/// <summary>
		/// This returns true when the member is horizontal and either end of the other member has
		/// the same Y. It also returns true when the member is vertical and either end of the other
		/// member has the same X. Only that one coordinate is compared.
		/// </summary>
		private static bool MembersAreConnected(MemberData mb , MemberData mbConected)
		{
			if (mb.Y1.Position.IsEqualD(mb.Y2.Position))
			{
				if (mb.Y1.Position.IsEqualD(mbConected.Y1.Position) || mb.Y1.Position.IsEqualD(mbConected.Y2.Position))
				{
					return true;
				}
			}
			if (mb.X1.Position.IsEqualD(mb.X2.Position))
			{
				if (mb.X1.Position.IsEqualD(mbConected.X1.Position) || mb.X1.Position.IsEqualD(mbConected.X2.Position))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// This requires perpendicular members. A match on the first coordinate sets begin to true,
		/// and a match on the second sets it to false. When the method returns false, begin keeps
		/// the caller's value.
		/// </summary>
		public static bool MembersAreConnected(MemberData mb, MemberData mbConected, ref bool begin)
		{
			if (mb.Y1.Position.IsEqualD(mb.Y2.Position) && mbConected.X1.Position.IsEqualD(mbConected.X2.Position))
				if (mb.X1.Position.IsEqualD(mbConected.X1.Position))
				{
					begin = true;
					return true;
				}
				else if (mb.X2.Position.IsEqualD(mbConected.X2.Position))
				{
					begin = false;
					return true;
				}

			if (mb.X1.Position.IsEqualD(mb.X2.Position) && mbConected.Y1.Position.IsEqualD(mbConected.Y2.Position))
				if (mb.Y1.Position.IsEqualD(mbConected.Y1.Position))
				{
					begin = true;
					return true;
				}
				else if (mb.Y2.Position.IsEqualD(mbConected.Y2.Position))
				{
					begin = false;
					return true;
				}

			return false;
		}

		private static IList<MemberData> GetListMemberReaction(int beamId, UniversalData data)
		{
			var mbMaster = data.Geometry.Members.FirstOrDefault(c => c.Id == beamId);

			return data.Geometry.Members.Where(c => (c.LevelOfCalculation + 1) == mbMaster.LevelOfCalculation).ToList();
		}

		/// <summary>
		/// Euclidean length between the scaled ends; ends at positions (0,0) and (1,0) with Width 6
		/// give 6.
		/// </summary>
		public static double GetBayLength(UniversalData data, MemberData memberData)
		{
			return Length(new Point { X = memberData.X1.Position * data.Geometry.Width, Y = memberData.Y1.Position * data.Geometry.Length },
	new Point { X = memberData.X2.Position * data.Geometry.Width, Y = memberData.Y2.Position * data.Geometry.Length });
		}

		public static double Length(Point point1, Point point2)
		{
			return Math.Sqrt((point1.X - point2.X) * (point1.X - point2.X) + (point1.Y - point2.Y) * (point1.Y - point2.Y));
		}

		/// <summary>
		/// Matching infinities are handled first because infinity minus infinity is NaN, and the
		/// tolerance test would reject it. NaN never compares equal.
		/// </summary>
		public static bool IsEqualD(this double leftValue, double rightValue, double tolerance = 1e-10)
		{
			if ((double.IsPositiveInfinity(leftValue) && double.IsPositiveInfinity(rightValue))
				|| (double.IsNegativeInfinity(leftValue) && double.IsNegativeInfinity(rightValue)))
			{
				return true;
			}

			return Math.Abs(leftValue - rightValue) <= tolerance;
		}

		public static bool IsHorizontal(Point a1, Point a2)
		{
			if (a1.Y.IsEqualD(a2.Y))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The test runs on scaled coordinates, so with a large Length it can disagree with the
		/// unscaled overload below.
		/// </summary>
		public static bool IsHorizontal(this MemberData mb, UniversalData data)
		{
			var (a, b) = mb.GetPoints(data);

			if (a.Y.IsEqualD(b.Y))
			{
				return true;
			}

			return false;
		}

		public static bool IsHorizontal(this MemberData mb)
		{
			if (mb.Y1.Position.IsEqualD(mb.Y2.Position))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// A null load gives 0. For a horizontal member with no related member, the width runs from
		/// its Y up to Geometry.Length. For a vertical member with no related member, it is its X,
		/// measured from 0. A related member, when RelatedMemberId is greater than 0, replaces the
		/// edge with the distance to that member's first point.
		/// </summary>
		public static double GetLeftLoadWidth(UniversalData data, MemberData mb, ZoneData load)
		{
			if (load == null)
			{
				return 0;
			}

			var (p1, p2) = mb.GetPoints(data);

			if (IsHorizontal(p1, p2))
			{
				if (load.RelatedMemberId > 0)
				{
					var (ls, le) = GetPoints(data.Geometry.Members.FirstOrDefault(c1 => c1.Id == load.RelatedMemberId), data);
					return Math.Abs(ls.Y - p1.Y);
				}

				return data.Geometry.Length - p1.Y;
			}

			if (load.RelatedMemberId > 0)
			{
				var (ls, le) = GetPoints(data.Geometry.Members.FirstOrDefault(c1 => c1.Id == load.RelatedMemberId), data);
				return Math.Abs(p1.X - ls.X);
			}

			return p1.X;
		}

		/// <summary>
		/// Converts an unscaled position into a fraction of the member's span along one axis; X1
		/// 0.2, X2 0.6 and position 0.4 give 0.5. Offsets of 1e-6 or less return 0, and there is no
		/// upper clamp.
		/// </summary>
		public static double GetPosition(bool horizontal, MemberData mb, double position)
		{
			if (horizontal)
			{
				var l = mb.X2.Position - mb.X1.Position;
				var lWidht = position - mb.X1.Position;
				if (lWidht > 0.000001)
				{
					return lWidht / l;
				}

				return 0;
			}

			var l1 = mb.Y2.Position - mb.Y1.Position;
			var lW = position - mb.Y1.Position;
			if (lW > 0.000001)
			{
				return lW / l1;
			}

			return 0;
		}

		/// <summary>
		/// This mirrors GetLeftLoadWidth except for the edge fallback. With no related member, a
		/// horizontal member returns its Y, measured from 0, and a vertical one returns Width minus
		/// its X. A horizontal member at Y 4 with Length 10 gets 6 on the left and 4 on the right.
		/// </summary>
		public static double GetRightLoadWidth(UniversalData data, MemberData mb, ZoneData load)
		{
			if (load == null)
			{
				return 0;
			}

			var (p1, p2) = mb.GetPoints(data);

			if (IsHorizontal(p1, p2))
			{
				if (load.RelatedMemberId > 0)
				{
					var (ls, le) = GetPoints(data.Geometry.Members.FirstOrDefault(c1 => c1.Id == load.RelatedMemberId), data);
					return Math.Abs(ls.Y - p1.Y);
				}

				return p1.Y;
			}

			if (load.RelatedMemberId > 0)
			{
				var (ls, le) = GetPoints(data.Geometry.Members.FirstOrDefault(c1 => c1.Id == load.RelatedMemberId), data);
				return Math.Abs(p1.X - ls.X);
			}

			return data.Geometry.Width - p1.X;
		}
	}
}
