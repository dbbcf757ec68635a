using System.Xml.Linq;

namespace Licensing
{
    /// <summary>
    /// Call proxy: XName.ToString, the element's full name as text.
    /// </summary>
    internal static class SentinelSlot46
    {
        internal static string Invoke(XName name) => name.ToString();
    }
}
