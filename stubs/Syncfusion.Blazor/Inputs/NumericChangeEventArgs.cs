// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>
    /// Sent when a numeric text box's value changes. (Not named ChangeEventArgs here: files that import both this
    /// namespace and Buttons name Buttons.ChangeEventArgs&lt;T&gt; without its namespace.)
    /// </summary>
    public class NumericChangeEventArgs<TValue>
    {
        public TValue Value { get; set; }
        public TValue PreviousValue { get; set; }
    }
}
