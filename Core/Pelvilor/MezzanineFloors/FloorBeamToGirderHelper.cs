using Pelvilor.DataModel.Profiles;

namespace Pelvilor.MezzanineFloors
{
    /// <summary>Sizes of a floor beam's end where it meets the girder.</summary>
    public static class FloorBeamToGirderHelper
    {
        /// <summary>The depth of the profile's top flange with its lip, which a notch cuts away (m).</summary>
        public static double GetTopFlangeHeight(ProfileChars profile) => profile[ProfileChar.Lh];
    }
}
