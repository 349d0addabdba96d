/*
 * Wraps a JavaScript module for PDF and email HTML generation. The module is imported once, on
 * first use. Each method forwards its arguments unchanged to the export of the same name. Every
 * method awaits the shared lazy import before invoking, so callers need no setup call.
 * DisposeAsync releases the module only if it was ever loaded.
 */
using System;
using Microsoft.JSInterop;
using System.Threading.Tasks;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public class PDFJsInterop
          : IAsyncDisposable
    {
        /// <summary>
        /// Holds the single import task. Lazy delays the import until the first method call, and
        /// later calls await the same task. If the import fails, the cached task stays faulted and
        /// rethrows on every call.
        /// </summary>
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public PDFJsInterop(IJSRuntime jsRuntime)
        {
            moduleTask = new(() => jsRuntime
                .InvokeAsync<IJSObjectReference>("import",
                "./_content/mibetix.DocDesigner/PDFJsInterop.js")
                .AsTask());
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

        /// <summary>
        /// Margins and paper size are passed through as given, with no checks on this side. The
        /// string returned comes straight from the JS export.
        /// </summary>
        public async ValueTask<string> generatePDF(string elementName, int marginleft, int marginright, string paperSize, string name)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("generatePDF", elementName, marginleft, marginright, paperSize, name);
        }
        public async ValueTask<string> generatePDFWeb(string elementName, int marginleft, int marginright, string paperSize, string name)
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
            // Skipping this when the value was never created avoids starting an import only to
            // dispose it.
            if (moduleTask.IsValueCreated)
            {
                try
                {
                    var module = await moduleTask.Value;
                    await module.DisposeAsync();
                }
                catch (Exception) {}
            }
        }
    }
}
