/*
 * Shows a modal yes/no confirmation for deleting jobs and sends the delete request to the server.
 * A caller first calls openDialog with the selected jobs, header and body text, and optionally a
 * single job, and the dialog then waits for the user. Yes sends either that single job to
 * /DeleteJob or the selected list to /DeleteJobs, hides the dialog and hands the returned items to
 * the dialogClosed parameter; No only hides it. The component keeps the last selection and job
 * between calls and releases its .NET object reference on disposal.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;

using System.Net.Http;
using System.Net.Http.Json;

using Blazored.LocalStorage;

using mibetix.Global;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using static mibetix.MelbeVik.Pages.Work.JobsPages.JobsBase;
using System.Text.Json;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Microsoft.AspNetCore.Components.Authorization;
using System.Threading;
using System.Security.Principal;
using System.Threading.Tasks;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    [Route("/Work/JobsPages/JobsDeletes")]
    public partial class JobsDeletes : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render only; Dispose, DisposeAsync and DisposeOld each release it.
        /// </summary>
        private DotNetObjectReference<JobsDeletes> ObjectReference;

        private AlertDialog AlertDialogs;

        private SfSpinner SpinnerObj;
        /// <summary>
        /// Captured from the rendered SfDialog; openDialog and both click handlers call through it,
        /// so the component must have rendered before they run or they meet null.
        /// </summary>
        private SfDialog DialogObj;

        /// <summary>
        /// Read by the header and content fragments on each render, which is why openDialog sets
        /// them before showing the dialog.
        /// </summary>
        public string headerText = "";
        public string contentText = "";

        private string target { get; set; } = "#containerTT";

        [Parameter]
        public Action<List<Activities_Items>> dialogClosed { get; set; }

        public DialogButton OkBtn = new DialogButton
        { Content = "Yes", IsPrimary = true };

        public DialogButton CancelBtn = new DialogButton
        { Content = "No" };

        /// <summary>
        /// Stores the selection and optional job, then fills the texts: an empty header becomes
        /// "Delete Jobs" and an empty body stays empty. For example openDialog(list, "", "Remove 3
        /// jobs?") shows the header "Delete Jobs" with that body. A null header is not equal to "",
        /// so it is kept as null. Being async void, the caller cannot await the dialog appearing.
        /// </summary>
        public async void openDialog(List<JobSDEntity> _selectedContacts, string _headerText,
            string _contentText, Activities_Items job = null)
        {
            selectedContacts = _selectedContacts;

            // A non-null job selects the single-delete path in OnOKClick; omitting it resets the
            // field to null so an earlier job does not carry over to a list delete.
            JobID = job;


            if (_headerText != "")
            {
                headerText = _headerText;
            }
            else
            {
                headerText = "Delete Jobs";
            }
            if (_contentText != "")
            {
                contentText = _contentText;
            }
            else
            {
                contentText = "";
            }

            await DialogObj.ShowAsync();
        }

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }


        /// <summary>
        /// Holds the whole Activities_Items sent as the body of /DeleteJob; null means OnOKClick
        /// uses the list path instead.
        /// </summary>
        public Activities_Items JobID;

        public bool createNewProject { get; set; } = false;
        public bool cloneJobStatus { get; set; } = false;
        public bool cloneOrderNumber { get; set; } = false;
        public bool cloneSkillset { get; set; } = false;
        public bool clonefutherWork { get; set; } = false;
        public bool cloneTimesheets { get; set; } = false;

        private CloneJobQuoteSettings cloneJobSettings = new CloneJobQuoteSettings();


        public string Xvalue = "center";
        public string Yvalue = "center";
        /// <summary>
        /// Expects two space-separated words such as "left top": the first becomes Xvalue and the
        /// second Yvalue, then the component re-renders. A value with no space has no second word,
        /// so the indexing throws.
        /// </summary>
        void OnChangeHandler(ChangeArgs<string> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        private bool isCloning;

        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }

        /// <summary>
        /// Chooses the request by JobID: a job sends PUT /DeleteJob with that job, otherwise PUT
        /// /DeleteJobs with the stored selection. Both paths set the token first, use the same
        /// serializer options, and hide the dialog whether or not the request succeeds.
        /// </summary>
        async void OnOKClick()
        {
            if (JobID != null)
            {
                await httpService.setToken();
                // A default token can never be cancelled, so the request runs until the
                // HttpClient's own timeout.
                CancellationToken cancellationToken = new CancellationToken();

                // ReferenceHandler.Preserve writes and reads $id and $ref metadata, so the server
                // must use the same format; case-sensitive matching means JSON property names must
                // match the C# names exactly.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128 // Set the maximum depth as per your requirements
                };

                // On an error status the dialog closes without calling dialogClosed; a successful
                // body is parsed and can still yield null here.
                HttpResponseMessage response = await _httpClient.PutAsJsonAsync<Activities_Items>("/DeleteJob", JobID,
                options, cancellationToken);
                if (!response.IsSuccessStatusCode)
                {
                    await DialogObj.HideAsync();
                    return;
                }
                // The single result is wrapped in a one-item list so dialogClosed receives the
                // same shape on both paths; a null result becomes a list holding one null.
                Activities_Items? done = await response.Content.ReadFromJsonAsync<Activities_Items>(options);
                await DialogObj.HideAsync();

                List<Activities_Items> activities_Items = new List<Activities_Items>();
                activities_Items.Add(done);

                dialogClosed(activities_Items);
            }
            else
            {
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128 // Set the maximum depth as per your requirements
                };

                // Sends the whole selection in one request; the response is read back as a list of
                // items for the parent.
                HttpResponseMessage response = await _httpClient.PutAsJsonAsync<List<JobSDEntity>>("/DeleteJobs", selectedContacts,
                options, cancellationToken);
                if (!response.IsSuccessStatusCode)
                {
                    await DialogObj.HideAsync();
                    return;
                }
                List<Activities_Items>? done = await response.Content.ReadFromJsonAsync<List<Activities_Items>>(options);
                await DialogObj.HideAsync();

                // The ! operator performs no check, so a null body still reaches dialogClosed as
                // null.
                dialogClosed(done!);
            }
        }
        /// <summary>
        /// Hides the dialog without any request and without calling dialogClosed.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }


        protected override async Task OnInitializedAsync()
        {
        }

        List<JobSDEntity> selectedContacts { get; set; }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Made once on the first render, so later renders do not create extra references.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        /// <summary>
        /// Renders a modal dialog that starts hidden inside the targetJobsDeel div; it appears only
        /// when openDialog calls ShowAsync. The spinner is nested in the dialog and captured into
        /// SpinnerObj.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetJobsDeel");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Width", "250px");
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "IsModal", true);
            builder.AddAttribute(6, "ShowCloseIcon", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<SfSpinner>(8);
                dialog.AddAttribute(9, "Size", "80");
                dialog.AddAttribute(10, "ChildContent", (RenderFragment)(spinner =>
                {
                    spinner.OpenComponent<SpinnerTemplates>(11);
                    spinner.AddAttribute(12, "Template", (RenderFragment)(template =>
                    {
                        // CubeLoader is emitted as a plain element name, not as a component.
                        template.OpenElement(13, "CubeLoader");
                        template.CloseElement();
                    }));
                    spinner.CloseComponent();
                }));
                dialog.AddComponentReferenceCapture(14, value => SpinnerObj = (SfSpinner)value);
                dialog.CloseComponent();

                dialog.OpenComponent<DialogTemplates>(16);
                dialog.AddAttribute(17, "Header", (RenderFragment)(header =>
                {
                    header.OpenElement(18, "div");
                    header.AddAttribute(19, "style", "text-align: left;font-weight:350;");
                    // headerText and contentText are read when the fragment runs, so values set by
                    // openDialog before ShowAsync appear in that showing.
                    header.AddContent(20, headerText);
                    header.CloseElement();
                }));
                dialog.AddAttribute(21, "Content", (RenderFragment)(content => content.AddContent(22, contentText)));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogButtons>(24);
                dialog.AddAttribute(25, "ChildContent", (RenderFragment)(buttons =>
                {
                    // Yes runs OnOKClick and No runs OnCancelClick; the close icon closes the
                    // dialog without running either.
                    buttons.OpenComponent<DialogButton>(26);
                    buttons.AddAttribute(27, "Content", "Yes");
                    buttons.AddAttribute(28, "IsPrimary", true);
                    buttons.AddAttribute(29, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOKClick));
                    buttons.CloseComponent();
                    buttons.OpenComponent<DialogButton>(31);
                    buttons.AddAttribute(32, "Content", "No");
                    buttons.AddAttribute(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();

                // Both axes are fixed at centre here.
                dialog.OpenComponent<DialogPositionData>(35);
                dialog.AddAttribute(36, "X", "center");
                dialog.AddAttribute(37, "Y", "center");
                dialog.CloseComponent();
            }));
            // DialogObj is set once the dialog has rendered; before that openDialog and the
            // handlers would find it null.
            builder.AddComponentReferenceCapture(38, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            // A style element in the page applies document-wide, so these rules restyle html and
            // body for the whole page, not only this dialog.
            builder.AddMarkupContent(40, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    DialogClassJobsDel2 {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Clears the stored selection and releases the object reference. The list cleared is the
        /// same object the caller passed to openDialog, so the caller's list is emptied too.
        /// </summary>
        public async void Dispose()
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

        //Dispose API Async 
        public async ValueTask DisposeAsync() 
        {
            // Same steps as Dispose, for code that disposes the component asynchronously.
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Releases only the object reference and leaves the selection list untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public bool Checked { get; set; } = true;
        public bool cloneJobType { get; set; } = true;
        public bool cloneChargability { get; set; } = true;
        public bool cloneTimeUserAss { get; set; } = true;
        public bool cloneOtherUsers { get; set; } = true;
        public bool cloneWork { get; set; } = true;
        public bool cloneAsset { get; set; } = true;
        public bool clonePartsCharge { get; set; } = true;

    }


}
