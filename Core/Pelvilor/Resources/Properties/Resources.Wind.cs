namespace Pelvilor.Resources.Properties
{
    public partial class Resources
    {
        /// <summary>
        ///   Looks up a localized string similar to ArchedRoof.
        /// </summary>
        public static string ArchedRoof
        {
            get
            {
                return ResourceManager.GetString("ArchedRoof", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Countertop.
        /// </summary>
        public static string Countertop
        {
            get
            {
                return ResourceManager.GetString("Countertop", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FlatRoof.
        /// </summary>
        public static string FlatRoof
        {
            get
            {
                return ResourceManager.GetString("FlatRoof", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FlatRoofAtic.
        /// </summary>
        public static string FlatRoofAtic
        {
            get
            {
                return ResourceManager.GetString("FlatRoofAtic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PrintSetting.
        /// </summary>
        public static string PrintSetting
        {
            get
            {
                return ResourceManager.GetString("PrintSetting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to RackRoof.
        /// </summary>
        public static string RackRoof
        {
            get
            {
                return ResourceManager.GetString("RackRoof", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SaddleRoof.
        /// </summary>
        public static string SaddleRoof
        {
            get
            {
                return ResourceManager.GetString("SaddleRoof", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SaddleShed.
        /// </summary>
        public static string SaddleShed
        {
            get
            {
                return ResourceManager.GetString("SaddleShed", resourceCulture);
            }
        }
    }
}
