namespace PrideZa.ConDesignProposer.Common
{
    public enum Shape
    {
        /// <summary>
        /// Cross-section has only one connected part
        /// </summary>
        Open = 0,


        /// <summary>
        /// Cross-section has two closed parts
        /// </summary>
        Close = 1,
    }
}
