namespace Pelvilor.Resources.Properties
{
    public partial class Resources
    {
        /// <summary>
        ///   Looks up a localized string similar to At most {0} point loads can be entered.
        /// </summary>
        public static string LoadForcesMaxCount
        {
            get
            {
                return ResourceManager.GetString("LoadForcesMaxCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to At most {0} point loads can be entered on one beam.
        /// </summary>
        public static string LoadForcesMaxCountOnBeam
        {
            get
            {
                return ResourceManager.GetString("LoadForcesMaxCountOnBeam", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Point load values must not be negative.
        /// </summary>
        public static string LoadForceNegativeValueError
        {
            get
            {
                return ResourceManager.GetString("LoadForceNegativeValueError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A point load must not exceed 2.5 kN.
        /// </summary>
        public static string LoadForceMaxValue
        {
            get
            {
                return ResourceManager.GetString("LoadForceMaxValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A variable point load must not exceed 5 kN.
        /// </summary>
        public static string LoadForceMaxValue2
        {
            get
            {
                return ResourceManager.GetString("LoadForceMaxValue2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The first point load must be at least 0.2 m from the start of the bay, and the last at least 0.2 m from its end.
        /// </summary>
        public static string LoadForcesMinDistance1st
        {
            get
            {
                return ResourceManager.GetString("LoadForcesMinDistance1st", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Point loads must be at least 0.3 m apart.
        /// </summary>
        public static string LoadForcesMinDistance
        {
            get
            {
                return ResourceManager.GetString("LoadForcesMinDistance", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Point loads must be at least 0.2 m from the middle support.
        /// </summary>
        public static string LoadForcesMinDistanceFromSupport
        {
            get
            {
                return ResourceManager.GetString("LoadForcesMinDistanceFromSupport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A point load lies outside the beam.
        /// </summary>
        public static string LoadForcesOutOfBeam
        {
            get
            {
                return ResourceManager.GetString("LoadForcesOutOfBeam", resourceCulture);
            }
        }
    }
}
