namespace CI.Mathematics
{
    /// <summary>
    /// Small helpers for numeric code.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Exchanges the two values.
        /// </summary>
        public static void Swap<T>(ref T first, ref T second)
        {
            T temp = first;
            first = second;
            second = temp;
        }
    }
}
