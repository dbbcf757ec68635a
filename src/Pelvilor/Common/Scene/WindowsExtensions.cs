/*
 * Extension helpers for WPF geometry that close a point list into a ring by repeating its first
 * point, and scale points, numbers, rectangles and vectors by a factor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Pelvilor.Common.Scene
{
	public static class WindowsExtensions
	{
        public static IList<Point> Close(this IList<Point> points) 
		{
			// Null lists, lists of fewer than two points, and lists already ending on their first
			// point come back unchanged.
			if (points != null && points.Count > 1 && points[0] != points[points.Count -1])
            {
				if (points.IsReadOnly)
				{
					// A read-only list is copied, so the caller then gets a new list instead of
					// the one passed in.
					points = points.ToList();
				}

				points.Add(points[0]);
			}

			return points;
		}

        
        public static Point Multiply(this Point oldPoint, double Number)
        {
			return new Point(oldPoint.X * Number, oldPoint.Y * Number);
        }
        public static double Multiply(this double value, double Number)
        {
			return value*Number;
        }
        public static Rect Multiply(this Rect oldRect, double Number)
        {
			return new Rect(oldRect.X.Multiply(Number),oldRect.Y.Multiply(Number), oldRect.Width.Multiply(Number), oldRect.Height.Multiply(Number));
        }
        public static Vector Multiply(this Vector oldVector, double Number)
        {
			return oldVector * Number;
        }
	}
}
