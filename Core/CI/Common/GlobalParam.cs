namespace CI.Common
{
    /// <summary>
    /// Keys of the values held by the data exchange (DE).
    /// </summary>
    public enum GlobalParam
    {
        /// <summary>Whether the fire resistance design is shown.</summary>
        FIRE_RESISTANCE = 6,
    }
}
