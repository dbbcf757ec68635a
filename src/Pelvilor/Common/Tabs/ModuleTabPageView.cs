/*
 * Hosts a module control inside a tab page and passes tab-level actions to that control's view
 * model. The control becomes the content, and its view model becomes the data context. Before
 * navigating away, the view model is asked to save, and it is closed only if saving succeeds. Tab
 * events are sent to the options, project note, combination settings or save calls.
 */
using System.Windows.Controls;

namespace Pelvilor.Common.Tabs
{
    class ModuleTabPageView : UserControl, ITabNavigationAware, ITabEventHandler
    {
        public ModuleTabPageView(IControl control, string title)
        {
            _view = control;
            Content = _view;
            DataContext = _view.ViewModel;
        }

        /// <summary>
        /// Returning false keeps the tab on this page. A null view model lets navigation go ahead
        /// without saving.
        /// </summary>
        public bool OnNavigatingAway()
        {
            var viewModel = _view.ViewModel;
            if (viewModel == null)
                return true;

            if (null != viewModel && viewModel.SaveProjectOrFile())
            {
                viewModel.Close();
                return true;
            }
            
            return false;
        }

        public void OnEvent(object arg)
        {
            if (arg is Events.TabEvents tabEvent)
            {
                switch (tabEvent)
                {
                    case Events.TabEvents.CalculationOptions:
                        _view.ViewModel.Options();
                        break;
                    case Events.TabEvents.ProjectNote:
                        _view.ViewModel.OnProjectNote();
                        break;
                    case Events.TabEvents.CombinationSettings:
                        _view.ViewModel.CombinationSettings();
                        break;
                    // Every other tab event is treated as a possible save request. OnSave ignores
                    // any event that is not Save, SaveAs or SaveToProject.
                    default:
                        OnSave(tabEvent);
                        break;
                }
            }
        }

        void OnSave(Events.TabEvents saveType)
        {
            switch (saveType)
            {
                case Events.TabEvents.Save:
                    _view.ViewModel.Save(false);
                    break;
                case Events.TabEvents.SaveAs:
                    _view.ViewModel.Save(true);
                    break;
                case Events.TabEvents.SaveToProject:
                    _view.ViewModel.SaveToProject();
                    break;
            }
        }

        private readonly IControl _view;
    }
}
