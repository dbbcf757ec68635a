using System;

namespace Licensing
{
    /// <summary>
    /// Call proxy: the Exception constructor taking a message.
    /// </summary>
    internal static class SharedHolder120
    {
        internal static Exception Invoke(string message) => new Exception(message);
    }
}
