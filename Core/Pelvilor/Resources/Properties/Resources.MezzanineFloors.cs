namespace Pelvilor.Resources.Properties
{
    public partial class Resources
    {
        /// <summary>
        ///   Looks up a localized string similar to Floor beams.
        /// </summary>
        public static string MF_FloorBeams
        {
            get
            {
                return ResourceManager.GetString("MF_FloorBeams", resourceCulture);
            }
        }
    }
}
