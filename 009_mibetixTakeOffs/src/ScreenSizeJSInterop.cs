/*
 * Wraps a browser-side JavaScript module that scrolls, reports window dimensions and detects iOS
 * or Android. The module is imported on first use, every method awaits that one cached import, and
 * disposal releases it only if it was loaded.
 */
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;
namespace mibetix.TakeOff
{
    public class ScreenSizeJSInterop : IAsyncDisposable
    {
        /// <summary>
        /// Lazy makes the import run once, so later calls share the same task.
        /// </summary>
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;
        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            // AsTask turns the ValueTask into a Task, which each method can await again.
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
                "import", "./_content/mibetix.TakeOffs/ScreenSizeJSInterop.js").AsTask());
        }
        public async ValueTask scrollTop(string name)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("scrollTop", name);
        }

    	#region Window Height
        public async ValueTask<WindowDimensions> getWindowSize()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<WindowDimensions>("getWindowSize");
        }
    	#endregion


        public async ValueTask<bool> iOS()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<bool>("iOS");
        }
        public async ValueTask<bool> iDroid()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<bool>("iDroid");
        }

        public async ValueTask DisposeAsync()
        {
            // Skips disposal when no call ever started the import.
            if (moduleTask.IsValueCreated)
            {
                // A failed import or module disposal is caught, so DisposeAsync does not throw.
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
