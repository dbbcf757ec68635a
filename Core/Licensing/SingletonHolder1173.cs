using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Exception.Message.
    /// </summary>
    internal static class SingletonHolder1173
    {
        internal static string Call(Exception ex) => ex.Message;
        internal static string Invoke(Exception ex) => ex.Message;
    }
}
