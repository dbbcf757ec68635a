/*
 * Compares the first b1.Length entries of two bool arrays; b2 must be at least that long.
 */
namespace Pelvilor.Common
{
    public static class ComparerHelper
    {
        public static bool Equals(ref bool[] b1, ref bool[] b2)
        {
            for (int i = b1.Length - 1; i >= 0; i--)
            {
                if (b1[i] != b2[i])
                    return false;
            }
            return true;
        }
    }
}
