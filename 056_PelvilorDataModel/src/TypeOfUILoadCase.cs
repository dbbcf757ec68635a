namespace Pelvilor.DataModel
{
    /// <summary> Type of Load for Universal Input</summary>
    public enum TypeOfUILoadCase
    {
        SW = 0,
        DLr = 1,
        DLw = 2,
        AL = 3,
        IL = 4,
        IL2 = 5,
        SN = 6,
        SAd1 = 7,
        SAd2 = 8,
        WPr = 9,
        WPw = 10,
        WUr = 11,
        WUw = 12,
        PDL = 13,
        PAL = 14,
        PIL = 15,
        PSN = 16,
        PWP = 17,
        PWU = 18,
        PLL = 19,
        /// <summary>
        /// The point load cases under the names the point force editor reads: VL dead, VT additional,
        /// QD imposed, QS snow, WH wind pressure, WP wind uplift, FE live.
        /// </summary>
        VL = PDL,
        VT = PAL,
        QD = PIL,
        QS = PSN,
        WH = PWP,
        WP = PWU,
        FE = PLL,
        E = 20,
        WFromSurface = 21,
        WFromServiceability = 22,
        WFromServiceabilityDaughter = 23,
        Wfloor = 24,
        Efloor = 25,
        Symmetrical = 26,
        Q_navrhová,
        Q_provozní,
        AdditionalLoad,
        GenServiceLoad,
        GenServiceOneLoad,
        GeneratedLoad,
        GravityIcLoad,
        GravityLoad,
        HorizontalLoad,
        PreasureLoad,
        PrestressingLoad,
        WN,
        WNP,
        TAcces, TAtticLivingRoom_CH, TAtticOffice_ST, TAtticStorageNot_ST, TAtticStorage_ST, TAttic_H18, TRoofAccess
    }
}
