using System.Windows.Controls;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Call proxy: calls WindCalcBase.TextBlockCreate.
    /// </summary>
    internal static class InstanceHolder093
    {
        internal static TextBlock Invoke(WindCalcBase drawing, string text) => WindCalcBase.TextBlockCreate(text);
    }
}
