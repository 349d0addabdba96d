// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>
    /// Picks several items: Value is an array of their values. Items are ticked in the pop-up (with check boxes in
    /// CheckBox mode); the binding follows each tick, and ValueChange fires at each tick when ChangeOnBlur is "false",
    /// else when the pop-up closes.
    /// </summary>
    public class SfMultiSelect<TValue, TItem> : DropDownBase<TValue, TItem>
    {
        private TValue openedWith;

        [Parameter] public VisualMode Mode { get; set; } = VisualMode.Default;
        [Parameter] public string ChangeOnBlur { get; set; } = "true";

        private MultiSelectEvents<TValue, TItem> Ev => Events as MultiSelectEvents<TValue, TItem>;
        private bool FireOnEachTick => string.Equals(ChangeOnBlur, "false", StringComparison.OrdinalIgnoreCase);

        private List<object> Selected() => Value is System.Collections.IEnumerable e && Value is not string ? e.Cast<object>().ToList() : new List<object>();

        private TValue ToValue(List<object> values)
        {
            var element = typeof(TValue).IsArray ? typeof(TValue).GetElementType() : typeof(TValue).GetGenericArguments().FirstOrDefault() ?? typeof(object);
            var arr = Array.CreateInstance(element, values.Count);
            var convert = typeof(SfHelpers).GetMethod(nameof(SfHelpers.Convert)).MakeGenericMethod(element);
            for (int i = 0; i < values.Count; i++) arr.SetValue(convert.Invoke(null, new[] { values[i] }), i);
            if (typeof(TValue).IsArray) return (TValue)(object)arr;
            return (TValue)Activator.CreateInstance(typeof(TValue), arr);
        }

        private async Task Tick(TItem item)
        {
            var values = Selected();
            var v = ValueOf(item);
            int at = values.FindIndex(x => SfHelpers.Same(x, v));
            if (at >= 0) values.RemoveAt(at); else values.Add(v);
            var before = Value;
            await SetValue(ToValue(values));
            if (FireOnEachTick && Ev != null) await Ev.ValueChange.InvokeAsync(new MultiSelectChangeEventArgs<TValue> { Value = Value, OldValue = before, IsInteracted = true });
        }

        /// <summary>Ticks the item with this value; false when no item has it.</summary>
        public async Task<bool> CheckItemAsync(object value)
        {
            var item = (DataSource ?? Enumerable.Empty<TItem>()).FirstOrDefault(i => SfHelpers.Same(ValueOf(i), value));
            if (item == null) return false;
            if (!Selected().Any(x => SfHelpers.Same(x, value))) await Tick(item);
            return true;
        }

        protected override async Task OpenPopup()
        {
            if (PopupOpen) return;
            openedWith = Value;
            await base.OpenPopup();
            if (Ev != null && PopupOpen) await Ev.Opened.InvokeAsync(new PopupEventArgs());
        }

        protected override async Task ClosePopup()
        {
            if (!PopupOpen) return;
            await base.ClosePopup();
            if (!FireOnEachTick && Ev != null && !Same(openedWith, Value))
                await Ev.ValueChange.InvokeAsync(new MultiSelectChangeEventArgs<TValue> { Value = Value, OldValue = openedWith, IsInteracted = true });
        }

        private static bool Same(TValue a, TValue b) =>
            (a as System.Collections.IEnumerable)?.Cast<object>().SequenceEqual((b as System.Collections.IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>()) ?? b == null;

        private async Task Clear()
        {
            var before = Value;
            await SetValue(default);
            if (Ev != null) await Ev.ValueChange.InvokeAsync(new MultiSelectChangeEventArgs<TValue> { Value = Value, OldValue = before, IsInteracted = true });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenWrapper(b, "e-multiselect");
            var selected = Selected();
            b.OpenElement(20, "div");
            if (ID != null) b.AddAttribute(21, "id", ID);
            b.AddAttribute(22, "class", "e-multi-select-wrapper e-input");
            b.AddAttribute(23, "style", "min-height:1.5em;cursor:pointer;" + Anchor);
            b.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => PopupOpen ? ClosePopup() : OpenPopup()));
            if (selected.Count == 0 && FloatLabelType == Inputs.FloatLabelType.Never)
            {
                b.OpenElement(25, "span");
                b.AddAttribute(26, "class", "e-placeholder");
                b.AddContent(27, Placeholder);
                b.CloseElement();
            }
            foreach (var v in selected)
            {
                var item = ItemOf(v);
                // Every chosen value shows here as a plain chip with no remove icon, in any Mode;
                // Syncfusion gives each chip a close icon in Default mode and shows the values as
                // delimited text in CheckBox mode.
                b.OpenElement(28, "span");
                b.AddAttribute(29, "class", "e-chips");
                b.AddContent(30, item == null ? SfHelpers.Text(v) : TextOf(item));
                b.CloseElement();
            }
            b.CloseElement();
            if (ShowClearButton && Enabled && !Readonly && selected.Count > 0)
            {
                b.OpenElement(31, "span");
                b.AddAttribute(32, "class", "e-clear-icon");
                b.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
                b.AddContent(34, "×");
                b.CloseElement();
            }
            Popup(b, 35, AllowFiltering, default, (rb, item) =>
            {
                bool on = selected.Any(x => SfHelpers.Same(x, ValueOf(item)));
                rb.OpenElement(0, "li");
                rb.AddAttribute(1, "class", SfHelpers.Css("e-list-item", on ? "e-active" : null));
                rb.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Tick(item)));
                if (Mode == VisualMode.CheckBox)
                {
                    rb.OpenElement(3, "input");
                    rb.AddAttribute(4, "type", "checkbox");
                    rb.AddAttribute(5, "checked", on);
                    rb.CloseElement();
                }
                ItemContent(rb, 6, item);
                rb.CloseElement();
            });
            b.CloseElement();
        }
    }
}
