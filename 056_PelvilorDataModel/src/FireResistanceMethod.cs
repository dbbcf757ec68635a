namespace Pelvilor.DataModel
{
    public enum FireResistanceMethod
    {
        /// <summary>
        /// ResistanceDomain follows as 1; inserting a member before it changes that.
        /// </summary>
        CriticalTemperature = 0,
        ResistanceDomain,
        StandardTemperatureTime,
        Appoximate,
        Approximate = Appoximate,
        Critical = CriticalTemperature,
        Resistance = ResistanceDomain,
        Lod,
        Simplified,
        NormativeTables,
        Performance,
        Simple,
        Time
    }
}
