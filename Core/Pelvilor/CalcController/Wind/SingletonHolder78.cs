namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Call proxy: calls WindCalcBase.CreateLegendTitleTwoSize.
    /// </summary>
    internal static class SingletonHolder78
    {
        internal static void Invoke(WindCalcBase drawing) => WindCalcBase.CreateLegendTitleTwoSize();
    }
}
