
/*
 * Indexes the two SHS characteristics H and T; Count, which is 2, sizes them.
 */
using static Pelvilor.DataModel.Profiles.ProfileType;

namespace Pelvilor.DataModel.Profiles
{
    public enum ProfileSHSChar
    {
        H = 0,
        T = 1,

        Count = 2
    }
}
