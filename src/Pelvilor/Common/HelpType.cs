/*
 * Help delivery kinds: local HTML, compiled CHM, PDF or online.
 */
namespace Pelvilor.Common
{
    public enum HelpType
    {
        Html,
        Chm,
        Pdf,
        OnlineHelp
    }
}
