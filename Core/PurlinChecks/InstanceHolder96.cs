namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls ProfileCheckCalculator2.GetLabel.
    /// </summary>
    internal static class InstanceHolder96
    {
        internal static string Create(double profileHeight, double loadWidth) => ProfileCheckCalculator2.GetLabel(profileHeight, loadWidth);
        internal static string GetStrutsTypePrefix(double profileHeight, double loadWidth) => ProfileCheckCalculator2.GetLabel(profileHeight, loadWidth);
    }
}
