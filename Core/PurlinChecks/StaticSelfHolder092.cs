using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Universal;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads BeamChecks.ProfileResult.
    /// </summary>
    internal static class StaticSelfHolder092
    {
        internal static List<ProfileResult> c4b4a9b57e2cf43911d0d352e2916ab93(BeamChecks checks) => checks.ProfileResult;
    }
}
