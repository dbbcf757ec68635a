namespace Pelvilor.DataModel.Wind
{
    /// <summary>
    /// Only F = 0 is explicit; every later member numbers on by position, so inserting one anywhere
    /// shifts every stored value after it.
    /// </summary>
    public enum TypeRegion : int
    {
        F = 0,//Upper left corner (rectangle (2 segments))
        F2,//Bottom left corner (rectangle (2 segments))
        Fminus,
        FR,//Upper left corner (flat roof (rectangle)) (2 segments)
        FRminus,
        F180minus,
        F180,
        Fup,//Upper part of wall
        Flow,//Bottom part of wall
        I, //Bottom right corner (rectangle)
        I1, //top line
        I1minus,
        I2, //bottom line
        I2minus,
        Iminus,
        IR, // Bottom left corner (flat roof (rectangle))
        H,//Upper right corner (rectangle)
        H1,//top line
        H2,//bottom line
        H2minus,
        Hminus,
        H180minus,
        H180,
        HR,// Upper right corner (flat roof (rectangle))
        G, //Left part of the wall
        Gminus,
        G180minus,
        G180,
        GR,
        J,//Right part of the wall
        Jminus,
        /// <summary>
        /// Several members share one line but still number one apiece in order.
        /// </summary>
        A, A0, A1, A2, A3,//Left part of gable wall - including corners (from top to bottom)
        Aminus0 , Aminus1, Aminus2, Aminus3,
        B,//Right part of gable wall (from top to bottom)
        C,//The best part of wall (from top to bottom)
        CF,//FLAT roof - left edge (2 segments)
        CFminus,//FLAT roof - left edge (2 segments) minuses
        D,//The lower part of wall (from bottom to top)
        E,//The flat roof - right edge (2 segments)
        /// <summary>
        /// These four minus variants sit here rather than beside A to D, which matters only for
        /// their numbers.
        /// </summary>
        Aminus,Bminus,Cminus,Dminus,
        WA,
        WB,
        WC,
        WD,
        WE,

        /// <summary>
        /// The R variants follow WA to WE, which matters only for their numbers.
        /// </summary>
        WAR,
        WBR,
        WCR,
        WDR,
        WER,
        /// <summary>
        /// These share names with TypeTerrain members but are separate values of a different type.
        /// </summary>
        T0,
        T1,
        T2,
        T3,
        T4,
        HA,
        LA,
        HALA,
        HB,
        LB,
        HBLB,
        IJ,
        HE,
        LE,
        L1,
        L2,
        L,
        Lminus,
        H1L1,
        H2L2,
        HELE,
        H1minus,
        L1minus,
        L2minus,
        HEminus,
        LEminus,
        /// <summary>
        /// The P-suffixed block mirrors the S-suffixed block below it, in the same member order.
        /// </summary>
        HALAP,
        HBLBP,
        IJP,
        H1L1P,
        H2L2P,
        HELEP,
        HP,
        LP,
        H1P,
        L1P,
        H2P,
        L2P,
        HEP,
        LEP,
        HminusP,
        LminusP,
        H1minusP,
        L1minusP,
        H2minusP,
        L2minusP,
        HEminusP,
        LEminusP,
        /// <summary>
        /// The S-suffixed block uses the same member order as the P-suffixed block above it.
        /// </summary>
        HALAS,
        HBLBS,
        IJS,
        H1L1S,
        H2L2S,
        HELES,
        HS,
        LS,
        H1S,
        L1S,
        H2S,
        L2S,
        HES,
        LES,
        HminusS,
        LminusS,
        H1minusS,
        L1minusS,
        H2minusS,
        L2minusS,
        HEminusS,
        LEminusS,
        A1B1,

        A2B2,
        C1D1,
        C2D2,
        P,
        WPS,
        WA1B1S,
        WA2B2S,
        WC1D1S,
        WC2D2S,
        WA3B3S,
        WPPS,
        WAS,
        WBS,
        WCS,
        WDS,
        WPP,
        WA1B1P,
        WA2B2P,
        WC1D1P,
        WC2D2P,
        WA3B3P,
        WPPP,
        WAP,
        WBP,
        WCP,
        WDP,

        EGS,
        FHS,
        P1S,
        P2S,
        P3S,
        P4S,
        EFS,
        GHS,
        PP1S,
        PP2S,
        PP3S,
        PP4S,
        EGP,
        FHP,
        P1P,
        P2P,
        P3P,
        P4P,
        EFP,
        GHP,
        PP1P,
        PP2P,
        PP3P,
        PP4P,

        /// <summary>
        /// Unsuffixed forms come after their S and P variants, so their numbers are the highest of
        /// the three.
        /// </summary>
        EG,
        FH,
        P1,
        P2,
        P3,
        P4,
        EF,
        GH,
        PP1,
        PP2,
        PP3,
        PP4,

        /// <summary>
        /// New members belong at the end, after IRminus, so existing numbers do not shift.
        /// </summary>
        L1L,
        L1H,
        L2L,
        L2H,
        L1L180,
        L1H180,
        L2L180,
        L2H180,
        L1B,
        L2B,
        Fupminus,
        Flowminus,
        GRminus,
        HRminus,
        IRminus,
        AB, ATA, ATB, ATD, ATE, ATF, ATG,
        Free1, Free2, Free3, Free4, Free5, Free6, Free7, Free8, Free9, Free10, Free11, Free12, Free13, Free14, Free15, Free16, Free17, Free18, Free19, Free20, Free21, Free22,
        Blocked1, Blocked2, Blocked3, Blocked4, Blocked5, Blocked6, Blocked7, Blocked8, Blocked9, Blocked10, Blocked11, Blocked12, Blocked13, Blocked14, Blocked15, Blocked16, Blocked17, Blocked18, Blocked19, Blocked20, Blocked21, Blocked22,
        Roof_BrCanadaG_Region3301, Roof_BrCanadaG_Region3302, Roof_BrCanadaG_Region3303, Roof_BrCanadaG_Region5301, Roof_BrCanadaG_Region5302, Roof_BrCanadaG_Region5303, Roof_BrCanadaG_Region6301, Roof_BrCanadaG_Region6302, Roof_BrCanadaG_Region6303, Roof_BrCanadaG_Region7301, Roof_BrCanadaG_Region7302, Roof_BrCanadaG_Region7303,
        A_50_WallButLongitudial, B_51_WallButLongitudial, C_52_WallButLongitudial, D_53_WallButCross, E_54_WallButCross,
        AA_55_WallButLongitudial, BB_56_WallButLongitudial, CC_57_WallButLongitudial, DD_58_WallButCross, EE_59_WallButCross,
        Region_A, Region_B, Region_C, Region_D, Region_E, Region_F,
        Region_A_Rotate, Region_B_Rotate, Region_C_Rotate, Region_D_Rotate, Region_E_Rotate,
        B1, K, M,
        region31, region40, region41, region42, region43, region46, region47, region48,
        H20_Pressure, H20_Sucction, H20_, H21_Pressure, H21_Sucction, F20_, F20_Pressure, F20_Sucction, E19_, E19_Pressure, E19_Sucction, H19_, _16_, D16_Pressure, D16_Sucction, E21_, E21_Pressure, E21_Sucction, E26_Pressure, E26_Sucction, E23_, E23_Pressure, E23_Sucction, _19_, D19_Pressure, D19_Sucction, E26_, D20_Sucction, E27_, E27_Pressure, E27_Sucction, E24_, E24_Pressure, E24_Sucction, E25_, E25_Pressure, E25_Sucction, _20_, D20_Pressure, H19_Pressure, H19_Sucction, E22_, E22_Pressure, E22_Sucction, _17_, F19_Pressure, F19_Sucction, _18_, E18_Pressure, E18_Sucction, _9_, _29_, H9_Pressure, H9_Sucction, A13_, A14_, A13_Pressure, A13_Sucction, A15_, A16_, A15_Pressure, A15_Sucction, F17_Pressure, F17_Sucction, D18_Pressure, D18_Sucction, WLTmoduleE, WLTmoduleF, WLTmoduleG, WLTmoduleH, WLTmoduleI, WLTmoduleJ, WLTmoduleK, ZoneBig, WLTmoduleD, ZoneSmall, C1, F1, J1, H2X, J1R, E1, E1X, D1, D1X, I_2, N_5, O_y, O_1, P_x, J_2, J_x, I_1, N_3, N_4, J_1, N_2, N_1, Z1R, Z3R, Z4R, Z2R, Z5, Z5LIZR, Z5PZR, Z1LZ, Z1PZ, Z2Z, Z5LZ, Z5L, Z5P, Z1PZR, Z2ZR, Z1LZR, Z4, Z3, Z5LR, Z2ZZR, Z5PR
    }


}
