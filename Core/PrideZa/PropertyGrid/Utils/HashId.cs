using System;
using System.Security.Cryptography;
using System.Text;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Utils
{
    public static class HashId
    {
        /// <summary>
        /// A short id of a group, the same on every run: the hex of the SHA-256 of its path of ids.
        /// </summary>
        public static string Encode(Group group)
        {
            var path = new StringBuilder();
            for (Group g = group; g is not null; g = g.Parent)
                path.Insert(0, "/" + g.Id);
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(path.ToString()));
            return Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
        }
    }
}
