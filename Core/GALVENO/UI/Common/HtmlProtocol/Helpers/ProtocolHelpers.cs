using Pelvilor.Common.Html;

namespace GALVENO.UI.Common.HtmlProtocol.Helpers
{
    /// <summary>
    /// The HTML protocol's text writers (ProtocolHelpersCs gives the same as HTML strings): they hand
    /// on to the program's HTML writer.
    /// </summary>
    public static class ProtocolHelpers
    {
        public static string WriteSubscriptValue(string value, string subscript)
        {
            return HtmlHelper.SubscriptValue(value, subscript);
        }
    }
}
