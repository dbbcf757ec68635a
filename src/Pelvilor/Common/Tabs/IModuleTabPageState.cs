/*
 * Read-only module tab state with change notification; it exposes FileName where the context
 * exposes Path.
 */
using System.ComponentModel;

namespace Pelvilor.Common.Tabs
{
    public interface IModuleTabPageState : ITabPageState
        , INotifyPropertyChanged
    {
        string Subtitle { get; }

        string FileName { get; }

        string ToolTip { get; }

        IProject Project { get; }
    }
}
