/*
 * Writable tab page context extended with subtitle, tooltip, path and project.
 */
namespace Pelvilor.Common.Tabs
{
    public interface IModuleTabPageContext : ITabPageContext
    {
        string Subtitle { get; set; }

        string ToolTip { get; set; }

        string Path { get; set; }
        IProject Project { get; set; }
    }
}
