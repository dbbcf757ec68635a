using System.Windows.Controls;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Call proxy: calls WindCalcBase.CreateTextBlockVerticalDimArrow.
    /// </summary>
    internal static class SingletonHolder045
    {
        internal static void Invoke(WindCalcBase drawing, string text, double x, double y, double length, ref Canvas canvas, bool right) => WindCalcBase.CreateTextBlockVerticalDimArrow(text, x, y, length, ref canvas, right);
    }
}
