using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The dispatcher of a connection's checks to its code's check calculator. The American
    /// subcode of the checks run last is kept for the report's code references and formulas.
    /// </summary>
    public partial class CheckDispatcherExternal
    {
        public static AmericanSubcode AiscSubcode { get; set; }
    }
}
