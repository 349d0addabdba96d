// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>What a grid's child components (columns, settings, events) tell the grid they belong to.</summary>
    public interface IGrid
    {
        /// <summary>A child (column, settings or events component) has appeared or its values changed.</summary>
        void Register(object child);

        void Unregister(object child);
    }
}
