namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads PurlinReportBase.ProfileGroupItem.Struts.
    /// </summary>
    internal static class StaticSelfHolder133
    {
        internal static int Invoke(PurlinReportBase.ProfileGroupItem item) => item.Struts;
    }
}
