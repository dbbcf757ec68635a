using System.IO;
using PrideZa.License.Seat;

namespace Licensing
{
    /// <summary>
    /// The seat token in a file of the licence client's cache folder.
    /// </summary>
    internal class SeatStorage : ISeatStorage
    {
        private static string FilePath => Path.Combine(GenLicenseStore.GetCachePath("CacheFolder").CacheFolder, "Seat.jwt");

        public string LoadSeatToken() => File.Exists(FilePath) ? File.ReadAllText(FilePath) : null;

        public void SaveSeatToken(string seatToken)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, seatToken);
        }

        public void DeleteSeatToken()
        {
            if (File.Exists(FilePath))
                File.Delete(FilePath);
        }
    }
}
