namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: sets SimpleConnectionResult.ThicknessOfPlate04.
    /// </summary>
    internal static class InstanceHolder1002
    {
        internal static void Set(SimpleConnectionResult result, int value) => result.ThicknessOfPlate04 = value;
    }
}
