using System.Windows.Controls;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Call proxy: calls WindCalcBase.CreateTextBlockHorizontalDimArrow without text.
    /// </summary>
    internal static class InstanceHolder1392
    {
        internal static void Invoke(WindCalcBase drawing, double x, double y, double length, ref Canvas canvas) => WindCalcBase.CreateTextBlockHorizontalDimArrow(x, y, length, ref canvas);
    }
}
