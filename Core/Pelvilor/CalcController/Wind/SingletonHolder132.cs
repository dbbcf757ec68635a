namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Call proxy: calls WindCalcBase.EditcanvasInLoad.
    /// </summary>
    internal static class SingletonHolder132
    {
        internal static void Invoke(ref double width, ref double length) => WindCalcBase.EditcanvasInLoad(ref width, ref length);
    }
}
