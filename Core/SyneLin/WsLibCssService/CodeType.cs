namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// The design code a connection is checked to. Several names stand for one code: IS, IND and
    /// CodeType_IS are the Indian code, HK and HK_10137 the Hong Kong code, AS the Australian one; DefaultEurope and Euro the EN
    /// code, USA the American one.
    /// </summary>
    public enum CodeType
    {
        EN = 0,
        AISC = 1,
        CSA = 2,
        SNIP = 3,
        CHN = 4,
        AS = 5,
        IND = 6,
        HK = 7,
        EN2023 = 8,
        EC8 = 9,
        IS = IND,
        CodeType_IS = IND,
        HK_10137 = HK,
        EC2 = EN,
        UsConcrete = AISC,
        Canada = CSA,
        Australia = AS,
        Russia = SNIP,
        China = CHN,
        India = IND,
        HongKong = HK,
        SingaporeConcrete = EN,
        DefaultEurope = EN,
        Euro = EN,
        USA = AISC,
        EN1993_2005 = EN,
        AISC_2005 = AISC,
        AISC360_95 = AISC,
        AISC360_2010 = AISC,
        CAN = CSA,
        AUS = AS,
        PRC = CHN,
        Eurocode = EN,
        GermanSpecificA = 10,
        GermanSpecificB = 11,
        GermanModified = 12,
        // The connection report's names of the codes above (SNIP as SouthAfricanAssociation, no code
        // as EN, its default), and codes of another version that this one does not set.
        AmericanAssociation = AISC,
        CanadianAssociation = CSA,
        AustralianAssociation = AS,
        SouthAfricanAssociation = SNIP,
        ChineseAssociation = CHN,
        IndianAssociation = IND,
        HongKongAssociation = HK,
        EuropeanAssociation = EN,
        None = EN,
        EN1993AnnexA = 100,
        EN1993AnnexE,
        EN1993AnnexJ,
        EN1993AnnexK,
        ASIFCEC3,
        ANSI,
        AISC16,
        // Another version's names of the codes above, which the connection model's bolt and
        // material helpers use; its EC concrete code is one this version does not set.
        eSteel_EC_EN = EN,
        eSteel_AISC_USA = AISC,
        eSteel_CSA_Canada = CSA,
        eSteel_AISC_Australia = AS,
        eSteel_SP_Russia = SNIP,
        eSteel_GB_China = CHN,
        eSteel_IS_India = IND,
        eSteel_HK_HongKong = HK,
        eConcrete_EC_EN = 13,
        // The connection editor's names: the EN code (EC3; its English edition is a code of its own),
        // the AISC 360-16 code and ACI's concrete beside it, and codes this version does not set.
        EN1993 = EN,
        EC3 = EN,
        EC3_English = 17,
        AISC360_16 = AISC,
        ACI = AISC,
        CM66 = 14,
        SIA263 = 15,
        Norm005_2024 = 16
    }
}
