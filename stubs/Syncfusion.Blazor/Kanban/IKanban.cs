// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Kanban
{
    /// <summary>What a board's columns, card settings, swimlane settings and events tell the board they belong to.</summary>
    public interface IKanban
    {
        void Register(object part);

        void Unregister(object part);
    }
}
