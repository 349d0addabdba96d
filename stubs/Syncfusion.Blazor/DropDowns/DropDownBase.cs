// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>
    /// What the drop-downs share: a DataSource shown through the Fields mapping (Text/Value), a bound Value, a pop-up
    /// list that can be filtered (by typing, or by a Filtering handler through FilterAsync), item/header/empty templates.
    /// The pop-up opens below its box in the page's top layer, so a dialog's scrolling content doesn't clip it; a click
    /// outside it, Escape, another pop-up opening or the focus leaving the box and its pop-up closes it without a pick.
    /// </summary>
    public abstract class DropDownBase<TValue, TItem> : SfBaseComponent, IDropDownHost
    {
        protected ElementReference InputElement;
        protected bool PopupOpen;
        protected bool Spinning;
        protected string FilterText;
        private int typings;
        private IEnumerable<TItem> filtered;
        private ElementReference filterInput;
        private readonly string key = "sf-ddl-" + Guid.NewGuid().ToString("N");
        private bool shown;

        [Inject] private IJSRuntime JS { get; set; }

        [Parameter] public IEnumerable<TItem> DataSource { get; set; }
        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public string ID { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public FloatLabelType FloatLabelType { get; set; } = FloatLabelType.Never;
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public bool Readonly { get; set; }
        [Parameter] public bool ShowClearButton { get; set; }
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string PopupHeight { get; set; } = "300px";
        [Parameter] public bool AllowFiltering { get; set; }
        [Parameter] public string FilterBarPlaceholder { get; set; }
        [Parameter] public FilterType FilterType { get; set; } = FilterType.StartsWith;
        [Parameter] public bool EnableVirtualization { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected FieldSettingsBase Fields { get; private set; }
        protected TemplatesBase<TItem> Templates { get; private set; }
        protected object Events { get; private set; }

        public void Attach(object part)
        {
            bool first = false;
            switch (part)
            {
                case FieldSettingsBase f: first = Fields == null; Fields = f; break;
                case TemplatesBase<TItem> t: first = Templates == null; Templates = t; break;
                default: first = Events == null; Events = part; break;
            }
            if (first) _ = RefreshAsync();
        }

        /// <summary>The text an item shows: its Fields.Text property, or the item itself for plain values.</summary>
        protected string TextOf(TItem item) => SfHelpers.Text(SfHelpers.Read(item, Fields?.Text ?? Fields?.Value));

        /// <summary>The value an item gives: its Fields.Value property, or the item itself for plain values.</summary>
        protected object ValueOf(TItem item) => SfHelpers.Read(item, Fields?.Value ?? Fields?.Text);

        protected bool Matches(TItem item, string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            var t = TextOf(item);
            return FilterType == FilterType.Contains
                ? t.Contains(text, StringComparison.OrdinalIgnoreCase)
                : t.StartsWith(text, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The items the list shows: the data from FilterAsync, else the DataSource through the typed filter.</summary>
        protected IEnumerable<TItem> Items()
        {
            if (filtered != null) return filtered;
            return (DataSource ?? Enumerable.Empty<TItem>()).Where(i => Matches(i, FilterText));
        }

        protected TItem ItemOf(object value) => (DataSource ?? Enumerable.Empty<TItem>()).FirstOrDefault(i => SfHelpers.Same(ValueOf(i), value));

        /// <summary>Shows the given items (through the query, if any) in place of the DataSource until the filter text changes or the data is refreshed.</summary>
        public Task FilterAsync(IEnumerable<TItem> dataSource, Query query = null, FieldSettingsBase fields = null)
        {
            if (fields != null) Fields = fields;
            var data = dataSource ?? Enumerable.Empty<TItem>();
            filtered = (query != null ? query.Execute(data) : data).ToList();
            return RefreshAsync();
        }

        /// <summary>Drops any FilterAsync list and filter text and shows the DataSource again.</summary>
        public Task RefreshDataAsync()
        {
            filtered = null;
            FilterText = null;
            return RefreshAsync();
        }

        public Task ShowPopup() => OpenPopup();
        public Task ShowPopupAsync() => OpenPopup();
        public Task HidePopup() => ClosePopup();
        public Task HidePopupAsync() => ClosePopup();

        public Task ShowSpinner() { Spinning = true; return RefreshAsync(); }
        public Task HideSpinner() { Spinning = false; return RefreshAsync(); }
        public Task ShowSpinnerAsync() => ShowSpinner();
        public Task HideSpinnerAsync() => HideSpinner();

        public ValueTask FocusAsync() => InputElement.FocusAsync();

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            bool opened = PopupOpen && !shown;
            shown = PopupOpen;
            if (!opened) return;
            // Not shown (not in the page at this moment): the drawing that holds it shows it.
            if (!await SfHelpers.ShowPopover(JS, key)) shown = false;
            // As the library's, a list with a search box gives it the focus as it opens (unless drawn away meanwhile).
            else if (filterInput.Context != null) try { await filterInput.FocusAsync(); } catch (JSException) { }
        }

        protected virtual async Task OpenPopup()
        {
            if (PopupOpen || !Enabled || Readonly) return;
            PopupOpen = true;
            await RefreshAsync();
        }

        /// <summary>Closes the pop-up, without a pick, unless it still matches the selector.</summary>
        private async Task CloseUnless(string selector)
        {
            if (!PopupOpen) return;
            int typed = typings;
            // A pop-up that the page no longer holds (drawn away since the event) tells nothing of the one drawn now.
            bool stays = await SfHelpers.Matches(JS, key, selector) != false;
            if (!PopupOpen || stays) return;
            // Keys typed meanwhile (just after the click that hid it, even back to the same text) want its suggestions: the pop-up is shown again.
            if (typings != typed) { shown = false; await RefreshAsync(); }
            else await ClosePopup();
        }

        /// <summary>The style that makes the element the box that the pop-up opens below.</summary>
        protected string Anchor => $"anchor-name:--{key};";

        /// <summary>Whether closing the popup keeps the filter text (an autocomplete's text is its input's, not the popup's).</summary>
        protected virtual bool KeepsTextOnClose => false;

        protected virtual async Task ClosePopup()
        {
            if (!PopupOpen) return;
            PopupOpen = false;
            // Drawn again before this drawing's OnAfterRenderAsync (typing reopens it at once), it is a new, hidden element.
            shown = false;
            if (!KeepsTextOnClose) FilterText = null;
            filtered = null;
            await RefreshAsync();
        }

        /// <summary>New filter text: a Filtering handler may take over (PreventDefaultAction + FilterAsync), else the list filters itself.</summary>
        protected async Task Filter(string text, EventCallback<FilteringEventArgs> filtering)
        {
            FilterText = text;
            typings++;
            filtered = null;
            var args = new FilteringEventArgs { Text = text };
            await filtering.InvokeAsync(args);
            if (args.Cancel) FilterText = null;
        }

        protected async Task SetValue(TValue value)
        {
            Value = value;
            await ValueChanged.InvokeAsync(value);
        }

        protected void OpenWrapper(RenderTreeBuilder b, string css)
        {
            b.OpenElement(0, "div");
            b.AddMultipleAttributes(1, SfHelpers.Splat(UnmatchedAttributes, "onclick"));
            b.AddAttribute(2, "class", SfHelpers.Css("e-ddl e-input-group", css, Enabled ? null : "e-disabled", PopupOpen ? "e-popup-expand" : null, CssClass));
            b.AddAttribute(3, "style", $"position:relative;display:inline-block;width:{Width};");
            // The focus left the box: the pop-up stays while the focus is in it (its filter box) or in its parent, the box.
            b.AddAttribute(11, "onfocusout", EventCallback.Factory.Create(this, () => CloseUnless(":focus-within, :focus-within > *")));
            if (FloatLabelType != FloatLabelType.Never && !string.IsNullOrEmpty(Placeholder))
            {
                b.OpenElement(4, "label");
                b.AddAttribute(5, "class", "e-float-text");
                b.AddContent(6, Placeholder);
                b.CloseElement();
            }
            b.OpenComponent<CascadingValue<IDropDownHost>>(7);
            b.AddAttribute(8, "Value", this);
            b.AddAttribute(9, "IsFixed", true);
            b.AddAttribute(10, "ChildContent", ChildContent);
            b.CloseComponent();
        }

        /// <summary>The pop-up: header, filter box (when asked), the items (or the empty template) drawn by drawItem.</summary>
        protected void Popup(RenderTreeBuilder b, int seq, bool filterBox, EventCallback<FilteringEventArgs> filtering, Action<RenderTreeBuilder, TItem> drawItem)
        {
            if (!PopupOpen) return;
            b.OpenRegion(seq);
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "e-popup e-ddl e-popup-open");
            b.AddAttribute(18, "id", key);
            b.AddAttribute(19, "popover", "auto");
            // The browser hid it (a click outside, Escape, another pop-up opening).
            b.AddAttribute(20, "ontoggle", EventCallback.Factory.Create(this, () => CloseUnless(":popover-open")));
            // A press on an item puts the focus in the pop-up, so that it stays open for the pick.
            b.AddAttribute(21, "tabindex", "-1");
            b.AddAttribute(2, "style", $"position-anchor:--{key};position-area:bottom span-right;position-try-fallbacks:flip-block;inset:auto;margin:0;"
                + $"min-width:anchor-size(width);border:1px solid #ccc;{SfHelpers.Light}max-height:{PopupHeight};overflow:auto;");
            if (Templates?.HeaderTemplate != null) b.AddContent(3, Templates.HeaderTemplate);
            if (filterBox)
            {
                b.OpenElement(4, "input");
                b.AddAttribute(5, "class", "e-input-filter");
                b.AddAttribute(6, "placeholder", FilterBarPlaceholder);
                b.AddAttribute(7, "value", FilterText);
                b.AddAttribute(8, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => Filter(e.Value?.ToString(), filtering)));
                // The text that the browser sent stands as drawn, so that a drawing of older text doesn't undo keys typed since.
                b.SetUpdatesAttributeName("value");
                b.AddElementReferenceCapture(22, r => filterInput = r);
                b.CloseElement();
            }
            if (Spinning)
            {
                b.OpenElement(9, "div");
                b.AddAttribute(10, "class", "e-spinner-pane e-spin-show");
                b.CloseElement();
            }
            var items = Items().ToList();
            if (items.Count == 0)
            {
                b.OpenElement(11, "div");
                b.AddAttribute(12, "class", "e-list-nodata");
                if (Templates?.NoRecordsTemplate != null) b.AddContent(13, Templates.NoRecordsTemplate);
                else b.AddContent(14, "No records found");
                b.CloseElement();
            }
            else
            {
                b.OpenElement(15, "ul");
                b.AddAttribute(16, "class", "e-list-parent e-ul");
                // The app paints the items dark (#424242/#555, the library's dark theme): their text is light.
                b.AddAttribute(17, "style", SfHelpers.PlainList + "background:#424242;color:#fff;");
                foreach (var item in items) drawItem(b, item);
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseRegion();
        }

        /// <summary>An item's content: its template, or its text.</summary>
        protected void ItemContent(RenderTreeBuilder b, int seq, TItem item)
        {
            if (Templates?.ItemTemplate != null) b.AddContent(seq, Templates.ItemTemplate, item);
            else b.AddContent(seq + 1, TextOf(item));
        }
    }
}
