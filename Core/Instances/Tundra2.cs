using System.Globalization;
using System.Resources;

namespace Instances
{
    /// <summary>
    /// The purlin module's image resources: each image asked
    /// for is a small blank placeholder.
    /// </summary>
    internal static class Tundra2
    {
        private static readonly ResourceManager Images = new PlaceholderImages();

        internal static ResourceManager GetResourceManager() => Images;

        private sealed class PlaceholderImages : ResourceManager
        {
            public override object GetObject(string name, CultureInfo culture) => new System.Drawing.Bitmap(1, 1);
        }
    }
}
