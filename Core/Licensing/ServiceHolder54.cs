using System;
using System.Security.Cryptography;

namespace Licensing
{
    /// <summary>
    /// Call proxy: a new CryptographicException.
    /// </summary>
    internal static class ServiceHolder54
    {
        internal static Exception cfad98320704b7eec5ca9fff27fd09667(string message) => new CryptographicException(message);
    }
}
