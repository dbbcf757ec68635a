using System;

namespace SyneLin.WsBase
{
    /// <summary>
    /// The special modes the application may run in for its user: extra debug information, and
    /// the welds' stresses shown in their formulas.
    /// </summary>
    [Flags]
    public enum AppUserModeType
    {
        None = 0,
        DebugInfo = 1,
        OklRemdal = 2
    }
}
