using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The welds of a connection that the weld checks take, by the weld's id.
    /// </summary>
    public class WeldStructData
    {
        public IDictionary<int, IOpenWeld> ConnectionWelds { get; set; } = new Dictionary<int, IOpenWeld>();

        /// <summary>The welds' lengths where the analysis gives them.</summary>
        public IDictionary<IOpenWeld, double> WeldLengths { get; set; } = new Dictionary<IOpenWeld, double>();
    }
}
