/*
 * Numbers the fire resistance methods by position, from CriticalTemperature = 0 to GlassFibre =
 * 22, and ends with three aliases of earlier members.
 */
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
        Lod,
        Simplified,
        NormativeTables,
        Method1,
        ReinforcedBeam,
        PurlinSpecific,
        EN1993_1_2_paragraph_4_2_3_4_table_4_13,
        Performance,
        Simple,
        Time,
        NFP,
        /// <summary>
        /// These two share a line but take one number each: AdvancedMethod is 15 and NMin is 16.
        /// </summary>
        AdvancedMethod, NMin,
        MethodTemperatureReduction,
        Method42,
        NormTemp,
        air,
        water,
        GlassFibre,
        /// <summary>
        /// These aliases sit last, so they shift no number; Approximate equals Appoximate, which is
        /// 3.
        /// </summary>
        Approximate = Appoximate,
        Critical = CriticalTemperature,
        Resistance = ResistanceDomain
    }
}
