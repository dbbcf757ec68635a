namespace CI.StructModel.Libraries.Material
{
    /// <summary>
    /// A steel's strengths for a plate thickness. The grades here give one value for every thickness.
    /// </summary>
    public static class MatSteelExtensions
    {
        public static double GetFy(this IMatSteel material, double thickness)
        {
            return material.fy;
        }

        public static double GetFu(this IMatSteel material, double thickness)
        {
            return material.fu;
        }
    }
}
