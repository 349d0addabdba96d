/*
 * Imports a JavaScript module the first time window size is requested, then calls its
 * getWindowSize function to return the browser window dimensions. A single Lazy task holds the
 * import, so later calls reuse the same module reference.
 */
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.TimeSheetCard
{
    public class ScreenSizeJSInterop : IAsyncDisposable
    {
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            // Nothing is imported at construction; the import starts on the first access to
            // moduleTask.Value.
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
                "import", "./_content/mibetix.MelbeVik.TimeSheetCard/ScreenSizeJSInterop.js").AsTask());
        }

        public async ValueTask<WindowDimensions> getWindowSize()
        {
            var module = await moduleTask.Value;
            WindowDimensions dimensions = await module.InvokeAsync<WindowDimensions>("getWindowSize");
            return dimensions;
        }

        public async ValueTask DisposeAsync()
        {
            // Skipping disposal when the module was never imported avoids starting an import just
            // to release it.
            if (moduleTask.IsValueCreated)
            {
                try
                {
                    var module = await moduleTask.Value;
                    await module.DisposeAsync();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
