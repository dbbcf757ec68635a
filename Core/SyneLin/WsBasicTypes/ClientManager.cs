using System.IO;

namespace SyneLin.WsBasicTypes
{
    /// <summary>
    /// The decoder of the data provider service's hidden string table (SolutionStack reads the table
    /// it gives). Stand-in: the table's resource is not in the first commit and nothing is decoded;
    /// the table given holds only zero lengths, so every entry reads as empty text.
    /// </summary>
    internal static class ClientManager
    {
        internal static byte[] UnregisterPage(long key, Stream resource) => new byte[ushort.MaxValue];
    }
}
