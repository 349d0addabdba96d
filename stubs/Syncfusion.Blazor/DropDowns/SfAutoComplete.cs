// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>
    /// A text box that suggests items as text is typed (Filtering may supply them through FilterAsync): picking one
    /// fires OnValueSelect, sets Value to its value and fires ValueChange; text typed and left stands as the value.
    /// </summary>
    public class SfAutoComplete<TValue, TItem> : DropDownBase<TValue, TItem>
    {
        private bool created;

        [Parameter] public bool Autofill { get; set; }

        private AutoCompleteEvents<TValue, TItem> Ev => Events as AutoCompleteEvents<TValue, TItem>;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
            if (!firstRender || created) return;
            created = true;
            if (Ev != null) await Ev.Created.InvokeAsync(null);
        }

        protected override async Task OpenPopup()
        {
            if (PopupOpen) return;
            await base.OpenPopup();
            if (Ev != null && PopupOpen) await Ev.Opened.InvokeAsync(new PopupEventArgs());
        }

        private async Task Typed(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            var text = e.Value?.ToString();
            await Filter(text, Ev?.Filtering ?? default);
            if (!string.IsNullOrEmpty(text)) await OpenPopup();
            else await ClosePopup();
        }

        private async Task Pick(TItem item)
        {
            var select = new SelectEventArgs<TItem> { ItemData = item, IsInteracted = true };
            if (Ev != null) await Ev.OnValueSelect.InvokeAsync(select);
            if (select.Cancel) return;
            await Change(SfHelpers.Convert<TValue>(ValueOf(item)), item);
            await ClosePopup();
        }

        /// <summary>Closing the suggestions (also a Filtering handler's HidePopupAsync when nothing matches) keeps the text typed.</summary>
        protected override bool KeepsTextOnClose => true;

        private async Task Change(TValue value, TItem item)
        {
            FilterText = null;
            var previous = ItemOf(Value);
            await SetValue(value);
            if (Ev != null) await Ev.ValueChange.InvokeAsync(new ChangeEventArgs<TValue, TItem> { Value = value, ItemData = item, PreviousItemData = previous, IsInteracted = true });
        }

        /// <summary>Empties the value and the suggestions.</summary>
        public async Task ClearAsync()
        {
            await Change(default, default);
            await ClosePopup();
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenWrapper(b, "e-autocomplete");
            b.OpenElement(20, "input");
            if (ID != null) b.AddAttribute(21, "id", ID);
            b.AddAttribute(22, "class", "e-input");
            b.AddAttribute(22, "style", Anchor);
            b.AddAttribute(23, "readonly", Readonly);
            b.AddAttribute(24, "disabled", !Enabled);
            b.AddAttribute(25, "placeholder", Placeholder);
            b.AddAttribute(26, "autocomplete", "off");
            b.AddAttribute(27, "value", FilterText ?? SfHelpers.Text(Value));
            b.AddAttribute(28, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, Typed));
            // The text that the browser sent stands as drawn, so that a drawing of older text doesn't undo keys typed since.
            b.SetUpdatesAttributeName("value");
            b.AddAttribute(29, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this,
                e => PopupOpen ? Task.CompletedTask : Change(SfHelpers.Convert<TValue>(e.Value), ItemOf(e.Value))));
            b.AddAttribute(30, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => Ev?.Blur.InvokeAsync(null) ?? Task.CompletedTask));
            b.AddElementReferenceCapture(31, r => InputElement = r);
            b.CloseElement();
            if (ShowClearButton && Enabled && !Readonly && Value != null)
            {
                b.OpenElement(32, "span");
                b.AddAttribute(33, "class", "e-clear-icon");
                b.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearAsync));
                b.AddContent(35, "×");
                b.CloseElement();
            }
            Popup(b, 36, false, default, (rb, item) =>
            {
                rb.OpenElement(0, "li");
                rb.AddAttribute(1, "class", "e-list-item");
                rb.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Pick(item)));
                ItemContent(rb, 3, item);
                rb.CloseElement();
            });
            b.CloseElement();
        }
    }
}
