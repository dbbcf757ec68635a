using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelvilor.DataModel.Universal;
using Point = System.Windows.Point;
using ModelPoint = Pelvilor.DataModel.Universal.Point;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Finds the load area that holds the centre of a profile's loading strip.
    /// </summary>
    public static class LoadAreasCenterTestProvider
    {
        /// <summary>
        /// Load area bounds are relative positions scaled by width (X) and length (Y), so the
        /// profile points must be in the same absolute units.
        /// </summary>
        public static LoadAreaType GetLoadAreaType(List<LoadArea> loadAreas, double width, double length, ModelPoint P1, ModelPoint P2, double distLoad, bool left)
        {
            var centerPoint = GetCenter(P1, P2, distLoad, left);

            return GetLoadAreaType(loadAreas, width, length, centerPoint);
        }

        /// <summary>
        /// central point of line at lower flange at distance loadingLegDist from the center of profile
        /// </summary>
        /// <param name="P1">start point of line, lower, lep point, coordinates in normal coordinate system</param>
        /// <param name="P2">end point of line, lower</param>
        /// <param name="distLoad">distance of loading leg</param>
        /// <param name="left">distLoad is positive, centre of profile for computation of distance is P1</param>
        /// <returns></returns>
        private static Point GetCenter(ModelPoint P1, ModelPoint P2, double distLoad, bool left)
        {
            Point centerPoint = new Point();
            // A horizontal line (equal Y within 1e-10) puts the strip beside it in Y; otherwise
            // the strip is offset in X. Example: P1=(0,5), P2=(4,5), distLoad=2, left gives (2,6).
            if (MemberDataHelper.IsEqualD(P1.Y, P2.Y, 1e-10))
            {
                centerPoint.X = (P1.X + P2.X) / 2;
                if (left)
                {
                    // Left moves +Y here but -X in the other branch.
                    centerPoint.Y = P1.Y + distLoad / 2;
                }
                else
                {
                    centerPoint.Y = P1.Y - distLoad / 2;
                }
            }
            else
            {
                // For a sloped line this uses the Y midpoint with an X offset from P1 only, not
                // from the midpoint.
                centerPoint.Y = (P1.Y + P2.Y) / 2;
                if (left)
                {
                    centerPoint.X = P1.X - distLoad / 2;
                }
                else
                {
                    centerPoint.X = P1.X + distLoad / 2;
                }
            }

            return centerPoint;
        }

        private static LoadAreaType GetLoadAreaType(List<LoadArea> loadAreas, double width, double length, Point testPoint)
        {
            foreach (var item in loadAreas)
            {
                Point P1;
                Point P2;

                GetP1P2(width, length, item, out P1, out P2);

                // Rect built from two corners accepts them in either order; Contains includes the
                // edges, so a point on a shared border matches the first area in the list.
                Rect rect = new Rect(P2, P1);

                if (rect.Contains(testPoint))
                {
                    return item.LoadAreaType;
                }
            }

            // No matching area, or an empty list, returns the enum default value instead of
            // failing.
            return default(LoadAreaType);
        }

        private static void GetP1P2(double width, double length, LoadArea loadArea, out Point P1, out Point P2)
        {
            P1 = new Point();
            P1.X = loadArea.X1.Position * width;
            P1.Y = loadArea.Y1.Position * length;

            P2 = new Point();
            P2.X = loadArea.X2.Position * width;
            P2.Y = loadArea.Y2.Position * length;
        }
    }
}
