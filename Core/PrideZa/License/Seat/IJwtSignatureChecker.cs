namespace PrideZa.License.Seat
{
    /// <summary>
    /// Throws an InvalidTokenException for a seat token that the licence server did not sign.
    /// </summary>
    public interface IJwtSignatureChecker
    {
        void EnsureSeatTokenIsTrusted(SeatToken seatToken);
    }
}
