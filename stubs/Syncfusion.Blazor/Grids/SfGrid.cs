// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>A data grid drawn as an HTML table: lists DataSource in its GridColumns, and sorts, filters,
    /// searches, pages, selects and edits where the page allows it, raising the GridEvents callbacks.</summary>
    public partial class SfGrid<TValue> : ComponentBase, IGrid, IDisposable
    {
        [Inject] private IJSRuntime JS { get; set; }

        [Parameter] public string ID { get; set; }
        [Parameter] public IEnumerable<TValue> DataSource { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public object Toolbar { get; set; }
        [Parameter] public GridLine GridLines { get; set; }
        [Parameter] public PrintMode PrintMode { get; set; }
        [Parameter] public PrintMode GridPrintMode { get => PrintMode; set => PrintMode = value; }
        [Parameter] public bool AllowPaging { get; set; }
        [Parameter] public bool EnableInfiniteScrolling { get; set; }
        [Parameter] public bool AllowSorting { get; set; }
        [Parameter] public bool AllowMultiSorting { get; set; }
        [Parameter] public bool AllowFiltering { get; set; }
        [Parameter] public bool AllowSelection { get; set; } = true;
        [Parameter] public bool AllowGrouping { get; set; }
        [Parameter] public bool AllowReordering { get; set; }
        [Parameter] public bool AllowResizing { get; set; }
        [Parameter] public bool AllowTextWrap { get; set; }
        [Parameter] public bool AllowExcelExport { get; set; }
        [Parameter] public bool AllowPdfExport { get; set; }
        [Parameter] public bool AllowPrinting { get; set; } = true;
        [Parameter] public bool ShowColumnChooser { get; set; }
        [Parameter] public bool ShowColumnMenu { get; set; }
        [Parameter] public bool EnableHover { get; set; } = true;
        [Parameter] public bool EnableAltRow { get; set; }
        [Parameter] public bool EnableStickyHeader { get; set; }
        [Parameter] public bool EnablePersistence { get; set; }
        /// <summary>
        /// Grouping, virtualization and infinite scrolling are accepted as parameters but change
        /// nothing in this stub. Syncfusion's grid groups rows and loads rows as they scroll into
        /// view.
        /// </summary>
        [Parameter] public bool EnableVirtualization { get; set; }
        [Parameter] public bool EnableColumnVirtualization { get; set; }
        [Parameter] public bool EnableAdaptiveUI { get; set; }
        [Parameter] public bool EnableHeaderFocus { get; set; }

        /// <summary>Column visibility saved by SaveColumnVisibilityAsync, by grid ID, for grids with EnablePersistence.</summary>
        private static readonly ConcurrentDictionary<string, Dictionary<string, bool>> SavedVisibility = new();

        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public GridToolbarModule ToolbarModule { get; }

        private GridEvents<TValue> events;
        private GridEditSettings editSettings;
        private GridPageSettings pageSettings;
        private GridSelectionSettings selectionSettings;
        private GridFilterSettings filterSettings;
        private GridSearchSettings searchSettings;
        private GridColumnChooserSettings chooserSettings;
        private GridTemplates templates;

        private readonly List<Sort> sorts = new List<Sort>();
        private readonly Dictionary<string, string> filterValues = new Dictionary<string, string>();
        private readonly List<TValue> selected = new List<TValue>();
        private readonly Dictionary<(TValue, string), string> cellClasses = new Dictionary<(TValue, string), string>();
        private readonly BatchChanges<TValue> batch = new BatchChanges<TValue>();
        private string searchText;
        private int currentPage = 1;
        private bool spinner, chooserOpen, autoFit, printAll, created, loadRaised;
        private string chooserSearch;
        private double chooserX, chooserY;
        private string exportHref;
        private object boundSource;
        private bool needsDataBound;
        private Action? pendingComplete = Action.DataReady;

        // Normal-mode row editing, and the cell being edited in batch mode.
        private TValue editRow;
        private bool editing, adding;
        private Dictionary<string, object> editOriginal;
        private (TValue Row, string Field)? editCell;
        // The cell whose editor Escape closed: the change that the browser still sends as the editor goes is dropped.
        private (TValue Row, string Field)? escapedCell;
        // The date typed into a date editor so far: the browser sends each date that the keys make, so it is saved on leaving or Enter.
        private (TValue Row, GridColumn Col, object Value)? typedDate;
        // An editor just drawn (the first of a row): it takes the focus, as the grid's does when a cell or row opens.
        private ElementReference? newEditor;
        private int dragColumn = -1;

        public SfGrid()
        {
            ToolbarModule = new GridToolbarModule(() => InvokeAsync(StateHasChanged));
        }

        private int PageSize => pageSettings?.PageSize > 0 ? pageSettings.PageSize : 12;
        private bool BatchMode => editSettings?.Mode == EditMode.Batch;
        private bool MultiSelect => selectionSettings?.Type == SelectionType.Multiple;

        void IGrid.Register(object child)
        {
            switch (child)
            {
                case GridColumn c:
                    if (!Columns.Contains(c))
                    {
                        Columns.Add(c);
                        if (EnablePersistence && ID != null && SavedVisibility.TryGetValue(ID, out var saved)
                            && saved.TryGetValue(ColumnKey(c), out bool vis)) c.Visible = vis;
                    }
                    break;
                case GridEvents<TValue> e: events = e; RaiseLoad(); return;
                case GridTemplates t: templates = t; return;
                case GridEditSettings s: editSettings = s; break;
                case GridPageSettings s: pageSettings = s; break;
                case GridSelectionSettings s: selectionSettings = s; break;
                case GridFilterSettings s: filterSettings = s; break;
                case GridSearchSettings s: searchSettings = s; break;
                case GridColumnChooserSettings s: chooserSettings = s; break;
            }
            InvokeAsync(StateHasChanged);
        }

        void IGrid.Unregister(object child)
        {
            if (child is GridColumn c && Columns.Remove(c)) InvokeAsync(StateHasChanged);
        }

        private void RaiseLoad()
        {
            if (loadRaised || events == null) return;
            loadRaised = true;
            _ = events.OnLoad.InvokeAsync(null);
        }

        protected override void OnParametersSet()
        {
            if (!ReferenceEquals(boundSource, DataSource))
            {
                if (boundSource != null) pendingComplete = Action.RefreshDataSource;
                if (boundSource is INotifyCollectionChanged oldList) oldList.CollectionChanged -= SourceChanged;
                if (DataSource is INotifyCollectionChanged newList) newList.CollectionChanged += SourceChanged;
                boundSource = DataSource;
                needsDataBound = true;
                KeepSelection();
            }
        }

        /// <summary>After a new DataSource, selected rows that are gone are dropped; with PersistSelection a row of the
        /// new data with the same primary key takes the old row's place.</summary>
        private void KeepSelection()
        {
            GridColumn pk = Columns.FirstOrDefault(c => c.IsPrimaryKey);
            bool persist = (selectionSettings?.PersistSelection ?? false) && pk != null;
            var rows = (DataSource ?? Enumerable.Empty<TValue>()).ToList();
            for (int i = selected.Count - 1; i >= 0; i--)
            {
                if (rows.Contains(selected[i])) continue;
                object key = persist ? DataUtil.GetValue(selected[i], pk.Field) : null;
                TValue match = persist ? rows.FirstOrDefault(r => DataUtil.CompareValues(DataUtil.GetValue(r, pk.Field), key) == 0) : default;
                if (match != null) selected[i] = match; else selected.RemoveAt(i);
            }
        }

        /// <summary>A bound collection that tells of its changes (an ObservableCollection) is drawn again when it changes.</summary>
        private void SourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            needsDataBound = true;
            InvokeAsync(StateHasChanged);
        }

        public void Dispose()
        {
            if (boundSource is INotifyCollectionChanged list) list.CollectionChanged -= SourceChanged;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (newEditor is ElementReference editor)
            {
                newEditor = null;
                await editor.FocusAsync();
            }
            if (events == null) return;
            if (!created)
            {
                created = true;
                await events.Created.InvokeAsync(null);
            }
            if (needsDataBound && DataSource != null)
            {
                needsDataBound = false;
                // The rows are drawn: as the real grid does, its spinner goes.
                bool classesChanged = FillCellClasses() | spinner;
                spinner = false;
                await events.DataBound.InvokeAsync(null);
                Action? done = pendingComplete;
                pendingComplete = null;
                if (done.HasValue) await Complete(new ActionEventArgs<TValue> { RequestType = done.Value });
                if (classesChanged) StateHasChanged();
            }
        }

        /// <summary>Asks QueryCellInfo for the classes of every cell on the page (once per data change, not in render).</summary>
        private bool FillCellClasses()
        {
            if (!events.QueryCellInfo.HasDelegate) return false;
            cellClasses.Clear();
            foreach (TValue row in PageRows())
                foreach (GridColumn col in Columns.Where(c => c.Visible))
                {
                    var args = new QueryCellInfoEventArgs<TValue> { Data = row, Column = col };
                    events.QueryCellInfo.InvokeAsync(args);
                    if (args.Cell.Classes.Count > 0) cellClasses[(row, col.Field)] = string.Join(" ", args.Cell.Classes);
                }
            return cellClasses.Count > 0;
        }

        private void DataChanged()
        {
            needsDataBound = true;
            StateHasChanged();
        }

        // ---- the rows: batch additions, filters, search, sort, paging ----

        private IEnumerable<TValue> AllRows()
        {
            IEnumerable<TValue> rows = batch.AddedRecords.Concat(DataSource ?? Enumerable.Empty<TValue>()).Where(r => !batch.DeletedRecords.Contains(r));
            foreach (var f in filterValues.Where(f => !string.IsNullOrEmpty(f.Value)))
            {
                GridColumn col = Columns.FirstOrDefault(c => c.Field == f.Key);
                bool text = col == null || col.Type == ColumnType.String || col.Type == ColumnType.None;
                string field = f.Key, value = f.Value;
                // A string column keeps a row when the filter text occurs anywhere in the cell's
                // display text. Syncfusion's filter bar defaults to starts-with for string
                // columns.
                rows = rows.Where(r => text
                    ? (col?.GetDisplayText(DataUtil.GetValue(r, field)) ?? Convert.ToString(DataUtil.GetValue(r, field))).IndexOf(value, StringComparison.CurrentCultureIgnoreCase) >= 0
                    : DataUtil.Compare(DataUtil.GetValue(r, field), "equal", value, true, false));
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                string op = (searchSettings?.Operator ?? Operator.Contains).ToString().ToLowerInvariant();
                bool ignoreCase = searchSettings?.IgnoreCase ?? true;
                var fields = Columns.Where(c => !string.IsNullOrEmpty(c.Field) && c.Visible).ToList();
                rows = rows.Where(r => fields.Any(c => DataUtil.Compare(c.GetDisplayText(DataUtil.GetValue(r, c.Field)), op, searchText, ignoreCase, false)));
            }
            if (sorts.Count > 0) rows = DataOperations.PerformSorting(rows.ToList(), sorts).Cast<TValue>();
            return rows.ToList();
        }

        private int PageCount(int total) => Math.Max(1, (total + PageSize - 1) / PageSize);

        private IEnumerable<TValue> PageRows()
        {
            var rows = AllRows().ToList();
            if (!AllowPaging || printAll) return rows;
            currentPage = Math.Min(currentPage, PageCount(rows.Count));
            return rows.Skip((currentPage - 1) * PageSize).Take(PageSize).ToList();
        }

        private int IndexOf(TValue row) => PageRows().ToList().IndexOf(row);

        private static string ColumnKey(GridColumn c) => c.Uid ?? c.Field ?? c.HeaderText;

        // ---- events ----

        private async Task<bool> Begin(ActionEventArgs<TValue> args)
        {
            if (events == null) return true;
            await events.OnActionBegin.InvokeAsync(args);
            return !args.Cancel;
        }

        private Task Complete(ActionEventArgs<TValue> args) => events?.OnActionComplete.InvokeAsync(args) ?? Task.CompletedTask;

        private async Task Fail(Exception e)
        {
            if (events != null && events.OnActionFailure.HasDelegate) await events.OnActionFailure.InvokeAsync(new FailureEventArgs { Error = e });
            else throw e;
        }

        // ---- methods the pages call ----

        public async Task Refresh()
        {
            if (!await Begin(new ActionEventArgs<TValue> { RequestType = Action.Refresh })) return;
            pendingComplete = Action.Refresh;
            DataChanged();
        }

        public Task ShowSpinnerAsync() { spinner = true; return InvokeAsync(StateHasChanged); }

        public Task HideSpinnerAsync() { spinner = false; return InvokeAsync(StateHasChanged); }

        public Task HideSpinner() => HideSpinnerAsync();

        public Task<List<TValue>> GetSelectedRecordsAsync() => Task.FromResult(selected.ToList());

        public Task<int> GetSelectedRecordsCountAsync() => Task.FromResult(selected.Count);

        public Task<bool> IsRowSelected() => Task.FromResult(selected.Count > 0);

        public Task<List<int>> GetSelectedRowIndexesAsync()
        {
            var page = PageRows().ToList();
            return Task.FromResult(selected.Select(r => page.IndexOf(r)).Where(i => i >= 0).ToList());
        }

        public Task<List<int>> GetSelectedRowIndexes() => GetSelectedRowIndexesAsync();

        public Task<List<TValue>> GetCurrentViewRecords() => Task.FromResult(PageRows().ToList());

        public async Task ClearRowSelectionAsync()
        {
            foreach (TValue row in selected.ToList()) await Deselect(row);
            StateHasChanged();
        }

        public Task ClearSelection() => ClearRowSelectionAsync();

        public Task<List<GridColumn>> GetColumnsAsync() => Task.FromResult(Columns.ToList());

        public Task<List<GridColumn>> GetVisibleColumnsAsync() => Task.FromResult(Columns.Where(c => c.Visible).ToList());

        public Task<List<GridColumn>> GetVisibleColumns() => GetVisibleColumnsAsync();

        public Task AutoFitColumnsAsync()
        {
            autoFit = true;
            return InvokeAsync(StateHasChanged);
        }

        /// <summary>Keeps the columns' current visibility for this grid ID; grids with EnablePersistence start from it.</summary>
        public Task SaveColumnVisibilityAsync()
        {
            if (ID != null) SavedVisibility[ID] = Columns.Where(c => ColumnKey(c) != null).GroupBy(ColumnKey).ToDictionary(g => g.Key, g => g.First().Visible);
            return Task.CompletedTask;
        }

        public Task OpenColumnChooserAsync(double? x = null, double? y = null)
        {
            chooserOpen = true;
            chooserX = x ?? 0;
            chooserY = y ?? 0;
            return InvokeAsync(StateHasChanged);
        }

        public async Task SortByColumnAsync(string field, SortDirection direction, bool isMultiSort = false)
        {
            var args = new ActionEventArgs<TValue> { RequestType = Action.Sorting, ColumnName = field, Direction = direction };
            if (!await Begin(args)) return;
            if (!isMultiSort) sorts.Clear();
            sorts.RemoveAll(s => s.Name == field);
            sorts.Add(new Sort { Name = field, Direction = direction == SortDirection.Descending ? "descending" : "ascending" });
            DataChanged();
            await Complete(args);
        }

        /// <summary>Sets one of the grid's own properties by name (for example "EnableAltRow") and draws again.</summary>
        public Task SetPropertyAsync(string name, object value)
        {
            var p = GetType().GetProperty(name);
            if (p == null) throw new ArgumentException($"SfGrid has no property {name}.", nameof(name));
            p.SetValue(this, DataUtil.ConvertTo(value, p.PropertyType));
            return InvokeAsync(StateHasChanged);
        }

        /// <summary>Replaces the row whose primary key is key with data's values.</summary>
        public Task SetRowDataAsync(object key, TValue data)
        {
            GridColumn pk = Columns.FirstOrDefault(c => c.IsPrimaryKey);
            if (pk != null && DataSource != null)
            {
                TValue row = DataSource.FirstOrDefault(r => DataUtil.CompareValues(DataUtil.GetValue(r, pk.Field), key) == 0);
                if (row != null && !ReferenceEquals(row, data))
                {
                    if (DataSource is IList<TValue> list) list[list.IndexOf(row)] = data;
                    else CopyValues(data, row);
                    int s = selected.IndexOf(row);
                    if (s >= 0) selected[s] = data;
                }
            }
            DataChanged();
            return Task.CompletedTask;
        }

        public Task SetRowData(object key, TValue data) => SetRowDataAsync(key, data);

        private static void CopyValues(TValue from, TValue to)
        {
            foreach (var p in typeof(TValue).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                p.SetValue(to, p.GetValue(from));
        }

        /// <summary>Adds a row: in batch mode it waits in the batch until EndEdit, otherwise it is saved at once.</summary>
        public async Task AddRecord(TValue data, int? index = null)
        {
            var args = new ActionEventArgs<TValue> { RequestType = Action.Add, Data = data, RowIndex = index ?? 0 };
            if (!await Begin(args)) return;
            if (BatchMode) batch.AddedRecords.Insert(Math.Min(index ?? 0, batch.AddedRecords.Count), data);
            else InsertIntoSource(data, index ?? 0);
            // In batch mode the new row opens with its first editable cell in edit, as the grid does.
            if (BatchMode) editCell = (data, Columns.FirstOrDefault(c => c.Visible && c.AllowEditing && !c.IsPrimaryKey && c.Field != null)?.Field);
            DataChanged();
            await Complete(args);
        }

        private void InsertIntoSource(TValue data, int index)
        {
            if (DataSource is IList<TValue> list && !list.IsReadOnly) list.Insert(Math.Min(Math.Max(index, 0), list.Count), data);
            else DataSource = (DataSource ?? Enumerable.Empty<TValue>()).Take(index).Append(data).Concat((DataSource ?? Enumerable.Empty<TValue>()).Skip(index)).ToList();
            boundSource = DataSource;
        }

        public Task<BatchChanges<TValue>> GetBatchChanges() => Task.FromResult(new BatchChanges<TValue>
        {
            AddedRecords = batch.AddedRecords.ToList(),
            ChangedRecords = batch.ChangedRecords.ToList(),
            DeletedRecords = batch.DeletedRecords.ToList()
        });

        /// <summary>Ends editing: a row being edited is saved; in batch mode the pending batch is applied to DataSource and cleared.</summary>
        public async Task EndEdit()
        {
            editCell = null;
            if (editing) await SaveRow();
            if (BatchMode)
            {
                foreach (TValue row in batch.AddedRecords.AsEnumerable().Reverse()) InsertIntoSource(row, 0);
                if (DataSource is IList<TValue> list && !list.IsReadOnly)
                    foreach (TValue row in batch.DeletedRecords) list.Remove(row);
                batch.AddedRecords.Clear();
                batch.ChangedRecords.Clear();
                batch.DeletedRecords.Clear();
            }
            DataChanged();
        }

        /// <summary>Writes the rows (all pages, after filter and sort) in the shown columns to a CSV file the page offers for download.</summary>
        public Task ExcelExport()
        {
            var cols = Columns.Where(c => c.Visible && !string.IsNullOrEmpty(c.Field) && c.Type != ColumnType.CheckBox).ToList();
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(",", cols.Select(c => Csv(c.HeaderText ?? c.Field))));
            foreach (TValue row in AllRows())
                sb.AppendLine(string.Join(",", cols.Select(c => Csv(c.GetDisplayText(DataUtil.GetValue(row, c.Field))))));
            exportHref = "data:text/csv;charset=utf-8;base64," + Convert.ToBase64String(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(sb.ToString())).ToArray());
            return InvokeAsync(StateHasChanged);
        }

        private static string Csv(string s) => "\"" + (s ?? string.Empty).Replace("\"", "\"\"") + "\"";

        /// <summary>Prints the grid through the browser; with PrintMode AllPages every page of rows is drawn first.</summary>
        public async Task Print()
        {
            printAll = PrintMode == PrintMode.AllPages;
            await InvokeAsync(StateHasChanged);
            // Calls window.print, which prints the whole page. Syncfusion's grid prints only the
            // grid, in a window of its own.
            try { await JS.InvokeVoidAsync("print"); }
            finally
            {
                printAll = false;
                await InvokeAsync(StateHasChanged);
            }
        }

        // ---- selection ----

        private async Task RowClicked(TValue row, bool ctrl, bool shift, bool fromCheckbox)
        {
            if (!AllowSelection || editing) return;
            bool checkboxOnly = selectionSettings?.CheckboxOnly ?? false;
            if (checkboxOnly && !fromCheckbox) return;
            bool isSelected = selected.Contains(row);
            bool toggle = MultiSelect && (ctrl || fromCheckbox || selectionSettings?.CheckboxMode == CheckboxSelectionType.Default && HasCheckboxColumn);
            if (toggle && isSelected) { await Deselect(row); StateHasChanged(); return; }
            if (!toggle && isSelected && selected.Count == 1) return;
            var args = new RowSelectingEventArgs<TValue> { Data = row, RowIndex = IndexOf(row), IsCtrlPressed = ctrl, IsShiftPressed = shift };
            if (events != null) await events.RowSelecting.InvokeAsync(args);
            if (args.Cancel) return;
            if (!toggle) foreach (TValue other in selected.Where(r => !Equals(r, row)).ToList()) await Deselect(other);
            if (!selected.Contains(row)) selected.Add(row);
            if (events != null) await events.RowSelected.InvokeAsync(new RowSelectEventArgs<TValue> { Data = row, RowIndex = args.RowIndex });
            StateHasChanged();
        }

        private async Task Deselect(TValue row)
        {
            int index = IndexOf(row);
            if (!selected.Remove(row)) return;
            if (events != null) await events.RowDeselected.InvokeAsync(new RowDeselectEventArgs<TValue> { Data = row, RowIndex = index });
        }

        private async Task HeaderCheckboxClicked()
        {
            var page = PageRows().ToList();
            if (page.Count > 0 && page.All(selected.Contains)) { foreach (TValue r in page) await Deselect(r); StateHasChanged(); return; }
            foreach (TValue r in page.Where(r => !selected.Contains(r)).ToList()) await RowClicked(r, true, false, true);
        }

        private bool HasCheckboxColumn => Columns.Any(c => c.Visible && c.Type == ColumnType.CheckBox);

        // ---- sorting, filtering, searching, paging ----

        private async Task HeaderClicked(GridColumn col, bool ctrl)
        {
            if (!AllowSorting || !col.AllowSorting || string.IsNullOrEmpty(col.Field)) return;
            Sort current = sorts.FirstOrDefault(s => s.Name == col.Field);
            bool multi = AllowMultiSorting && ctrl;
            if (current != null && current.Direction == "descending")
            {
                if (!await Begin(new ActionEventArgs<TValue> { RequestType = Action.Sorting, ColumnName = col.Field, Direction = SortDirection.Ascending })) return;
                sorts.Remove(current);
                DataChanged();
                await Complete(new ActionEventArgs<TValue> { RequestType = Action.Sorting, ColumnName = col.Field, Direction = SortDirection.Ascending });
                return;
            }
            await SortByColumnAsync(col.Field, current == null ? SortDirection.Ascending : SortDirection.Descending, multi);
        }

        private async Task FilterChanged(GridColumn col, string value)
        {
            var args = new ActionEventArgs<TValue> { RequestType = Action.Filtering, ColumnName = col.Field };
            if (!await Begin(args)) return;
            filterValues[col.Field] = value;
            currentPage = 1;
            DataChanged();
            await Complete(args);
        }

        private async Task SearchChanged(string value)
        {
            if (!await Begin(new ActionEventArgs<TValue> { RequestType = Action.Searching, SearchString = value })) return;
            searchText = value;
            currentPage = 1;
            DataChanged();
            await Complete(new ActionEventArgs<TValue> { RequestType = Action.SearchComplete, SearchString = value });
        }

        private async Task GoToPage(int page)
        {
            var args = new ActionEventArgs<TValue> { RequestType = Action.Paging };
            if (!await Begin(args)) return;
            currentPage = page;
            DataChanged();
            await Complete(args);
        }

        private async Task ColumnVisibilityChanged(GridColumn col, bool visible)
        {
            col.Visible = visible;
            StateHasChanged();
            await Complete(new ActionEventArgs<TValue> { RequestType = Action.ColumnStateChanged, ColumnName = col.Field });
        }

        private async Task ColumnDropped(int target)
        {
            if (dragColumn < 0 || dragColumn == target || target >= Columns.Count) return;
            GridColumn col = Columns[dragColumn];
            Columns.RemoveAt(dragColumn);
            Columns.Insert(target, col);
            dragColumn = -1;
            StateHasChanged();
            await Complete(new ActionEventArgs<TValue> { RequestType = Action.ColumnDragStop, ColumnName = col.Field });
        }

        // ---- editing ----

        private async Task StartAdd()
        {
            if (editSettings?.AllowAdding != true || editing) return;
            TValue row = Activator.CreateInstance<TValue>();
            if (!await Begin(new ActionEventArgs<TValue> { RequestType = Action.Add, Data = row })) return;
            if (BatchMode) { batch.AddedRecords.Insert(0, row); DataChanged(); return; }
            editRow = row;
            editing = adding = true;
            editOriginal = new Dictionary<string, object>();
            StateHasChanged();
        }

        private async Task StartEdit(TValue row)
        {
            if (editSettings?.AllowEditing != true || row == null || editing) return;
            if (BatchMode) return;
            if (!await Begin(new ActionEventArgs<TValue> { RequestType = Action.BeginEdit, Data = row, RowIndex = IndexOf(row) })) return;
            editRow = row;
            editing = true;
            adding = false;
            editOriginal = Columns.Where(c => !string.IsNullOrEmpty(c.Field)).GroupBy(c => c.Field).ToDictionary(g => g.Key, g => DataUtil.GetValue(row, g.Key));
            StateHasChanged();
        }

        private void EditValueChanged(TValue row, GridColumn col, object value)
        {
            if (Equals(escapedCell, (row, col.Field))) { escapedCell = null; return; }
            try
            {
                object previous = DataUtil.GetValue(row, col.Field);
                DataUtil.SetValue(row, col.Field, value);
                if (BatchMode)
                {
                    if (!batch.AddedRecords.Contains(row) && !batch.ChangedRecords.Contains(row)) batch.ChangedRecords.Add(row);
                    editCell = null;
                    if (events != null) _ = events.CellSaved.InvokeAsync(new CellSaveArgs<TValue> { Data = row, ColumnName = col.Field, Value = DataUtil.GetValue(row, col.Field), PreviousValue = previous });
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                _ = Fail(e);
            }
        }

        private void SaveTypedDate()
        {
            if (typedDate is not { } t) return;
            typedDate = null;
            EditValueChanged(t.Row, t.Col, t.Value);
        }

        private async Task SaveRow()
        {
            if (!editing) return;
            var args = new ActionEventArgs<TValue> { RequestType = Action.Save, Data = editRow, RowIndex = adding ? 0 : IndexOf(editRow) };
            if (!await Begin(args)) return;
            if (adding) InsertIntoSource(editRow, 0);
            editing = adding = false;
            DataChanged();
            await Complete(args);
        }

        private async Task CancelEdit()
        {
            if (!editing) { editCell = null; StateHasChanged(); return; }
            if (!await Begin(new ActionEventArgs<TValue> { RequestType = Action.Cancel, Data = editRow })) return;
            if (!adding) foreach (var kv in editOriginal) DataUtil.SetValue(editRow, kv.Key, kv.Value);
            editing = adding = false;
            StateHasChanged();
        }

        private async Task DeleteSelected()
        {
            if (editSettings?.AllowDeleting != true) return;
            foreach (TValue row in selected.ToList())
            {
                var args = new ActionEventArgs<TValue> { RequestType = Action.Delete, Data = row, RowIndex = IndexOf(row) };
                if (!await Begin(args)) continue;
                selected.Remove(row);
                if (BatchMode)
                {
                    if (!batch.AddedRecords.Remove(row)) { batch.ChangedRecords.Remove(row); batch.DeletedRecords.Add(row); }
                }
                else if (DataSource is IList<TValue> list && !list.IsReadOnly) list.Remove(row);
                else { DataSource = DataSource.Where(r => !Equals(r, row)).ToList(); boundSource = DataSource; }
                await Complete(args);
            }
            DataChanged();
        }

        private async Task ToolbarClicked(string item)
        {
            switch (item)
            {
                case "Add": await StartAdd(); break;
                case "Edit": if (selected.Count > 0) await StartEdit(selected[0]); break;
                case "Delete": await DeleteSelected(); break;
                // In batch mode this stub applies the pending batch at once. Syncfusion's grid
                // first asks for confirmation, since EditSettings.ShowConfirmDialog defaults to
                // true.
                case "Update": if (BatchMode) await EndEdit(); else await SaveRow(); break;
                case "Cancel": await CancelEdit(); break;
                case "ExcelExport": await ExcelExport(); break;
                case "Print": await Print(); break;
                case "ColumnChooser": await OpenColumnChooserAsync(); break;
            }
        }
    }
}
