using System.Resources;

namespace Pelvilor.Resources.Resx
{
    /// <summary>
    /// The program's shared strings (Pelvilor.Resources.Properties.Resources).
    /// </summary>
    public static class ResourcesHelper
    {
        public static ResourceManager GetResourceManager() => Pelvilor.Resources.Properties.Resources.ResourceManager;
    }
}
