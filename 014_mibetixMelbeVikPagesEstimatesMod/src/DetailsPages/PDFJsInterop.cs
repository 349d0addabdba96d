/*
 * Wraps a JavaScript module, imported through the JS runtime, so C# callers can run its prompt,
 * email-HTML and PDF functions and receive a string. The import starts on the first call to any
 * method, and every later call shares it. Each method awaits the import, then forwards its
 * arguments unchanged, in order, to the module function of the same name.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public class PDFJsInterop : IAsyncDisposable
    {
       
        /// <summary>
        /// The Lazy caches the import task, so all callers await one import and its single result,
        /// whether it succeeded or failed.
        /// </summary>
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public PDFJsInterop(IJSRuntime jsRuntime)
        {
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
                "import", "./_content/mibetix.MelbeVik.Pages.EstimatesMods/PDFJsInterop.js").AsTask());
        }

        public async ValueTask<string> Prompt(string message)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("showPrompt", message);
        }

        public async ValueTask<string> generateEmailHTML(string elementName)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("generateEmailHTML", elementName);
        }
        public async ValueTask<string> generatePDF(string elementName,int marginleft,int marginright ,string paperSize, string name)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("generatePDF", elementName, marginleft, marginright, paperSize, name);
        }

        public async ValueTask<string> generatePDFWeb(string elementName, int marginleft, int marginright, string paperSize,string name)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("generatePDFWeb", elementName, marginleft, marginright, paperSize, name);
        }

        public async ValueTask<string> generatePDFEmail(string elementName, int marginleft, int marginright, string paperSize, string name)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("generatePDFEmail", elementName, marginleft, marginright, paperSize, name);
        }

        public async ValueTask DisposeAsync()
        {
            // Skipping this when no method ran avoids importing the module only to dispose of it.
            if (moduleTask.IsValueCreated)
            {
                // Errors from a failed import or from releasing the module are swallowed, so
                // disposal never throws.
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
