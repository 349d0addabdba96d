// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace Tewr.Blazor.FileReader
{
    /// <summary>Calls the functions that wwwroot/fileReader.js puts on window.TewrFileReader.</summary>
    internal class FileReaderJsInterop
    {
        internal const string ScriptPath = "./_content/Tewr.Blazor.FileReader/fileReader.js";
        private const string ScriptObject = "TewrFileReader.";

        private readonly IJSRuntime jsRuntime;
        private readonly FileReaderServiceOptions options;
        private Task scriptLoaded;

        public FileReaderJsInterop(IJSRuntime jsRuntime, FileReaderServiceOptions options)
        {
            this.jsRuntime = jsRuntime;
            this.options = options;
        }

        public async Task InvokeVoidAsync(string function, params object[] args)
        {
            await EnsureScriptAsync();
            await jsRuntime.InvokeVoidAsync(ScriptObject + function, args);
        }

        public async Task<T> InvokeAsync<T>(string function, params object[] args)
        {
            await EnsureScriptAsync();
            return await jsRuntime.InvokeAsync<T>(ScriptObject + function, args);
        }

        private async Task EnsureScriptAsync()
        {
            if (!options.InitializeOnFirstCall)
            {
                return;
            }
            scriptLoaded ??= jsRuntime.InvokeAsync<IJSObjectReference>("import", ScriptPath).AsTask();
            try
            {
                await scriptLoaded;
            }
            catch
            {
                // A failed import is tried again by the next call.
                scriptLoaded = null;
                throw;
            }
        }
    }
}
