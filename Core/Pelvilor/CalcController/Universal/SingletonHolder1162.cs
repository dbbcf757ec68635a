namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: sets SimpleConnectionResult.ThicknessOfPlate02.
    /// </summary>
    internal static class SingletonHolder1162
    {
        internal static void Set(SimpleConnectionResult result, int value) => result.ThicknessOfPlate02 = value;
    }
}
