namespace Pelvilor.DataModel
{
    public enum TalvedexSystem
    {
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
        Z,
        SS,
        Sigma,
        ZSigmaMix,
        ZM,
        ZedVariableOverlap,
        Sigmatec,
        CH,
        CW,
        Sigma_Tapered_Purlins,
        Cee_Sigma_Purlins,
        Tapered_Purlins,
        PSR_OMEGA,
        SingleSpan,
        Sys1,
        Xzb,
        SpannerMF,
        CS250_275,
        CS350_275,
        ModZ,
        ModZ_2
    }
}
