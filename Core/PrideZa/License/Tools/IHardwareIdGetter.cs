using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// The id of this computer that a seat is reserved for.
    /// </summary>
    public interface IHardwareIdGetter
    {
        Task<string> GetHardwareIdAsync();
    }
}
