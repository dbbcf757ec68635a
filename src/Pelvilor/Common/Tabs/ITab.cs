/*
 * A tab holding one current page with back navigation; Close, ChangePage, GoBack and SendEvent
 * each report an outcome as bool.
 */
namespace Pelvilor.Common.Tabs
{
    public interface ITab
    {
        ITabPage CurrentPage { get; }

        ITabGroup TabGroup { get; }

        bool IsPinned { get; }

        bool CanGoBack { get; }

        bool Close();

        void Activate();

        bool ChangePage(ITabPage tabPage);

        bool GoBack();

        bool SendEvent(object arg);
    }
}
