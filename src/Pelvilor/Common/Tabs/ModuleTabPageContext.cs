/*
 * Gives a module tab page's view model read-write access to the page's ModuleTabPageState. Every
 * property passes straight through to that state object, so values set through the context land in
 * the page's State.
 */
using Pelvilor.DataModel;

namespace Pelvilor.Common.Tabs
{
    class ModuleTabPageContext : TabPageContext, IModuleTabPageContext
    {
        private readonly ModuleTabPageState _state;

        public string Subtitle
        {
            get => _state.Subtitle;
            set => _state.Subtitle = value;
        }

        /// <summary>
        /// Path maps to the state's FileName.
        /// </summary>
        public string Path
        {
            get => _state.FileName;
            set => _state.FileName = value;
        }

        public IProject Project
        {
            get => _state.Project;
            set => _state.Project = value;
        }

        public string ToolTip
        {
            get => _state.ToolTip;
            set => _state.ToolTip = value;
        }

        public ModuleTabPageContext(ModuleTabPageState state) : base(state)
        {
            _state = state;
        }
    }
}
