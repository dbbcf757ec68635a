namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation;

using System.Collections.Generic;

using CI.Geometry3D;

/// <summary>
/// Represents helper class for bearing calculation.
/// </summary>
public static class BearingCalculationHelper
{
    /// <summary>
    /// Gets a polyline representing an ellipse.
    /// </summary>
    /// <param name="lcsMatrix">LCS matrix of the beam.</param>
    /// <param name="radiusA">Radius of the x axis.</param>
    /// <param name="radiusB">Radius of the y axis.</param>
    /// <param name="discretizationAngleInDeg">Discretization angle.</param>
    /// <returns>The polyline.</returns>
    public static IPolyLine3D GetDiscreteEllipsePolyline(IMatrix44 lcsMatrix, double radiusA, double radiusB, double discretizationAngleInDeg = 10)
    {
        // Create ellipse in local coordinates
        double discretizationAngleInRad = discretizationAngleInDeg * System.Math.PI / 180.0;
        // Ceiling keeps the step at or below the requested angle; with a non-divisor such as 7
        // degrees, 52 points are made and the last gap is shorter.
        int nPoints = (int)System.Math.Ceiling(360 / discretizationAngleInDeg);
        IList<IPoint3D> points = new List<IPoint3D>();
        for (int i = 0; i < nPoints; i++)
        {
            // Points are generated in the beam's local plane (z = 0) and then moved to global
            // coordinates.
            double x = radiusA * System.Math.Cos(i * discretizationAngleInRad);
            double y = radiusB * System.Math.Sin(i * discretizationAngleInRad);

            Point3D p = new(x, y, 0.0);
            points.Add(lcsMatrix.TransformToGCS(p));
        }

        // Create ellipse polyline to find intersection with section polyline
        IList<ISegment3D> segmentList = new List<ISegment3D>();
        for (int i = 0; i < points.Count; i++)
        {
            // The last segment links back to the first point so the polyline is closed for
            // intersection tests.
            int j = i == points.Count - 1 ? 0 : i + 1;
            segmentList.Add(new LineSegment3D(points[i], points[j]));
        }

        return new PolyLine3D(segmentList);
    }
}
