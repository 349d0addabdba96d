// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Notifications
{
    /// <summary>What one ShowAsync call shows, in place of the toast's own parameters.</summary>
    public class ToastModel
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public string CssClass { get; set; }
        public int TimeOut { get; set; } = 5000;
    }
}
