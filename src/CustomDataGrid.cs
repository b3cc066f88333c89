using ActiproSoftware.Windows.Controls.DataGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using LORRIRIA.Helper_Classes;
using System.Windows.Input;
using System.Windows.Media;

namespace LORRIRIA
{
    public partial class CustomDataGrid : ThemedDataGrid
    {
        #region Members

        Point _lastGridMouseDown;
        bool allowSelectionChange = true;
        bool allowDrag = false;
        bool oneTime = true;
        bool justSelected = false;
        bool inWidthChange = false;
        bool isPossibleSortChange = false;
        ObservableCollection<ColumnInfo> columnInfo;
        EventHandler columnInfoChanged;
        ContextMenu theContextMenu;
        string allColumnsHeaders;

        #region Dependency Properties

        public static readonly DependencyProperty EmptyContentProperty = DependencyProperty.Register("EmptyContent",
            typeof(object), typeof(CustomDataGrid), new PropertyMetadata(null));

        public static readonly DependencyProperty VisibleColumnsProperty = DependencyProperty.Register("VisibleColumns",
            typeof(string), typeof(CustomDataGrid), new PropertyMetadata(string.Empty, OnVisibleColumnsChanged));

        #endregion

        #endregion
        #region Events

        public event EventHandler ColumnInfoChanged
        {
            add { columnInfoChanged += value; }
            remove { columnInfoChanged -= value; }
        }

        #endregion
        #region Constructor

        public CustomDataGrid()
        {
            InitializeComponent();

            theContextMenu = new ContextMenu();
        }

        #endregion
        #region Properties

        public object EmptyContent
        {
            get { return GetValue(EmptyContentProperty); }
            set { SetValue(EmptyContentProperty, value); }
        }

        /// <summary>
        /// Gets the context menu. 
        /// </summary>
        /// <value>The context menu.</value>
        public ContextMenu Context
        {
            get { return theContextMenu; }
        }

        /// <summary>
        /// Gets or sets the columns. This should only ever be called once.
        /// </summary>
        /// <value>
        /// The columns.
        /// </value>
        internal ObservableCollection<ColumnInfo> ColumnInfo
        {
            get { return columnInfo; }
            // Assigning a different collection applies it to the columns immediately.
            set
            {
                if (columnInfo != value)
                {
                    columnInfo = value;
                    ApplyColumnInfo();
                }
            }
        }

        /// <summary>
        /// Called when the columns info changes.
        /// </summary>
        private void OnColumnInfoChanged()
        {
            // The delegate is copied first so a handler removed during the null check cannot cause
            // a null call.
            EventHandler columnInfoChangedCopy = columnInfoChanged;
            if (columnInfoChangedCopy != null)
                columnInfoChangedCopy(this, EventArgs.Empty);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            this.Columns.CollectionChanged += Columns_CollectionChanged;

            // Sort direction changes are saved only when a header click came just before them (see
            // OnPreviewMouseUp). Changes made while applying stored column info are not saved
            // back. The flag is cleared after every change, so a single header click allows at
            // most one save.
            var sortDirectionChangedHandler = new EventHandler((o, ea) =>
            {
                if (isPossibleSortChange)
                    SaveColumnInfo();

                isPossibleSortChange = false;
            });
            // A width change only sets a flag. The save happens on the next left mouse up, so
            // dragging a column edge saves once at the end of the drag rather than on every step.
            var widthPropertyChangedHandler = new EventHandler((o, ea) => inWidthChange = true);
            var sortDirectionPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(DataGridColumn.SortDirectionProperty, typeof(DataGridColumn));
            var widthPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(DataGridColumn.WidthProperty, typeof(DataGridColumn));
            // The handlers are attached on Loaded and removed on Unloaded. Only the columns
            // present at that moment are covered. AddValueChanged keeps the handler referenced
            // until RemoveValueChanged is called, so the two lists must stay symmetric.
            this.Loaded += (o, ea) =>
            {
                foreach (var column in this.Columns)
                {
                    sortDirectionPropertyDescriptor.AddValueChanged(column, sortDirectionChangedHandler);
                    widthPropertyDescriptor.AddValueChanged(column, widthPropertyChangedHandler);
                }
            };
            this.Unloaded += (o, ea) =>
            {
                foreach (var column in this.Columns)
                {
                    sortDirectionPropertyDescriptor.RemoveValueChanged(column, sortDirectionChangedHandler);
                    widthPropertyDescriptor.RemoveValueChanged(column, widthPropertyChangedHandler);
                }
            };

            base.OnInitialized(e);
        }

        /// <summary>
        /// Called when the items source changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);

            // Stored layout is reapplied on every new non-null source. Selection is cleared in
            // every case, including when the source becomes null.
            if (newValue != null)
                ApplyColumnInfo();

            SelectedItems.Clear();
        }

        /// <summary>
        /// Saves the column info.
        /// </summary>
        void SaveColumnInfo()
        {
            // Saving is skipped before the grid is initialized and loaded. This keeps changes made
            // during start-up, such as applying stored info or visibility, from replacing the
            // stored state.
            if (!IsInitialized || !IsLoaded)
                return;

            // This assigns the field directly, not the ColumnInfo property, so saving never
            // triggers ApplyColumnInfo again. It builds a new collection rather than editing the
            // old one.
            columnInfo = new ObservableCollection<ColumnInfo>(Columns.Select(a => new ColumnInfo(a)));

            OnColumnInfoChanged();
        }

        /// <summary>
        /// Applies the column info.
        /// </summary>
        void ApplyColumnInfo()
        {
            if (columnInfo == null)
                return;

            // Sorting is rebuilt from scratch, so only the sorts held in columnInfo stay active.
            Items.SortDescriptions.Clear();

            foreach (var column in columnInfo)
            {
                // Stored entries are matched to columns by header resource, not by position. An
                // entry whose header no longer exists is skipped.
                var actualColumn = Columns.Where(a => column.Header.Equals(DataGridColumnHeaderResource.GetHeaderResource(a))).FirstOrDefault();
                if (actualColumn == null)
                    continue;

                column.Apply(actualColumn, Columns.Count, Items.SortDescriptions);
            }

            PopulateVisibleColumns();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.Primitives.Thumb.DragDelta"/> event.
        /// </summary>
        /// <param name="e">The instance containing the event data.</param>
        protected override void OnColumnHeaderDragDelta(DragDeltaEventArgs e)
        {
            Point p = Mouse.GetPosition(this);
            var scroll = this.FindChild<ScrollViewer>();
            // While a column header is dragged within 50 pixels of either edge, the grid scrolls 5
            // pixels per drag step.
            if (p.X > RenderSize.Width - 50)
                scroll.ScrollToHorizontalOffset(scroll.HorizontalOffset + 5);
            if (p.X < 50)
                scroll.ScrollToHorizontalOffset(scroll.HorizontalOffset - 5);
            base.OnColumnHeaderDragDelta(e);
        }

        /// <summary>
        /// Raises the <see cref="Microsoft.Windows.Controls.DataGrid.ColumnReordered"/> event.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnColumnReordered(DataGridColumnEventArgs e)
        {
            SaveColumnInfo();

            base.OnColumnReordered(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (Items.Count == 0)
                return;

            if (e.Key == Key.Home)
            {
                //we need to select items from the current one to 0
                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                {
                    //select from beginning to here 
                    var pos = SelectedIndex;

                    // Setting SelectedIndex first collapses the selection to row 0. The loop then
                    // adds rows 1 to pos. For example, pos 3 gives rows 0, 1, 2 and 3. With no
                    // selection, pos is -1, so only row 0 ends up selected.
                    SelectedIndex = 0;
                    BeginUpdateSelectedItems();
                    for (int i = 1; i <= pos && i < Items.Count; i++)
                        SelectedItems.Add(Items[i]);

                    EndUpdateSelectedItems();
                }
                else //if shift is not pressed
                    SelectedIndex = 0;

                // bring item into view
                ScrollIntoView(Items[0]);
            }
            else if (e.Key == Key.End)
            {
                //we need to select items from the current one to the last
                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                {
                    //select from here to the end 
                    var pos = SelectedIndex;

                    // This mirrors Shift+Home. With 10 items and pos 6, row 9 is set first, then
                    // rows 8, 7 and 6 are added. With no selection, pos is -1, so only the last row
                    // ends up selected.
                    SelectedIndex = Items.Count - 1;
                    BeginUpdateSelectedItems();
                    for (int i = Items.Count - 2; i >= pos && pos >= 0; i--)
                        SelectedItems.Add(Items[i]);

                    EndUpdateSelectedItems();
                }
                else //if shift is not pressed
                    SelectedIndex = Items.Count - 1;

                // bring item into view
                ScrollIntoView(Items[Items.Count - 1]);
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // The press point is the origin for the drag threshold in OnMouseMove. It also lets
            // OnSelectionChanged tell a click from a press followed by movement.
            _lastGridMouseDown = e.GetPosition(this);

            var dep = e.OriginalSource as DependencyObject;
            var row = ContainerFromElement(this, dep) as DataGridRow;
            if (row == null)
            {
                allowDrag = false;
                return;
            }

            allowDrag = true;

            // A plain single click on a row that is already part of a multi-row selection is
            // swallowed. This keeps the selection intact so a drag can start. The click is
            // completed on mouse up instead.
            if (row.IsSelected)
            {
                // if they are clicking on a selected item and only have some selected (not all)
                //   it would normally shift the selection to just that one item.. but we dont' want to do
                //   that yet because they might be starting a drag
                if (e.ClickCount == 1 && SelectedItems.Count > 1 && Keyboard.Modifiers == 0)
                {
                    // User has clicked on an already selected item once. They might want to do
                    // a drag and drop. Therefore we're going to set e.Handled to true, thus
                    // preventing the DataGridRow from firing its Mouse Down event
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                justSelected = true;

                // if the row is currently not selected and we have some rows selected
                if (SelectedItems.Count > 0 && e.ChangedButton == MouseButton.Right)
                {
                    // without a modifier select just this row, otherwise keep the selection and mark handled
                    if (Keyboard.Modifiers == 0)
                    {
                        SelectedItems.Clear();
                        SelectedIndex = Items.IndexOf(row.Item);
                        row.IsSelected = true;
                    }
                    else
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            Focus();
            base.OnPreviewMouseDown(e);

            // Set after base handling, so this press's own selection goes through. Selection
            // changes made until mouse up are then rolled back by OnSelectionChanged.
            allowSelectionChange = false;
        }

        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            try
            {

                // Selection changes are allowed again before any of the early returns below.
                allowSelectionChange = true;
                if (e.ChangedButton == MouseButton.Left)
                {
                    // detect edit of column width
                    if (inWidthChange)
                    {
                        inWidthChange = false;
                        SaveColumnInfo();
                    }

                    // detect click of column header
                    var hit = VisualTreeHelper.HitTest(this, e.GetPosition(this));
                    if (hit == null)
                        return;
                    // A release over a column header marks the next sort direction change as
                    // user-made, so it gets saved.
                    if (hit.VisualHit.FindParent<DataGridColumnHeader>() != null)
                        isPossibleSortChange = true;

                    var row = ContainerFromElement(this, hit.VisualHit) as DataGridRow;
                    if (row == null)
                        return;

                    //if they hold down control add it to the already selected items and dont mark handled
                    if (Keyboard.Modifiers == 0)
                    {
                        SelectedItems.Clear();
                        row.IsSelected = true;
                        SelectedIndex = Items.IndexOf(row.Item);

                        //this is here to fix an issue with expanders being collapsed when selection changed
                        CurrentItem = SelectedItem;
                    }
                }
            }
            finally
            {
                // The finally block runs even after the early returns, so the flag is always
                // cleared and base handling always runs.
                justSelected = false;
                base.OnPreviewMouseUp(e);
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            //this is needed so that when you click and select multiple items then let go and want to maintained the selected items on LostFocus..
            //it by default then only selects what you clicked in the first place
            //we have to keep removing it because it will not let you Add something that is already there
            if (!allowSelectionChange && _lastGridMouseDown != Mouse.GetPosition(this))
            {
                foreach (var item in e.AddedItems)
                {
                    SelectedItems.Remove(item);
                }
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            ReleaseMouseCapture();
            base.OnMouseUp(e);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            _lastGridMouseDown = e.GetPosition(this);
            // Capturing the mouse keeps move and up events coming when the pointer leaves the grid
            // during a press.
            CaptureMouse();
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Moves that start on a Thumb, such as a column resize grip, never start a drag.
            // Dragging is also off once the trial has expired.
            if (e.OriginalSource is System.Windows.Controls.Primitives.Thumb || Security.Secure.IsTrialExpired)
                return;

            if (e.LeftButton == MouseButtonState.Pressed && allowDrag)
            {
                var position = e.GetPosition(this);
                var diff = _lastGridMouseDown - position;

                // A drag starts only after the pointer travels past the system drag distance from
                // the press point.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    if (SelectedItems.Count > 0)
                    {
                        object[] objectArray = new object[SelectedItems.Count];
                        SelectedItems.CopyTo(objectArray, 0);
                        if (objectArray.Any())
                        {
                            // The capture taken in OnMouseDown is released before DoDragDrop,
                            // which runs its own modal loop.
                            ReleaseMouseCapture();
                            // The data format is the runtime type of the first selected item. The
                            // payload is the whole object array.
                            var data = new DataObject(objectArray[0].GetType(), objectArray);
                            DragDrop.DoDragDrop(this, data, DragDropEffects.Move);
                        }
                    }
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Leaving the grid cancels any pending drag until the next press on a row.
            allowDrag = false;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Called when the items change and notifies us on a remove
        /// </summary>
        /// <param name="e">The instance containing the remove event data.</param>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // After a removal, focus moves to the row now at the removed index. If that row is not
            // available, it moves to the following row, then to the preceding one. Each step
            // depends on its container having been generated.
            if (e.Action == NotifyCollectionChangedAction.Remove && Items.Count > 0)
            {
                DataGridRow dgRow = null;
                if (e.NewStartingIndex >= 0)
                {
                    dgRow = ItemContainerGenerator.ContainerFromIndex(e.NewStartingIndex) as DataGridRow;
                    if (dgRow != null)
                        dgRow.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                }

                if (e.OldStartingIndex >= 0 && e.OldStartingIndex < Items.Count)
                {
                    dgRow = ItemContainerGenerator.ContainerFromIndex(e.OldStartingIndex) as DataGridRow;
                    if (dgRow != null)
                    {
                        dgRow.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                        return;
                    }
                }

                if (e.OldStartingIndex + 1 < Items.Count)
                {
                    dgRow = ItemContainerGenerator.ContainerFromIndex(e.OldStartingIndex + 1) as DataGridRow;
                    if (dgRow != null)
                    {
                        dgRow.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                        return;
                    }
                }

                if (e.OldStartingIndex - 1 >= 0)
                {
                    dgRow = ItemContainerGenerator.ContainerFromIndex(e.OldStartingIndex - 1) as DataGridRow;
                    if (dgRow != null)
                        dgRow.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                }

            }
        }

        #region Visible columns

        /// <summary>
        /// Gets and sets the headers of all the columns
        /// </summary>
        private string AllColumnsHeaders
        {
            get { return allColumnsHeaders; }
            set { allColumnsHeaders = value; }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var columnHeaders = this.FindChild<DataGridColumnHeadersPresenter>();
            if (columnHeaders != null)
            {
                // The header menu is attached on every arrange because the headers presenter may
                // be recreated.
                ContextMenuService.SetContextMenu(columnHeaders, theContextMenu);

                //arrangeoverride is called repeatedly (when columns get moved, etc.)
                //just running it once will give us correct widths and visibility
                if (oneTime)
                {
                    oneTime = false;
                    // The stored visibility is applied on the first arrange only, once the header
                    // presenter exists.
                    if (string.IsNullOrEmpty(VisibleColumns))
                        PopulateVisibleColumns();
                    else
                    {
                        //this gets all the other columns checked/unchecked
                        string visCols = VisibleColumns;
                        // Dependency property callbacks fire only when the value changes. Clearing
                        // the value and setting it again forces the columns and menu checks to
                        // update. The null step is ignored by VisibleColumnsChanged.
                        VisibleColumns = null;
                        VisibleColumns = visCols;
                    }

                }
            }
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// Populates the visible columns.
        /// </summary>
        private void PopulateVisibleColumns()
        {
            string populated = string.Empty;
            foreach (var col in Columns.Where(a => a.Visibility == Visibility.Visible))
            {
                // The result starts with a separator, for example ";Date;Level". Empty entries are
                // tolerated wherever the string is split.
                populated = string.Format("{0};{1}", populated, DataGridColumnHeaderResource.GetHeaderResource(col));
            }

            VisibleColumns = populated;
        }

        /// <summary>
        /// Handles the Click event of the MenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;

            // Splitting a string with a leading or trailing separator yields empty entries, which
            // this loop removes.
            var updated = VisibleColumns.Split(';').ToList();
            var toUpdate = item.Tag.ToString();

            for (int i = 0; i < updated.Count; i++)
            {
                if (updated[i] == string.Empty)
                    updated.RemoveAt(i);
            }

            if (item.IsChecked)
                updated.Add(toUpdate);
            else if (updated.Contains(toUpdate) && updated.Count > 1)
                updated.Remove(toUpdate);

            string update = string.Empty;
            foreach (string s in updated)
            {
                // The entries are rebuilt in reverse order with a trailing separator, for example
                // "B;A;". Only membership matters to VisibleColumnsChanged.
                update = string.Format("{0};{1}", s, update);
            }

            VisibleColumns = update;
        }

        /// <summary>
        /// Columnses the collection changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event args</param>
        void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //Hiding columns
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (DataGridColumn col in e.OldItems.OfType<DataGridColumn>())
                {
                    //find the menu item
                    var resourceToRemove = DataGridColumnHeaderResource.GetHeaderResource(col);
                    var item = theContextMenu.Items.OfType<MenuItem>().FirstOrDefault(a => object.Equals(a.Tag, resourceToRemove));
                    if (item == null)
                        continue;

                    //remove it
                    theContextMenu.Items.Remove(item);
                }
                return;
            }

            //adding items
            if (e.Action != NotifyCollectionChangedAction.Add)
                return;

            // Only the first column of an Add notification gets a menu item.
            var addedColumn = e.NewItems[0] as DataGridColumn;
            var resource = DataGridColumnHeaderResource.GetHeaderResource(addedColumn);

            // Headers are prepended, for example "B;A;" after adding A and then B.
            AllColumnsHeaders = string.Format("{0};{1}", DataGridColumnHeaderResource.GetHeaderResource(addedColumn), AllColumnsHeaders);

            MenuItem menuItem = new MenuItem();
            menuItem.IsCheckable = true;
            menuItem.IsChecked = addedColumn.Visibility == Visibility.Visible;
            menuItem.Click += MenuItem_Click;
            // The Tag holds the header resource. It is the key used for lookup, removal and check
            // state elsewhere.
            menuItem.Tag = resource;
            // The menu label is bound to the localized string "HEADER_LABEL_" plus the resource.
            LocalizationHelpers.BindLocalizedStringToObject(menuItem, "HEADER_LABEL_" + resource, BindingMode.OneWay);
            theContextMenu.Items.Add(menuItem);
        }

        /// <summary>
        /// Gets or sets the visible columns which maintain state. The string returned is a semi colon
        /// delimited list of column headers.
        /// </summary>
        /// <value>The visible columns.</value>
        public string VisibleColumns
        {
            get { return (string)GetValue(VisibleColumnsProperty); }
            set { SetValue(VisibleColumnsProperty, value); }
        }

        /// <summary>
        /// Raised when the visible columns change (Dependency property)
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        static void OnVisibleColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CustomDataGrid).VisibleColumnsChanged(e);
        }

        /// <summary>
        /// Visibleses the columns changed.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        void VisibleColumnsChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                var showTheseColumns = e.NewValue.ToString().Split(';');
                // If no column matches any listed header, the value is ignored entirely. An
                // unrelated string therefore cannot hide every column.
                if (Columns.Any(a => showTheseColumns.Contains(DataGridColumnHeaderResource.GetHeaderResource(a))))
                {
                    string header;
                    foreach (DataGridColumn column in Columns)
                    {
                        header = DataGridColumnHeaderResource.GetHeaderResource(column);
                        if (showTheseColumns.Contains(header))
                            column.Visibility = Visibility.Visible;
                        else
                            column.Visibility = System.Windows.Visibility.Collapsed;
                    }

                    if (theContextMenu != null)
                    {
                        // Every item in this menu is expected to be a MenuItem, because the cast
                        // is unchecked.
                        foreach (MenuItem item in theContextMenu.Items)
                        {
                            header = item.Tag.ToString();
                            if (showTheseColumns.Contains(header))
                                item.IsChecked = true;
                            else
                                item.IsChecked = false;
                        }
                    }

                    // Visibility changes are saved as part of column info, and like any save this
                    // is skipped before the grid loads.
                    SaveColumnInfo();
                }
            }
        }

        #endregion

        #endregion
    }
}
