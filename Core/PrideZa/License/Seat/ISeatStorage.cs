namespace PrideZa.License.Seat
{
    /// <summary>
    /// Keeps the seat token between runs.
    /// </summary>
    public interface ISeatStorage
    {
        string LoadSeatToken();

        void SaveSeatToken(string seatToken);

        void DeleteSeatToken();
    }
}
