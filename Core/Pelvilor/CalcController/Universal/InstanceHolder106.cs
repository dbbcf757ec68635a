namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: sets SimpleConnectionResult.ThicknessOfPlate03.
    /// </summary>
    internal static class InstanceHolder106
    {
        internal static void Set(SimpleConnectionResult result, int value) => result.ThicknessOfPlate03 = value;
    }
}
