/*
 * Wraps a JavaScript module of browser-side helpers: window size, iOS detection, scrolling,
 * clipboard, opening links, saving files and a column chooser. Every call first awaits one lazily
 * imported module shared across the instance, then invokes the export of the same name. Methods
 * that wrap void calls return true once the call completes. A JavaScript error surfaces as an
 * exception instead of false.
 */
using System;
using global::Microsoft.JSInterop;
using System.Threading.Tasks;
using mibetix.shared.ModelsEx;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public class ScreenSizeJSInterop
          : IAsyncDisposable
    {
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            moduleTask = new(() => jsRuntime
                .InvokeAsync<IJSObjectReference>("import",
                "./_content/mibetix.DocDesigner/ScreenSizeJSInterop.js")
                .AsTask());
        }

        /// <summary>
        /// The JS result is deserialized into WindowDimensions, so the returned object's fields
        /// must match that type's properties.
        /// </summary>
        public async ValueTask<WindowDimensions> getWindowSize()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<WindowDimensions>("getWindowSize");
        }

        public async ValueTask<bool> iOS()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<bool>("iOS");
        }

        public async ValueTask scrollTop(string name)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("scrollTop", name);
        }

        /// <summary>
        /// The returned true only means the call completed; no result is read from JavaScript.
        /// </summary>
        public async ValueTask<bool> copyToClipboard(string text)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("copyToClipboard", text);
            return true;
        }

        public async ValueTask<bool> openByteLink(byte[] link, string target)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("openByteLink", link, target);
            return true;
        }

        public async ValueTask<bool> openLink(string link, string target)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("openLink", link, target);
            return true;
        }

        /// <summary>
        /// bytesBase64 must already be Base64 text, because no encoding happens here.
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

        /// <summary>
        /// Disposes the module only if an import was started, ignoring any exception from that
        /// step.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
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
