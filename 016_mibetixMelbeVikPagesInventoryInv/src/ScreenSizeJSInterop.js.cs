/*
 * Wraps a JavaScript module with calls for window size, file download, column chooser and
 * scrolling. The module is imported lazily: the first method call starts the import, and every
 * later call awaits the same task, so the script loads at most once per instance. DisposeAsync
 * disposes the module only if an import was started, and it swallows any error from that step.
 */
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    public class ScreenSizeJSInterop : IAsyncDisposable
    {
        /// <summary>
        /// Holds the import task, not the module, so concurrent first calls share one import
        /// instead of each starting their own.
        /// </summary>
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
                 "import", "./_content/mibetix.MelbeVik.Pages.Inventory/ScreenSizeJSInterop.js").AsTask());
        }
        public async ValueTask<WindowDimensions> getWindowSize()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<WindowDimensions>("getWindowSize");
        }
        /// <summary>
        /// Returns true once the JavaScript call finishes; a failure in the script throws instead
        /// of returning false.
        /// </summary>
        public async ValueTask<bool> saveAsFile(string filename, string bytesBase64)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("saveAsFile", filename, bytesBase64);
           
            return true;
        }
        public async ValueTask<bool> Columnchooser(int colCount, string elementID)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("Columnchooser", colCount, elementID);
            return true;
        }

        public async ValueTask scrollTop(string name)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("scrollTop", name);
        }

        public async ValueTask DisposeAsync()
        {
            // If no method was ever called, no import was started, and disposal does nothing
            // rather than triggering an import.
            if (moduleTask.IsValueCreated)
            {
                try
                {
                    var module = await moduleTask.Value;
                    await module.DisposeAsync();
                }
                catch (Exception) { }
            }
        }
    }
}
