// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>
    /// A text box that fits what is typed into Mask: 0 a digit, 9 an optional digit, L a letter, A a letter or digit,
    /// any other character is written as it stands. Value holds the characters typed (without the literals).
    /// </summary>
    public class SfMaskedTextBox : InputBase<string>
    {
        [Parameter] public string Mask { get; set; }
        [Parameter] public EventCallback<MaskBlurEventArgs> Blur { get; set; }

        private static bool Fits(char m, char c) => m switch
        {
            '0' or '9' => char.IsDigit(c),
            'L' => char.IsLetter(c),
            'A' => char.IsLetterOrDigit(c),
            _ => false
        };

        private static bool IsSlot(char m) => m is '0' or '9' or 'L' or 'A';

        /// <summary>The typed characters that fit the mask's slots, in order.</summary>
        private string Raw(string text)
        {
            if (string.IsNullOrEmpty(Mask) || text == null) return text;
            var sb = new StringBuilder();
            int slot = 0;
            var slots = Mask.Where(IsSlot).ToArray();
            foreach (var c in text)
            {
                if (slot >= slots.Length) break;
                if (Fits(slots[slot], c)) { sb.Append(c); slot++; }
            }
            return sb.ToString();
        }

        /// <summary>The raw characters laid into the mask.</summary>
        private string Masked(string raw)
        {
            if (string.IsNullOrEmpty(Mask)) return raw;
            var sb = new StringBuilder();
            int i = 0;
            foreach (var m in Mask)
            {
                if (IsSlot(m)) { if (raw == null || i >= raw.Length) break; sb.Append(raw[i++]); }
                else sb.Append(m);
            }
            return sb.ToString();
        }

        private Task Blurred() => Blur.InvokeAsync(new MaskBlurEventArgs { Value = Value, MaskedValue = Masked(Value) });

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenWrapper(b, "e-mask");
            b.OpenElement(7, "input");
            InputAttributes(b);
            b.AddAttribute(17, "type", "text");
            b.AddAttribute(18, "value", Masked(Value));
            b.AddAttribute(19, "onchange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, e => SetValue(Raw(e.Value?.ToString()))));
            b.AddAttribute(20, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, Blurred));
            b.AddElementReferenceCapture(21, r => InputElement = r);
            b.CloseElement();
            b.CloseElement();
        }
    }
}
