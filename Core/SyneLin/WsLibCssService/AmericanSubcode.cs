namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// The edition and design method of the American code: AISC 360-16 by LRFD (AISC_10) or ASD
    /// (AISC_16), AISC 360-10 by LRFD (BRITISH) or ASD (EUROPEAN), as the connection report's code
    /// references and formulas read them; the other names are the files' names of the same four.
    /// </summary>
    public enum AmericanSubcode
    {
        NoSubcode,
        AISC_10,
        AISC_16,
        BRITISH,
        EUROPEAN,
        AISC_LRFD_360_16 = AISC_10,
        AISC36016_LRFD = AISC_10,
        AISC_2016_LRFD = AISC_10,
        ANSI360LRFD = AISC_10,
        AISC_ASD_360_16 = AISC_16,
        AISC36016_ASD = AISC_16,
        AISC_2016_ASD = AISC_16,
        ANSI360ASD = AISC_16,
        AISC_WSD_360_10 = BRITISH,
        AISC_2010LSD = BRITISH,
        AISC14LRFD = BRITISH,
        AISC_ASD_360_10 = EUROPEAN,
        AISC_2010ASD = EUROPEAN,
        AISC14ASD = EUROPEAN,
    }
}
