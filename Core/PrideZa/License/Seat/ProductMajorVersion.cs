namespace PrideZa.License.Seat
{
    /// <summary>
    /// The major version of the program a seat is reserved for, as the licence server names it.
    /// </summary>
    public sealed record ProductMajorVersion(int Major, int Minor)
    {
        public override string ToString() => Major + "." + Minor;
    }
}
