// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls.GridView): RadGridView and its rows and
// columns as a plain WPF DataGrid. Filtering has no UI here, so its events are never raised.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RadGridView : DataGrid
    {
        /// <summary>Raised after the selected cells change, as the grid's own event args.</summary>
        public new event EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged;

        public event EventHandler<FilterOperatorsLoadingEventArgs> FilterOperatorsLoading;

        public event EventHandler<EditorCreatedEventArgs> FieldFilterEditorCreated;

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        protected override void OnSelectedCellsChanged(SelectedCellsChangedEventArgs e)
        {
            base.OnSelectedCellsChanged(e);
            SelectedCellsChanged?.Invoke(this, new GridViewSelectedCellsChangedEventArgs());
        }
    }

    /// <summary>A column that shows its <see cref="DataGridTemplateColumn.CellTemplate"/>.</summary>
    public class GridViewColumn : DataGridTemplateColumn
    {
    }

    /// <summary>A column bound to <see cref="DataMemberBinding"/>; shown as text unless a cell template is set.</summary>
    public class GridViewDataColumn : GridViewColumn
    {
        public BindingBase DataMemberBinding { get; set; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if (CellTemplate != null || DataMemberBinding == null)
            {
                return base.GenerateElement(cell, dataItem);
            }

            var text = new TextBlock();
            text.SetBinding(TextBlock.TextProperty, DataMemberBinding);
            return text;
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : DataGridRow
    {
        /// <summary>The grid that holds this row.</summary>
        public RadGridView GridViewDataControl => ItemsControl.ItemsControlFromItemContainer(this) as RadGridView;
    }

    public class GridViewSelectedCellsChangedEventArgs : EventArgs
    {
    }

    public class FilterOperatorsLoadingEventArgs : EventArgs
    {
        public Collection<FilterOperator> AvailableOperators { get; } = new Collection<FilterOperator>();

        public FilterOperator DefaultOperator1 { get; set; }
    }

    public class EditorCreatedEventArgs : EventArgs
    {
        public EditorCreatedEventArgs(object editor)
        {
            Editor = editor;
        }

        public object Editor { get; }
    }
}

namespace Telerik.Windows.Controls.Filtering.Editors
{
    /// <summary>The text box a column filter shows for text values.</summary>
    public class StringFilterEditor : TextBox
    {
        public static readonly DependencyProperty MatchCaseVisibilityProperty = DependencyProperty.Register(
            nameof(MatchCaseVisibility), typeof(Visibility), typeof(StringFilterEditor), new PropertyMetadata(Visibility.Visible));

        public Visibility MatchCaseVisibility
        {
            get => (Visibility)GetValue(MatchCaseVisibilityProperty);
            set => SetValue(MatchCaseVisibilityProperty, value);
        }
    }
}

namespace Telerik.Windows.Data
{
    public enum FilterOperator
    {
        IsLessThan,
        IsLessThanOrEqualTo,
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThanOrEqualTo,
        IsGreaterThan,
        StartsWith,
        EndsWith,
        Contains,
        DoesNotContain,
        IsContainedIn,
        IsNotContainedIn,
        IsNull,
        IsNotNull,
        IsEmpty,
        IsNotEmpty,
    }
}
