/*
 * A numeric TextBox that swaps its Text binding between two forms. The display form is the binding
 * declared on Text. The edit form is a TwoWay copy whose converter parameter is
 * EditValueConverterParameter. Keyboard focus or mouse capture switches to the edit binding. Enter
 * commits the text and restores the display binding, and losing focus also restores it unless
 * validation fails. Minimum/Maximum and Minimum2/Maximum2 are written into a MinMaxValidationRule
 * on the declared binding. A typed decimal key is replaced with the current culture's separator.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Pelvilor.Resources;

namespace Pelvilor.Common
{
    public class NumberBox : TextBox
    {
        #region Public Properties

        //Edit, Display
        public static readonly DependencyProperty EditValueConverterParameterProperty =
            DependencyProperty.Register(
                "EditValueConverterParameter",
                typeof(object),
                typeof(NumberBox),
                new UIPropertyMetadata("NoFormat", OnEditValueConverterParameterPropertyChanged));

        /// <summary>
        /// Passed as ConverterParameter of the edit binding; the default is "NoFormat". Changing it
        /// drops the cached edit binding so that it is rebuilt on the next switch.
        /// </summary>
        public object EditValueConverterParameter
        {
            get { return GetValue(EditValueConverterParameterProperty); }
            set { SetValue(EditValueConverterParameterProperty, value); }
        }

        #endregion

        #region MinMax

        /// <summary>
        /// Both bounds default to infinity, and while both stay infinite no rule is added for them.
        /// Any change reruns UpdateValidationRule.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(NumberBox), 
                new PropertyMetadata(Double.PositiveInfinity, OnMinMaxChanged));

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(NumberBox), 
                new PropertyMetadata(Double.NegativeInfinity, OnMinMaxChanged));

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// A second range that MinMaxValidationRule uses as a fallback: a value outside
        /// Minimum..Maximum is still accepted if it lies inside Minimum2..Maximum2.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty2 =
            DependencyProperty.Register("Maximum2", typeof(double), typeof(NumberBox),
                new PropertyMetadata(Double.PositiveInfinity, OnMinMaxChanged));

        public static readonly DependencyProperty MinimumProperty2 =
            DependencyProperty.Register("Minimum2", typeof(double), typeof(NumberBox),
                new PropertyMetadata(Double.NegativeInfinity, OnMinMaxChanged));

        public double Maximum2
        {
            get { return (double)GetValue(MaximumProperty2); }
            set { SetValue(MaximumProperty2, value); }
        }

        public double Minimum2
        {
            get { return (double)GetValue(MinimumProperty2); }
            set { SetValue(MinimumProperty2, value); }
        }

        #endregion

        #region Converter and BindingEditMode

        /// <summary>
        /// The binding originally declared on Text. It is captured once, on the first switch to
        /// edit mode, and set back on Enter and on focus loss.
        /// </summary>
        Binding displayValueBinding;

        /// <summary>
        /// Cache of the edit binding; null until built, and reset to null by
        /// UpdateEditValueBinding.
        /// </summary>
        Binding editValueBinding;

        /// <summary>
        /// Built lazily. While CreateEditValueBinding returns null (no binding or no data item
        /// yet), each access tries again.
        /// </summary>
        Binding EditValueBinding
        {
            get
            {
                if (editValueBinding == null)
                {
                    editValueBinding = CreateEditValueBinding();
                }
                return editValueBinding;
            }
        }
        #endregion

        #region Events

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            SwitchBindingToEditMode();
            // Selecting everything after the switch leaves the whole edit-form text highlighted
            // for replacement.
            SelectAll();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.Return)
            {
                // Pushes the typed text to the source now, whatever the UpdateSourceTrigger is,
                // before the display binding replaces the edit binding.
                GetBindingExpression(TextProperty).UpdateSource();

                if (displayValueBinding != null)
                {
                    SetBinding(TextProperty, displayValueBinding);
                }
            }
        }

        protected override void OnGotMouseCapture(MouseEventArgs e)
        {
            base.OnGotMouseCapture(e);
            // Switches only if the edit binding is not already on Text. Setting it again would
            // create a new binding expression and reload the text from the source.
            if (editValueBinding == null || BindingOperations.GetBinding(this, TextProperty) != editValueBinding)
            {
                SwitchBindingToEditMode();
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == DataContextProperty)
            {
                // The edit binding's Source is fixed to the old data item, so a new DataContext
                // needs a fresh copy.
                UpdateEditValueBinding();
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            // Called here because markup-set properties, including the Text binding and the
            // bounds, are applied by now. Calls from OnMinMaxChanged that ran before the binding
            // existed did nothing.
            UpdateValidationRule();
            base.OnInitialized(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // With a validation error the edit binding stays, so the invalid text remains visible
            // for correction.
            if (System.Windows.Controls.Validation.GetHasError(this)) return;
            
            if (displayValueBinding != null)
            {
                SetBinding(TextProperty, displayValueBinding);
            } 
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);
            CorrectDecimalSeparator(e);
        }

        // Decimal "." is allowed, if it is not locale's decimal separator
        // then we change it to locale's decimal separator
        internal static void CorrectDecimalSeparator(KeyEventArgs e)
        {
            // On key up the character is already in the text, so the one just before the caret is
            // the typed key. With a culture separator of ",", typing "." in "12" gives "12."; idx
            // is 2, the text becomes "12," and the caret goes to 3.
            if (e.Key == Key.Decimal || e.Key == Key.OemPeriod || e.Key == Key.OemComma)
            {
                TextBox combo = (TextBox)e.OriginalSource;
                string txt = combo.Text;
                string separator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                int idx = combo.SelectionStart - 1;
                // A caret at position 0 leaves nothing to replace.
                if (idx >= 0)
                {
                    if (txt[idx].ToString() != separator)
                    {
                        combo.Text = txt.Substring(0, idx) + separator + txt.Substring(idx + 1);
                        combo.SelectionStart = idx + 1;
                    }
                }
            }
        }
        #endregion

        #region Event handling

        static void OnEditValueConverterParameterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as NumberBox).UpdateEditValueBinding();
        }

        static void OnMinMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as NumberBox).UpdateValidationRule();
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Copies the declared binding into a new one with the same path. Source is the explicit
        /// source, or else the current data item. Mode is forced to TwoWay, ConverterParameter
        /// comes from EditValueConverterParameter, and ValidatesOnDataErrors is turned off. Returns
        /// null when Text has no binding or no data item yet.
        /// </summary>
        Binding CreateEditValueBinding()
        {
            BindingExpression bindingExpression = GetBindingExpression(TextProperty);
            if (bindingExpression != null && bindingExpression.DataItem != null)
            {
                Binding binding = bindingExpression.ParentBinding;
                if (binding != null)
                {
                    Binding editBinding = new Binding(binding.Path.Path)
                    {
                        Source = 
                        binding.Source ?? bindingExpression.DataItem,
                        AsyncState = binding.AsyncState,
                        BindingGroupName = binding.BindingGroupName,
                        BindsDirectlyToSource = binding.BindsDirectlyToSource,
                        Converter = binding.Converter,
                        ConverterCulture = binding.ConverterCulture,
                        ConverterParameter = EditValueConverterParameter,
                        IsAsync = binding.IsAsync,
                        Mode = BindingMode.TwoWay,
                        NotifyOnValidationError = binding.NotifyOnValidationError,
                        NotifyOnSourceUpdated = binding.NotifyOnSourceUpdated,
                        NotifyOnTargetUpdated = binding.NotifyOnTargetUpdated,
                        UpdateSourceTrigger = binding.UpdateSourceTrigger,
                        UpdateSourceExceptionFilter = binding.UpdateSourceExceptionFilter,
                        StringFormat = binding.StringFormat,
                        TargetNullValue = binding.TargetNullValue,
                        ValidatesOnDataErrors = false,
                        ValidatesOnExceptions = binding.ValidatesOnExceptions,
                        XPath = binding.XPath
                    };

                    // The same rule instances are shared rather than cloned, so later bound
                    // changes made by UpdateValidationRule to an existing MinMaxValidationRule
                    // also affect this copy.
                    foreach (var rule in binding.ValidationRules)
                    {
                        editBinding.ValidationRules.Add(rule);
                    }
                    return editBinding;
                }
            }
            return null;
        }

        void SwitchBindingToEditMode()
        {
            // The guard matters: once the edit binding is on Text, GetBindingExpression would
            // return it, and without this check it would be captured as the display binding.
            if (displayValueBinding == null)
            {
                BindingExpression bindingExpression = GetBindingExpression(TextProperty);
                if (bindingExpression != null)
                {
                    Binding binding = bindingExpression.ParentBinding;
                    if (binding != null)
                    {
                        displayValueBinding = binding;
                    }
                }
            }
            // Keeps the current binding and its invalid text while an error is shown.
            if (System.Windows.Controls.Validation.GetHasError(this)) return;
            // This local shadows the field; reading the property builds and caches the binding if
            // needed.
            Binding editValueBinding = EditValueBinding;
            if (editValueBinding != null)
            {
                SetBinding(TextProperty, editValueBinding);
            }
        }

        void UpdateEditValueBinding()
        {
            editValueBinding = null;
        }

        /// <summary>
        /// Finds or adds a MinMaxValidationRule on the declared binding and writes the finite
        /// bounds into it. A binding converter, if present, is applied to each bound with parameter
        /// "double", so the bounds match the displayed units. For example, a converter that
        /// multiplies by 1000 turns Maximum 0.5 into 500. A rule created in the first block keeps
        /// Minimum and Maximum at 0 unless the second block sets them.
        /// </summary>
        void UpdateValidationRule()
        {
            #region nonstandard range
            if (!double.IsNegativeInfinity(Minimum2) || !double.IsPositiveInfinity(Maximum2))
            {

                BindingExpression bindingExpression = GetBindingExpression(TextProperty);
                if (bindingExpression != null)
                {
                    Binding binding = bindingExpression.ParentBinding;
                    if (binding != null)
                    {
                        MinMaxValidationRule minMaxValidationRule =
                            binding.ValidationRules.FirstOrDefault(r => r is MinMaxValidationRule) as MinMaxValidationRule;

                        if (minMaxValidationRule == null)
                        {
                            minMaxValidationRule = new MinMaxValidationRule();
                            binding.ValidationRules.Add(minMaxValidationRule);
                        }

                        if (binding.Converter != null)
                        {
                            minMaxValidationRule.Minimum2 = (double)binding.Converter.Convert(
                                Minimum2, typeof(double), "double", Thread.CurrentThread.CurrentUICulture);
                            minMaxValidationRule.Maximum2 = (double)binding.Converter.Convert(
                                Maximum2, typeof(double), "double", Thread.CurrentThread.CurrentUICulture);
                        }
                        else
                        {
                            minMaxValidationRule.Minimum2 = Minimum2;
                            minMaxValidationRule.Maximum2 = Maximum2;
                        }
                    }
                }
            }
            #endregion

            #region standard range
            if (!double.IsNegativeInfinity(Minimum) || !double.IsPositiveInfinity(Maximum))
            {

                BindingExpression bindingExpression = GetBindingExpression(TextProperty);
                if (bindingExpression != null)
                {
                    Binding binding = bindingExpression.ParentBinding;
                    if (binding != null)
                    {
                        MinMaxValidationRule minMaxValidationRule =
                            binding.ValidationRules.FirstOrDefault(r => r is MinMaxValidationRule) as MinMaxValidationRule;

                        if (minMaxValidationRule == null)
                        {
                            minMaxValidationRule = new MinMaxValidationRule();
                            binding.ValidationRules.Add(minMaxValidationRule);
                        }

                        if (binding.Converter != null)
                        {
                            minMaxValidationRule.Minimum = (double)binding.Converter.Convert(
                                Minimum, typeof(double), "double", Thread.CurrentThread.CurrentUICulture);
                            minMaxValidationRule.Maximum = (double)binding.Converter.Convert(
                                Maximum, typeof(double), "double", Thread.CurrentThread.CurrentUICulture);
                        }
                        else
                        {
                            minMaxValidationRule.Minimum = Minimum;
                            minMaxValidationRule.Maximum = Maximum;
                        }


                        // When the second range is unset, any earlier second bounds on the rule
                        // are cleared. The rule then reports the plain out-of-range message.
                        if (Double.IsNegativeInfinity(Minimum2) && Double.IsPositiveInfinity(Maximum2))
                        {
                            minMaxValidationRule.Minimum2 = double.NegativeInfinity;
                            minMaxValidationRule.Maximum2 = double.PositiveInfinity;
                        }
                    }
                }
            
            }
            #endregion
        }

        #endregion
    }

    /// <summary>
    /// Checks typed text against two ranges. Unparsable text is rejected unless it ends in an
    /// unfinished exponent. A parsed value inside Minimum..Maximum passes. Outside that range it
    /// passes only if a second range is set and the value lies inside Minimum2..Maximum2.
    /// </summary>
    internal sealed class MinMaxValidationRule : ValidationRule
    {
        /// <summary>
        /// One lazily built failure result, shared by every rule; the resource string is read on
        /// the first failure.
        /// </summary>
        static Lazy<ValidationResult> NaN = new Lazy<ValidationResult>(() => 
            new ValidationResult(false, Resources.Properties.Resources.ErrMsgNotNumber));

        /// <summary>
        /// All four bounds start at 0 until NumberBox assigns them.
        /// </summary>
        public double Maximum { get; set; }

        public double Minimum { get; set; }

        public double Maximum2 { get; set; }

        public double Minimum2 { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string valueString = value as string;
            double numericValue;
            // Parses with the current culture, not the culture passed in, matching the decimal
            // separator used for typed text.
            if (!double.TryParse(valueString, NumberStyles.Any, Thread.CurrentThread.CurrentCulture, out numericValue))
            {
                // Accepts text such as "1.5e" or "2E-" so that typing can continue to "1.5e3". The
                // final true ignores case.
                if (valueString.EndsWith("e", true, cultureInfo) ||
                    valueString.EndsWith("e+", true, cultureInfo) ||
                    valueString.EndsWith("e-", true, cultureInfo))
                {
                    return ValidationResult.ValidResult;
                }
                return NaN.Value;
            }
            // With Minimum 0, Maximum 10, Minimum2 -5 and Maximum2 20: 15 passes through the
            // second range. 25 fails with ErrMsgValueInRange formatted with Maximum2 and Minimum,
            // each rounded to 3 decimals.
            if (numericValue < Minimum || numericValue > Maximum)
            {
                if (!double.IsNegativeInfinity(Minimum2) || !double.IsPositiveInfinity(Maximum2))
                {
                    if (numericValue < Minimum2 || numericValue > Maximum2)
                    {
                        valueString = 
                            string.Format(Pelvilor.Resources.Properties.Resources.ErrMsgValueInRange,
                            Math.Round(Maximum2, 3), Math.Round(Minimum, 3));
                        return new ValidationResult(false, valueString);
                    }
                } else {
                valueString = 
                    string.Format(Pelvilor.Resources.Properties.Resources.ErrMsgValueOutOfRange,
                    Math.Round(Minimum, 3), Math.Round(Maximum, 3));
                    return new ValidationResult(false, valueString);
                }
            }
            return ValidationResult.ValidResult;
        }
    }
}
