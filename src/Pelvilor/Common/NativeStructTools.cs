/*
 * Converts a window placement to and from one line of text and back, so it can be stored as a
 * string. Top-level fields are separated by commas, and the inner integers of a point or rectangle
 * by spaces. The writer and the reader use the same field order: length, flags, showCmd, min
 * point, max point, normal rectangle. Input that is short or not numeric makes int.Parse throw or
 * the array index fail.
 */
using System;

namespace Pelvilor.Common
{
    internal static class NativeStructTools
    {
        public static NativeMethods.WINDOWPLACEMENT WindowPlacementFromString(string str)
        {
            // For example "44,0,1,-1 -1,-1 -1,10 20 810 620" splits into six fields, and the last
            // three are split again on spaces.
            string[] split = str.Split(',');
            NativeMethods.WINDOWPLACEMENT wp = new NativeMethods.WINDOWPLACEMENT();
            wp.length = int.Parse(split[0]);
            wp.flags = int.Parse(split[1]);
            wp.showCmd = int.Parse(split[2]);
            // Points use a space as their inner separator so they do not clash with the comma
            // between fields.
            wp.minPosition = PointFromString(split[3]);
            wp.maxPosition = PointFromString(split[4]);
            wp.normalPosition = RectFromString(split[5]);
            return wp;
        }

        public static string WindowsPlacementToString(NativeMethods.WINDOWPLACEMENT wp)
        {
            return string.Format("{0},{1},{2},{3},{4},{5}",
                wp.length, wp.flags, wp.showCmd, ToString(wp.minPosition), ToString(wp.maxPosition), ToString(wp.normalPosition));
        }

        static NativeMethods.POINT PointFromString(string str)
        {
            string[] toks = str.Split(' ');
            return new NativeMethods.POINT(int.Parse(toks[0]), int.Parse(toks[1]));
        }

        static NativeMethods.RECT RectFromString(string str)
        {
            string[] toks = str.Split(' ');
            NativeMethods.RECT r = new NativeMethods.RECT();
            // Reads left, top, right, bottom, the same order that ToString(RECT) writes.
            r.left = int.Parse(toks[0]);
            r.top = int.Parse(toks[1]);
            r.right = int.Parse(toks[2]);
            r.bottom = int.Parse(toks[3]);
            return r;
        }

        static string ToString(NativeMethods.POINT p) { return string.Format("{0} {1}", p.x, p.y); }

        static string ToString(NativeMethods.RECT r) { return string.Format("{0} {1} {2} {3}", r.left, r.top, r.right, r.bottom); }
    }
}
