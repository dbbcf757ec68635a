using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// A test's or a debugging session's override of the design code a connection is checked and
    /// reported by: while DebugCodeType is set, it replaces the connection's code.
    /// </summary>
    public static class DebugTestManager
    {
        public static CodeType? DebugCodeType { get; set; }

        public static void GetDebugCodeType(ref CodeType code)
        {
            if (DebugCodeType.HasValue)
            {
                code = DebugCodeType.Value;
            }
        }
    }
}
