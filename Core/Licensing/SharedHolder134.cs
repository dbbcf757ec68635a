namespace Licensing
{
    /// <summary>
    /// Call proxy: CommandLineArgs.Contains.
    /// </summary>
    internal static class SharedHolder134
    {
        internal static bool Call(string arg) => Pelvilor.Common.CommandLineArgs.Contains(arg);
    }
}
