// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>One column of the grid: the row's Field shown under HeaderText (or through Template), with its
    /// Format, width, alignment, visibility and editing options.</summary>
    public class GridColumn : GridChild
    {
        [Parameter] public string Field { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public string Uid { get; set; }
        [Parameter] public ColumnType Type { get; set; }
        [Parameter] public string Format { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string MinWidth { get; set; }
        [Parameter] public TextAlign TextAlign { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public bool IsPrimaryKey { get; set; }
        [Parameter] public bool AllowEditing { get; set; } = true;
        [Parameter] public bool AllowFiltering { get; set; } = true;
        [Parameter] public bool AllowSorting { get; set; } = true;
        [Parameter] public bool AllowResizing { get; set; } = true;
        [Parameter] public bool AutoFit { get; set; }
        [Parameter] public bool DisplayAsCheckBox { get; set; }
        [Parameter] public EditType EditType { get; set; }
        [Parameter] public RenderFragment<object> Template { get; set; }
        [Parameter] public RenderFragment<object> EditTemplate { get; set; }

        /// <summary>The Visible the parent last handed: a parent re-render that hands the same value again keeps what the
        /// column chooser set since.</summary>
        private bool? handedVisible;

        public override Task SetParametersAsync(ParameterView parameters)
        {
            bool shown = Visible, handed = !parameters.TryGetValue(nameof(Visible), out bool v) || v;
            parameters.SetParameterProperties(this);
            if (handed == handedVisible) Visible = shown;
            handedVisible = handed;
            return base.SetParametersAsync(ParameterView.Empty);
        }

        /// <summary>The text shown for a value: foreign columns look it up, others apply Format.</summary>
        public virtual string GetDisplayText(object value)
        {
            if (value == null) return string.Empty;
            if (!string.IsNullOrEmpty(Format) && value is System.IFormattable f)
            {
                string format = Format.StartsWith("{0:") ? Format.Substring(3).TrimEnd('}') : Format;
                return f.ToString(format, System.Globalization.CultureInfo.CurrentCulture);
            }
            return System.Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
