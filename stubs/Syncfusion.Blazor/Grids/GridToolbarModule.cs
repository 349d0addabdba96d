// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>The grid's toolbar: items (by Id or built-in name) can be disabled and enabled again.</summary>
    public class GridToolbarModule
    {
        private readonly System.Action changed;

        internal GridToolbarModule(System.Action changed) => this.changed = changed;

        internal HashSet<string> DisabledItems { get; } = new HashSet<string>();

        public Task EnableItemsAsync(IEnumerable<string> items, bool enable)
        {
            foreach (string id in items)
            {
                if (enable) DisabledItems.Remove(id); else DisabledItems.Add(id);
            }
            changed();
            return Task.CompletedTask;
        }
    }
}
