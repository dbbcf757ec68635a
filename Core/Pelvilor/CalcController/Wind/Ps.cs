using PurlinChecks;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Call proxy: the canopy drawing's texts by number from the program's string table
    /// (TextResources).
    /// </summary>
    internal static class Ps
    {
        internal static string Get(string id) => TextResources.GetText(int.Parse(id));
    }
}
