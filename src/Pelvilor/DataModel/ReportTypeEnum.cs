namespace Pelvilor.DataModel
{
    public enum ReportTypeEnum
    {
        /// <summary>
        /// None is 0 and is the default value.
        /// </summary>
        None,
        All,
        Extreme,
        Vylistovane = All,
        KritickaKombinaceStrana = Extreme,
        Detail,
        Detail_User,
        /// <summary>
        /// The combination report lists internal forces only, reactions only, or all extremes.
        /// </summary>
        OnlyInternalForces,
        OnlyReactions,
        AllExtremes
    }
}
