/*
 * Wraps a JavaScript module that reads the browser window size and drives a column chooser. The
 * import starts on the first call to either method and that one task is reused afterwards;
 * disposal releases the module only if an import was started, ignoring any exception.
 */
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    public class ScreenSizeJSInterop : IAsyncDisposable
    {
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;
        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>("import",          //script
          "./_content/mibetix.MelbeVik.Pages.UsersMods/ScreenSizeJSInterop.js").AsTask());
        }                     
        public async ValueTask<WindowDimensions> getWindowSize()                                 //script
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<WindowDimensions>("getWindowSize");
        }
        /// <summary>
        /// Returns true once the script call completes; a failed call surfaces as an exception,
        /// never as false.
        /// </summary>
        public async ValueTask<bool> Columnchooser(int colCount, string elementID)                        // script
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("Columnchooser", colCount, elementID);
            return true;
        }
        public async ValueTask DisposeAsync()
        {
            if (moduleTask.IsValueCreated)
            {
                try { await(await moduleTask.Value).DisposeAsync(); }
                catch (Exception e) {}
            }
        }
    }
}
