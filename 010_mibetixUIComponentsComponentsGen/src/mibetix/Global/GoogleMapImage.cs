using Microsoft.JSInterop;

namespace mibetix.Global;
/// <summary>
/// Wraps the map script: starts and moves the map, and saves the shown area as an image, which the
/// script hands back to the component through its gotImage or errorImage callback.
/// </summary>
public class GoogleMapImage : IAsyncDisposable
{
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public GoogleMapImage(IJSRuntime jsRuntime)
    {
        moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./_content/mibetix.UIComponents/GoogleMapImage.min.js").AsTask());
    }

    /// <summary>
    /// Returns the scale the script reports for the started map.
    /// </summary>
    public async ValueTask<double> startMap(double lat, double lng)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<double>("startMap", lat, lng);
    }

    public async ValueTask moveMap(double lat, double lng)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("moveMap", lat, lng);
    }

    public async ValueTask saveAndClose<T>(DotNetObjectReference<T> objRef, double lat, double lng) where T : class
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("saveAndClose", objRef, lat, lng);
    }

    /// <summary>
    /// As saveAndClose, with the scale in feet.
    /// </summary>
    public async ValueTask saveAndCloseFeet<T>(DotNetObjectReference<T> objRef, double lat, double lng) where T : class
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("saveAndCloseFeet", objRef, lat, lng);
    }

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
