using System.Collections.Generic;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Common
{
    public static class StrutsExtensions
    {
        /// <summary>
        /// The strut counts that the flags select, as a set.
        /// </summary>
        public static HashSet<int> GetStrutsCount(this Struts struts) => new HashSet<int>(DataTools.GetStrutsCount(struts));
    }
}
