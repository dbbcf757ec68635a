/*
 * Builds a templated WPF grid from row-by-row markup. Each RowDefinition holds its own Children,
 * and when the template is applied GridEx copies the columns and converted rows into the
 * template's PART_Grid and places each row's children into successive columns. Options add a
 * margin to every child, give rows shared size groups, copy a row's first tooltip to its siblings,
 * and draw grid lines that break under column spans. A later IsVisible change on a row reaches
 * UpdateGrid through its Parent, and the edit flag holds that off during the build.
 * CustomKeyTraversal moves focus on two configurable key gestures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelvilor.Common
{
    [TemplatePart(Name = PART_Grid, Type = typeof(Grid))]
    public class GridEx : Control, IEditableObject
    {
        public static readonly DependencyProperty ChildrenMarginProperty;


        public static readonly DependencyProperty AutoSharedRowHeightProperty;


        /// <summary>
        /// The control template must contain a Grid of this name; without it nothing is built.
        /// </summary>
        private const string PART_Grid = "PART_Grid";


        static GridEx()
        {
            ChildrenMarginProperty = DependencyProperty.Register("ChildrenMargin", typeof(Thickness), typeof(GridEx));

            AutoSharedRowHeightProperty = DependencyProperty.Register("AutoSharedRowHeight", typeof(bool), typeof(GridEx));

            // Lets a theme style keyed by GridEx supply the template that holds PART_Grid.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridEx), new FrameworkPropertyMetadata(typeof(GridEx)));
        }


        /// <summary>
        /// Read only in CreateGrid: rows without a SharedSizeGroup are named 'Row' plus their
        /// index, so rows at the same index in several GridEx instances under one shared-size scope
        /// line up.
        /// </summary>
        public bool AutoSharedRowHeight
        {
            get { return (bool)GetValue(AutoSharedRowHeightProperty); }
            set { SetValue(AutoSharedRowHeightProperty, value); }
        }


        /// <summary>
        /// Created on first access; the very ColumnDefinition objects in it are added to the
        /// template grid in CreateGrid.
        /// </summary>
        public ColumnDefinitionCollection ColumnDefinitions
        {
            get
            {
                if (columnDefinitions == null)
                {
                    columnDefinitions = new ColumnDefinitionCollection();
                }

                return columnDefinitions;
            }
        }


        /// <summary>
        /// Holds the surrogate RowDefinition type declared below; CreateGrid builds fresh WPF
        /// RowDefinitions from these.
        /// </summary>
        public RowDefinitionCollection RowDefinitions
        {
            get
            {
                if (rowDefinitions == null)
                {
                    rowDefinitions = new RowDefinitionCollection();
                }

                return rowDefinitions;
            }
        }


        /// <summary>
        /// The two styles and ShowGridLines are read when the grid is built; a null style falls
        /// back to a 1-pixel gray line.
        /// </summary>
        public Style HorizontalLineStyle { get; set; }

        public Style VerticalLineStyle { get; set; }

        public bool ShowGridLines { get; set; }


        /// <summary>
        /// Before the template is applied there is no grid, and each get returns a new empty
        /// collection tied to no panel.
        /// </summary>
        public System.Windows.Controls.UIElementCollection Children
        {
            get
            {
                if (grid != null)
                {
                    return grid.Children;
                }

                return new System.Windows.Controls.UIElementCollection(this, null);
            }
        }


        /// <summary>
        /// Added to each child's existing Margin at build time; the all-zero default turns this
        /// off.
        /// </summary>
        public Thickness ChildrenMargin
        {
            get
            {
                return (Thickness)GetValue(ChildrenMarginProperty);
            }

            set
            {
                SetValue(ChildrenMarginProperty, value);
            }
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing PART_Grid leaves grid null, and CreateGrid then returns at once.
            grid = Template.FindName(PART_Grid, this) as Grid;

            CreateGrid();
        }


        protected override IEnumerator LogicalChildren
        {
            get
            {
                return Children.GetEnumerator();
            }
        }


        public void BeginEdit()
        {
            // While set, UpdateGrid returns without touching the grid.
            edited = true;
        }


        public void CancelEdit()
        {
            // Clears the flag without resyncing; the next EndEdit or visibility change does that.
            edited = false;
        }


        public void EndEdit()
        {
            edited = false;

            UpdateGrid();
        }


        internal void UpdateGrid()
        {
            // A count mismatch means the template grid was not built from the current
            // RowDefinitions, so the per-index mapping below would not line up; the update is
            // skipped.
            if ((grid == null) || edited || (RowDefinitions.Count != grid.RowDefinitions.Count))
            {
                return;
            }

            for (int i = RowDefinitions.Count - 1; i >= 0; i--)
            {
                RowDefinition definition = RowDefinitions[i];

                // A hidden row keeps its declared Height in the definition but gets height 0 in
                // the grid, so unhiding restores it, including any Height changed meanwhile.
                grid.RowDefinitions[i].Height = definition.IsVisible ? definition.Height : new GridLength(0);

                foreach (UIElement child in definition.Children)
                {
                    // Controls in hidden rows leave the Tab order, so focus cannot land in a
                    // collapsed row.
                    KeyboardNavigation.SetIsTabStop(child, definition.IsVisible);
                }

                // Line is set only when grid lines were drawn, and the last row never has one.
                if (ShowGridLines && definition.Line != null)
                {
                    definition.Line.Visibility = definition.IsVisible ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }


        private ColumnDefinitionCollection columnDefinitions;


        private RowDefinitionCollection rowDefinitions;


        private Grid grid;


        private bool edited;


        private void CreateGrid()
        {
            if (grid == null)
            {
                return;
            }

            // Holds off UpdateGrid until the EndEdit at the end, which then syncs heights, tab
            // stops and lines once.
            BeginEdit();

            grid.ColumnDefinitions.Clear();

            foreach (ColumnDefinition definition in ColumnDefinitions)
            {
                grid.ColumnDefinitions.Add(definition);
            }

            // default(Thickness) is all zeros, so a zero ChildrenMargin adds nothing.
            bool useMargin = ChildrenMargin != default(Thickness);

            grid.RowDefinitions.Clear();

            // Empties the template grid, dropping whatever the template put inside it, before the
            // children are re-added.
            grid.Children.Clear();

            bool[,] columnSpans = null;

            int r = -1;

            foreach (RowDefinition definition in RowDefinitions)
            {
                // Links the row back to this control so its IsVisible changes reach UpdateGrid and
                // it picks up this control's DataContext.
                definition.Parent = this;

                r++;

                int c = -1;

                // Example: with AutoSharedRowHeight on, the third row (r = 2) without its own
                // group gets 'Row2'.
                if (String.IsNullOrEmpty(definition.SharedSizeGroup) && AutoSharedRowHeight)
                {
                    definition.SharedSizeGroup = $"Row{r}";
                }

                grid.RowDefinitions.Add(GetRowDefinition(definition, definition.IsVisible));

                // The tooltip of the row's first child, offered to later children in the row that
                // have none.
                object toolTip = null;

                foreach (UIElement child in definition.Children)
                {
                    c++;

                    FrameworkElement element = child as FrameworkElement;

                    if (c == 0 && element != null)
                    {
                        toolTip = element.ToolTip;

                        // Lets the first child's tooltip show even while that child is disabled.
                        ToolTipService.SetShowOnDisabled(child, true);
                    }

                    // Children past the last column are not added to the grid.
                    if (c < grid.ColumnDefinitions.Count)
                    {
                        if (c != 0 && element != null && element.ToolTip == null)
                        {
                            element.ToolTip = toolTip;
                        }

                        // Read before placement, so a Grid.ColumnSpan set in markup decides how
                        // many column boundaries the child covers.
                        int columnSpan = Grid.GetColumnSpan(child);

                        Grid.SetRow(child, r);
                        Grid.SetColumn(child, c);

                        grid.Children.Add(child);

                        if (useMargin && element != null)
                        {
                            element.Margin = new Thickness(element.Margin.Left + ChildrenMargin.Left,
                                element.Margin.Top + ChildrenMargin.Top,
                                element.Margin.Right + ChildrenMargin.Right,
                                element.Margin.Bottom + ChildrenMargin.Bottom);
                        }

                        if (columnSpan > 1)
                        {
                            if (columnSpans == null)
                            {
                                // One flag per row and per inner column boundary: [r, k] is true
                                // when row r has a child covering the line to the right of column
                                // k. The last column has no line on its right, hence Count - 1.
                                columnSpans = new bool[RowDefinitions.Count, grid.ColumnDefinitions.Count - 1];
                            }

                            // Turns the span into the last column the child covers, clamped to the
                            // last column. Example: with 4 columns, a child at c = 1 with span 2
                            // gives min(2, 3) = 2, so boundary 1 is marked and c ends at 2,
                            // putting the next child in column 3.
                            columnSpan = Math.Min(c + columnSpan - 1, grid.ColumnDefinitions.Count - 1);

                            for (; c < columnSpan; c++)
                            {
                                columnSpans[r, c] = true;
                            }
                        }
                    }
                }
            }

            // Horizontal lines go under every row except the last, each spanning all columns;
            // storing the line on its row lets UpdateGrid hide it together with the row.
            if (ShowGridLines)
            {
                for (int i = RowDefinitions.Count - 2; i >= 0; i--)
                {
                    UIElement line = CreateHorizontalLine(i, grid.ColumnDefinitions.Count, HorizontalLineStyle);

                    line.Visibility = RowDefinitions[i].IsVisible ? Visibility.Visible : Visibility.Collapsed;

                    grid.Children.Add(line);

                    RowDefinitions[i].Line = line;
                }

                // When any spans exist, vertical lines must be broken into segments; otherwise
                // each of the Count - 1 inner boundaries gets one line down all rows.
                if (columnSpans != null)
                {
                    CreateVerticalLines(columnSpans);
                }
                else
                {
                    for (int i = grid.ColumnDefinitions.Count - 2; i >= 0; i--)
                    {
                        grid.Children.Add(CreateVerticalLine(i, RowDefinitions.Count, VerticalLineStyle));
                    }
                }
            }

            EndEdit();
        }


        /// <summary>
        /// For each boundary column, collects runs of consecutive rows not covered by a span and
        /// draws one line per run. Example with 4 rows and only row 1 covered: row 0 gives a line
        /// at row 0 spanning 1, then firstRow becomes 2, and the run of rows 2 and 3 is drawn after
        /// the loop, spanning 2.
        /// </summary>
        private void CreateVerticalLines(bool[,] columnSpans)
        {
            int rows = columnSpans.GetLength(0);

            int columns = columnSpans.GetLength(1);

            for (int c = 0; c < columns; c++)
            {
                int rowSpan = 0;

                int firstRow = 0;

                for (int r = 0; r < rows; r++)
                {
                    if (!columnSpans[r, c])
                    {
                        rowSpan++;
                    }
                    else
                    {
                        if (rowSpan > 0)
                        {
                            UIElement line = CreateVerticalLine(c, rowSpan, VerticalLineStyle);

                            Grid.SetRow(line, firstRow);

                            grid.Children.Add(line);

                            rowSpan = 0;
                        }

                        // The next run can start no earlier than the row after the covered one.
                        firstRow = r + 1;
                    }
                }

                // Closes the run that reaches the last row.
                if (rowSpan > 0)
                {
                    UIElement line = CreateVerticalLine(c, rowSpan, VerticalLineStyle);

                    Grid.SetRow(line, firstRow);

                    grid.Children.Add(line);
                }
            }
        }


        private static System.Windows.Controls.RowDefinition GetRowDefinition(RowDefinition definition, bool visible)
        {
            // A hidden row starts at height 0 right away, matching what UpdateGrid sets.
            return new System.Windows.Controls.RowDefinition()
            {
                Height = visible ? definition.Height : new GridLength(0),
                MaxHeight = definition.MaxHeight,
                MinHeight = definition.MinHeight,
                SharedSizeGroup = definition.SharedSizeGroup,
            };
        }


        private static UIElement CreateHorizontalLine(int row, int columnSpan, Style style)
        {
            var line = new Line();

            // Without a style a 1-pixel gray line is drawn; with one, the style must set stroke
            // and stretch itself.
            if (style == null)
            {
                line.StrokeThickness = 1.0;
                line.Stroke = Brushes.Gray;
                line.Stretch = System.Windows.Media.Stretch.Fill;
            }
            else
            {
                line.Style = style;
            }
            // With Stretch Fill, a line from 0 to 1 is scaled to the full width of its cells;
            // bottom alignment puts it on the row's lower edge.
            line.X2 = 1.0;
            line.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(line, row);
            Grid.SetColumnSpan(line, columnSpan);

            return line;
        }


        private static UIElement CreateVerticalLine(int column, int rowSpan, Style style)
        {
            var line = new Line();

            if (style == null)
            {
                line.StrokeThickness = 1.0;
                line.Stroke = Brushes.Gray;
                line.Stretch = System.Windows.Media.Stretch.Fill;
            }
            else
            {
                line.Style = style;
            }
            // Mirrors the horizontal line turned upright: a 0-to-1 line stretched over its rows
            // and aligned to the column's right edge.
            line.Y2 = 1.0;
            line.HorizontalAlignment = HorizontalAlignment.Right;

            Grid.SetColumn(line, column);
            Grid.SetRowSpan(line, rowSpan);

            return line;
        }
    }


    // Serves as a surrogate to System.Windows.Controls.ColumnDefinitionCollection.
    public sealed class ColumnDefinitionCollection : List<System.Windows.Controls.ColumnDefinition>
    {
    }


    // Serves as a surrogate to System.Windows.Controls.RowDefinitionCollection.
    public sealed class RowDefinitionCollection : List<RowDefinition>
    {
    }


    // Serves as a surrogate to System.Windows.Controls.UIElementCollection.
    public sealed class UIElementCollection : List<UIElement>
    {
    }


    // Serves as a surrogate to System.Windows.Controls.RowDefinition.
    [ContentProperty("Children")]
    public class RowDefinition : DependencyObject
    {
        /// <summary>
        /// Defaults to true; each change calls the parent's UpdateGrid, which does nothing before
        /// the grid is built.
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(RowDefinition), new UIPropertyMetadata(true, new PropertyChangedCallback(IsVisibleChanged)));


        public static readonly DependencyProperty SharedSizeGroupProperty = DependencyProperty.Register("SharedSizeGroup", typeof(string), typeof(RowDefinition), new UIPropertyMetadata(null));


        public static readonly DependencyProperty MaxHeightProperty = DependencyProperty.Register("MaxHeight", typeof(double), typeof(RowDefinition), new UIPropertyMetadata(Double.PositiveInfinity));


        public static readonly DependencyProperty MinHeightProperty = DependencyProperty.Register("MinHeight", typeof(double), typeof(RowDefinition), new UIPropertyMetadata((double)0));


        /// <summary>
        /// Registered as inheriting; the Parent setter fills it from the owning GridEx.
        /// </summary>
        public static readonly DependencyProperty DataContextProperty = DependencyProperty.Register("DataContext", typeof(object), typeof(RowDefinition), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));


        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }


        public string SharedSizeGroup
        {
            get { return (string)GetValue(SharedSizeGroupProperty); }
            set { SetValue(SharedSizeGroupProperty, value); }
        }


        [TypeConverter(typeof(LengthConverter))]
        public double MaxHeight
        {
            get { return (double)GetValue(MaxHeightProperty); }
            set { SetValue(MaxHeightProperty, value); }
        }


        [TypeConverter(typeof(LengthConverter))]
        public double MinHeight
        {
            get { return (double)GetValue(MinHeightProperty); }
            set { SetValue(MinHeightProperty, value); }
        }


        public object DataContext
        {
            get
            {
                return GetValue(DataContextProperty);
            }
            set
            {
                SetValue(DataContextProperty, value);
            }
        }


        /// <summary>
        /// This is the ContentProperty, so elements written inside a RowDefinition in XAML land
        /// here, one per column in order.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UIElementCollection Children { get; set; } = new UIElementCollection();


        /// <summary>
        /// A plain CLR property, so a change is not pushed to the grid, but UpdateGrid reads it
        /// whenever a row's visibility changes.
        /// </summary>
        public GridLength Height { get; set; }


        internal GridEx Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                // Copies the GridEx DataContext as it is at that moment; a later change on the
                // GridEx is not followed here.
                DataContext = value?.DataContext;

                _parent = value;
            }
        }


        /// <summary>
        /// The horizontal line drawn below this row, set by CreateGrid when grid lines are shown.
        /// </summary>
        internal UIElement Line { get; set; }


        private static void IsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as RowDefinition)?.OnIsVisibleChanged();
        }


        private void OnIsVisibleChanged()
        {
            // Parent is null until CreateGrid runs, so changes made before that are picked up at
            // build time instead.
            Parent?.UpdateGrid();
        }


        private GridEx _parent;
    }


    /// <summary>
    /// Works like EnterKeyTraversal, but both directions are set by KeyGesture attached properties
    /// on the same element; a null gesture leaves that direction unused.
    /// </summary>
    public static class CustomKeyTraversal
    {
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached("IsEnabled", typeof(Boolean), typeof(CustomKeyTraversal), new UIPropertyMetadata(false, IsEnabledChanged));

        public static readonly DependencyProperty MovePreviousKeyGestureProperty = DependencyProperty.RegisterAttached("MovePreviousKeyGesture", typeof(KeyGesture), typeof(CustomKeyTraversal), new UIPropertyMetadata(null));

        public static readonly DependencyProperty MoveNextKeyGestureProperty = DependencyProperty.RegisterAttached("MoveNextKeyGesture", typeof(KeyGesture), typeof(CustomKeyTraversal), new UIPropertyMetadata(null));


        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }


        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }


        private static void IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ue = d as FrameworkElement;

            if (ue == null)
            {
                return;
            }

            if (((bool)e.NewValue))
            {
                ue.Unloaded += ue_Unloaded;

                ue.PreviewKeyDown += ue_PreviewKeyDown;
            }
            else
            {
                ue.PreviewKeyDown -= ue_PreviewKeyDown;
            }
        }


        public static KeyGesture GetMovePreviousKeyGesture(DependencyObject obj)
        {
            return (KeyGesture)obj.GetValue(MovePreviousKeyGestureProperty);
        }


        public static void SetMovePreviousKeyGesture(DependencyObject obj, KeyGesture value)
        {
            obj.SetValue(MovePreviousKeyGestureProperty, value);
        }


        public static KeyGesture GetMoveNextKeyGesture(DependencyObject obj)
        {
            return (KeyGesture)obj.GetValue(MoveNextKeyGestureProperty);
        }


        public static void SetMoveNextKeyGesture(DependencyObject obj, KeyGesture value)
        {
            obj.SetValue(MoveNextKeyGestureProperty, value);
        }


        private static void ue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var fe = e.OriginalSource as FrameworkElement;

            // Gestures are read from the element the property is attached to, while focus moves
            // from the element that raised the key.
            DependencyObject attachedElement = sender as DependencyObject;

            var movePrevGesture = GetMovePreviousKeyGesture(attachedElement);

            var moveNextGesture = GetMoveNextKeyGesture(attachedElement);

            // Check whether modifier keys and gesture keys were correctly pressed.
            if (movePrevGesture != null && Keyboard.Modifiers.Equals(movePrevGesture.Modifiers) && e.Key == movePrevGesture.Key)
            {
                // Modifiers must match exactly, so a Ctrl+Tab gesture ignores Ctrl+Shift+Tab; when
                // both gestures are equal, the previous one wins because it is tested first.
                e.Handled = true;

                fe.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
            }

            else if (moveNextGesture != null && Keyboard.Modifiers.Equals(moveNextGesture.Modifiers) && e.Key == moveNextGesture.Key)
            {
                e.Handled = true;

                fe.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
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

            ue.Loaded -= ue_Loaded;

            // Removing before adding keeps a single Loaded subscription.
            ue.Loaded += ue_Loaded;
        }


        private static void ue_Loaded(object sender, RoutedEventArgs e)
        {
            var ue = sender as FrameworkElement;

            if (ue == null)
            {
                return;
            }

            ue.Loaded -= ue_Loaded;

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
