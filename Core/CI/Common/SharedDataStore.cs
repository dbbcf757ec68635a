namespace CI.Common
{
    /// <summary>
    /// The data exchange under the name that some callers use: the same store as DE.
    /// </summary>
    public static class SharedDataStore
    {
        public static DE Instance => DE.Instance;
    }
}
