/*
 * Moves keyboard focus with the Enter key. Once the attached IsEnabled property is set true on an
 * element, its PreviewKeyDown handler sends Enter to the next focusable control and Shift+Enter to
 * the previous one. The handlers come off when the element unloads and go back on when it loads
 * again while IsEnabled is still true. The public KeyDown methods let a control's own event run
 * the same Enter logic, and the CheckBox one also toggles the box.
 */
using  System;
using  System.Windows;
using  System.Windows.Controls;
using  System.Windows.Input;

namespace  Pelvilor.Common
{
    public static class EnterKeyTraversal
    {
        /// <summary>
        /// Defaults to false; only a real change of value runs IsEnabledChanged, so setting true
        /// twice does not subscribe twice.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached("IsEnabled", typeof(Boolean), typeof(EnterKeyTraversal), new UIPropertyMetadata(false, IsEnabledChanged));


        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }


        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }


        public static void CheckBox_KeyDown(object sender, KeyEventArgs e)
        {
            OnPreviewKeyDown(e);

            // e.Handled is set only for Enter that did not come from a Button, so only then is the
            // box toggled; a null (indeterminate) state stays null.
            if (e.Handled)
            {
                CheckBox checkBox = (CheckBox)sender;
                checkBox.IsChecked = checkBox.IsChecked == null ? null : !checkBox.IsChecked.Value;
            }
        }


        public static void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            OnPreviewKeyDown(e);

            throw new NotImplementedException("Na kombo to moc nefuguje...na enter se otviralo");
        }


        public static void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Skipped for a TextBox that accepts returns, so a multi-line box keeps Enter for new
            // lines.
            if (e.Key == Key.Return & (!(sender as TextBox).AcceptsReturn))
            {
                OnPreviewKeyDown(e);
            }
        }


        public static void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Enter that starts on a Button is left unhandled and focus stays put, so the button
            // still receives the key.
            if (e.OriginalSource is Button && e.Key == Key.Return)
            {
                return;
            }

            FrameworkElement fe = e.OriginalSource as FrameworkElement;

            if (e.Key == Key.Return)
            {
                FocusNavigationDirection direction;

                // if holding shift, Shift+Enter: focus on previous control
                if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                {
                    direction = FocusNavigationDirection.Previous;
                }
                else
                {  // Enter: focus on next control
                    direction = FocusNavigationDirection.Next;
                }

                // Marking the preview event handled also stops the bubbling KeyDown, so the source
                // control never acts on this Enter.
                e.Handled = true;

                fe.MoveFocus(new TraversalRequest(direction));
            }
        }


        private static void IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ue = d as FrameworkElement;

            if (ue == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                ue.Unloaded += ue_Unloaded;

                ue.PreviewKeyDown += ue_PreviewKeyDown;
            }
            else
            {
                // Only the key handler is removed; the Unloaded handler stays attached.
                ue.PreviewKeyDown -= ue_PreviewKeyDown;
            }
        }


        private static void ue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            OnPreviewKeyDown(e);
        }


        /// <summary>
        /// Detaches the handlers when the element unloads; they are attached again when it loads
        /// while IsEnabled is still set.
        /// </summary>
        private static void ue_Unloaded(object sender, RoutedEventArgs e)
        {
            var ue = sender as FrameworkElement;

            if (ue == null)
            {
                return;
            }

            ue.Unloaded -= ue_Unloaded;

            ue.PreviewKeyDown -= ue_PreviewKeyDown;

            // Removing before adding keeps at most one Loaded subscription.
            ue.Loaded -= ue_Loaded;

            ue.Loaded += ue_Loaded;
        }


        private static void ue_Loaded(object sender, RoutedEventArgs e)
        {
            var ue = (FrameworkElement)sender;

            ue.Loaded -= ue_Loaded;

            // IsEnabled may have been cleared while unloaded; in that case nothing is reattached.
            if (GetIsEnabled(ue))
            {
                ue.Unloaded -= ue_Unloaded;
                ue.Unloaded += ue_Unloaded;

                // Each -= before += leaves exactly one subscription, even if IsEnabledChanged
                // already added one.
                ue.PreviewKeyDown -= ue_PreviewKeyDown;
                ue.PreviewKeyDown += ue_PreviewKeyDown;
            }
        }
    }

}
