// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>What the editor's non-generic parts see of it.</summary>
    public interface IInPlaceEditor
    {
        bool Editing { get; }
        void Attach(object part);
    }
}
