using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads PurlinReportBase.ProfileGroupItem.Param.
    /// </summary>
    internal static class SelfInstanceHolder017
    {
        internal static InputParams[] Invoke(PurlinReportBase.ProfileGroupItem item) => item.Param;
    }
}
