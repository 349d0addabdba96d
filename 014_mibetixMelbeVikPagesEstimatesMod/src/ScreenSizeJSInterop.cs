/*
 * Exposes exported functions of a JavaScript module as typed C# calls. The constructor only
 * prepares a lazy dynamic import. The first method call triggers the import, and every later call
 * awaits the same cached task, so the module is loaded at most once per instance. Each method
 * awaits the module and invokes one export by name with its arguments. DisposeAsync releases the
 * module only if it was ever requested.
 */
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages;

public class ScreenSizeJSInterop : IAsyncDisposable
{
    /// <summary>
    /// Lazy runs the import factory once and caches the resulting task. If the import fails, the
    /// faulted task stays cached, so every later call rethrows that same failure instead of
    /// retrying.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public ScreenSizeJSInterop(IJSRuntime jsRuntime)
    {
        // The path points into the _content folder where static assets of this component library
        // are served.
        moduleTask = new Lazy<Task<IJSObjectReference>>(() => jsRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/mibetix.MelbeVik.Pages.EstimatesMods/ScreenSizeJSInterop.js").AsTask());
    }

    public async ValueTask<WindowDimensions> getWindowSize()
    {
        var module = await moduleTask.Value;

        // The JavaScript return value is deserialized into WindowDimensions.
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
    /// The DotNetObjectReference lets the script call back into the given EstimatesCreate instance;
    /// isMobile defaults to false when omitted.
    /// </summary>
    public async ValueTask<string> toggleDictation(string id, DotNetObjectReference<EstimatesCreate> objRef, string language, bool isMobile = false)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("toggleDictation", id, objRef, language, isMobile);
    }

    public async ValueTask enableScroll(string name)
    {
        var module = await moduleTask.Value;
        // The string returned by the script is awaited and discarded, so callers get no value.
        await module.InvokeAsync<string>("enableScroll", name);
    }

    public async ValueTask disableScroll(string name)
    {
        var module = await moduleTask.Value;
        await module.InvokeAsync<string>("disableScroll", name);
    }

    public async ValueTask<string> blackToElementOff(string name)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("blackToElementOff", name);
    }

    public async ValueTask<string> blackToElement(string name)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("blackToElement", name);
    }

    public async ValueTask<string> scrollToElement(string name)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("scrollToElement", name);
    }

    /// <summary>
    /// True only means the call returned. A script error surfaces as a JSException, never as false,
    /// and the same holds for the later bool-returning methods.
    /// </summary>
    public async ValueTask<bool> copyToClipboard(string text)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("copyToClipboard", text);
        return true;
    }

    /// <summary>
    /// The file contents must already be base64-encoded before they are passed in.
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

    public async ValueTask<bool> openRefiner(string username)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("openRefiner", username);
        return true;
    }

    public async ValueTask<bool> startRefiner()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("startRefiner");
        return true;
    }

    public async ValueTask<bool> openRefinerParts(string username)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("openRefinerParts", username);
        return true;
    }

    public async ValueTask<bool> openLink(string link, string target)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("openLink", link, target);
        return true;
    }

    public async ValueTask DisposeAsync()
    {
        // Checking IsValueCreated avoids starting an import just to dispose it when no method was
        // ever called.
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
