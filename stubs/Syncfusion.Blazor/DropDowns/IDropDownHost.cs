// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>What a drop-down offers its settings children (which can't name its type arguments).</summary>
    public interface IDropDownHost
    {
        void Attach(object part);
    }
}
