// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Lists
{
    /// <summary>What a list view's settings, templates and events components tell the list view they belong to.</summary>
    public interface IListView
    {
        void SetPart(object part);
    }
}
