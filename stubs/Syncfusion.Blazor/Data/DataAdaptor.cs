// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor
{
    /// <summary>Base of a custom adaptor component: Read answers a DataManagerRequest with rows (or a DataResult).</summary>
    public abstract class DataAdaptor : ComponentBase
    {
        public abstract object Read(DataManagerRequest dataManagerRequest, string key = null);

        public virtual Task<object> ReadAsync(DataManagerRequest dataManagerRequest, string key = null)
            => Task.FromResult(Read(dataManagerRequest, key));
    }
}
