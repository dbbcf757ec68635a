namespace Pelvilor.Resources.Properties
{
    public partial class Resources
    {
        /// <summary>
        ///   Looks up a localized string similar to Canopy Cp,net
        /// </summary>
        public static string Canopy_Cpnet => ResourceManager.GetString("Canopy_Cpnet", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Shelter determination
        /// </summary>
        public static string ShelterDetermination => ResourceManager.GetString("ShelterDetermination", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to The canopy coefficients were entered by hand. Return to the automatic calculation?
        /// </summary>
        public static string WarningCanopy => ResourceManager.GetString("WarningCanopy", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to The wall height is more than six times its smaller plan side.
        /// </summary>
        public static string WarningLengthWallBMax6 => ResourceManager.GetString("WarningLengthWallBMax6", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to The overhang is longer than a tenth of the smaller of twice the ridge height and the building side.
        /// </summary>
        public static string WarningOverhangMax10 => ResourceManager.GetString("WarningOverhangMax10", resourceCulture);
    }
}
