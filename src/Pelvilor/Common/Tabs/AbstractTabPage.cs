/*
 * Base tab page that holds a view object and its page state. Derived constructors set View and
 * then call Initialize, which builds the state and passes a context over it to the view's data
 * context when that is an ITabPageViewModel. SendEvent forwards an event argument to the view and
 * its data context.
 */
using System.Windows;

namespace Pelvilor.Common.Tabs
{
    public abstract class AbstractTabPage : ITabPage
    {
        public virtual object View { get; protected set; }

        public virtual ITabPageState State { get; private set; }

        public bool SendEvent(object arg)
        {
            // Both the view and its DataContext can receive the same argument; the result is true
            // if at least one of them took it.
            var handled = false;
            if (View is ITabEventHandler tabEventHandler)
            {
                tabEventHandler.OnEvent(arg);
                handled = true;
            }

            if ((View as FrameworkElement)?.DataContext is ITabEventHandler tabEventHandler2)
            {
                tabEventHandler2.OnEvent(arg);
                handled = true;
            }

            return handled;
        }

        protected void Initialize()
        {
            // State is built first because MakeTabPageContext casts State to ModuleTabPageState,
            // so overriding one factory calls for a matching override of the other.
            State = MakeTabPageState();
            if ((View as FrameworkElement)?.DataContext is ITabPageViewModel tabPageWithStateViewModel)
                tabPageWithStateViewModel.OnTabPageCreated(MakeTabPageContext());
        }

        protected virtual ITabPageState MakeTabPageState() => new ModuleTabPageState();

        protected virtual ITabPageContext MakeTabPageContext() => new ModuleTabPageContext((ModuleTabPageState)State);
    }
}
