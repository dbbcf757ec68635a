using System.Windows.Controls;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf.Controls
{
    /// <summary>
    /// Two 2D scenes side by side (the left one alone with Split 1), each through its presenter,
    /// which may show a watermark. The scenes' presenters are the stand-ins of Core/CI/SceneDrw2D
    /// and Core/CI/ControlLibraryWpf, which draw nothing.
    /// </summary>
    public class TwoScene2DControl : Grid
    {
        public WpfPresenterScene2D LeftPresenter { get; } = new WpfPresenterScene2D();

        public WpfPresenterScene2D RightPresenter { get; } = new WpfPresenterScene2D();

        public Scene2D SceneLeft
        {
            get => LeftPresenter.Scene;
            set => LeftPresenter.Scene = value;
        }

        public Scene2D SceneRight
        {
            get => RightPresenter.Scene;
            set => RightPresenter.Scene = value;
        }

        /// <summary>
        /// How many scenes are shown: 1 the left one, 2 both.
        /// </summary>
        public int Split { get; set; } = 2;
    }
}
