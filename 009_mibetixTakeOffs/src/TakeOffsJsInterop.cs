/*
 * Wraps the take-offs browser module, importing it the first time any method needs it and then
 * calling a JavaScript function of the same or a similar name. Most methods only pass arguments
 * through. The save, delete, page-change and prompt methods return the string the script produces,
 * which the page uses as drawing data. DisposeAsync frees the module only if it was ever imported.
 */
using System.Text.Json;
using Microsoft.JSInterop;
using mibetix.TakeOffs;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Spinner;

namespace mibetix.TakeOffs;

public class TakeOffsJsInterop : IAsyncDisposable
{
    /// <summary>
    /// Lazy makes every method share a single import task. If that import fails, the failed task
    /// stays cached and each later call rethrows the same error.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public TakeOffsJsInterop(IJSRuntime jsRuntime)
    {
        // The path points at the script in the library's static web assets, so it is only fetched
        // when a method first needs the module.
        moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./_content/mibetix.TakeOffs/TakeOffs.min.js").AsTask());
    }
    public async ValueTask setMeasureUnit(string _measureunitarea, string _measureunitlength, string unitsText)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("setMeasureUnit", _measureunitarea.ToString(), _measureunitlength.ToString(),unitsText);
    }
    public async ValueTask setScales(string totalScale)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("setScales", totalScale.ToString());
    }
    /// <summary>
    /// The script receives val first and unitsText second, the reverse of this method's parameter
    /// order.
    /// </summary>
    public async ValueTask setMeasureType(string unitsText, int? val)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("setMeasureType", val, unitsText);
    }
    public async ValueTask startMeasure()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("startMeasure");
    }
    public async ValueTask stopMeasure()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("stopMeasure");
    }
    public async ValueTask startLine()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("startLine");
    }
    public async ValueTask startPoly()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("startPoly");
    }
    public async ValueTask redos()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("redos");
    }
    public async ValueTask undos()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("undos");
    }
    public async ValueTask stopPoly()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("stopPoly");
    }
    public async ValueTask startSquare()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("startSquare");
    }
    public async ValueTask startElipse()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("startElipse");
    }
    public async ValueTask startMarker()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("startMarker");
    }
    public async ValueTask endMarker()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("endMarker");
    }
    public async ValueTask stopSquare()
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("stopSquare");
    }
    /// <summary>
    /// The decimal is passed to the script as a JSON number.
    /// </summary>
    public async ValueTask setDepth(decimal depth)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("setDepth", depth);
    }
    public async ValueTask setAngle(int angle)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("setAngle", angle);
    }
    public async ValueTask setHeight(decimal height)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("setHeight", height);
    }
    public async ValueTask loadDataBack(string data)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("loadDataBack", data);
    } 
    public async ValueTask loadDataBackInsert(string data)
    {
        var module = await moduleTask.Value;
        await module.InvokeVoidAsync("loadDataBackInsert", data);
    }

    /// <summary>
    /// Two empty strings fill the script's second and third arguments; the string the script
    /// returns is discarded.
    /// </summary>
    public async ValueTask startCanvas(string imageURL, DotNetObjectReference<TakeOffPage> _dotnetreference, int? unitofMeasureType, int? unitofMeasureUnit)
    {
        var module = await moduleTask.Value;
        await module.InvokeAsync<string>("startCanvas", imageURL, "", "", _dotnetreference, unitofMeasureType, unitofMeasureUnit);
    }
    /// <summary>
    /// itemName goes in the second argument, with an empty string in the third, followed by the
    /// image size, page number and country ID.
    /// </summary>
    public async ValueTask startCanvasPL(string byteData, DotNetObjectReference<TakeOffPage> _dotnetreference, int? unitofMeasureType, int? unitofMeasureUnit, int _imageWidth, int _imageHeight, int PageN, int _countryID,string itemName)
    {
        var module = await moduleTask.Value;
        await module.InvokeAsync<string>("startCanvasPL",byteData, itemName, "", _dotnetreference, unitofMeasureType, unitofMeasureUnit, _imageWidth, _imageHeight, PageN, _countryID);
    }
    public async ValueTask disposeCanvasPL()
    {
        var module = await moduleTask.Value;
        await module.InvokeAsync<string>("disposeCanvasPL");
    }
    /// <summary>
    /// Returns the script's serialized drawing; TakeOffPage stores saveForApply's result as the
    /// data for the measurements dialog.
    /// </summary>
    public async ValueTask<string> saveAndClose()
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("saveAndClose");
    }
    public async ValueTask<string> saveForApply()
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("saveForApply");   
    }
    public async ValueTask<string> deleteAll()
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("deleteAll");    
    }
    public async ValueTask<string> saveForReopen()
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("saveForReopen");    
    }
    /// <summary>
    /// Returns the string the script produces after the page change, or "-1" if moduleTask is null.
    /// </summary>
    public async ValueTask<string> pageChange()
    {
        if (moduleTask != null)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("pageChange");
        }
        return "-1";
    }
    /// <summary>
    /// Calls the script's showPrompt function with the message and returns its string answer.
    /// </summary>
    public async ValueTask<string> Prompt(string message)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("showPrompt", message);
    }

    /// <summary>
    /// If the module was never imported nothing is loaded here. Any error while disposing it is
    /// swallowed, so disposal never throws.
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
