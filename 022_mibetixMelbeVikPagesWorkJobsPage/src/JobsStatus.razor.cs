/*
 * Bulk-sets three status flags (complete, reviewed, pencilled) on a list of jobs from a modal
 * dialog and saves them to the server. A parent calls openDialog with the selected items, which
 * stores that list and shows the dialog, whose three checkboxes bind two-way to isComplete,
 * isReviewed and isPencilled. Pressing Yes runs OnOKClick, which sends the list and flags in one
 * PUT and, only when the server accepts and answers true, hides the dialog and hands the same list
 * to dialogClosed. The render tree is built by hand with fixed sequence numbers, and disposal
 * clears the stored list and releases the DotNetObjectReference made on first render.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;

using Blazored.LocalStorage;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System.Text.Json;
using System.Text.Json.Serialization;

using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared;
using Syncfusion.Blazor.Grids;
using System.Web;
using Syncfusion.Blazor.Spinner;
using MatBlazor;
using Syncfusion.Blazor.Popups;
using System.IO;
using System.ComponentModel.DataAnnotations;
using mibetix.MelbeVik.TimeSheetCard;
using static mibetix.MelbeVik.Pages.Work.JobsPages.JobsList;
using mibetix.Global;
using System.Security.Cryptography;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

namespace mibetix.MelbeVik.Pages.Work.JobsPages

{
    [Route("/Work/JobsPages/JobsStatus")]
    public class JobsStatus : ComponentBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Null until the first render creates it, which is why every disposal path checks it
        /// before disposing.
        /// </summary>
        private DotNetObjectReference<JobsStatus> ObjectReference;
        private AlertDialog AlertDialogs;
        private SfSpinner SpinnerObj;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null until the first render;
        /// openDialog and both button handlers use it without a null check and need the component
        /// to have rendered first.
        /// </summary>
        private SfDialog DialogObj;
        private Syncfusion.Blazor.Inputs.SfTextBox otherEmail;
        private string target { get; set; } = "#containerTTJobsEmail";
        public DialogButton OkBtn = new DialogButton {  Content = "Change", IsPrimary = true  };
        public DialogButton CancelBtn = new DialogButton { Content = "Cancel" };
        private CloneJobQuoteSettings cloneJobSettings = new CloneJobQuoteSettings();
        private bool isCloning = false;
        /// <summary>
        /// Both start centred and are overwritten only by OnChangeHandler.
        /// </summary>
        public string Xvalue = "center";
        public string Yvalue = "center";

        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// The relative path used in OnOKClick resolves against this client's BaseAddress.
        /// </summary>
        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Holds the caller's own list instance, not a copy: the same object is sent to the server,
        /// passed back through dialogClosed and cleared on disposal, so disposal empties it for the
        /// caller too.
        /// </summary>
        private List<Activities_Items> selectedContacts { get; set; }

        /// <summary>
        /// Invoked without a null check after a successful save, so the parent must supply it.
        /// </summary>
        [Parameter]
        public Action<List<Activities_Items>> dialogClosed { get; set; }

        /// <summary>
        /// The three flags start false and openDialog does not reset them, so reopening the dialog
        /// shows the previous choices.
        /// </summary>
        public bool isComplete { get; set; }
        public bool isReviewed { get; set; }
        public bool isPencilled { get; set; }

        public bool Checked { get; set; } = true;

        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }

        /// <summary>
        /// Being async void, the caller cannot await the dialog appearing, and an exception from
        /// ShowAsync surfaces on the synchronization context rather than reaching the caller.
        /// </summary>
        public async void openDialog(List<Activities_Items> _selectedContacts)
        {
            selectedContacts = _selectedContacts;
            await this.DialogObj.ShowAsync();
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<string> arg)
        {
            // Expects a value of the form "X Y": "left top" gives Xvalue "left" and Yvalue "top";
            // a value with no space makes index 1 throw IndexOutOfRangeException.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// Passed to AlertDialog as its close callback; with an empty body, closing the alert
        /// changes nothing here.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
       
        }

        private async void OnOKClick()
        {
            changeStatusText arg = new changeStatusText();

            arg.si = selectedContacts;
            arg.iscomplete = isComplete;
            arg.ispencilled = isPencilled;
            arg.isreviewed = isReviewed;

            // Awaited so that it finishes before the request below is sent.
            await httpService.setToken();

            // Preserve writes $id and $ref metadata, so an object reached twice or in a cycle
            // among the items serialises instead of throwing, and the server must accept that
            // format. Property matching is case-sensitive, and the depth limit of 128 is twice the
            // default of 64; the same options are used to read the reply.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // An unsuccessful status or a false result leaves the dialog open and dialogClosed is
            // never called. If the body is not a JSON boolean, the read below throws.
            var data = await _httpClient.PutAsJsonAsync("/changeStatus", arg, options);
            if (!data.IsSuccessStatusCode)
            {
                return;
            }
            var result = await data.Content.ReadFromJsonAsync<bool>(options);
            if (!result)
            {
                return;
            }
            // Hidden before the callback runs, so the parent sees the dialog already closed when
            // it handles the list.
            await this.DialogObj.HideAsync();

            dialogClosed(selectedContacts);

        }

        private void OnCancelClick()
        {
            // Not awaited, so the handler returns before the dialog finishes closing and an
            // exception from HideAsync is not observed here.
            this.DialogObj.HideAsync();

        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected async override Task OnInitializedAsync()
        {


        }

        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            // Creating it only on the first render keeps later renders from replacing and
            // orphaning a live reference.
            if (firstRender)
            {
                this.ObjectReference = DotNetObjectReference.Create(this);
            }

        }

        /// <summary>
        /// Releases only the object reference and leaves selectedContacts untouched.
        /// </summary>
        public async void DisposeOld()
        {

            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Blazor calls this, not Dispose, because the component implements IAsyncDisposable.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Runs the same steps as DisposeAsync for callers that dispose synchronously.
        /// </summary>
        public async void Dispose()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed literals in source order that the renderer uses to match
        /// frames between renders, so added content needs new literal numbers rather than computed
        /// ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            builder.OpenElement(4, "div");
            builder.AddMarkupContent(5, "<div id=\"containerTTJobsStatus\"></div>\n    ");
            builder.OpenComponent<SfSpinner>(6);
            builder.AddComponentParameter(7, "Size", "80");
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(9);
                spinnerBuilder.AddComponentParameter(10, "Template", (RenderFragment)(templateBuilder =>
                {
                    // Opened as an element, so it renders as a plain tag with that name, not as a
                    // component.
                    templateBuilder.OpenElement(11, "CubeLoader");
                    templateBuilder.CloseElement();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(12, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(13, "\n");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "id", "targetJobsStatus");
            builder.OpenComponent<SfDialog>(16);
            builder.AddComponentParameter(17, "Width", "250px");
            // Starts hidden and is opened only by openDialog's ShowAsync; IsModal blocks the page
            // behind it while it is open.
            builder.AddComponentParameter(18, "Visible", false);
            builder.AddComponentParameter(19, "IsModal", true);
            builder.AddComponentParameter(20, "ShowCloseIcon", true);
            builder.AddComponentParameter(21, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(22);
                dialogBuilder.AddComponentParameter(23, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(24, "<div style=\"text-align: left;font-weight:350;\">Job Quick Status</div>");
                }));
                dialogBuilder.AddComponentParameter(25, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddMarkupContent(26, "\n                Bulk change status of selected jobs\n\n\n                ");

                    // Checked, CheckedChanged and CheckedExpression together give the same two-way
                    // binding as bind-Checked: a click writes the field through the lambda, and
                    // the expression names that field for validation.
                    contentBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(27);
                    contentBuilder.AddComponentParameter(28, "Label", "Is Complete:");
                    contentBuilder.AddComponentParameter(29, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.Before);
                    contentBuilder.AddComponentParameter(30, "Checked", isComplete);
                    contentBuilder.AddComponentParameter(31, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => isComplete = value));
                    contentBuilder.AddComponentParameter(32, "CheckedExpression", (Expression<Func<bool>>)(() => isComplete));
                    contentBuilder.CloseComponent();
                    contentBuilder.AddMarkupContent(33, "\n\n\n\n\n                ");

                    contentBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(34);
                    contentBuilder.AddComponentParameter(35, "Label", "Is Reviewed:");
                    contentBuilder.AddComponentParameter(36, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.Before);
                    contentBuilder.AddComponentParameter(37, "Checked", isReviewed);
                    contentBuilder.AddComponentParameter(38, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => isReviewed = value));
                    contentBuilder.AddComponentParameter(39, "CheckedExpression", (Expression<Func<bool>>)(() => isReviewed));
                    contentBuilder.CloseComponent();
                    contentBuilder.AddMarkupContent(40, "\n\n\n\n                ");

                    contentBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(41);
                    contentBuilder.AddComponentParameter(42, "Label", "Is Pencilled:");
                    contentBuilder.AddComponentParameter(43, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.Before);
                    contentBuilder.AddComponentParameter(44, "Checked", isPencilled);
                    contentBuilder.AddComponentParameter(45, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => isPencilled = value));
                    contentBuilder.AddComponentParameter(46, "CheckedExpression", (Expression<Func<bool>>)(() => isPencilled));
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(47, "\n        ");

                dialogBuilder.OpenComponent<DialogButtons>(48);
                dialogBuilder.AddComponentParameter(49, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(50);
                    buttonsBuilder.AddComponentParameter(51, "Content", "Yes");
                    buttonsBuilder.AddComponentParameter(52, "IsPrimary", true);
                    // OnOKClick is async void wrapped as an Action, so the re-render this callback
                    // triggers happens once the handler first yields, before the PUT has finished.
                    buttonsBuilder.AddComponentParameter(53, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOKClick));
                    buttonsBuilder.CloseComponent();
                    buttonsBuilder.AddMarkupContent(54, "\n            ");
                    buttonsBuilder.OpenComponent<DialogButton>(55);
                    buttonsBuilder.AddComponentParameter(56, "Content", "No");
                    buttonsBuilder.AddComponentParameter(57, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(58, "\n        ");

                dialogBuilder.OpenComponent<DialogPositionData>(59);
                // Fixed literals centre the dialog on every render.
                dialogBuilder.AddComponentParameter(60, "X", "center");
                dialogBuilder.AddComponentParameter(61, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(62, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(63, "\n\n");
            // Emitted as raw markup, so these rules are global rather than scoped: while this
            // component is rendered, html and body take full height with overflow hidden across
            // the whole page.
            builder.AddMarkupContent(64, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassJobStat {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }


    }
}
