// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>The action's arguments with the row it is about (the edited row for Add, Save and Delete).</summary>
    public class ActionEventArgs<T> : ActionEventArgs
    {
        public T Data { get; set; }
    }
}
