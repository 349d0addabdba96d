/*
 * Wraps a browser JavaScript module that covers window size, opening links, cookies, LogRocket
 * user identification and Tidio chat. The module is imported once, on the first call to any
 * method, through a shared lazy task. Each method awaits that task and then invokes one JS
 * function. DisposeAsync releases the module only if the import was started.
 */
using Microsoft.JSInterop;

namespace mibetix.NorsaVan;

public class ScreenSizeJSInteropMain : IAsyncDisposable
{
    /// <summary>
    /// The Task is cached, so a failed import stays failed for every later call.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public ScreenSizeJSInteropMain(IJSRuntime jsRuntime)
    {
        // AsTask turns the ValueTask into a Task, because the shared result may be awaited by many
        // callers and a ValueTask must not be awaited more than once.
        moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./ScreenSizeJSInterop.js").AsTask());
    }

    public async ValueTask<mibetix.shared.ModelsEx.WindowDimensions> getWindowSize()
    {
        var module = await moduleTask.Value;
        // The JS return value is deserialized as JSON, so its field names must map onto the
        // WindowDimensions properties.
        return await module.InvokeAsync<mibetix.shared.ModelsEx.WindowDimensions>("getWindowSize");
    }


    public async ValueTask<bool> openLink(string link, string target)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("openLink", link, target); ;
        // Returns true once the JS call completes. A JS error throws an exception instead of
        // returning false.
        return true;
    }

    public async ValueTask<bool> logRocketIdent(string userID, string username, string email, string subscribed, string Industry, string Phone)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("logRocketIdent", userID, username, email, subscribed, Industry, Phone); ;
        return true;
    }

    public async ValueTask<string> getCookie(string key)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("getCookie", key);
    }
    public async ValueTask<bool> setCookie(string value)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("setCookie", value);
        return true;
    }

    public async ValueTask<bool> loadChatTidio(string userID, string username, string email, string subscribed, string Phone)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("loadChatTidio", userID, username, email, subscribed, Phone);
        return true;
    }

    public async ValueTask<bool> loadStartChatTidio(string userID, string username, string email, string subscribed, string Phone)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("loadStartChatTidio", userID, username, email, subscribed, Phone);
        return true;
    }

    public async ValueTask<bool> openChat()
    {
        var module = await moduleTask.Value;
        // This calls the JS function startChatTidio, not a function named openChat.
        await module.InvokeVoidAsync("startChatTidio");
        return true;
    }

    public async ValueTask DisposeAsync()
    {
        // Skips disposal when no method ever ran, so an import is never triggered just to release
        // it.
        if (moduleTask.IsValueCreated)
        {
            try
            {
                // Awaiting inside the try also absorbs a failed import.
                var module = await moduleTask.Value;
                await module.DisposeAsync();
            }
            catch (Exception)
            {
                // Best-effort cleanup: ignore disposal errors.
            }
        }
    }
}
