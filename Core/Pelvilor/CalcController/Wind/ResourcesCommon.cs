namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Unit texts of the wind drawings' dimensions.
    /// </summary>
    internal class ResourcesCommon
    {
        internal static ResourcesCommon Current { get; } = new ResourcesCommon();

        internal string MilimeterForResults => " mm";
    }
}
