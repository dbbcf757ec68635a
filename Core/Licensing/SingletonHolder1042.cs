using System.Xml.Linq;

namespace Licensing
{
    /// <summary>
    /// Call proxy: XElement.Attribute.
    /// </summary>
    internal static class SingletonHolder1042
    {
        internal static XAttribute Invoke(XElement element, XName name) => element.Attribute(name);
    }
}
