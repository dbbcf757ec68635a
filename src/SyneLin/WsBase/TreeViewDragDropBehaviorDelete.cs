/*
 * Attached behavior that, once IsEnabled is set to true on a RadTreeListView, wires
 * DragDropManager handlers so that a dragged row's item is removed from the collection it came
 * from when dropped. Each tree gets one behavior instance, kept in a static dictionary.
 * OnDragInitialize records the dragged item and its source collection in fields, and OnDragOver,
 * OnDrop and the Move methods read them later, so a drop relies on an earlier drag handled by the
 * same instance. The Move methods remove from sourceCollection and then expand all hierarchy
 * items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;
using Telerik.Windows.Data;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;

namespace SyneLin.WsBase
{
    public class TreeViewDragDropBehaviorDelete
    {
        private object originalSource;
        private IList sourceCollection;
        private IList destinationCollection;
        private Telerik.Windows.Controls.RadTreeListView _associatedObject;
        /// <summary>
        /// Keyed by tree, so each tree keeps its own drag state. Entries are added in
        /// GetAttachedBehavior, and nothing in this class removes them.
        /// </summary>
        private static Dictionary<Telerik.Windows.Controls.RadTreeListView, TreeViewDragDropBehaviorDelete> instances;

        public static readonly DependencyProperty IsEnabledProperty;

        static TreeViewDragDropBehaviorDelete()
        {
            // Because of the change callback, setting the attached property in XAML ends up in
            // SetIsEnabled through OnIsEnabledPropertyChanged.
            IsEnabledProperty = DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(TreeViewDragDropBehaviorDelete), new PropertyMetadata(new PropertyChangedCallback(OnIsEnabledPropertyChanged)));
            instances = new Dictionary<Telerik.Windows.Controls.RadTreeListView, TreeViewDragDropBehaviorDelete>();
        }

        public TreeViewDragDropBehaviorDelete()
        {
        }

        public IList SourceCollection
        {
            get { return sourceCollection; }
            set { sourceCollection = value; }
        }

        public Telerik.Windows.Controls.RadTreeListView AssociatedObject
        {
            get { return _associatedObject; }
            set
            {
                _associatedObject = value;
            }
        }

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            // Trace for enabling a tree whose value is false: SetValue(true) fires the change
            // callback, which calls SetIsEnabled(obj, true) again. On that inner pass the values
            // match, so it falls through to Initialize. The final SetValue is then no change and
            // fires nothing.
            if (GetIsEnabled(obj) != value)
            {
                obj.SetValue(IsEnabledProperty, value);
                return;
            }

            // obj must be a RadTreeListView; otherwise null reaches the dictionary lookup and
            // throws ArgumentNullException.
            var behavior = GetAttachedBehavior(obj as Telerik.Windows.Controls.RadTreeListView);

            behavior.AssociatedObject = obj as Telerik.Windows.Controls.RadTreeListView;

            if (value)
                behavior.Initialize();
            else
                behavior.CleanUp();

            obj.SetValue(IsEnabledProperty, value);
        }

        public static void OnIsEnabledPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            SetIsEnabled(dependencyObject, (bool)e.NewValue);
        }

        public static TreeViewDragDropBehaviorDelete GetAttachedBehavior(Telerik.Windows.Controls.RadTreeListView gridview)
        {
            // Creates the behavior on the first request for a tree and returns the same instance
            // afterwards.
            if (!instances.ContainsKey(gridview))
            {
                instances[gridview] = new TreeViewDragDropBehaviorDelete();
                instances[gridview].AssociatedObject = gridview;
            }

            return instances[gridview];
        }

        protected virtual void Initialize()
        {
            // Passing true for handledEventsToo lets these handlers run even after the tree's own
            // drag logic has marked the events handled.
            DragDropManager.AddDragInitializeHandler(AssociatedObject, OnDragInitialize, true);
            DragDropManager.AddDropHandler(AssociatedObject, OnDrop, true);
            DragDropManager.AddDragDropCompletedHandler(AssociatedObject, OnDragDropCompleted, true);
            DragDropManager.AddDragOverHandler(AssociatedObject, OnDragOver, true);

            // The DataLoaded handler unsubscribes itself, so everything is expanded once, after
            // the first load.
            AssociatedObject.DataLoaded += RadTreeListView1_DataLoaded;
        }

        protected virtual void CleanUp()
        {
            DragDropManager.RemoveDragInitializeHandler(AssociatedObject, OnDragInitialize);
            DragDropManager.RemoveDropHandler(AssociatedObject, OnDrop);
            DragDropManager.RemoveDragDropCompletedHandler(AssociatedObject, OnDragDropCompleted);
            DragDropManager.RemoveDragOverHandler(AssociatedObject, OnDragOver);

            AssociatedObject.DataLoaded -= RadTreeListView1_DataLoaded;
        }

        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            // The original drag data is wrapped under "DragData", the same key OnDrop uses to read
            // it back as Collection<object>.
            IDragPayload payload = DragDropPayloadManager.GeneratePayload(null);
            DragDropPayloadManager.SetData(payload, "DragData", e.Data);
            e.Data = payload;
            TreeListViewRow originalRow = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>();
            originalSource = originalRow.Item;
            // A child row takes the SourceCollection behind its parent's QueryableCollectionView,
            // and a top-level row takes the control's ItemsSource. Either way, later removals act
            // on the underlying list rather than on the view.
            sourceCollection = originalRow.ParentRow != null ? (IList)((QueryableCollectionView)originalRow.ParentRow.Items).SourceCollection : (IList)originalRow.GridViewDataControl.ItemsSource;
        }

        private void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            if (e.Data == null || e.AllowedEffects == DragDropEffects.None)
                return;
            Collection<object> dragData = DragDropPayloadManager.GetDataFromObject(e.Data, "DragData") as Collection<object>;
            TreeListViewRow targetRow = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>();
            if (targetRow != null)
            {
                ContainerItem targetItem = targetRow.DataContext as ContainerItem;
                TreeListViewDropPosition relativeDropPosition = (TreeListViewDropPosition)targetRow.GetValue(RadTreeListView.DropPositionProperty);
                // For an Inside drop the destination is the target row's children; otherwise it is
                // the target's siblings, meaning the parent's children or the root ItemsSource.
                destinationCollection = relativeDropPosition == TreeListViewDropPosition.Inside ? (IList)((QueryableCollectionView)targetRow.Items).SourceCollection : (targetRow.ParentRow != null ? (IList)((QueryableCollectionView)targetRow.ParentRow.Items).SourceCollection : (IList)targetRow.GridViewDataControl.ItemsSource);
                MoveItems(dragData, targetItem, relativeDropPosition);
            }
            else
            {
                destinationCollection = (IList)(sender as RadTreeListView).ItemsSource;
                // A drop outside any row uses only the first dragged item; for example, three
                // dragged items dropped on empty space remove just dragData[0].
                ContainerItem droppedItem = (ContainerItem)dragData[0];

                this.MoveItemToRoot(droppedItem);
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            TreeListViewRow targetRow = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>();
            // Marking the drop as None when the target is the dragged item or one of its
            // descendants stops a node from being dropped into its own subtree.
            if (IsChildOf(targetRow, originalSource))
                e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        private bool IsChildOf(TreeListViewRow dropTarget, object originalSource)
        {
            // Walks ParentRow upward, starting with the target itself and comparing items by
            // reference. Dragging A onto A's grandchild checks grandchild, then child, then A,
            // which matches.
            for (TreeListViewRow parentOfDropTarget = dropTarget; parentOfDropTarget != null; parentOfDropTarget = parentOfDropTarget.ParentRow)
            {
                if (parentOfDropTarget.Item == originalSource)
                    return true;
            }
            return false;
        }

        private void RadTreeListView1_DataLoaded(object sender, EventArgs e)
        {
            AssociatedObject.DataLoaded -= RadTreeListView1_DataLoaded;
            AssociatedObject.ExpandAllHierarchyItems();
        }

        /// <summary>
        /// Removes the item from the collection recorded at drag start, then expands all rows
        /// again.
        /// </summary>
        private void MoveItemToRoot(ContainerItem droppedItem)
        {
            IList list = this.sourceCollection;
            if (list == null)
                return;
            list.Remove(droppedItem);
            this.AssociatedObject.ExpandAllHierarchyItems();
        }

        private void MoveItems(Collection<object> payload, ContainerItem targetItem, TreeListViewDropPosition relativeDropPosition)
        {
            // Each payload element is cast to ContainerItem, so an element of any other type
            // throws InvalidCastException.
            foreach (ContainerItem droppedItem in payload)
                this.MoveItem(droppedItem, targetItem, relativeDropPosition);
        }

        private void MoveItem(ContainerItem droppedItem, ContainerItem targetItem, TreeListViewDropPosition relativeDropPosition)
        {
            // Dropping an item onto itself does nothing. Otherwise the item is removed from
            // sourceCollection whatever relativeDropPosition is.
            if (droppedItem == targetItem)
                return;
            IList list = this.sourceCollection;
            if (list == null)
                return;

            list.Remove(droppedItem);

            this.AssociatedObject.ExpandAllHierarchyItems();
        }
    }
}
