/*
 * Imports a JavaScript module on first use and forwards calls to it: one reads the window
 * dimensions, the other runs a column chooser for a column count and element id. All calls share
 * the one import through the Lazy task.
 */
using Microsoft.JSInterop;
using mibetix.shared.Models;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.AdminForms;

public class ScreenSizeJSInterop : IAsyncDisposable
{
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public ScreenSizeJSInterop(IJSRuntime jsRuntime)
    {
        moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./_content/mibetix.MelbeVik.Pages.AdminForms/ScreenSizeJSInterop.js").AsTask());
    }

    public async ValueTask<WindowDimensions> getWindowSize()
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<WindowDimensions>("getWindowSize");
    }

    public async ValueTask<bool> Columnchooser(int colCount, string elementID)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("Columnchooser", colCount, elementID);
        return true;
    }

    public async ValueTask DisposeAsync()
    {
        // Checking IsValueCreated avoids starting an import only to dispose it; errors while
        // disposing are swallowed.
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
