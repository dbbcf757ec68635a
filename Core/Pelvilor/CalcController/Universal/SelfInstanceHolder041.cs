namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: sets SimpleConnectionResult.ThicknessOfPlate01.
    /// </summary>
    internal static class SelfInstanceHolder041
    {
        internal static void Set(SimpleConnectionResult result, int value) => result.ThicknessOfPlate01 = value;
    }
}
