/*
 * Forwards styling and designer calls from .NET to functions of one JavaScript module. Each method
 * awaits the module import, invokes the function of the same name with its arguments, and returns
 * the string result.
 */
using Microsoft.JSInterop;

namespace mibetix.PDFQuoteTemplates;

// Wraps the template JavaScript module; the module is loaded on demand when first needed.

public class TemplateJsInterop : IAsyncDisposable
{
    /// <summary>
    /// The import starts on the first Value access, and every later call awaits that same task, so
    /// the module loads once per wrapper instance.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public TemplateJsInterop(IJSRuntime jsRuntime)
    {
        moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./_content/mibetix.PDFQuoteTemplates/templateJsInterop.js").AsTask());
    }

    public async ValueTask<string> Prompt(string message)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("showPrompt", message);
    }
    public async ValueTask<string> changeColor(string color, string name)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("changeColor", color, name);
    }
    public async ValueTask<string> scrollTop()
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("scrollTop");
    }
    public async ValueTask<string> changeFont(string fontn, string name)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("changeFont", fontn, name);
    }
    public async ValueTask<string> loadingDesigner(string name)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("loadingDesigner", name);
    }
    public async ValueTask<string> loadingDesignerFinish(string name)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("loadingDesignerFinish", name);
    }
    public async ValueTask<string> changeFontSize(int fonts, string name)
    {
        var module = await moduleTask.Value;
        // The size gets "px" appended, so 24 is sent as "24px".
        return await module.InvokeAsync<string>("changeFontSize", fonts.ToString()+"px", name);
    }
    public async ValueTask<string> changeBackgroundEmail(string color, string name)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("changeBackgroundEmail", color, name);
    }
    public async ValueTask<string> changeBackground(string color, string name)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("changeBackground", color, name);
    }
    public async ValueTask DisposeAsync()
    {
        // If no method was ever called, the module was never imported and there is nothing to
        // release; any exception thrown while disposing the module is caught and ignored.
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
