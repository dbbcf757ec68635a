/*
 * A themed WPF dialog window is shown modally in place of the system message box. The static Show
 * overloads lead into one of two ShowInternal methods. One takes the standard button sets and maps
 * the window's DialogResult to a MessageBoxResult. The other takes custom button labels and
 * returns the index of the clicked label. Both set the dependency properties before calling
 * ShowDialog. OnApplyTemplate then reads those properties, looks up the named template parts and
 * wires their clicks. Custom-label clicks store the label index in the window's Tag. Other ways of
 * closing set DialogResult instead.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Pelvilor.Common
{
    /// <summary>
    /// Only the static Show methods can create it, because the constructor is private.
    /// </summary>
    public sealed class MessageBox : Window
    {
        /// <summary>
        /// The control template must name its elements with these strings, because OnApplyTemplate
        /// finds them through GetTemplateChild.
        /// </summary>
        private const string PART_CloseButton = "PART_CloseButton";
        private const string PART_ButtonLeft = "PART_ButtonLeft";
        private const string PART_ButtonRight = "PART_ButtonRight";
        private const string PART_Buttons = "PART_Buttons";
        private const string PART_Caption = "PART_Caption";
        private const string PART_Icon = "PART_Icon";

        /// <summary>
        /// Set before the dialog is shown. OnApplyTemplate reads it only while CustomButton is
        /// null, and ShowInternal maps the dialog result according to it.
        /// </summary>
        public static readonly DependencyProperty ButtonProperty = DependencyProperty.Register(
            "Button", typeof(MessageBoxButton), typeof(MessageBox),
            new PropertyMetadata(MessageBoxButton.OK));
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            "Caption", typeof(string), typeof(MessageBox),
            new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof(MessageBoxImage), typeof(MessageBox),
            new PropertyMetadata(MessageBoxImage.None));
        /// <summary>
        /// Its change callback replaces the window Content, so setting the text is what puts the
        /// message into the window.
        /// </summary>
        public static readonly DependencyProperty MessageBoxTextProperty = DependencyProperty.Register("MessageBoxText",
            typeof(string), typeof(MessageBox),
            new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnMessageBoxTextChanged)));

        /// <summary>
        /// Caption is copied into this TextBlock once, when the template is applied. The property
        /// has no change callback, so later Caption changes do not reach it.
        /// </summary>
        private TextBlock caption;

        /// <summary>
        /// Points the default style key at this type, so a theme style targeting MessageBox
        /// supplies the template that holds the PART_ elements.
        /// </summary>
        static MessageBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MessageBox),
                new FrameworkPropertyMetadata(typeof(MessageBox)));
        }

        private MessageBox()
            : base()
        {
        }

        public MessageBoxButton Button
        {
            get { return (MessageBoxButton)GetValue(ButtonProperty); }
            set { SetValue(ButtonProperty, value); }
        }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }
        public MessageBoxImage Icon
        {
            get { return (MessageBoxImage)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        public string MessageBoxText
        {
            get { return (string)GetValue(MessageBoxTextProperty); }
            set { SetValue(MessageBoxTextProperty, value); }
        }

        /// <summary>
        /// Receives the icon element built by GetIcon when Icon is not None.
        /// </summary>
        private Panel iconPresenter;

        /// <summary>
        /// While this is non-null, OnApplyTemplate builds the buttons from these labels and ignores
        /// Button. Each label's array index becomes the value that the custom ShowInternal returns.
        /// </summary>
        private string[] CustomButton { get; set; }

        /// <summary>
        /// Gives no owner, so ShowInternal takes the active owner window if it is loaded, and the
        /// caption then falls back to that window's title.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            return ShowInternal(null, messageBoxText, null, MessageBoxButton.OK, MessageBoxImage.None);
        }
        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return ShowInternal(null, messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        /// <summary>
        /// Passes a null caption, so the owner's Title is shown as the caption.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            return ShowInternal(owner, messageBoxText, null);
        }
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return ShowInternal(null, messageBoxText, caption, button, MessageBoxImage.None);
        }
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption)
        {
            return ShowInternal(owner, messageBoxText, caption);
        }
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return ShowInternal(null, messageBoxText, caption, button, icon);
        }
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button)
        {
            return ShowInternal(owner, messageBoxText, caption, button);
        }
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return ShowInternal(owner, messageBoxText, caption, button, icon);
        }

        /// <summary>
        /// Returns the index of the clicked label, or -1 if the dialog closes without one. A width
        /// of NaN lets the window size itself, and a null owner becomes the application's main
        /// window.
        /// </summary>
        public static int Show(string messageBoxText, string caption, string[] button, MessageBoxImage icon, double width = double.NaN)
        {
            return ShowInternal(null, messageBoxText, caption, button, icon, width);
        }

        /// <summary>
        /// Passes false for owner resolution, so a null owner here leaves the dialog unowned
        /// instead of falling back to the main window.
        /// </summary>
        public static int Show(Window owner, string messageBoxText, string caption, string[] button, MessageBoxImage icon, double width = double.NaN)
        {
            return ShowInternal(owner, messageBoxText, caption, button, icon, width, false);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.caption = this.GetTemplateChild(PART_Caption) as System.Windows.Controls.TextBlock;
            if (this.caption != null)
            {
                this.caption.Text = this.Caption;
            }

            {
                Button closeButton = this.GetTemplateChild(PART_CloseButton) as Button;
                if (closeButton != null)
                {
                    // The title-bar close button gives DialogResult false, which maps to Cancel or
                    // No.
                    closeButton.Click += (_, __) => OnClick(false);
                }
            }

            this.iconPresenter = this.GetTemplateChild(PART_Icon) as Panel;
            // No icon element is added for None, which fits GetIcon returning null for that value.
            if (this.Icon != MessageBoxImage.None && this.iconPresenter != null)
            {
                this.iconPresenter.Children.Add(GetIcon(this.Icon));
            }

            Button buttonLeft = this.GetTemplateChild(PART_ButtonLeft) as Button;
            Button buttonRight = this.GetTemplateChild(PART_ButtonRight) as Button;

            // In standard mode the left button is the positive choice (true) and the right button
            // the negative one (false).
            if (this.CustomButton == null)
            {
                switch (this.Button)
                {
                    case MessageBoxButton.OK:
                    case MessageBoxButton.OKCancel:
                        if (buttonRight != null)
                        {
                            // With OK alone, the left button answers Enter and the right button is
                            // hidden. Closing any other way still yields Cancel.
                            if (this.Button == MessageBoxButton.OK)
                            {
                                buttonLeft.IsDefault = true;
                                buttonRight.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                // IsCancel makes Escape press this button, and the leading
                                // underscore marks the access key.
                                buttonRight.IsCancel = true;
                                buttonRight.Content = $"_{Pelvilor.Resources.Properties.Resources.Cancel}";
                                buttonRight.Click += (_, __) => OnClick(false);
                            }
                        }

                        if (buttonLeft != null)
                        {
                            // The underscore makes O the access key (Alt+O).
                            buttonLeft.Content = "_OK";
                            buttonLeft.Click += (_, __) => OnClick(true);
                        }

                        break;
                    case MessageBoxButton.YesNo:
                        if (buttonRight != null)
                        {
                            buttonRight.IsCancel = true;
                            buttonRight.Content = $"_{Pelvilor.Resources.Properties.Resources.No}";
                            buttonRight.Click += (_, __) => OnClick(false);
                        }

                        if (buttonLeft != null)
                        {
                            buttonLeft.Content = $"_{Pelvilor.Resources.Properties.Resources.Yes}";
                            buttonLeft.Click += (_, __) => OnClick(true);
                        }

                        break;
                    // Any other button set, such as YesNoCancel, is not supported here and throws.
                    default:
                        throw new NotImplementedException();
                }
            }
            else
            {
                var but = this.CustomButton;
                // Custom mode: the left button always takes label 0, and the right button takes
                // the last label when there are two or more.
                switch (but.Length)
                {
                    case 0:
                        // With no labels the dialog can only be closed by Escape or the close
                        // button, so the custom ShowInternal returns -1.
                        buttonLeft.Visibility = buttonRight.Visibility = Visibility.Collapsed;
                        break;
                    case 1:
                        buttonRight.Visibility = Visibility.Collapsed;
                        buttonLeft.Content = but[0];
                        buttonLeft.Tag = 0;
                        buttonLeft.IsDefault = true;
                        buttonLeft.Click += OnButtonClick;
                        break;
                    // With two labels neither button is IsDefault, so Enter triggers neither of
                    // them.
                    case 2:
                        buttonLeft.Content = but[0];
                        buttonLeft.Click += OnButtonClick;
                        buttonLeft.Tag = 0;

                        buttonRight.Content = but[1];
                        buttonRight.Click += OnButtonClick;
                        buttonRight.Tag = 1;
                        break;
                    default:
                        buttonLeft.Content = but[0];
                        // Element names take only letters, digits and underscores, so the label is
                        // made into one.
                        buttonLeft.Name = GetValidName(but[0]);
                        buttonLeft.Tag = 0;
                        buttonLeft.Click += OnButtonClick;

                        Panel buttonsPanel = this.GetTemplateChild(PART_Buttons) as Panel;

                        // Extra buttons go into the panel between the left and right buttons. For
                        // labels A, B, C, D: B gets Tag 1, is inserted at index 1 and gets
                        // AutomationId MB1; C gets Tag 2, index 2 and MB2; D goes on the right
                        // button with Tag 3.
                        for (int i = 1; i < but.Length - 1; i++)
                        {
                            Button b = new Button();
                            b.Content = but[i];
                            b.Name = GetValidName(but[i]);
                            AutomationProperties.SetAutomationId(b, $"MB{i}");
                            b.Tag = i;
                            b.Click += OnButtonClick;
                            // Reuses the right button's margin so that created buttons are spaced
                            // like the template ones.
                            b.Margin = buttonRight.Margin;

                            buttonsPanel.Children.Insert(i, b);
                        }

                        buttonRight.Content = but[but.Length - 1];
                        buttonRight.Name = GetValidName(but[but.Length - 1]);
                        buttonRight.Tag = but.Length - 1;
                        buttonRight.Click += OnButtonClick;
                        break;
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Escape gives DialogResult false in both modes. In custom mode Tag stays null, so the
            // caller gets -1.
            if (e.Key == Key.Escape)
            {
                OnClick(false);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Example: "2 Stück" becomes "_2_Stück". The space turns into an underscore, and an
        /// underscore is put in front of the leading digit.
        /// </summary>
        private static string GetValidName(string content)
        {
            // Each character a name cannot hold becomes an underscore, and one goes before a first
            // character that cannot start a name (a digit, say).
            return System.Text.RegularExpressions.Regex.Replace(content, @"[^\p{L}\p{Nl}\p{Mn}\p{Mc}\p{Nd}_]|^(?=[^\p{Lu}\p{Ll}\p{Lt}\p{Lo}\p{Nl}_])", "_");
        }

        /// <summary>
        /// Builds a new vector icon from inline XAML on each call, filled with the dynamic Accent
        /// resource. In WPF, Error and Stop share Hand's value, Warning shares Exclamation's, and
        /// Information shares Asterisk's, so those aliases reach the same cases.
        /// </summary>
        private static UIElement GetIcon(MessageBoxImage icon)
        {
            string path;
            switch (icon)
            {
                case MessageBoxImage.None: return null;
                case MessageBoxImage.Hand:
                    path = @"<Path xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' Margin='20' Fill='{DynamicResource Accent}' Data='M 20,1 C 30.4934,1 39,9.5066 39,20 C 39,30.4934 30.4934,39 20,39 C 9.5066,39 1,30.4934 1,20 C 1,9.5066 9.5066,1 20,1 Z M 8,12 L 16,20 L 8,28 L 12,32 L 20,24 L 28,32 L 32,28 L 24,20 L 32,12 L 28,8 L 20,16 L 12,8 Z' />";
                    break;

                case MessageBoxImage.Asterisk:
                    path = @"<Path xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' Margin='20' Fill='{DynamicResource Accent}' Data='M 1,12 L 12.0833,12 L 12.0833,15.1667 L 12.0833,34.1667 L 15.2499,34.1667 L 15.2499,38.9167 L 1,38.9167 L 1,34.1667 L 4.1666,34.1667 L 4.1666,16.7501 L 1,16.7501 L 1,12 Z M 8.1251,0.9166 C 10.3112,0.9166 12.0834,2.6888 12.0834,4.8749 C 12.0834,7.0611 10.3112,8.8333 8.1251,8.8333 C 5.9389,8.8333 4.1667,7.0611 4.1667,4.8749 C 4.1667,2.6888 5.9389,0.9166 8.1251,0.9166 Z' />";
                    break;

                case MessageBoxImage.Exclamation:
                    path = @"<Path xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' Margin='20' Fill='{DynamicResource Accent}' Data='M 44,43 L 2.8337,42.9999 C 0.978700000000002,41.1449 0.978700000000002,38.1374 2.8336,36.2824 L 20.6178,3.423 C 22.4728,1.568 25.4803,1.568 27.3353,3.423 L 44,36.2825 C 45.855,38.1374 45.855,41.145 44,43 Z M 19.4585,13.312 L 21.4376,29.5412 L 25.3959,29.5411 L 27.3751,13.312 L 19.4585,13.312 Z M 23.4168,31.9161 C 21.6679,31.9161 20.2501,33.3339 20.2501,35.0828 C 20.2501,36.8317 21.6679,38.2495 23.4168,38.2495 C 25.1657,38.2495 26.5834,36.8317 26.5834,35.0828 C 26.5834,33.3339 25.1657,31.9161 23.4168,31.9161 Z' />";
                    break;

                case MessageBoxImage.Question:
                    path = @"<Path xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' Margin='20' Fill='{DynamicResource Accent}' Data='M 5,18 L 8,18 L 8,21 L 5,21 L 5,18 M 7,1 A 6,6 0 0,1 13,7 C 12.67,8.33 12.33,9.67 11.5,10.67 C 10.67,11.67 9.33,12.33 8.67,13.17 C 8,14 8,15 8,16 L 5,16 C 5,14.33 5,12.92 5.67,11.92 C 6.33,10.92 7.67,10.33 8.5,9.67 C 9.33,9 9.67,8 10,7 A 3,3 0 0,0 7,4 A 3,3 0 0,0 4,7 L 1,7 A 6,6 0 0,1 7,1 Z' />";
                    break;
                default: throw new NotImplementedException();
            }

            // Parsing again on each call gives each dialog its own element. A UIElement can have
            // only one visual parent.
            return XamlReader.Parse(path) as UIElement;
        }

        /// <summary>
        /// Replaces Content with a new wrapping TextBlock. Because the object initializer sets
        /// MessageBoxText, the message exists before ShowDialog runs.
        /// </summary>
        private static void OnMessageBoxTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MessageBox messageBox = d as MessageBox;
            messageBox.Content = new TextBlock { Text = (string)e.NewValue, TextWrapping = TextWrapping.Wrap };
        }

        /// <summary>
        /// The owner is resolved first and the caption after it, because the caption can fall back
        /// to the owner's Title. With no owner and no caption, Caption stays null.
        /// </summary>
        private static MessageBoxResult ShowInternal(Window owner, string messageBoxText, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None)
        {
            if (owner == null)
            {
                var activeWindowOwner = DialogWindow.GetActiveOwnerWindow();
                // An active owner is used only when it is loaded; otherwise the dialog opens
                // without an owner.
                if (activeWindowOwner?.IsLoaded == true)
                {
                    owner = activeWindowOwner;
                }
            }

            if (caption == null && owner != null)
            {
                caption = owner.Title;
            }

            // The initializer sets every property before ShowDialog applies the template, so
            // OnApplyTemplate sees the final values.
            MessageBox messageBox = new MessageBox()
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = owner,
                MessageBoxText = messageBoxText,
                Caption = caption,
                Button = button,
                Icon = icon,
            };
            bool? result = messageBox.ShowDialog();
            switch (button)
            {
                case MessageBoxButton.OK:
                case MessageBoxButton.OKCancel:
                    // ShowDialog returns DialogResult. A close that leaves it null counts as
                    // false, so closing the window gives Cancel (or No for YesNo).
                    return (result ?? false) ? MessageBoxResult.OK : MessageBoxResult.Cancel;
                case MessageBoxButton.YesNo:
                    return (result ?? false) ? MessageBoxResult.Yes : MessageBoxResult.No;
                default:
                    throw new NotImplementedException();
            }
        }

        private static int ShowInternal(Window owner, string messageBoxText, string caption, string[] button, MessageBoxImage icon = MessageBoxImage.None, double width = double.NaN, bool resolveOwnerIfNull = true)
        {
            // The fallback here is the application's main window, not the active owner window used
            // by the standard overloads.
            if (owner == null && resolveOwnerIfNull)
                owner = System.Windows.Application.Current.MainWindow as Window;

            if (caption == null && owner != null)
            {
                caption = owner.Title;
            }

            MessageBox messageBox = new MessageBox()
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = owner,
                MessageBoxText = messageBoxText,
                Caption = caption,
                CustomButton = button,
                Icon = icon,
                Width = width,
            };

            messageBox.ShowDialog();

            // Tag is set only by OnButtonClick. Escape, the close button or a window close leave
            // it null, which gives -1.
            return messageBox.Tag != null ? (int)messageBox.Tag : -1;
        }

        /// <summary>
        /// Copies the clicked button's index from its Tag to the window's Tag, which the custom
        /// ShowInternal returns after ShowDialog ends.
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            this.Tag = fe.Tag;
            base.Close();
        }

        /// <summary>
        /// Only the standard mode reads this value. True maps to OK or Yes, and false maps to
        /// Cancel or No.
        /// </summary>
        private void OnClick(bool? res)
        {
            this.DialogResult = res;
            this.Close();
        }
    }
}
