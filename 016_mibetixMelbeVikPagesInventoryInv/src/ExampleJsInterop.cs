/*
 * Wraps one JavaScript module for .NET callers. The module is imported on first use, Prompt
 * forwards a message to the module's showPrompt function and returns its string result, and
 * DisposeAsync releases the module.
 */
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace mibetix.MelbeVik.Pages.Inventory
{
    public class ExampleJsInterop : IAsyncDisposable
    {
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public ExampleJsInterop(IJSRuntime jsRuntime)
        {
            // Lazy delays the import until the first Prompt call, and every later call awaits the
            // same task, so the module is imported only once.
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
                "import", "./_content/mibetix.MelbeVik.Pages.Inventory/exampleJsInterop.js").AsTask());
        }

        public async ValueTask<string> Prompt(string message)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("showPrompt", message);
        }

        public async ValueTask DisposeAsync()
        {
            // If the module was never requested, disposal is skipped so that disposing does not
            // start an import.
            if (moduleTask.IsValueCreated)
            {
                // A failed import or a failed module disposal is swallowed, so DisposeAsync does
                // not throw.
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
