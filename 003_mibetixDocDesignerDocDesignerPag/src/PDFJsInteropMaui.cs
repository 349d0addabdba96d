/*
 * Wraps a separate JavaScript module loaded from the PDFQuoteTemplates content path. It exposes
 * email HTML and PDF generation calls, including a generatePDFWebMAUI export. It uses one lazy
 * import shared by all calls, and it disposes the module only if it was loaded.
 */
using System;
using Microsoft.JSInterop;
using System.Threading.Tasks;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public class PDFJsInteropMaui
          : IAsyncDisposable
    {
        /// <summary>
        /// Created on first access of Value. Every method awaits this one task, so the module is
        /// imported at most once per instance.
        /// </summary>
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public PDFJsInteropMaui(IJSRuntime jsRuntime)
        {
            moduleTask = new(() => jsRuntime
                .InvokeAsync<IJSObjectReference>("import",
                "./_content/mibetix.PDFQuoteTemplates/templateJsInterop.js")
                .AsTask());
        }

        public async ValueTask<string> generateEmailHTML(string elementName)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("generateEmailHTML", elementName);
        }

        public async ValueTask<string> generatePDFEmail(string elementName, int marginleft, int marginright, string paperSize, string name)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("generatePDFEmail", elementName, marginleft, marginright, paperSize, name);
        }
        public async ValueTask<string> generatePDFWebMAUI(string elementName, int marginleft, int marginright, string paperSize, string name)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("generatePDFWebMAUI", elementName, marginleft, marginright, paperSize, name);
        }
        public async ValueTask DisposeAsync()
        {
            if (moduleTask.IsValueCreated)
            {
                // Errors from awaiting the import or disposing the module are caught and dropped,
                // so DisposeAsync does not throw.
                try
                {
                    var module = await moduleTask.Value;
                    await module.DisposeAsync();
                }
                catch (Exception) { }
            }
        }
    }
}
