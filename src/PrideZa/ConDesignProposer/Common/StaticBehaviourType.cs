namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// Enum contains possible types of the static behavior of the analysed structure
    /// </summary>
    public enum StaticBehaviourType
    {
        /// <deprecated>
        /// Any static behavior, deprecated usage to be used. Use specific values to narrow the search.
        /// </deprecated>
        Any_type = 0,

        // internal node compatible with rigid bearing member
        Rigid = 1,

        // internal node compatible with pinned bearing member
        Pinned = 2,
    }
}
