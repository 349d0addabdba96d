// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Buttons
{
    /// <summary>Sent by a check box or switch when the user changes it.</summary>
    public class ChangeEventArgs<TChecked>
    {
        public TChecked Checked { get; set; }
        public Microsoft.AspNetCore.Components.Web.MouseEventArgs Event { get; set; }
    }
}
