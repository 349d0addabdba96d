/*
 * Wraps a single browser script call so components can ask the user for text.
 */
using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace mibetix.Administration
{
    public class ExampleJsInterop
    {
        public static ValueTask<string> Prompt(IJSRuntime jsRuntime, string message)
        {
            // The awaited result is whatever string the script resolves with.
            return jsRuntime.InvokeAsync<string>("exampleJsFunctions.showPrompt", message);
        }
    }
}
