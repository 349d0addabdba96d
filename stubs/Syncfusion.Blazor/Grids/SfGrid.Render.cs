// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Grids
{
    public partial class SfGrid<TValue>
    {
        private static readonly string[] BuiltInItems = { "Add", "Edit", "Delete", "Update", "Cancel", "Search", "ExcelExport", "Print", "ColumnChooser" };

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "id", ID);
            b.AddAttribute(2, "class", $"e-grid {(GridLines == GridLine.Both ? "e-gridlines" : "")} {(EnableHover ? "e-gridhover" : "")} {CssClass}".Trim());
            b.AddAttribute(3, "style", $"position:relative;{(Width != null ? "width:" + Width + ";" : "")}");

            b.OpenComponent<CascadingValue<IGrid>>(4);
            b.AddAttribute(5, "Value", (IGrid)this);
            b.AddAttribute(6, "IsFixed", true);
            b.AddAttribute(7, "ChildContent", ChildContent);
            b.CloseComponent();

            RenderToolbar(b);
            if (spinner)
                b.AddMarkupContent(20, "<div class=\"e-spinner-pane\" style=\"position:absolute;inset:0;background:rgba(255,255,255,.6);display:flex;align-items:center;justify-content:center;z-index:2\"><span class=\"e-spin-label\">Loading…</span></div>");
            if (chooserOpen) RenderChooser(b);

            var visible = Columns.Where(c => c.Visible).ToList();
            var rows = PageRows().ToList();

            b.OpenElement(30, "div");
            b.AddAttribute(31, "class", "e-gridcontent");
            b.AddAttribute(32, "style", printAll ? null : Height != null ? $"height:{Height};overflow:auto" : "overflow-x:auto");
            b.OpenElement(33, "table");
            b.AddAttribute(34, "class", "e-table");
            b.AddAttribute(35, "style", $"border-collapse:collapse;width:100%;table-layout:{(autoFit ? "auto" : "fixed")};{(AllowTextWrap ? "" : "white-space:nowrap;")}");
            RenderHeader(b, visible, rows);
            b.OpenElement(60, "tbody");
            if (editing && adding) RenderRow(b, editRow, visible, -1);
            if (rows.Count == 0 && !(editing && adding))
            {
                b.OpenElement(61, "tr");
                b.OpenElement(62, "td");
                b.AddAttribute(63, "colspan", Math.Max(1, visible.Count));
                b.AddAttribute(64, "class", "e-emptyrow");
                if (templates?.EmptyRecordTemplate != null) b.AddContent(65, templates.EmptyRecordTemplate(new EmptyRecordTemplateContext()));
                else b.AddContent(66, "No records to display");
                b.CloseElement();
                b.CloseElement();
            }
            for (int i = 0; i < rows.Count; i++) RenderRow(b, rows[i], visible, i);
            b.CloseElement();
            b.CloseElement();
            b.CloseElement();

            if (AllowPaging && !printAll) RenderPager(b);
            // Syncfusion's grid starts the download itself. Here the export is only offered as a
            // link that the user has to click.
            if (exportHref != null)
            {
                b.OpenElement(90, "a");
                b.AddAttribute(91, "id", ID + "_export");
                b.AddAttribute(92, "href", exportHref);
                b.AddAttribute(93, "download", (ID ?? "Export") + ".csv");
                b.AddContent(94, "Download export");
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void RenderToolbar(RenderTreeBuilder b)
        {
            if (!(Toolbar is IEnumerable items) || Toolbar is string) return;
            b.OpenElement(8, "div");
            b.AddAttribute(9, "class", "e-toolbar");
            foreach (object item in items)
            {
                string name = item as string ?? (item as Navigations.ToolbarItem)?.Id ?? (item as Navigations.ToolbarItem)?.Text ?? Convert.ToString(item);
                b.OpenRegion(10);
                if (name == "Search")
                {
                    b.OpenElement(0, "input");
                    b.AddAttribute(1, "id", ID + "_searchbar");
                    b.AddAttribute(2, "placeholder", "Search");
                    b.AddAttribute(3, "value", searchText);
                    b.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SearchChanged(e.Value as string)));
                    b.CloseElement();
                }
                else if (item is Navigations.ToolbarItem ti && ti.Template != null)
                {
                    b.AddContent(5, ti.Template);
                }
                else
                {
                    var ti2 = item as Navigations.ToolbarItem;
                    b.OpenElement(6, "button");
                    b.AddAttribute(7, "type", "button");
                    b.AddAttribute(8, "class", "e-tbar-btn " + (ti2?.PrefixIcon ?? ""));
                    b.AddAttribute(9, "disabled", ToolbarModule.DisabledItems.Contains(name) || (ti2 != null && ti2.Disabled));
                    b.AddAttribute(10, "style", ti2 != null && !ti2.Visible ? "display:none" : null);
                    b.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToolbarClicked(name)));
                    b.AddContent(12, ti2?.Text ?? name);
                    b.CloseElement();
                }
                b.CloseRegion();
            }
            b.CloseElement();
        }

        private void RenderChooser(RenderTreeBuilder b)
        {
            b.OpenElement(21, "div");
            b.AddAttribute(22, "id", ID + "_ccdlg");
            b.AddAttribute(23, "class", "e-ccdlg");
            b.AddAttribute(24, "style", $"position:absolute;left:{chooserX.ToString(CultureInfo.InvariantCulture)}px;top:{chooserY.ToString(CultureInfo.InvariantCulture)}px;{SfHelpers.Light}border:1px solid #ccc;padding:8px;z-index:3");
            b.OpenElement(25, "input");
            b.AddAttribute(26, "placeholder", "Search");
            b.AddAttribute(27, "value", chooserSearch);
            b.AddAttribute(28, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => chooserSearch = e.Value as string));
            b.CloseElement();
            string op = (chooserSettings?.Operator ?? Operator.StartsWith).ToString().ToLowerInvariant();
            // The columns scroll within the window's height, so that OK stays in view.
            b.OpenElement(29, "div");
            b.AddAttribute(29, "style", "max-height:60vh;overflow-y:auto");
            foreach (GridColumn col in Columns.Where(c => c.Type != ColumnType.CheckBox && !string.IsNullOrEmpty(c.HeaderText)))
            {
                if (!string.IsNullOrEmpty(chooserSearch) && !DataUtil.Compare(col.HeaderText, op, chooserSearch, true, false)) continue;
                b.OpenRegion(29);
                b.OpenElement(0, "label");
                b.AddAttribute(1, "style", "display:block");
                b.OpenElement(2, "input");
                b.AddAttribute(3, "type", "checkbox");
                b.AddAttribute(4, "checked", col.Visible);
                b.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ColumnVisibilityChanged(col, e.Value is bool v && v)));
                b.CloseElement();
                b.AddContent(6, " " + col.HeaderText);
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
            b.OpenElement(29, "button");
            b.AddAttribute(29, "type", "button");
            b.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => chooserOpen = false));
            b.AddContent(29, "OK");
            b.CloseElement();
            b.CloseElement();
        }

        private void RenderHeader(RenderTreeBuilder b, List<GridColumn> visible, List<TValue> rows)
        {
            b.OpenElement(36, "thead");
            b.AddAttribute(37, "style", EnableStickyHeader ? "position:sticky;top:0;" + SfHelpers.Light : null);
            b.OpenElement(38, "tr");
            for (int i = 0; i < visible.Count; i++)
            {
                GridColumn col = visible[i];
                int index = Columns.IndexOf(col);
                Sort sort = sorts.FirstOrDefault(s => s.Name == col.Field);
                b.OpenRegion(39);
                b.OpenElement(0, "th");
                b.AddAttribute(1, "class", "e-headercell");
                // Resizing here uses the browser's CSS resize handle on the header cell.
                // Syncfusion's grid resizes by dragging the column border and sets the column's
                // width.
                b.AddAttribute(2, "style", CellStyle(col) + (AllowResizing && col.AllowResizing ? ";resize:horizontal" : ""));
                if (col.Type == ColumnType.CheckBox)
                {
                    b.OpenElement(3, "input");
                    b.AddAttribute(4, "type", "checkbox");
                    b.AddAttribute(5, "checked", rows.Count > 0 && rows.All(selected.Contains));
                    b.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HeaderCheckboxClicked));
                    b.CloseElement();
                }
                else
                {
                    b.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => HeaderClicked(col, e.CtrlKey)));
                    if (AllowReordering)
                    {
                        b.AddAttribute(8, "draggable", "true");
                        b.AddAttribute(9, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => dragColumn = index));
                        b.AddAttribute(10, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, () => ColumnDropped(index)));
                        b.AddEventPreventDefaultAttribute(11, "ondragover", true);
                    }
                    b.AddContent(12, col.HeaderText ?? col.Field);
                    if (sort != null) b.AddContent(13, sort.Direction == "descending" ? " ▼" : " ▲");
                }
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
            if (AllowFiltering)
            {
                b.OpenElement(40, "tr");
                b.AddAttribute(41, "class", filterSettings?.Type == FilterType.Excel ? "e-filterbar e-excelfilter" : "e-filterbar");
                foreach (GridColumn col in visible)
                {
                    b.OpenRegion(42);
                    b.OpenElement(0, "th");
                    if (col.AllowFiltering && !string.IsNullOrEmpty(col.Field) && col.Type != ColumnType.CheckBox)
                    {
                        b.OpenElement(1, "input");
                        b.AddAttribute(2, "placeholder", "Filter");
                        b.AddAttribute(3, "style", "width:100%");
                        b.AddAttribute(4, "value", filterValues.TryGetValue(col.Field, out string f) ? f : null);
                        b.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => FilterChanged(col, e.Value as string)));
                        b.CloseElement();
                    }
                    b.CloseElement();
                    b.CloseRegion();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        private string CellStyle(GridColumn col)
        {
            string align = col.TextAlign == TextAlign.Right ? "right" : col.TextAlign == TextAlign.Center ? "center" : "left";
            // A fixed-layout table gives a column with no width what the others leave, which is nothing once they fill the
            // row: so an AutoFit column keeps its Width there, and one given only a MinWidth is drawn at it.
            string given = string.IsNullOrEmpty(col.Width) ? col.MinWidth : col.Width;
            string width = autoFit || string.IsNullOrEmpty(given) ? "" : $"width:{Size(given)};";
            string min = string.IsNullOrEmpty(col.MinWidth) ? "" : $"min-width:{Size(col.MinWidth)};";
            string border = GridLines == GridLine.Both ? "border:1px solid #e0e0e0;" : "";
            return $"text-align:{align};{width}{min}{border}overflow:hidden;text-overflow:ellipsis";
        }

        private static string Size(string s) => s.All(ch => char.IsDigit(ch) || ch == '.') ? s + "px" : s;

        private void RenderRow(RenderTreeBuilder b, TValue row, List<GridColumn> visible, int index)
        {
            bool isSelected = selected.Contains(row);
            bool rowEditing = editing && Equals(row, editRow);
            b.OpenRegion(70);
            b.OpenElement(0, "tr");
            b.AddAttribute(1, "class", $"e-row{(isSelected ? " e-selectionbackground e-active" : "")}{(EnableAltRow && index % 2 == 1 ? " e-altrow" : "")}{(batch.ChangedRecords.Contains(row) || batch.AddedRecords.Contains(row) ? " e-updatedtd" : "")}");
            b.AddAttribute(2, "aria-selected", isSelected ? "true" : "false");
            if (!rowEditing)
            {
                b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => RowClicked(row, e.CtrlKey || e.MetaKey, e.ShiftKey, false)));
                b.AddAttribute(4, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => StartEdit(row)));
            }
            foreach (GridColumn col in visible)
            {
                b.OpenRegion(5);
                b.OpenElement(0, "td");
                string classes = cellClasses.TryGetValue((row, col.Field), out string c) ? "e-rowcell " + c : "e-rowcell";
                b.AddAttribute(1, "class", classes);
                b.AddAttribute(2, "style", CellStyle(col));
                bool cellEditing = BatchMode && editCell.HasValue && Equals(editCell.Value.Row, row) && col.Field != null && editCell.Value.Field == col.Field;
                if (BatchMode && editSettings?.AllowEditing == true && col.AllowEditing && !col.IsPrimaryKey && col.Field != null && col.Type != ColumnType.CheckBox)
                    b.AddAttribute(3, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { editCell = (row, col.Field); escapedCell = null; }));
                if (col.Type == ColumnType.CheckBox)
                {
                    b.OpenElement(4, "input");
                    b.AddAttribute(5, "type", "checkbox");
                    b.AddAttribute(6, "class", "e-checkselect");
                    b.AddAttribute(7, "checked", isSelected);
                    b.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => RowClicked(row, true, e.ShiftKey, true)));
                    b.AddEventStopPropagationAttribute(9, "onclick", true);
                    // The browser doesn't tick the box itself: it shows what the grid holds selected once drawn again.
                    b.AddEventPreventDefaultAttribute(17, "onclick", true);
                    b.CloseElement();
                }
                else if ((rowEditing && col.AllowEditing && (!col.IsPrimaryKey || adding)) || cellEditing)
                {
                    if (col.EditTemplate != null) b.AddContent(10, col.EditTemplate(row));
                    else RenderEditor(b, row, col);
                }
                else if (col.Template != null) b.AddContent(11, col.Template(row));
                else
                {
                    object value = DataUtil.GetValue(row, col.Field);
                    // A checkbox column shows an empty (null) value as an unticked box.
                    if ((value is bool || value == null && col.DisplayAsCheckBox) && (col.DisplayAsCheckBox || col.Type == ColumnType.Boolean))
                    {
                        b.OpenElement(12, "input");
                        b.AddAttribute(13, "type", "checkbox");
                        b.AddAttribute(14, "disabled", true);
                        b.AddAttribute(15, "checked", value is bool flag && flag);
                        b.CloseElement();
                    }
                    else b.AddContent(16, col.GetDisplayText(value));
                }
                b.CloseElement();
                b.CloseRegion();
            }
            b.CloseElement();
            // Syncfusion's grid shows no Update and Cancel buttons under a row in Normal edit
            // mode; it offers them on its toolbar or in a command column. This stub draws them
            // here instead.
            if (rowEditing)
            {
                b.OpenElement(20, "tr");
                b.OpenElement(21, "td");
                b.AddAttribute(22, "colspan", Math.Max(1, visible.Count));
                b.OpenElement(23, "button");
                b.AddAttribute(24, "type", "button");
                b.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveRow));
                b.AddContent(26, "Update");
                b.CloseElement();
                b.OpenElement(27, "button");
                b.AddAttribute(28, "type", "button");
                b.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelEdit));
                b.AddContent(30, "Cancel");
                b.CloseElement();
                b.CloseElement();
                b.CloseElement();
            }
            b.CloseRegion();
        }

        /// <summary>The editor for a cell, picked from the column's EditType, else from its Type and the field's .NET type.</summary>
        private void RenderEditor(RenderTreeBuilder b, TValue row, GridColumn col)
        {
            object value = DataUtil.GetValue(row, col.Field);
            Type type = Nullable.GetUnderlyingType(DataUtil.GetFieldType(typeof(TValue), col.Field) ?? typeof(string)) ?? typeof(string);
            // In batch mode Enter keeps the cell's value (a changed one is saved by its change, a typed date here) and Escape
            // drops what was typed: either closes the cell's editor, as the grid's do.
            var keys = EventCallback.Factory.Create<KeyboardEventArgs>(this, e =>
            {
                if (e.Key == "Enter") SaveTypedDate();
                else if (e.Key == "Escape") typedDate = null;
                if (!BatchMode || e.Key is not ("Enter" or "Escape")) return;
                if (e.Key == "Escape") escapedCell = editCell;
                editCell = null;
            });
            if (col is IForeignColumn foreign || col.EditType == EditType.DropDownEdit)
            {
                var choices = col is IForeignColumn fc ? fc.Choices.ToList()
                    : (DataSource ?? Enumerable.Empty<TValue>()).Select(r => DataUtil.GetValue(r, col.Field)).Where(v => v != null).Distinct()
                        .Select(v => new KeyValuePair<object, string>(v, col.GetDisplayText(v))).ToList();
                b.OpenElement(40, "select");
                b.AddAttribute(49, "style", "width:100%;box-sizing:border-box");
                b.AddAttribute(41, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                {
                    var pick = choices.FirstOrDefault(ch => Convert.ToString(ch.Key, CultureInfo.InvariantCulture) == e.Value as string);
                    EditValueChanged(row, col, pick.Key);
                }));
                b.AddAttribute(39, "onkeydown", keys);
                b.AddElementReferenceCapture(48, r => newEditor ??= r);
                b.OpenElement(42, "option");
                b.AddAttribute(43, "value", "");
                b.CloseElement();
                foreach (var ch in choices)
                {
                    b.OpenElement(44, "option");
                    b.AddAttribute(45, "value", Convert.ToString(ch.Key, CultureInfo.InvariantCulture));
                    b.AddAttribute(46, "selected", DataUtil.CompareValues(ch.Key, value) == 0);
                    b.AddContent(47, ch.Value);
                    b.CloseElement();
                }
                b.CloseElement();
                return;
            }
            b.OpenElement(50, "input");
            if (col.EditType == EditType.BooleanEdit || type == typeof(bool))
            {
                b.AddAttribute(51, "type", "checkbox");
                b.AddAttribute(52, "checked", value is bool v && v);
                b.AddAttribute(53, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => EditValueChanged(row, col, e.Value)));
            }
            else
            {
                string inputType = "text", text = Convert.ToString(value, CultureInfo.InvariantCulture);
                if (col.EditType == EditType.NumericEdit || col.Type == ColumnType.Number) inputType = "number";
                if (col.EditType == EditType.DateTimePickerEdit || col.Type == ColumnType.DateTime || type == typeof(DateTime))
                {
                    inputType = "datetime-local";
                    text = value is DateTime dt ? dt.ToString("yyyy-MM-ddTHH:mm", CultureInfo.InvariantCulture) : text;
                }
                else if (col.Type == ColumnType.Date || type == typeof(DateOnly))
                {
                    inputType = "date";
                    text = value is DateTime d ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                        : value is DateOnly d2 ? d2.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : text;
                }
                b.AddAttribute(54, "type", inputType);
                b.AddAttribute(58, "style", "width:100%;box-sizing:border-box");
                b.AddAttribute(55, "value", text);
                bool dated = inputType == "datetime-local" || inputType == "date";
                b.AddAttribute(56, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                {
                    object typed = dated || inputType == "number" ? ParseInvariant(e.Value as string, type) : e.Value;
                    if (dated) typedDate = (row, col, typed);
                    else EditValueChanged(row, col, typed);
                }));
                if (dated) b.AddAttribute(60, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, SaveTypedDate));
            }
            b.AddAttribute(59, "onkeydown", keys);
            b.AddElementReferenceCapture(57, r => newEditor ??= r);
            b.CloseElement();
        }

        private static object ParseInvariant(string s, Type type)
        {
            if (string.IsNullOrEmpty(s)) return null;
            if (type == typeof(DateOnly)) return DateOnly.ParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (type == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.InvariantCulture);
            if (type == typeof(string)) return s;
            return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        private void RenderPager(RenderTreeBuilder b)
        {
            int total = AllRows().Count();
            int pages = PageCount(total);
            b.OpenElement(80, "div");
            b.AddAttribute(81, "class", "e-pager");
            b.OpenElement(82, "button");
            b.AddAttribute(83, "type", "button");
            b.AddAttribute(84, "disabled", currentPage <= 1);
            b.AddAttribute(85, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(currentPage - 1)));
            b.AddContent(86, "‹");
            b.CloseElement();
            // This stub draws one numbered button for every page. Syncfusion's pager shows at most
            // PageSettings.PageCount numbers at a time, eight by default.
            for (int p = 1; p <= pages; p++)
            {
                int page = p;
                b.OpenRegion(87);
                b.OpenElement(0, "button");
                b.AddAttribute(1, "type", "button");
                b.AddAttribute(2, "class", page == currentPage ? "e-numericitem e-currentitem" : "e-numericitem");
                b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(page)));
                b.AddContent(4, page);
                b.CloseElement();
                b.CloseRegion();
            }
            b.OpenElement(88, "button");
            b.AddAttribute(88, "type", "button");
            b.AddAttribute(88, "disabled", currentPage >= pages);
            b.AddAttribute(88, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToPage(currentPage + 1)));
            b.AddContent(88, "›");
            b.CloseElement();
            b.AddContent(89, $" {currentPage} of {pages} pages ({total} items)");
            b.CloseElement();
        }
    }
}
