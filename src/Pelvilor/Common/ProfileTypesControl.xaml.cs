/*
 * Builds a horizontal row of buttons, one per ProfileType, each bound to the DataContext property
 * named by ProfileTypeName, with the type as the converter parameter. The row is rebuilt after
 * initialization and whenever IsExclusive, ProfileTypeName or ProfileTypes changes, and each
 * rebuild clears the old buttons first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Common.Converters;
using EnumToBooleanConverter = Pelvilor.Common.Converters.EnumToBooleanConverter;

namespace Pelvilor.Common
{
    public partial class ProfileTypesControl : StackPanel
    {
        public static readonly DependencyProperty IsExclusiveProperty =
            DependencyProperty.Register("IsExclusive", typeof(bool), typeof(ProfileTypesControl), new PropertyMetadata(false, OnChanged));

        public static readonly DependencyProperty ProfileTypeNameProperty =
            DependencyProperty.Register("ProfileTypeName", typeof(string), typeof(ProfileTypesControl), new PropertyMetadata("ProfileType", OnChanged));

        public static readonly DependencyProperty ProfileTypesProperty =
            DependencyProperty.Register("ProfileTypes", typeof(IEnumerable<ProfileType>), typeof(ProfileTypesControl), new PropertyMetadata(OnChanged));

        public ProfileTypesControl()
        {
            this.InitializeComponent();
            this.Orientation = Orientation.Horizontal;
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            this.BuildProfileTypes();
        }

        public bool IsExclusive
        {
            get => (bool)this.GetValue(IsExclusiveProperty);

            set => this.SetValue(IsExclusiveProperty, value);
        }

        /// <summary>
        /// A plain property, so changing it alone does not rebuild the row.
        /// </summary>
        public bool DisplayOneItem { get; set; }

        public string ProfileTypeName
        {
            get => (string)this.GetValue(ProfileTypeNameProperty);

            set => this.SetValue(ProfileTypeNameProperty, value);
        }

        public IEnumerable<ProfileType> ProfileTypes
        {
            get => (IEnumerable<ProfileType>)this.GetValue(ProfileTypesProperty);

            set => this.SetValue(ProfileTypesProperty, value);
        }

        /// <summary>
        /// Two types get custom labels, "C+" and "F-U"; all others show their enum name.
        /// </summary>
        private static string GetProfileTypeName(ProfileType type)
        {
            if (type == ProfileType.Cp)
                return "C+";
            if (type== ProfileType.FU)
                return "F-U";
            return type.ToString();
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ProfileTypesControl)d).BuildProfileTypes();
        }

        private void BuildProfileTypes()
        {
            var types = this.ProfileTypes;

            // A null list leaves the existing buttons in place, because this return comes before
            // Clear.
            if (types == null)
                return;

            var panel = this;
            panel.Children.Clear();

            // The DataContext at build time becomes the binding source, so a later DataContext
            // change alone does not rebind.
            var source = DataContext;
            var exclusive = this.IsExclusive;

            // A single type is hidden unless DisplayOneItem is set, and an empty list leaves the
            // panel empty.
            if (types.Count() > 1 || this.DisplayOneItem)
            {
                foreach (var type in types)
                {
                    // Exclusive mode pairs RadioButtons with EnumToBooleanConverter, and otherwise
                    // ToggleButtons use FlagsEnumToBooleanValueConverter. RadioButtons with no
                    // GroupName are grouped by their shared parent, here this panel, so checking
                    // one unchecks the others.
                    var binding = new Binding(ProfileTypeName) { Source = source, Converter = exclusive ? new EnumToBooleanConverter() : new FlagsEnumToBooleanValueConverter(), ConverterParameter = type };
                    var isChecked = exclusive ? new RadioButton() : new ToggleButton();
                    isChecked.Content = GetProfileTypeName(type);
                    isChecked.SetBinding(ToggleButton.IsCheckedProperty, binding);
                    panel.Children.Add(isChecked);
                }
            }
        }
    }
}
