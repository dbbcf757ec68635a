using System.Windows.Controls;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Call proxy: calls WindCalcBase.CreateTextBlockHorizontalDimArrow with its text.
    /// </summary>
    internal static class SingletonHolder032
    {
        internal static void Invoke(WindCalcBase drawing, string text, double x, double y, double length, ref Canvas canvas, bool under) => WindCalcBase.CreateTextBlockHorizontalDimArrow(text, x, y, length, ref canvas, under);
    }
}
