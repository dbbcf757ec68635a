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
        Detail_User
    }
}
