using Pelvilor.DataModel.Purlins;

namespace Pelvilor.DataModel.Purlins
{
    public enum LoadSituationType
    {
        /// <summary>
        /// All is 0, so an unset situation means every load situation.
        /// </summary>
        All     = 0,
        UDP     = 1,
        WUPL    = 2,
        ACEXSF  = 3,
        ACEXSD  = 4,

        FireUDP = 5,
        FireWUPL= 6,

        ILOnly = 7,
        WUOnly = 8,

        ACCI_1 = 9,
        ACCI_2 = 10,
        Roof = UDP,
        Wind = WUPL,
        SnowAccidentalWithWind = ACEXSF,
        SnowAccidental = ACEXSD,
        EmergencyFacade = FireUDP,
        EmergencyWind = FireWUPL,
        ImposedLoadOnly = ILOnly,
        WindUpliftOnly = WUOnly,
        ManipulationWithWind = ACCI_1,
        ManipulationWithAccessories = ACCI_2,
        SitUDP = UDP,
        SitWUPL = WUPL,
        SitUDPFire = FireUDP,
        SitWUPLFire = FireWUPL,
        Accidental = 11,
        Accidental_Degradovana,
        Cnb_Fundamental,
        Cnb_Uplift1,
        Realized,
        Realized_Degradovana,
        Seism,
        Seism2,
        SituSnow,
        SituSnowFire,
        Swb_Uplift1,
        EffectiveDownSlope,
        IneffectiveDownSlope,
        StateAtBreakage,
        StateAtBreakageWith,
        FireResistance,
        FireResistanceWith,
        MaximumDeflection,
        MinimalDeflection,
        DeflectionCountryDependent,
        StateAtWorkabilityRo,
        UlsAc1_minusWithPlus_BeamWithDoubleBlind,
        UlsAc2_minusWithPlus_BeamWithDoubleBlind,
        UlsAc4_minusWithPlus_BeamWithDoubleBlind,
        UlsAc1_plusWithMinus_BeamWithDoubleBlind,
        PsiMinusWithPlusFromDx,
        PsiPlusWithPlus
    }
}
