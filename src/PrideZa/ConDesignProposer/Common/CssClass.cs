namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The CSS Class determines the shape of the cross-section of the bearing
    /// member/beam (H, SHS, TUBE, R...). Allowed values are defined by enumeration.
    /// Cross-section shape
    /// </summary>
    public enum CssClass
    {
        /// <summary>
        /// Not specified, default Value
        /// </summary>
        NotSpecified = 0,

        /// <summary>
        /// CSS Class for rectangle, HSS and SHS members
        /// </summary>
        Rectangle = 1,

        /// <summary>
        /// CSS Class for square HSS and SHS members
        /// </summary>
        Square = 2,

        /// <summary>
        /// CSS Class for symmetric I and H  and T members
        /// </summary>
        Tee = 3,

        /// <summary>
        /// Class for circular tube members
        /// </summary>
        Circle = 4,

        /// <summary>
        /// Class for local modification of symmetric I and H  and T members
        /// </summary>
        LSymetrical = 5,

        /// <summary>
        /// Class for I and H  built-up members
        /// </summary>
        Asymetrical = 6,
    }
}
