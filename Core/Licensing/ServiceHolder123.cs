using PrideZa.Diagnostics;

namespace Licensing
{
    /// <summary>
    /// Call proxy: IdeaDiagnostics.GetLogger.
    /// </summary>
    internal static class ServiceHolder123
    {
        internal static IIdeaLogger cfad98320704b7eec5ca9fff27fd09667(string loggerName, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(loggerName, options);
    }
}
