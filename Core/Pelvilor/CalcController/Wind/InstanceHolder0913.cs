using System.Windows.Controls;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Call proxy: calls WindCalcBase.AddWind.
    /// </summary>
    internal static class InstanceHolder0913
    {
        internal static void Invoke(WindCalcBase drawing, double x, double y, ref Canvas canvas) => drawing.AddWind(x, y, ref canvas);
    }
}
