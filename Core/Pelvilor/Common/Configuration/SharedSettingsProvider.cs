using System.Reflection;

namespace Pelvilor.Common.Configuration
{
    /// <summary>
    /// The shared settings provider of the program: its folders are named by the company and
    /// product that the program's assembly declares.
    /// </summary>
    public class SharedSettingsProvider : SharedSettingsProviderBase
    {
        private static readonly Assembly Program = Assembly.GetEntryAssembly() ?? typeof(SharedSettingsProvider).Assembly;

        protected override string CompanyName => Program.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? string.Empty;

        protected override string ProductName => Program.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? Program.GetName().Name;
    }
}
