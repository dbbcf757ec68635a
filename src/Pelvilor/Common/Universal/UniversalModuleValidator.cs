/*
 * Checks a universal module template's nodes and members in stages and reports the first stage
 * that fails through a ref error code and message. Id checks run first and make sure every
 * member's node positions are in range, which the later stages rely on when they index Points by
 * position. Geometry checks then look for vertical and horizontal members crossing, members with
 * the wrong direction, and members that are neither horizontal nor vertical. When every check
 * passes, the caller's values stay as passed in.
 */
using System;
using System.Linq;

using CI;

using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using Point = System.Windows.Point;

namespace Pelvilor.Common.Universal
{
    public static class UniversalModuleValidator
    {
        /// <summary>
        /// Result codes of Run. NoError means all checks passed, and each other value names the
        /// kind of check that failed.
        /// </summary>
        public enum ErrorUniversalModule
        {
            NoError,
            Error_MemberCross,
            Error_InvalidNodeId,
            Error_InvalidMemberId,
            Error_HorizontaVerticalMember,
            Error_MemberOrientation
        }

        /// <summary>
        /// Each stage writes the code only on failure, so testing it after a stage tells whether to
        /// stop. ValidateId must come first because it rejects node positions outside
        /// 1..Points.Count, which the later stages index without checking.
        /// </summary>
        public static void Run(UniversalModuleBaseTemplate tmpl,
            ref ErrorUniversalModule errorUniversalModule,
            ref string                errorMsg)
        {
            ValidateId(tmpl, ref errorUniversalModule, ref errorMsg);
            if (errorUniversalModule == ErrorUniversalModule.Error_InvalidNodeId)
                return;

            if (errorUniversalModule == ErrorUniversalModule.Error_InvalidMemberId)
                return;

            ValidateGeometry(tmpl, ref errorUniversalModule, ref errorMsg);
            if (errorUniversalModule == ErrorUniversalModule.Error_MemberCross)
                return;

            ValidateMemberOrientation(tmpl, ref errorUniversalModule, ref errorMsg);
            if (errorUniversalModule == ErrorUniversalModule.Error_MemberOrientation)
                return;

            ValidateHorizontaVerticalGeometry(tmpl, ref errorUniversalModule, ref errorMsg);
        }


        /// <summary>
        /// Horizontal members, as judged by MemberDataHelper.IsHorizontal, must run toward larger
        /// X, and all others toward larger Y. The check stops at the first member that does not.
        /// For example, a horizontal member from X 5 to X 0 fails, since 5 &gt; 0.
        /// </summary>
        static void ValidateMemberOrientation(UniversalModuleBaseTemplate tmpl,
            ref ErrorUniversalModule errorUniversalModule,
            ref string                errorMsg)
        {
            for (int i = 0; i < tmpl.Members.Count; i++)
            {
                var m=tmpl.Members[i];
                // Members refer to nodes by their 1-based position in Points, hence the -1;
                // ValidateId has already checked the range.
                var pointS = new Pelvilor.DataModel.Universal.Point() { X = tmpl.Points[m.BeginPoint-1].X, Y = tmpl.Points[m.BeginPoint-1].Y };
                var pointE = new Pelvilor.DataModel.Universal.Point() { X = tmpl.Points[m.EndPoint-1].X, Y = tmpl.Points[m.EndPoint-1].Y };
              
                if (MemberDataHelper.IsHorizontal(pointS, pointE))
                {
                    if (pointS.X > pointE.X)
                    {
                        errorMsg = "Member  " + m.Id.ToString() + "has wrong orientation !!!";
                        errorUniversalModule = ErrorUniversalModule.Error_MemberOrientation;
                        return;
                    }
                }
                else
                {
                    if (pointS.Y > pointE.Y)
                    {
                        errorMsg = "Member  " + m.Id.ToString() + "has wrong orientation !!!";
                        errorUniversalModule = ErrorUniversalModule.Error_MemberOrientation;
                        return;
                    }
                }
            }
        }

        static void ValidateId(UniversalModuleBaseTemplate tmpl,
                               ref ErrorUniversalModule errorUniversalModule,
                               ref string errorMsg)
        {
            // Node Ids must be unique: the first group of two or more points sharing an Id fails
            // the check.
            var groupNodes = tmpl.Points.GroupBy(p => p.Id).Where(c => c.Count() > 1).FirstOrDefault();
            if (groupNodes != null)
            {
                errorMsg = "Some node with the same Id !!!";
                errorUniversalModule = ErrorUniversalModule.Error_InvalidNodeId;
                return;
            }

            // Every member must reference existing nodes by their 1-based position in Points.
            int pointCount = tmpl.Points.Count();
            for (int i = 0; i < tmpl.Members.Count; i++)
            {
                var m = tmpl.Members[i];
                // Example: with 3 points, BeginPoint 0 or EndPoint 4 fails, while values 1 to 3
                // pass; node Ids play no part here.
                if (m.BeginPoint < 1 || m.BeginPoint > pointCount || m.EndPoint < 1 || m.EndPoint > pointCount)
                {
                    errorMsg = $"Member {m.Id} references a node that does not exist !!!";
                    errorUniversalModule = ErrorUniversalModule.Error_InvalidNodeId;
                    return;
                }
            }

            // Member Ids must be unique too, checked only after every node reference is known to
            // be in range.
            var groupMembers = tmpl.Members.GroupBy(p => p.Id).Where(c => c.Count() > 1).FirstOrDefault();
            if (groupMembers != null)
            {
                errorMsg = "Some member with the same Id !!!";
                errorUniversalModule = ErrorUniversalModule.Error_InvalidMemberId; 
                return;
            }
        }

        /// <summary>
        /// Tests each pair of members once, since j starts after i. A crossing is flagged only when
        /// one member is vertical and the other horizontal, within a tolerance of 1e-10. The scan
        /// does not stop at a hit, so the message names the last crossing pair found.
        /// </summary>
        static void ValidateGeometry(UniversalModuleBaseTemplate tmpl,
                                     ref ErrorUniversalModule errorUniversalModule,
                                     ref string errorMsg)
        {
            for (int i = 0; i < tmpl.Members.Count; i++)
            {
                var m1 = tmpl.Members[i];

                var M1PointS = new Point() { X = tmpl.Points[m1.BeginPoint - 1].X, Y = tmpl.Points[m1.BeginPoint - 1].Y };
                var M1PointE = new Point() { X = tmpl.Points[m1.EndPoint - 1].X, Y = tmpl.Points[m1.EndPoint - 1].Y };

                for (int j = i+1; j < tmpl.Members.Count; j++)
                {
                    var m2 = tmpl.Members[j];
                    var M2PointS = new Point() { X = tmpl.Points[m2.BeginPoint - 1].X, Y = tmpl.Points[m2.BeginPoint - 1].Y };
                    var M2PointE = new Point() { X = tmpl.Points[m2.EndPoint - 1].X, Y = tmpl.Points[m2.EndPoint - 1].Y };

                    //Ovde u slucaju da je greda1 vertikalna a greda 2 je horizontalna i da seku jedna drugu uradicemo proveru
                    
                    if (Extension.IsEqual(M1PointS.X, M1PointE.X, 0.0000000001) && Extension.IsEqual(M2PointS.Y, M2PointE.Y, 0.0000000001))
                    {
                        if (M2PointS.Y < M1PointS.Y && M2PointE.Y > M1PointS.Y && M1PointS.X < M2PointS.X && M1PointE.X > M2PointS.X)
                        {
                            errorMsg              = $"Member {m1.Id} and member {m2.Id}";
                            errorUniversalModule = ErrorUniversalModule.Error_MemberCross;
                        }
                        // Example: m1 from (2,0) to (2,4) and m2 from (0,1) to (5,1) pass all four
                        // strict tests (1>0, 1<4, 2>0, 2<5) and are reported. If m2 starts at
                        // (2,1) instead, 2>2 fails, so members that only meet at an end are not
                        // reported.
                        if (M2PointS.Y > M1PointS.Y && M2PointE.Y < M1PointE.Y && M1PointS.X > M2PointS.X && M1PointE.X < M2PointE.X)
                        {
                            errorMsg              = $"Member {m1.Id} and member {m2.Id}";
                            errorUniversalModule = ErrorUniversalModule.Error_MemberCross;
                        }
                    }
                    // Same check with the roles swapped, for a horizontal first member and a
                    // vertical second one; its condition matches the first test of the case above.
                    if (Extension.IsEqual(M2PointS.X, M2PointE.X, 0.0000000001) && Extension.IsEqual(M1PointS.Y, M1PointE.Y, 0.0000000001))
                    {
                        if (M2PointS.Y < M1PointS.Y && M2PointE.Y > M1PointS.Y && M1PointS.X < M2PointS.X && M1PointE.X > M2PointS.X)
                        {
                            errorMsg = $"Member {m1.Id} and member {m2.Id}";
                            errorUniversalModule = ErrorUniversalModule.Error_MemberCross;
                        } 
                    }
                }


            }

        }

        /// <summary>
        /// Flags any member whose ends differ in both X and Y, compared exactly with no tolerance.
        /// For example, (0,0) to (3,4) fails while (0,0) to (3,0) passes. The loop does not stop
        /// early, so the message names the last such member.
        /// </summary>
        static void ValidateHorizontaVerticalGeometry(UniversalModuleBaseTemplate tmpl,
                                                      ref ErrorUniversalModule errorUniversalModule,
                                                      ref string errorMsg)
        {
            for (int i = 0; i < tmpl.Members.Count; i++)
            {
                var itM = tmpl.Members[i];

                var p1 = new Point() { X = tmpl.Points[itM.BeginPoint - 1].X * 2, Y = tmpl.Points[itM.BeginPoint - 1].Y };
                var p2 = new Point() { X = tmpl.Points[itM.EndPoint - 1].X * 2, Y = tmpl.Points[itM.EndPoint - 1].Y };

                if (p1.X != p2.X && p1.Y != p2.Y)
                {
                    errorMsg = $"Member {itM.Id} is not horizontal or vertical"; 
                    errorUniversalModule = ErrorUniversalModule.Error_HorizontaVerticalMember;
                }
            }
        }

    }
}
