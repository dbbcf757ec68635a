
using static Pelvilor.DataModel.Profiles.ProfileType;

namespace Pelvilor.DataModel.Profiles
{
    public enum ProfileIChar
    {        
        /// <summary>
        /// Values run 0 to 5 without gaps.
        /// </summary>
        St = 0,
        Hp = 1,
        Dp = 2,
        Ts = 3,
        Tp = 4,
        Rad = 5,        
        /// <summary>
        /// Count = 6 must stay last and equal the number of members before it.
        /// </summary>
        Count = 6        
    }
}
