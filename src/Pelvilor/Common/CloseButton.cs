/*
 * A window caption button that closes the window containing it when it is clicked.
 */
using System.Windows;
using Microsoft.Windows.Shell;

namespace Pelvilor.Common
{
    public sealed class CloseButton : SystemButton
    {
        static CloseButton()
        {
            // Points the default style key at this type, so WPF looks up a CloseButton style
            // rather than the base style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CloseButton), new FrameworkPropertyMetadata(typeof(CloseButton)));
        }

        public CloseButton()
        {
            this.Name = "CloseButton";
        }

        protected override void OnClick()
        {
            base.OnClick();
            Microsoft.Windows.Shell.SystemCommands.CloseWindow(Window.GetWindow(this));
        }
    }
}
