namespace Pelvilor.Resources.Properties
{
    public partial class Resources
    {
        /// <summary>
        ///   Looks up a localized string similar to Fail.
        /// </summary>
        public static string ResultFail
        {
            get
            {
                return ResourceManager.GetString("ResultFail", resourceCulture);
            }
        }
    }
}
