namespace PrideZa.ConDesignProposer.Common
{
    // The shape, geometry and included angles of the bearing members
    public enum FormCode
    {
        /// <summary>
        /// Unknown is the zero default.
        /// </summary>
        Unknown = 0,
        I = 1,
        U = 2,
        L = 3,
        Z = 4,
        Rectangle = 5,
        Circle = 6,
        Tee = 7,
        Flat = 8,
        Rod = 9,
        Omega = 10,
        Compound = 11,
        General = 12,
        // special enumeration value used for filtering the results, not for classification of cross section shapes
        Any = 13,
    }
}
