/*
 * Shows a modal yes/no dialog that asks whether to delete the timesheets in the cascaded
 * selection, and on Yes posts that list to the server's delete endpoint. BuildRenderTree builds
 * the dialog hidden and captures it into DialogObj, so openDialog and both button handlers work
 * only after a first render. On a success status with a true reply, the dialog hides and
 * dialogClosed gets true. On any other reply or exception it stays open and nothing is reported.
 * Both dispose paths clear the cascaded list in place and release the object reference made on
 * first render.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Excubo.Generators.Grouping;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsCore;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Inputs;
using mibetix.UIComponents;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsEx;
using mibetix.Global;
using System.Net.Http;
using System.Text.Json;

namespace mibetix.MelbeVik.Pages.UsersMods.TimesheetPages
{
    [Route("/Work/TimesheetPages/TimesheetsDelete")]
    public class TimesheetsDelete : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Cascaded under the name "selectedConts" and sent as the body of the delete request. A
        /// List is a reference type, so this is the parent's own list object, and clearing it on
        /// disposal empties it for the parent too.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")] private List<Activities_Items_Timesheet> selectedContacts { get; set; }
       
        /// <summary>
        /// Invoked only with true, after a confirmed delete. No, the close icon and failures never
        /// call it, so a parent must not wait for a false.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// Stays null until the first render creates it; DisposeOld, DisposeAsync and Dispose each
        /// release it.
        /// </summary>
        private DotNetObjectReference<TimesheetsDelete>? ObjectReference = null;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree and null before the first render.
        /// </summary>
        private SfDialog? DialogObj;
        public DialogButton OkBtn = new DialogButton() { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton() { Content = "No" };
        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        /// <summary>
        /// Its setToken is awaited before every delete post.
        /// </summary>
        [Inject] private HttpService httpService { get; set; } = default!;
       
        [Inject] private HttpClient _httpClient { get; set; } = default!;
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; } = default;
        /// <summary>
        /// Only shows the already built dialog; DialogObj must have been captured by a render
        /// first.
        /// </summary>
        public async void openDialog()
        {
            await DialogObj!.ShowAsync();
        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ', StringSplitOptions.None)[0]!;
            Yvalue = arg.Value.ToString().Split(' ', StringSplitOptions.None)[1]!;
            StateHasChanged();
        }

        /// <summary>
        /// Runs as async void from the Yes button; if the token call or the post fails, the
        /// exception is caught here and the dialog stays open.
        /// </summary>
        private async void OnOKClick()
        {
            try
            {
                await httpService.setToken();
                // With Preserve, the list is written as an object carrying $id and $values instead
                // of a plain JSON array, so the endpoint must read that form. The same options
                // then read the bool reply.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // The dialog closes and reports success only when the server answers with a
                // success status and a true reply; otherwise it stays open.
                var response = await _httpClient.PostAsJsonAsync($"/DeleteTimesheets", selectedContacts, options);
                // For example, a 200 with body false returns here with the dialog open. A 500
                // returns without reading the body, because the || stops at the first true test.
                if (!response.IsSuccessStatusCode || !await response.Content.ReadFromJsonAsync<bool>(options))
                {
                    return;
                }

                // Hidden before the callback runs, so the parent's handler sees the dialog already
                // closed.
                await DialogObj!.HideAsync();
                dialogClosed.Invoke(true);
            }
            catch (Exception)
            {
                return;
            }
        }
        private void OnCancelClick()
        {
            // Only hides the dialog: no request is sent and dialogClosed is not called.
            DialogObj!.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {

        }
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                // Created once, on the first render only; later renders keep the same reference.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        /// <summary>
        /// Releases the object reference but, unlike the two dispose methods, leaves the cascaded
        /// list untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {

                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Emits a div holding a 250px modal dialog that starts hidden, with a header, a question,
        /// Yes and No buttons and a centred position, followed by a style block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetTimesheetsDelete");
            builder.OpenComponent<SfDialog>(2);
            builder.AddComponentParameter(3, "Width", "250px");
            builder.AddComponentParameter(4, "Visible", false);
            builder.AddComponentParameter(5, "IsModal", true);
            builder.AddComponentParameter(6, "ShowCloseIcon", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(10, "<div style=\"text-align: left;font-weight:350;\">Delete Timesheets</div>");
                }));
                dialogBuilder.AddAttribute(11, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddContent(12, "Are you sure you want to delete the selected Timesheets?");
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(13, "\n        ");
                dialogBuilder.OpenComponent<DialogButtons>(14);
                dialogBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(16);
                    buttonsBuilder.AddComponentParameter(17, "Content", "Yes");
                    buttonsBuilder.AddComponentParameter(18, "IsPrimary", true);
                    // OnOKClick is passed as a plain Action, so this callback completes as soon as
                    // the request starts, not when the delete finishes.
                    buttonsBuilder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOKClick));
                    buttonsBuilder.CloseComponent();
                    buttonsBuilder.AddMarkupContent(20, "\n            ");
                    buttonsBuilder.OpenComponent<DialogButton>(21);
                    buttonsBuilder.AddComponentParameter(22, "Content", "No");
                    buttonsBuilder.AddComponentParameter(23, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(24, "\n        ");
                dialogBuilder.OpenComponent<DialogPositionData>(25);
                // The position is fixed to center on both axes in this render.
                dialogBuilder.AddComponentParameter(26, "X", "center");
                dialogBuilder.AddComponentParameter(27, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // Stores the rendered SfDialog in DialogObj, which every show and hide call in this
            // class goes through.
            builder.AddComponentReferenceCapture(28, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(29, "\n\n");
            // A style element placed in the page applies to the whole document, so the html and
            // body rules here affect the full page while this component is shown.
            builder.AddMarkupContent(30, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassTimeSDel {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Does the same cleanup as Dispose and returns an already completed task, as nothing here
        /// is awaited.
        /// </summary>
        public ValueTask DisposeAsync()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            return ValueTask.CompletedTask;
        }

        /// <summary>
        /// Clears the shared selection list in place and disposes the object reference if one was
        /// made.
        /// </summary>
        public void Dispose()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }

}
