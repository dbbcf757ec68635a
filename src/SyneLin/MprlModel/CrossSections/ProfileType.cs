namespace SyneLin.MprlModel.CrossSections
{
    /// <summary>
    ///  Types of Profiles.
    /// </summary>
    public enum ProfileType
    {
        /// <summary>
        /// Rolled steel joist.
        /// </summary>
        RSJ=1,
        /// <summary>
        /// Universal beam.
        /// </summary>
        UB = 2,
        /// <summary>
        /// Universal column.
        /// </summary>
        UC = 3,
        /// <summary>
        ///  Universal beam and Universal columnUK.
        /// </summary>
        UKB = 4,
        /// <summary>
        /// Parallel universal beam.
        /// </summary>
        UKBP = 5,
        /// <summary>
        /// Universal column.
        /// </summary>
        UKC = 6,
        /// <summary>
        /// Universal palplank HD HOESCH.
        /// </summary>
        HD = 7,
        /// <summary>
        /// Universal palplank HD ARCELLOR.
        /// </summary>
        HD_Arcellor = 8,
        /// <summary>
        /// Universal palplank HD ARBED.
        /// </summary>
        HD_Arbed = 9,
        /// <summary>
        /// European wide-flange I beam.
        /// </summary>
        HE = 10,
        /// <summary>
        /// European wide-flange I light-series beam HEA.
        /// </summary>
        HEA = 11,
        /// <summary>
        ///  European wide-flange I middle-series beam HEB.
        /// </summary>
        HEB = 12,
        /// <summary>
        /// European wide-flange I heavy-series beam HEC.
        /// </summary>
        HEC = 13,
        /// <summary>
        /// European wide-flange I extra-heavy-series beam HEM.
        /// </summary>
        HEM = 14,
        /// <summary>
        /// Universal palplank HHD HOESCH.
        /// </summary>
        HHD = 15,
        /// <summary>
        /// Universal palplank HL USINOR LORRAINE.
        /// </summary>
        HL = 16,
        /// <summary>
        /// Universal palplank HU Hütte Oberhausen SZS palplank HL Steelworks Židenice.
        /// </summary>
        HL_SZS = 17,
        /// <summary>
        /// HP cross-sections.
        /// </summary>
        HP = 18,
        /// <summary>
        /// I cross-sections.
        /// </summary>
        I = 19,
        /// <summary>
        /// INP cross-sections.
        /// </summary>
        INP = 20,
        /// <summary>
        /// IPE cross-sections.
        /// </summary>
        IPE=21,

       

       
    }
}
