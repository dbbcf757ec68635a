/*
 * Derives point-force load cases from UniversalData and rebuilds its Connections and LoadAreas
 * lists from the member geometry. GenerateConnections and GenerateLoadAreas each clear their
 * target list and walk Geometry.Members in order. They pass every candidate point to
 * CenterPointExist, which records points in a local list so that a later item at a point already
 * seen is not added. GenerateLoadAreas compares area centres from the public CenterPoint
 * extension, while GenerateConnections compares raw end positions.
 */
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.DataModel.Universal
{
    public static class UniversalDataHelper
    {
        /// <summary>
        /// Returns an empty list when IsLoadForces is false. Mapped cases and floor area cases are
        /// added only when absent. PWP, PWU and PLL are added once for each qualifying force, so
        /// they can repeat: two wall forces with both values non-zero give PWP, PWU, PWP, PWU.
        /// </summary>
        public static IList<TypeOfLoadCase> GetAvailablePFLoadCases(this UniversalData data, LoadingArea loadingArea)
        {
            var result = new List<TypeOfLoadCase>();

            if (!data.IsLoadForces) return result;

            foreach (var pForce in data.PointForces)
            {
                // Value selects the first load case and Value2 the second. A value that
                // MemberDataHelper.IsEqualD judges equal to zero adds nothing for its slot. For a
                // Floor system the first value goes to the TypeOfLoadCase01 mapping, the same as
                // for Roof.
                if (!MemberDataHelper.IsEqualD(pForce.Value, 0))
                {
                    if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                    {
                        result.Add(TypeOfLoadCase.PWP);
                    }
                    else
                    {
                        var lc01 = pForce.TypeOfLoadCase01.GetTypeOfLoadCase(true, data.CountryCode);
                        if (!result.Contains(lc01)) result.Add(lc01);
                    }
                }

                // A zero Value2 ends the handling of this force, so none of the system branches
                // below run for it.
                if (MemberDataHelper.IsEqualD(pForce.Value2, 0)) continue;

                if (data.UniversalDataSystem == UniversalDataSystem.Wall)
                {
                    result.Add(TypeOfLoadCase.PWU);
                }

                if (data.UniversalDataSystem == UniversalDataSystem.Roof)
                {
                    var lc02 = pForce.TypeOfLoadCase02.GetTypeOfLoadCase(true, data.CountryCode);
                    if (!result.Contains(lc02)) result.Add(lc02);
                }

                if (data.UniversalDataSystem == UniversalDataSystem.Floor)
                {
                    // A loading area other than these three adds no area case, but the Br branch
                    // below still adds PLL.
                    switch (loadingArea)
                    {
                        case LoadingArea.LivingArea:
                            if (!result.Contains(TypeOfLoadCase.PILab)) result.Add(TypeOfLoadCase.PILab);
                            break;
                        case LoadingArea.ShoppingArea:
                            if (!result.Contains(TypeOfLoadCase.PILcd)) result.Add(TypeOfLoadCase.PILcd);
                            break;
                        case LoadingArea.StorageArea:
                            if (!result.Contains(TypeOfLoadCase.PILe)) result.Add(TypeOfLoadCase.PILe);
                            break;
                    }

                    if (data.CountryCode == CountryCode.Br)
                    {
                        result.Add(TypeOfLoadCase.PLL);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Connections are named J1, J2 and so on. Their keys are "B" plus the member Id for the
        /// first end and "E" plus the Id for the second end. Positions are compared exactly, so
        /// ends that differ by any rounding count as separate points.
        /// </summary>
        public static void GenerateConnections(this UniversalData data)
        {
            data.Connections.Clear();
            var id = 0;
            var centerPoints = new List<Point>();
            foreach (var member in data.Geometry.Members)
            {
                var connection = new Connection {Key = "B" + member.Id, Type = ConnectionType.Connection};
                id++;
                connection.Id = id;
                connection.Name = "J" + id;
                var cp = CenterPoint(member.X1.Position, member.Y1.Position);
                connection.X = member.X1;
                connection.Y = member.Y1;

                // When the point was already seen, the new connection is dropped. The existing
                // connection at that position gets this key in ConnectedMemberNext, the counter
                // steps back so names stay consecutive, and the primary member search below writes
                // to the existing connection. Example: member 1 runs from (0,0) to (5,0) and
                // member 2 from (5,0) to (5,3). They give J1 at B1 and J2 at E1, then B2 merges
                // into J2 and E2 becomes J3.
                if (!CenterPointExist(cp, centerPoints))
                {
                    data.Connections.Add(connection);
                }
                else
                {
                    var prev = data.Connections.Find(c => c.X.Position == cp.X && c.Y.Position == cp.Y);

                    prev.ConnectedMemberNext = connection.Key;
                    connection = prev;
                    id--;
                }

                // Scans every other member. The first end takes a connected member for which
                // MembersAreConnected leaves next true; when several members qualify, the last one
                // in Members order wins.
                foreach (var otherMember in data.Geometry.Members)
                {
                    if (member.Id == otherMember.Id) continue;
                    var next = true;
                    if (!MemberDataHelper.MembersAreConnected(member, otherMember, ref next)) continue;
                    if (next)
                    {
                        connection.PrimaryMember = otherMember.Id;
                    }
                }

                connection = new Connection {Key = "E" + member.Id, Type = ConnectionType.Connection};
                id++;
                connection.Id = id;
                connection.Name = "J" + id;
                cp = CenterPoint(member.X2.Position, member.Y2.Position);
                connection.X = member.X2;
                connection.Y = member.Y2;


                if (!CenterPointExist(cp, centerPoints))
                {
                    data.Connections.Add(connection);
                }
                else
                {
                    var prev = data.Connections.Find(c => c.X.Position == cp.X && c.Y.Position == cp.Y);

                    prev.ConnectedMemberNext = connection.Key;
                    connection = prev;
                    id--;
                }

                // The second end takes a connected member for which next comes back false, and
                // again the last match wins.
                foreach (var otherMember in data.Geometry.Members)
                {
                    if (member.Id == otherMember.Id) continue;
                    var next = true;
                    if (!MemberDataHelper.MembersAreConnected(member, otherMember, ref next)) continue;
                    if (!next)
                    {
                        connection.PrimaryMember = otherMember.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Only packs the two coordinates into a Point, unlike the public CenterPoint extension,
        /// which averages and scales.
        /// </summary>
        private static Point CenterPoint(double x, double y)
        {
            return new Point()
            {
                X = x,
                Y = y
            };
        }


        /// <summary>
        /// Each entry of a member's LoadWidthLeft and LoadWidthRight yields at most one Load1 area.
        /// The area spans from this member to the member named by RelatedMemberId, or to the
        /// geometry edge when no member has that Id. For a horizontal member the entry's begin and
        /// end points run along X and the area reaches across in Y. For any other member they run
        /// along Y and the area reaches across in X.
        /// </summary>
        public static void GenerateLoadAreas(this UniversalData data)
        {
            data.LoadAreas.Clear();
            var centerPoints = new List<Point>();
            foreach (var mbD in data.Geometry.Members)
            {
                var horizontal = MemberDataHelper.IsHorizontal(mbD);
                
                foreach (var zn in mbD.LoadWidthLeft)
                {
     
                    var mbR = data.Geometry.Members.Find(c => c.Id == zn.RelatedMemberId);
                    // With no related member the key uses "L0" ("R0" on the right). A second such
                    // entry on the same side of the same member therefore gets the same key and is
                    // skipped once the first area is in the list.
                    var mbRName = "L0";
                    if (mbR != null)
                        mbRName = mbR.Id.ToString();
                    // Matching either key order gives a pair of members one shared area, whichever
                    // of them is processed first.
                    var la =
                        data.LoadAreas.FirstOrDefault(
                            c => c.Key == mbD.Id + "#" + mbRName || c.Key == mbRName + "#" + mbD.Id);

                    if (la == null)
                    {
                        if (horizontal)
                        {
                            la = new LoadArea
                            {
                                LoadAreaType = LoadAreaType.Load1,
                                Key = mbD.Id + "#" + mbRName,
                                X1 = zn.BeginPoint,
                                X2 = zn.EndPoint,
                                Y1 = mbD.Y1
                            };
                            // On the left of a horizontal member the area reaches the related
                            // member's Y1, or the last of PositionsY when there is none. On the
                            // right it reaches the first of PositionsY instead.
                            if (mbR != null)
                                la.Y2 = mbR.Y1;
                            else
                                la.Y2 = data.Geometry.PositionsY[data.Geometry.PositionsY.Count - 1];

                            // An area whose centre matches an earlier area's centre is not added,
                            // even when its key differs.
                            var centerPoint = la.CenterPoint(data.Geometry.Width, data.Geometry.Length);
                            var exists = CenterPointExist(centerPoint, centerPoints);
                            if (!exists)
                            {
                                data.LoadAreas.Add(la);
                            }
                        }
                        else
                        {
                            la = new LoadArea
                            {
                                LoadAreaType = LoadAreaType.Load1,
                                Key = mbD.Id + "#" + mbRName,
                                Y1 = zn.BeginPoint,
                                Y2 = zn.EndPoint,
                                X2 = mbD.X1
                            };
                            // For other members the left side runs from the related member's X1,
                            // or the first of PositionsX, to this member's X1. The right side
                            // mirrors this towards the last of PositionsX.
                            if (mbR != null)
                                la.X1 = mbR.X1;
                            else
                                la.X1 = data.Geometry.PositionsX[0];

                            var centerPoint = la.CenterPoint(data.Geometry.Width, data.Geometry.Length);
                            var exists = CenterPointExist(centerPoint, centerPoints);
                            if (!exists)
                            {
                                data.LoadAreas.Add(la);
                            }
                        }
                    }
                }

                foreach (var zn in mbD.LoadWidthRight)
                {

                    var mbR = data.Geometry.Members.Find(c => c.Id == zn.RelatedMemberId);
                    var mbRName = "R0";
                    if (mbR != null)
                        mbRName = mbR.Id.ToString();
                    var la =
                        data.LoadAreas.FirstOrDefault(
                            c => c.Key == mbD.Id + "#" + mbRName || c.Key == mbRName + "#" + mbD.Id);

                    if (la == null)
                    {
                        if (horizontal)
                        {
                            la = new LoadArea
                            {
                                LoadAreaType = LoadAreaType.Load1,
                                Key = mbD.Id + "#" + mbRName,
                                X1 = zn.BeginPoint,
                                X2 = zn.EndPoint,
                                Y1 = mbD.Y1
                            };
                            if (mbR != null)
                                la.Y2 = mbR.Y1;
                            else
                                la.Y2 = data.Geometry.PositionsY[0];

                            var centerPoint = la.CenterPoint(data.Geometry.Width, data.Geometry.Length);
                            var exists = CenterPointExist(centerPoint, centerPoints);
                            if (!exists)
                            {
                                data.LoadAreas.Add(la);
                            }
                        }
                        else
                        {
                            la = new LoadArea
                            {
                                LoadAreaType = LoadAreaType.Load1,
                                Key = mbD.Id + "#" + mbRName,
                                Y1 = zn.BeginPoint,
                                Y2 = zn.EndPoint,
                                X1 = mbD.X1
                            };
                            if (mbR != null)
                                la.X2 = mbR.X1;
                            else
                                la.X2 = data.Geometry.PositionsX[data.Geometry.PositionsX.Count - 1];

                            var centerPoint = la.CenterPoint(data.Geometry.Width, data.Geometry.Length);
                            var exists = CenterPointExist(centerPoint, centerPoints);
                            if (!exists)
                            {
                                data.LoadAreas.Add(la);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Checks and records in one call. A point not yet in the list is added and false is
        /// returned, so the first call for a point returns false and every later call with exactly
        /// equal X and Y returns true.
        /// </summary>
        private static bool CenterPointExist(Point cp, IList<Point> centerPoints)
        {
            var exists = centerPoints.FirstOrDefault(c => c.X == cp.X && c.Y == cp.Y);
            if (exists != null) return true;
            centerPoints.Add(cp);

            return false;
        }

        /// <summary>
        /// Averages the two positions on each axis and multiplies by the matching size. With X
        /// positions 0.2 and 0.4 and a width of 10, X is 10 * 0.6 / 2 = 3.
        /// </summary>
        public static Point CenterPoint(this LoadArea area, double width, double length)
        {
            const int v = 2;
            return new Point()
            {
                X = width * (area.X1.Position + area.X2.Position) / v,
                Y = length * (area.Y1.Position + area.Y2.Position) / v,
            };
        }
    }
}
