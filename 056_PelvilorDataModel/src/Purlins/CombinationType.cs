namespace Pelvilor.DataModel.Purlins
{
    public enum CombinationType
    {
        /// <summary>
        /// Same numbers as ULS and SLS in CombinationGroup, which also has Accidental = 2.
        /// </summary>
        ULS = 0,
        SLS = 1
    }
}
