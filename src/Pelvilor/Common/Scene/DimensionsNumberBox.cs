/*
 * An editable number box for a dimension label. It is centred, has wide negative side margins so
 * it can extend past its slot, has a transparent background and a three-decimal format parameter.
 * On focus it is rotated by the negative dimension angle around its centre and given a 1-unit
 * border. On losing focus both are undone. A click that brings it focus selects all text. Escape
 * reverts the edit and drops focus, and Return drops focus keeping the typed text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
    internal class DimensionsNumberBox : NumberBox
    {
        private readonly double _dimensionsAngle;
        private bool _selectAll;

        public DimensionsNumberBox(double angle)
        {
            _dimensionsAngle = angle;
            TextAlignment = TextAlignment.Center;
            MinWidth = 25;
            Margin = new Thickness(-100, 0, -100, 0);
            Background = Brushes.Transparent;
            EditValueConverterParameter = "CustomFormat N3";
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // The pivot is the current ActualWidth/ActualHeight centre, so the box turns in place.
            RenderTransform = new RotateTransform(-_dimensionsAngle, ActualWidth / 2, ActualHeight / 2);
            SetBorderThickness(1);
            base.OnGotFocus(e);
            SelectAll();
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            SetBorderThickness(0);
            RenderTransform = System.Windows.Media.Transform.Identity;
            base.OnLostFocus(e);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // The flag is set only for the click that brings focus in, so later clicks inside an
            // already focused box place the caret normally.
            if (!IsKeyboardFocusWithin)
            {
                _selectAll = true;
            }
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);

            // Marking the mouse-up handled keeps the base handling from replacing the selection
            // just made.
            if (_selectAll)
            {
                SelectAll();
                _selectAll = false;
                e.Handled = true;
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Undo();
                e.Handled = true;
                // Clearing both the window's logical focus and keyboard focus makes the box lose
                // focus, which runs OnLostFocus to remove the border and rotation.
                FocusManager.SetFocusedElement(Window.GetWindow(this), null);
                Keyboard.ClearFocus();
            }
            else if (e.Key == Key.Return)
            {
                e.Handled = true;
                FocusManager.SetFocusedElement(Window.GetWindow(this), null);
                Keyboard.ClearFocus();
            }
            else
                base.OnKeyDown(e);
        }

        private void SetBorderThickness(double value)
        {
            // Derives a new style from the current Style, so its other setters stay while only the
            // border thickness changes.
            var style = new Style(typeof(NumberBox), this.Style);
            style.Setters.Add(new Setter(Border.BorderThicknessProperty, new Thickness(value)));
            Style = style;
        }
    }
}
