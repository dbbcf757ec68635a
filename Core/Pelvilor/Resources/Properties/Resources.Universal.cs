namespace Pelvilor.Resources.Properties
{
    public partial class Resources
    {
        /// <summary>
        ///   Looks up a localized string similar to UM_RestrainedTT.
        /// </summary>
        public static string UM_RestrainedTT
        {
            get
            {
                return ResourceManager.GetString("UM_RestrainedTT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to UM_SimpleProfileTT.
        /// </summary>
        public static string UM_SimpleProfileTT
        {
            get
            {
                return ResourceManager.GetString("UM_SimpleProfileTT", resourceCulture);
            }
        }
    }
}
