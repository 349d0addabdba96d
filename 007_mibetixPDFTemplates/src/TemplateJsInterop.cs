using Microsoft.JSInterop;

namespace mibetix.PDFTemplates
{
    // This class wraps JavaScript functionality in a .NET class for easy consumption.
    // The associated JavaScript module is loaded on demand when first needed.

    /// <summary>
    /// TemplateJsInterop is a class that wraps the templates' JavaScript interop.
    /// </summary>
    public class TemplateJsInterop : IAsyncDisposable
    {
        /// <summary>
        /// Lazy makes the module import start once, on first use. Every wrapper method then awaits
        /// the same task, so concurrent first calls share one import.
        /// </summary>
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        /// <summary>
        /// The constructor takes an instance of IJSRuntime and initializes the moduleTask field.
        /// </summary>
        /// <param name="jsRuntime">The parameter `jsRuntime` is an instance of the `IJSRuntime` interface. It represents the JavaScript runtime environment in which the .NET code is running.</param>
        public TemplateJsInterop(IJSRuntime jsRuntime)
        {
            // The path points at the static web assets of the mibetix.PDFTemplates library.
            // Nothing is loaded until moduleTask.Value is first read.
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
                "import", "./_content/mibetix.PDFTemplates/templateJsInterop.js").AsTask());
        }
        /// <summary>
        /// Prompt method calls the JavaScript function showPrompt with the provided message parameter.
        /// </summary>
        /// <param name="message">A string representing the message to be displayed in the prompt.</param>
        /// <returns>
        /// The method is returning a `ValueTask<string>`.
        /// </returns>
        public async ValueTask<string> Prompt(string message)
        {
            // The first await waits for the module import, the second for the JS function's
            // result.
            return await (await moduleTask.Value).InvokeAsync<string>("showPrompt", message);
        }

        /// <summary>
        /// Change Background.
        /// </summary>
        /// <param name="color"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public async ValueTask<string> changeBackgroundEmail(string color, string name)
        {
            return await (await moduleTask.Value).InvokeAsync<string>("changeBackgroundEmail", color , name);
        }

        /// <summary>
        /// Change Color.
        /// </summary>
        /// <param name="color"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public async ValueTask<string> changeColor(string color, string name)
        {
            return await (await moduleTask.Value).InvokeAsync<string>("changeColor", color, name);
        }

        /// <summary>
        /// Scroll to top.
        /// </summary>
        /// <returns></returns>
        public async ValueTask<string> scrollTop()
        {
            return await (await moduleTask.Value).InvokeAsync<string>("scrollTop");
        }

        /// <summary>
        /// Change Font.
        /// </summary>
        /// <param name="fontn"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public async ValueTask<string> changeFont(string fontn, string name)
        {
            return await (await moduleTask.Value).InvokeAsync<string>("changeFont", fontn, name);
        }

        /// <summary>
        /// Change loading.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public async ValueTask<string> loadingDesigner( string name)
        {
            return await (await moduleTask.Value).InvokeAsync<string>("loadingDesigner", name);
        }
        /// <summary>
        /// Finish loading.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public async ValueTask<string> loadingDesignerFinish(string name)
        {
            return await (await moduleTask.Value).InvokeAsync<string>("loadingDesignerFinish", name);
        }

        /// <summary>
        /// Change Font Size.
        /// </summary>
        /// <param name="fonts"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public async ValueTask<string> changeFontSize(int fonts,string name)
        {
            // The size is sent as a CSS pixel length, so 24 becomes "24px".
            return await (await moduleTask.Value).InvokeAsync<string>("changeFontSize", fonts.ToString()+"px", name);
        }
        /// <summary>
        /// Change Background.
        /// </summary>
        /// <param name="color"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public async ValueTask<string> changeBackground(string color, string name)
        {
            return await (await moduleTask.Value).InvokeAsync<string>("changeBackground", color, name);
        }
        /// <summary>
        /// The DisposeAsync method releases the resources used by the JSObjectReference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // If no call ever touched the module, there is nothing to release. Reading Value here
            // would start an import only to dispose it.
            if (moduleTask.IsValueCreated)
            {
                // Any failure while getting or disposing the module is ignored, for example a
                // failed import or a JS connection that has gone. This makes disposal never throw.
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
}
