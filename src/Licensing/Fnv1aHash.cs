/*
 * Hashes a string with the FNV-1a scheme: starting from the 32-bit offset basis, each per-index
 * value from SharedHolder18 is XORed in and the result is multiplied by the FNV prime.
 */
namespace Licensing
{
    internal sealed class Fnv1aHash
    {
        internal static uint ComputeHash(string text)
        {
            // A null string yields 0, and a string with no iterations yields the offset basis
            // 2166136261.
            uint hash = 0u;
            if (text != null)
            {
                hash = 2166136261u;
                for (int index = 0; index < SingletonHolder92.Invoke(text); index++)
                {
                    hash = (SharedHolder18.Invoke(text, index) ^ hash) * 16777619u;
                }
            }
            return hash;
        }

    }
}
