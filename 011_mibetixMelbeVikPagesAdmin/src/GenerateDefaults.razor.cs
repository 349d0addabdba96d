/*
 * Backs an admin Blazor page whose first render awaits generateLoginData and only then wraps the
 * component in a DotNetObjectReference held in ObjectReference. DisposeOld, DisposeAsync and
 * Dispose each release that same reference when it exists. The public flags all start true, and
 * OkBtn and CancelBtn are built in code with Yes/No content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;

using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Configuration;


using Syncfusion.Blazor.Grids;


using System.Net;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using PhoneNumbers;
using System.Text.Json;
using mibetix.shared;
using System.Net.Http.Headers;

using Syncfusion.Blazor.Spinner;
using static System.Net.WebRequestMethods;


namespace mibetix.MelbeVik.Pages.Admin
{
    public partial class GenerateDefaults: ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Filled from an ancestor cascading value rather than set by a parent attribute.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        public SfButton OkBtn = new SfButton() { Content = "Yes", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "No" };
        public bool CanRenderDetails { get; set; } = true;
        public bool Checked { get; set; } = true;
        public bool DetailsTabRefVis { get; set; } = true;
        public bool CompanySyncTabRefVis { get; set; } = true;
        public bool SpareFieldsTabRefVis { get; set; } = true;
        public bool DocumentsTabRefVis { get; set; } = true;
        public bool RemidersTabRefVis { get; set; } = true;
        public bool NotesTabRefVis { get; set; } = true;
        public bool HistoryTabRefVis { get; set; } = true;
        public bool DetailsTabRefVisO { get; set; } = true;
        public bool PortalSettingsTabRefVisO { get; set; } = true;
        protected override async Task OnInitializedAsync()
        {
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Limits generateLoginData and the reference creation to the first render, so later
            // re-renders neither repeat the call nor leak extra references.
            if (firstRender)
            {

                await generateLoginData();

                // Assigned only after generateLoginData finishes, so if that call throws,
                // ObjectReference stays null.
                ObjectReference = DotNetObjectReference.Create(this);

            }
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }

        }

        /// <summary>
        /// Disposal that happens before the first render has completed finds ObjectReference still
        /// null and does nothing.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }

        }

        public async void Dispose()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
           
        }

    }
}
