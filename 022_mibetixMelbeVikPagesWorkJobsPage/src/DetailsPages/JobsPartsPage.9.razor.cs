using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using mibetix.Administration.Messages;
using mibetix.Global;
using mibetix.Global.Services;
using mibetix.shared;
using mibetix.shared.Interface;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsWork;
using mibetix.UIComponents.Components.Crud;
using mibetix.MelbeVik.Pages.Work.BulkActionForm;
using mibetix.MelbeVik.Pages.Work.JobsPages.ModelAdjustment;
using mibetix.MelbeVik.Pages.Work.JobsPages.QuickPages;
using mibetix.MelbeVik.Pages.Work.JobsPages.QuotePages.SinglePages;
using static mibetix.shared.BusinessConstants;
using static mibetix.shared.ModelsEx.Common;
using static mibetix.shared.ModelsWork.BulkActions;
using SfButton = Syncfusion.Blazor.Buttons.SfButton;
using TabSelectEventArgs = Syncfusion.Blazor.Navigations.TabSelectEventArgs;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.SpecificDialogs;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging.Abstractions;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    [Route("/Work/JobsPages/JobsPartsPage")]
    public partial class JobsPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Parameter]
        public MiniFormatData miniFormatData { get; set; } = new MiniFormatData();

        [Parameter]
        public EventCallback<MiniFormatData> miniFormatDataChanged { get; set; }

        /// <summary>
        /// Call after changing miniFormatData so the parent's bound copy is updated; with no parent
        /// handler the call just completes.
        /// </summary>
        private async Task miniFormatDataNotifyChanged()
        {
            // Invoke the EventCallback to notify changes
            await miniFormatDataChanged.InvokeAsync(miniFormatData);
        }

        /// <summary>
        /// The payload is typed as object, so the receiver must cast it back to pageData's type.
        /// </summary>
        [Parameter] public EventCallback<object> JobDataChanged { get; set; }
        public async Task NotifyJobDataChanged()
        {
            await JobDataChanged.InvokeAsync(pageData);
        }
        /// <summary>
        /// Takes no argument; only the parent's handler determines what it does.
        /// </summary>
        [Parameter]
        public EventCallback pongoRefresh {  get; set; }
    }
}
