/*
 * Reads the browser window's dimensions by calling a JavaScript module that is imported only on
 * the first size request and then shared by later calls, while disposal releases that module only
 * if it was loaded.
 */
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Importer;

public class ScreenSizeJSInterop : IAsyncDisposable
{
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public ScreenSizeJSInterop(IJSRuntime jsRuntime)
    {
        moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./_content/mibetix.MelbeVik.Pages.Importer/ScreenSizeJSInterop.js").AsTask());

    }

    public async ValueTask<WindowDimensions> getWindowSize()
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<WindowDimensions>("getWindowSize");

    }

   

    public async ValueTask DisposeAsync()
    {
        // Checking first means disposing never starts an import that no call needed.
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
