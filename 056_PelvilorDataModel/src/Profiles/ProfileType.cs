using System;

namespace Pelvilor.DataModel.Profiles
{
    [Flags]
    public enum ProfileType
    {
        None   = 0,
        Z      = 1 << 0,
        E      = 1 << 1,
        M      = 1 << 2,
        C      = 1 << 3,
        Cp     = 1 << 4,
        SHS    = 1 << 5,
        F      = 1 << 6,
        FU     = 1 << 7,
        I      = 1 << 10,
        Metal  = 1 << 11,
        Plugin = 1 << 12,
        CZsigmapodle = 1 << 13,
        LATT90or135 = 1 << 14,
        Trapezoidal = 1 << 15,
        Profil_Unika_54_100_1900_KPZ = 1 << 16,
        Universal = 1 << 17,
        UChannel = 1 << 18,
        Sigma = 1 << 19,
        R = 1 << 20
    }


}
