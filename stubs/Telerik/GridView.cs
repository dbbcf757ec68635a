// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls.GridView): RadGridView and its rows and
// columns as a plain WPF DataGrid, its commands and its keyboard command provider. Filtering has no UI here, so its events are never raised.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>The grid's commands, as routed commands.</summary>
    public static class RadGridViewCommands
    {
        public static RoutedUICommand BeginEdit { get; } = new RoutedUICommand("BeginEdit", "BeginEdit", typeof(RadGridViewCommands));

        public static RoutedUICommand CommitEdit { get; } = new RoutedUICommand("CommitEdit", "CommitEdit", typeof(RadGridViewCommands));

        public static RoutedUICommand CancelRowEdit { get; } = new RoutedUICommand("CancelRowEdit", "CancelRowEdit", typeof(RadGridViewCommands));

        public static RoutedUICommand MoveNext { get; } = new RoutedUICommand("MoveNext", "MoveNext", typeof(RadGridViewCommands));

        public static RoutedUICommand MoveDown { get; } = new RoutedUICommand("MoveDown", "MoveDown", typeof(RadGridViewCommands));
    }

    public class RadGridView : GridViewDataControl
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
    /// <summary>The base of the data grids.</summary>
    public class GridViewDataControl : DataGrid
    {
    }

    /// <summary>The commands a grid runs for a key: Enter commits and moves down, Tab moves on, Escape cancels, F2 edits.</summary>
    public class DefaultKeyboardCommandProvider
    {
        public DefaultKeyboardCommandProvider(GridViewDataControl grid)
        {
        }

        public virtual IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            switch (key)
            {
                case Key.Return: return new List<ICommand> { RadGridViewCommands.CommitEdit, RadGridViewCommands.MoveDown };
                case Key.Tab: return new List<ICommand> { RadGridViewCommands.MoveNext };
                case Key.Escape: return new List<ICommand> { RadGridViewCommands.CancelRowEdit };
                case Key.F2: return new List<ICommand> { RadGridViewCommands.BeginEdit };
                default: return new List<ICommand>();
            }
        }
    }

    public abstract class GridViewRowItem : DataGridRow
    {
        /// <summary>The grid that holds this row.</summary>
        public GridViewDataControl GridViewDataControl => ItemsControl.ItemsControlFromItemContainer(this) as GridViewDataControl;
    }

    public class GridViewRow : GridViewRowItem
    {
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
