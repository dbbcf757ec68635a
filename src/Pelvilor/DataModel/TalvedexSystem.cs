/*
 * Numbers the joint and purlin systems from None = -1 to Quatro = 59; Butt to MS3000 are fixed at
 * 0 to 7, and later members follow by position.
 */
namespace Pelvilor.DataModel
{
    public enum TalvedexSystem
    {
        /// <summary>
        /// None is -1, so an unset field reads as Butt = 0, not as None.
        /// </summary>
        None = -1,
        /// <summary>
        /// Explicit values keep stored numbers stable when members are reordered.
        /// </summary>
        Butt = 0,
        Sleeved = 1,
        Heb = 2,
        Selsalix = 3,
        Continuous = 4,
        Cleats = 5,
        Double = 6,
        MS3000 = 7,
        /// <summary>
        /// From here members number on from MS3000 = 7, so CSection is 8, and inserting a member
        /// shifts every later value.
        /// </summary>
        CSection,
        SC18,
        SC24,
        Euro,
        SingleSkin,
        DoubleSkin,
        SameSpan,
        SimpleBeam,
        Hebson,
        HebsonButtJoints,
        Simple,
        Extended,
        CP65,
        CP100,
        SS,
        Sigma,
        Sigmatec,
        Cee_Sigma_Purlins,
        Tapered_Purlins,
        PSR_OMEGA,
        Xzb,
        SpannerMF,
        Eaves,
        AachenerSplice,
        TalveDex,
        ClassLiner,
        CS250_275,
        CS350_275,
        ModZ,
        ModZ_2,
        /// <summary>
        /// These eighteen members share one line and take one number each, from Astro = 38 to ZBeam
        /// = 55.
        /// </summary>
        Astro, CBeam, Default, IBeam, MC, Metpanel, Metroll, Nature, Purlins, SelsalixPlus, Standard, System400, System430, System480, System530, Z300, Z500, ZBeam,
        BBB,
        Metlapii, SelsalixSleeved,
        Quatro
    }
}
