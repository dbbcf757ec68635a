// Stand-in for the maker's licence seat library, whose seat status provider the program's start
// registers in its services. No caller asks it anything, so it has no members; a seat lookup would
// come only from the licence server, which is not rebuilt here.
namespace PrideZa.License.Seat
{
    public interface ISeatStatusProvider
    {
    }

    public sealed class SeatStatusProvider : ISeatStatusProvider
    {
    }
}
