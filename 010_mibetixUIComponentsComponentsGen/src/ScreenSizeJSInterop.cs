/*
 * Wraps a JavaScript module for browser tasks such as window size, dictation, scrolling, device
 * detection, clipboard, links, tooltips and file saving. The module is imported once, lazily, on
 * the first call to any method. Every later call awaits the same cached task and reuses that
 * module reference. DisposeAsync releases the module only if it was ever imported.
 */
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.UIComponents;
public class ScreenSizeJSInterop : IAsyncDisposable
{
    /// <summary>
    /// Lazy makes the import run once; every method awaits this same task, so concurrent first
    /// calls share a single import.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public ScreenSizeJSInterop(IJSRuntime jsRuntime)
    {
        // The path points to the script served from this library's static content.
        moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./_content/mibetix.UIComponents/ScreenSizeJSInterop.js").AsTask());
    }

    public async ValueTask<WindowDimensions> getWindowSize()
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<WindowDimensions>("getWindowSize");
    }

    /// <summary>
    /// Five overloads differ only in the component type held by objRef. Each passes the same
    /// arguments to the same JS function, so script code can call back into whichever component
    /// started dictation.
    /// </summary>
    public async ValueTask<string> toggleDictation(string id, DotNetObjectReference<AddressLookup> objRef, string language, bool isMobile = false)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("toggleDictation", id, objRef, language, isMobile);
    }

    public async ValueTask<string> toggleDictation(string id, DotNetObjectReference<AIMaterialsPre> objRef, string language, bool isMobile = false)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("toggleDictation", id, objRef, language, isMobile);
    }

    public async ValueTask<string> toggleDictation(string id, DotNetObjectReference<AIMaterialsCore> objRef, string language, bool isMobile = false)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("toggleDictation", id, objRef, language, isMobile);
    }

    public async ValueTask<string> toggleDictation(string id, DotNetObjectReference<AITrades> objRef, string language, bool isMobile = false)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("toggleDictation", id, objRef, language, isMobile);
    }

    public async ValueTask<string> toggleDictation(string id, DotNetObjectReference<StockDropDownListField> objRef, string language, bool isMobile = false)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("toggleDictation", id, objRef, language, isMobile);
    }

    /// <summary>
    /// The string result is requested but discarded, so callers only await completion.
    /// </summary>
    public async ValueTask enableScroll(string name)
    {
        var module = await moduleTask.Value;
        await module.InvokeAsync<string>("enableScroll", name);
    }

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

    /// <summary>
    /// Returns true once the JS call completes without throwing; no result comes back from the
    /// script.
    /// </summary>
    public async ValueTask<bool> copyToClipboard(string text)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("copyToClipboard", new object[] { text });
        return true;
    }

    public async ValueTask<bool> openLink(string link, string target)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("openLink", new object[] { link, target });
        return true;
    }

    /// <summary>
    /// Forwards the Syncfusion tooltip event arguments, serialized to JSON, to the script's Open
    /// handler.
    /// </summary>
    public async ValueTask Open(TooltipEventArgs target)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("Open", new object[] { target });
    }

    public async ValueTask Opened(TooltipEventArgs target)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("Opened", new object[] { target });
    }

    public async ValueTask<bool> setToolTipInSF()
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<bool>("setToolTipInSF");
    }

    public async ValueTask scrollTop(string name)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("scrollTop", new object[] { name });
    }

    public async ValueTask<bool> guideTargetExists(string target)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<bool>("guideTargetExists", new object[] { target });
    }

    /// <summary>
    /// The file content travels as a Base64 string, since interop passes it as JSON.
    /// </summary>
    public async ValueTask<bool> saveAsFile(string filename, string bytesBase64)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("saveAsFile", new object[] { filename, bytesBase64 });
        return true;
    }

    /// <summary>
    /// Skips disposal when no method was ever called, which avoids importing the module just to
    /// release it.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (moduleTask.IsValueCreated)
        {
            // Exceptions are swallowed because the JS side may already be gone when disposal runs,
            // for example after the circuit disconnects.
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
