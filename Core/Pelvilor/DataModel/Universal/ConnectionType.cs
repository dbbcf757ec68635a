namespace Pelvilor.DataModel.Universal
{
    /// <summary>
    /// Values of Connection.Type, which is stored as a number.
    /// </summary>
    public static class ConnectionType
    {
        public const int Connection = 0;
    }
}
