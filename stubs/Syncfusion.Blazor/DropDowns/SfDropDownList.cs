// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>
    /// A drop-down list: shows the text of the item whose value is Value; clicking opens the list (OnOpen/Opened),
    /// picking an item fires OnValueSelect (which may cancel), sets Value through the binding, fires ValueChange and
    /// closes the list (OnClose/Closed). The clear button empties Value.
    /// </summary>
    public class SfDropDownList<TValue, TItem> : DropDownBase<TValue, TItem>
    {
        private bool created;

        private DropDownListEvents<TValue, TItem> Ev => Events as DropDownListEvents<TValue, TItem>;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
            if (!firstRender || created) return;
            created = true;
            if (Ev != null) await Ev.Created.InvokeAsync(null);
        }

        protected override async Task OpenPopup()
        {
            if (PopupOpen || !Enabled || Readonly) return;
            var before = new BeforeOpenEventArgs();
            if (Ev != null) await Ev.OnOpen.InvokeAsync(before);
            if (before.Cancel) return;
            await base.OpenPopup();
            if (Ev != null) await Ev.Opened.InvokeAsync(new PopupEventArgs());
        }

        protected override async Task ClosePopup()
        {
            if (!PopupOpen) return;
            var args = new PopupEventArgs();
            if (Ev != null) await Ev.OnClose.InvokeAsync(args);
            if (args.Cancel) return;
            await base.ClosePopup();
            if (Ev != null) await Ev.Closed.InvokeAsync(new ClosedEventArgs());
        }

        private async Task Pick(TItem item)
        {
            var select = new SelectEventArgs<TItem> { ItemData = item, IsInteracted = true };
            if (Ev != null) await Ev.OnValueSelect.InvokeAsync(select);
            if (select.Cancel) return;
            await Change(SfHelpers.Convert<TValue>(ValueOf(item)), item);
            await ClosePopup();
        }

        private async Task Change(TValue value, TItem item)
        {
            var previous = ItemOf(Value);
            await SetValue(value);
            if (Ev != null) await Ev.ValueChange.InvokeAsync(new ChangeEventArgs<TValue, TItem> { Value = value, ItemData = item, PreviousItemData = previous, IsInteracted = true });
        }

        /// <summary>Empties the value.</summary>
        public Task ClearAsync() => Change(default, default);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenWrapper(b, "e-dropdownlist");
            var selected = ItemOf(Value);
            // The input here reacts only to clicks, focus and blur; Syncfusion also lets the arrow
            // keys, Enter and Escape move through the list, pick an item and close it.
            b.OpenElement(20, "input");
            if (ID != null) b.AddAttribute(21, "id", ID);
            b.AddAttribute(22, "class", "e-input");
            b.AddAttribute(22, "style", Anchor);
            b.AddAttribute(23, "readonly", true);
            b.AddAttribute(24, "disabled", !Enabled);
            b.AddAttribute(25, "placeholder", Placeholder);
            b.AddAttribute(26, "value", selected == null ? "" : TextOf(selected));
            b.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => PopupOpen ? ClosePopup() : OpenPopup()));
            b.AddAttribute(28, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, () => Ev?.Focus.InvokeAsync(null) ?? Task.CompletedTask));
            b.AddAttribute(29, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => Ev?.Blur.InvokeAsync(null) ?? Task.CompletedTask));
            b.AddElementReferenceCapture(30, r => InputElement = r);
            b.CloseElement();
            if (ShowClearButton && Enabled && !Readonly && Value != null)
            {
                b.OpenElement(31, "span");
                b.AddAttribute(32, "class", "e-clear-icon");
                b.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearAsync));
                b.AddContent(34, "×");
                b.CloseElement();
            }
            Popup(b, 35, AllowFiltering, Ev?.Filtering ?? default, (rb, item) =>
            {
                rb.OpenElement(0, "li");
                rb.AddAttribute(1, "class", SfHelpers.Css("e-list-item", SfHelpers.Same(ValueOf(item), Value) ? "e-active" : null));
                rb.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Pick(item)));
                ItemContent(rb, 3, item);
                rb.CloseElement();
            });
            b.CloseElement();
        }
    }
}
