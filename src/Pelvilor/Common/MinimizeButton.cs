using System.Windows;
using Microsoft.Windows.Shell;

namespace Pelvilor.Common
{
    /// <summary>
    /// The minimize button class.
    /// </summary>
    public sealed class MinimizeButton : SystemButton
    {
        /// <summary>
        /// Points the default style key at this type so its own theme style applies instead of
        /// SystemButton's.
        /// </summary>
        static MinimizeButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MinimizeButton), new FrameworkPropertyMetadata(typeof(MinimizeButton)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MinimizeButton"/> class.
        /// </summary>
        public MinimizeButton()
        {
            this.Name = "MinimizeButton";
        }

        /// <summary>
        /// Called when the control is clicked.
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();

            // Minimizes whichever window hosts the button, so it works in any custom frame.
            Microsoft.Windows.Shell.SystemCommands.MinimizeWindow(Window.GetWindow(this));
        }
    }
}
