/*
 * Lets this page report changes back to its parent component through Blazor parameters and
 * callbacks. The page must call the notify methods itself after changing miniFormatData or
 * PageData, or the parent never hears of it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using SfButton = Syncfusion.Blazor.Buttons.SfButton;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging.Abstractions;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public partial class JobsPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Parameter]
        public MiniFormatData miniFormatData { get; set; } = new MiniFormatData();

        [Parameter]
        public EventCallback<MiniFormatData> miniFormatDataChanged { get; set; }

        private async Task miniFormatDataNotifyChanged()
        {
            // Invoke the EventCallback to notify changes
            await miniFormatDataChanged.InvokeAsync(miniFormatData);
        }

        [Parameter] public EventCallback<object> JobDataChanged { get; set; }
        /// <summary>
        /// If the parent set no handler, the default EventCallback makes this call do nothing.
        /// </summary>
        public async Task NotifyJobDataChanged()
        {
            await JobDataChanged.InvokeAsync(PageData);
        }
        /// <summary>
        /// This callback carries no value.
        /// </summary>
        [Parameter]
        public EventCallback pongoRefresh {  get; set; }
    }
}
