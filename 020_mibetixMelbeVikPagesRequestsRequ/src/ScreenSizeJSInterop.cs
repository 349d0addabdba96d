/*
 * Wraps a JavaScript module that reports the browser window size and scrolls to a named element.
 * The module is imported once, on first use, and both calls share it. DisposeAsync releases it
 * only if it was ever imported.
 */
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.ComponentModel.DataAnnotations;
using Excubo.Generators.Grouping;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Json;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using System.Linq.Expressions;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using BlazorTemplater;
using Syncfusion.Blazor;
using Syncfusion.Blazor.RichTextEditor;
using System.Threading.Tasks;
using mibetix.shared.Entities;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Components.Forms;
using mibetix.TakeOffs;
using mibetix.EmailTemplatesMethods;

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages
{
    public class ScreenSizeJSInterop : IAsyncDisposable
    {
        /// <summary>
        /// Lazy runs the import once; later and concurrent callers await the same task.
        /// </summary>
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;
        
        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            // The _content/ path is where a Razor class library's static files are served, so this
            // loads the script shipped with this assembly.
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/mibetix.MelbeVik.Pages.Requests/ScreenSizeJSInterop.js").AsTask());
        }

        public async ValueTask<WindowDimensions> getWindowSize()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<WindowDimensions>("getWindowSize");
        }
        public async ValueTask scrollTop(string name)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("scrollTop", name);
        }

        public async ValueTask DisposeAsync()
        {
            // If the module was never imported there is nothing to release, and checking
            // IsValueCreated avoids starting an import just to dispose it.
            if (moduleTask.IsValueCreated is true)
            {
                // Any failure while awaiting the import or disposing the module is swallowed, so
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
