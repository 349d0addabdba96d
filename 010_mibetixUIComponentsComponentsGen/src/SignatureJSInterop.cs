/*
 * Wraps the signature-canvas JavaScript module. It loads the module lazily on first use and reuses
 * one cached reference for canvas setup, clearing, loading saved data, saving and prompts. The
 * reference is disposed only if it was created.
 */
using Microsoft.JSInterop;

namespace mibetix.UIComponents;
public class SignatureJSInterop : IAsyncDisposable
{
    /// <summary>
    /// Shared by every method; the module is imported on the first call and the same reference is
    /// reused afterward.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public SignatureJSInterop(IJSRuntime jsRuntime)
    {
        moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./_content/mibetix.UIComponents/SignatureJS.min.js").AsTask());
    }

    public async ValueTask enableScroll(string name)
    {
        var module = await moduleTask.Value;
        await module.InvokeAsync<string>("enableScroll", name);
    }

    public async ValueTask loadDataBack(string data)
    {
        var module = await moduleTask.Value;
        // The explicit array makes data reach the script as exactly one argument, even when it is
        // null.
        await module.InvokeVoidAsync("loadDataBack", new object?[] { data });
    }

    public async ValueTask clearCanvas()
    {
        var module = await moduleTask!.Value;
        await module.InvokeVoidAsync("clearCanvas");
    }

    /// <summary>
    /// Dimensions are sent as pixel integers to size the drawing canvas.
    /// </summary>
    public async ValueTask startCanvasPL(int _imageWidth, int _imageHeight)
    {
        var module = await moduleTask!.Value;
        await module.InvokeAsync<string>("startCanvasPL", _imageWidth, _imageHeight);
    }

    public async ValueTask disposeCanvasPL()
    {
        var module = await moduleTask!.Value;
        await module.InvokeAsync<string>("disposeCanvasPL");
    }

    /// <summary>
    /// Returns whatever string the script produces when saving the signature.
    /// </summary>
    public async ValueTask<string> saveAndClose()
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("saveAndClose");
    }

    /// <summary>
    /// The .NET name Prompt maps to the script function showPrompt.
    /// </summary>
    public async ValueTask<string> Prompt(string message)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("showPrompt", new object?[] { message });
    }

    /// <summary>
    /// Disposes only an imported module and ignores failures during teardown.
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
            catch (Exception)
            {
            }
        }
    }
}
