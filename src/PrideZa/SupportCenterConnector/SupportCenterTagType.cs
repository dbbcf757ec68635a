namespace PrideZa.SupportCenterConnector
{
    /// <summary>
    /// Specifies the types of Support Center tags.
    /// </summary>
    public enum SupportCenterTagType
    {
        /// <summary>
        /// Represents a product filter tag.
        /// </summary>
        ProductFilter,

        /// <summary>
        /// Represents a label tag.
        /// </summary>
        Label,

        /// <summary>
        /// Represents a category tag.
        /// </summary>
        Category,

        /// <summary>
        /// Represents a search tag.
        /// </summary>
        Search,

        /// <summary>
        /// Represents a specific page tag.
        /// </summary>
        Specific
    }
}
