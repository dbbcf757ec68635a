
using static Pelvilor.DataModel.Profiles.ProfileType;

namespace Pelvilor.DataModel.Profiles
{
    public enum ProfileChar
    {
        /// <summary>
        /// Values run 0 to 68 without gaps, so they can serve as array indexes.
        /// </summary>
        Iy = 0,
        Iz = 1,
        Iw = 2,
        It = 3,
        Wy = 4,
        Wz = 5,
        St = 6,
        Hp = 7,
        Dp = 8,
        Lh = 9,
        Ld = 10,
        t = 11,
        A = 12,
        t1 = 13,
        t2 = 14,
        m = 15,
        IyEff = 16,
        WyEffC = 17,
        WyEffT = 18,
        Aeff = 19,
        MyCapEff = 20,
        IyEff_D = 21,
        WyEffC_D = 22,
        WyEffT_D = 23,
        MyCapEffU_D = 24,
        MyCapEffL_D = 25,
        Aeff_D = 26,
        IzEff = 27,
        WzEffU = 28,
        WzEffL = 29,
        MzCapEff = 30,
        t2_Z = 31,
        t1_Z = 32,
        Ifz_Z = 33,
        Rgfz_Z = 34,
        Wfz2_Z = 35,
        Wfz1_Z = 36,
        Mcfzt2_Z = 37,
        Mcfzt1_Z = 38,
        khd = 39,
        khu = 40,
        khu2 = 41,
        ym = 42,
        zm = 43,
        Rgy = 44,
        Rgz = 45,
        Mplrd = 46,
        Mfrd = 47,
        α1 = 48,
        f = 49,
        w = 50,
        c_M = 51,
        Ifz_M = 52,
        t2_M = 53,
        t1_M = 54,
        Zfc_M = 55,
        Mcfzt2_M = 56,
        Ku_M = 57,
        Ku = 58,
        Kd = 59,
        p0 = 60,
        bM =61,
        LapHe = 62,
        LapHi = 63,
        Rg_z_eff = 64,
        Ifc = 65,
        Ift = 66,
        eNy = 67,
        eNz = 68,
        /// <summary>
        /// Count is 69, the number of real members before it; it must stay last and be raised when
        /// one is added.
        /// </summary>
        Count = 69
    }
}
