// Stand-in for Telerik UI for WPF's tree list (Telerik.Windows.Controls.RadTreeListView): a WPF DataGrid
// whose rows are flat (no hierarchy to expand), telling when its data is loaded; and the queryable view
// of a row's child items.
using System;
using System.Collections;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;

namespace Telerik.Windows.Controls
{
    public class RadTreeListView : GridViewDataControl
    {
        public static readonly DependencyProperty DropPositionProperty = DependencyProperty.RegisterAttached(
            "DropPosition", typeof(TreeListViewDropPosition), typeof(RadTreeListView), new PropertyMetadata(TreeListViewDropPosition.Inside));

        public event EventHandler<EventArgs> DataLoaded;

        /// <summary>The rows have no hierarchy here, so there is nothing to expand.</summary>
        public void ExpandAllHierarchyItems()
        {
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewRow();
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            DataLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Telerik.Windows.Controls.TreeListView
{
    public enum TreeListViewDropPosition
    {
        Before,
        Inside,
        After
    }

    /// <summary>A row of the tree list; rows are flat here, so none has a parent row or child items.</summary>
    public class TreeListViewRow : GridViewRow
    {
        public TreeListViewRow ParentRow { get; set; }

        public IEnumerable Items { get; set; }
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>A view over a source collection.</summary>
    public class QueryableCollectionView : IEnumerable
    {
        public QueryableCollectionView(IEnumerable sourceCollection)
        {
            SourceCollection = sourceCollection;
        }

        public IEnumerable SourceCollection { get; }

        public IEnumerator GetEnumerator() => SourceCollection.GetEnumerator();
    }
}
