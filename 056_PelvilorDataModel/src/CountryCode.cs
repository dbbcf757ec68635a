namespace Pelvilor.DataModel
{
    public enum CountryCode
    {
        /// <summary>
        /// Later members number on from 0 in order, so inserting one shifts every stored value
        /// after it.
        /// </summary>
        Cz = 0,
        Sk,
        Pl,
        At,
        De,
        Br,
        Ar,
        CEN,
        MercosulBr,
        CZ = Cz,
        SK = Sk,
        PL = Pl,
        DE = De,
        EN = CEN,
        FR = 9,
        HU,
        LU,
        RU,
        RO,
        FI,
        SE,
        LatinAmerican,
        LatinAmercian,
        IS,
        GB = 19,
        IE,
        ES,
        PT,
        US,
        CA,
        CH,
        BE,
        NL,
        NO,
        DK,
        JP,
        MX,
        LV,
        TR,
        HR,
        NZ,
        AU,
        CR,
        GUA,
        BG,
        RU17,
        RuMos,
        TalveDex,
        /// <summary>
        /// India.
        /// </summary>
        IND,
        CN,
        Universal,
        Norms30,
        Norms30ExWynikiKonsultacji,
        TH,
        ID,
        MY,
        CL,
        USA1,
        USA2,
        Unspecified, Default, SL,
        AE1,
        BE1,
        BE2,
        IT, CzBratislava, EgyptianCode, PE, Serbian
    };

}
