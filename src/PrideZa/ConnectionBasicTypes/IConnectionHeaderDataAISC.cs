using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// IConnectionHeaderDataAISC
    /// </summary>
    public interface IConnectionHeaderDataAISC : IConnectionHeaderDataCodeBase
    {
        /// <summary>
        /// Gets American Subcode
        /// </summary>
        AmericanSubcode DesignSubcode { get; }
    }
}
