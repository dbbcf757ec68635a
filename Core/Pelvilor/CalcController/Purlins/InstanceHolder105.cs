using System.Collections.Generic;
using Pelvilor.CalcController.Common;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: calls DataTools.GetStrutsCount.
    /// </summary>
    internal static class InstanceHolder105
    {
        internal static IList<int> Invoke(Struts struts) => DataTools.GetStrutsCount(struts);
    }
}
