namespace Pelvilor.Resources.Properties
{
    public partial class Resources
    {
        /// <summary>
        ///   Looks up a localized string similar to Combination.
        /// </summary>
        public static string REPORT_Combination
        {
            get
            {
                return ResourceManager.GetString("REPORT_Combination", resourceCulture);
            }
        }
    }
}
