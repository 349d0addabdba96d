/*
 * Shows a modal Yes/No dialog that deletes estimates on the server and reports what was deleted
 * through dialogClosed. openDialog records an optional order id and shows the dialog. OnOKClick
 * then either PUTs that single id to /DeleteOrder or PUTs the cascading selectedContacts list to
 * /DeleteOrders. The dialog markup is built by hand in BuildRenderTree, which also captures the
 * SfDialog into DialogObj, used by openDialog and both click handlers. A DotNetObjectReference is
 * created on first render and released by Dispose, DisposeAsync or DisposeOld.
 */
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Net.Http.Json;


namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    /// <summary>
    /// Reachable at this route. Deleting still needs selectedConts cascaded for the bulk path and
    /// dialogClosed set for a successful reply.
    /// </summary>
    [Route("/Work/EstimatesPages/EstimatesDelete")]
    public class EstimatesDelete : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render and disposed by each dispose method.
        /// </summary>
        private DotNetObjectReference<EstimatesDelete> ObjectReference;

        /// <summary>
        /// Cascaded under the name selectedConts, this list is both the body of the bulk request
        /// and the list passed back on success.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
        private List<EstimateSimplified> selectedContacts { get; set; }

        [Inject]
        HttpService httpService { get; set; }

        [Inject]
        HttpClient _httpClient { get; set; }

        /// <summary>
        /// Called with the deleted estimates after a successful delete. It is invoked without a
        /// null check, so it must be set before Yes is clicked.
        /// </summary>
        [Parameter]
        public Action<List<EstimateSimplified>> dialogClosed { get; set; }

        /// <summary>
        /// When set, this chooses the single-order path. openDialog sets it on every call, so a
        /// call without an id clears it and chooses the bulk path.
        /// </summary>
        public long? OrderID;
        /// <summary>
        /// Set only by the reference capture in BuildRenderTree, so it stays null until the
        /// component has rendered once.
        /// </summary>
        private SfDialog DialogObj;

        public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;

        /// <summary>
        /// Emitted as raw markup after the dialog container on every render.
        /// </summary>
        private const string DeleteDialogStyle =
            "<style>\n" +
            "    html,\n" +
            "    body,\n" +
            "    #container {\n" +
            "        height: 100%;\n" +
            "        overflow: hidden;\n" +
            "        width: 100%;\n" +
            "    }\n" +
            "\n" +
            "\n" +
            "    tempInvis {\n" +
            "        visibility: hidden;\n" +
            "    }\n" +
            "\n" +
            "    .DialogClassEstDel {\n" +
            "        max-width: 450px;\n" +
            "    }\n" +
            "\n" +
            "    #defaultDialog table,\n" +
            "    #defaultDialog th,\n" +
            "    #defaultDialog td {\n" +
            "        border: 1px solid #D8D8D8;\n" +
            "        border-collapse: collapse;\n" +
            "    }\n" +
            "\n" +
            "    #container {\n" +
            "        height: 365px;\n" +
            "    }\n" +
            "\n" +
            "    #defaultDialog .e-dialog .e-footer-content {\n" +
            "        padding: 0px 10px 10px;\n" +
            "    }\n" +
            "\n" +
            "    #target {\n" +
            "        min-height: 450px;\n" +
            "        height: 100%;\n" +
            "    }\n" +
            "\n" +
            "    .e-dialog .e-dlgcontent {\n" +
            "        padding: 10px 16px 10px;\n" +
            "    }\n" +
            "\n" +
            "    .e-radio + label .e-label {\n" +
            "        line-height: 18px;\n" +
            "    }\n" +
            "\n" +
            "    td {\n" +
            "        padding: 4px;\n" +
            "    }\n" +
            "</style>";

        /// <summary>
        /// Stores the id before showing the dialog, so OnOKClick, which runs later, sees the choice
        /// made here. openDialog(42) picks the single path for order 42, and openDialog() sets
        /// OrderID to null and picks the bulk path. It uses DialogObj, so the component must have
        /// rendered first.
        /// </summary>
        public async void openDialog(long? orderID = null)
        {
            OrderID = orderID;
            await DialogObj.ShowAsync();
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// Sends the delete and closes the dialog in every outcome. A non-success status hides the
        /// dialog and returns without calling dialogClosed, so the caller hears only of successful
        /// deletes.
        /// </summary>
        private async void OnOKClick()
        {
           
            if (OrderID is not null)
            {
                // The token call is awaited before the request is sent.
                await httpService.setToken();
                // ReferenceHandler.Preserve makes System.Text.Json write and read $id and $ref
                // metadata. The same options object is used for the request body and for reading
                // the reply.
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // The bare id is the JSON body, for example 42 for openDialog(42).
                var response = await _httpClient.PutAsJsonAsync<long>($"/DeleteOrder", OrderID.Value, options);
                if (!response.IsSuccessStatusCode)
                {
                    await DialogObj.HideAsync();
                    return;
                }
                // The reply is the deleted estimate. It is wrapped in a one-item list so both
                // paths hand dialogClosed the same type.
                var done = await response.Content.ReadFromJsonAsync<EstimateSimplified>(options);
                await DialogObj.HideAsync();
                List<EstimateSimplified> tempList = new List<EstimateSimplified>();
                tempList.Add(done);
                dialogClosed(tempList);

            }
            else
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // Sends the whole selected list as the body.
                var response = await _httpClient.PutAsJsonAsync($"/DeleteOrders", selectedContacts, options);
                if (!response.IsSuccessStatusCode)
                {
                    await DialogObj.HideAsync();
                    return;
                }
                // The reply is a bool. On false the dialog still closes, but dialogClosed is not
                // called.
                var done = await response.Content.ReadFromJsonAsync<bool>(options);
                await DialogObj.HideAsync();
                if (done)
                {
                    // Passes back the same list instance that was sent.
                    dialogClosed(selectedContacts);
                }

            }

        }

        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Creates the object reference on the first render only, so later renders do not replace
        /// it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        /// <summary>
        /// Releases only the object reference and leaves selectedContacts untouched.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds the dialog by hand with fixed sequence numbers 0 to 30, which Blazor's diffing
        /// relies on, so each must stay unique and unchanged when editing. The dialog starts
        /// hidden, modal and 250px wide, with a close icon. Its Yes and No buttons are wired to
        /// OnOKClick and OnCancelClick.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetEstimateDelete");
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
                    headerBuilder.AddMarkupContent(10, "<div style=\"text-align: left;font-weight:350;\">Delete Estimates</div>");
                }));
                dialogBuilder.AddAttribute(11, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddMarkupContent(12, "<div class=\"ml-1\"> Are you sure you want to delete the selected Estimates?</div>");
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(13, "\n        ");
                dialogBuilder.OpenComponent<DialogButtons>(14);
                dialogBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(16);
                    buttonsBuilder.AddComponentParameter(17, "Content", "Yes");
                    buttonsBuilder.AddComponentParameter(18, "IsPrimary", true);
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
                // Position is fixed at centre here and does not read Xvalue or Yvalue.
                dialogBuilder.OpenComponent<DialogPositionData>(25);
                dialogBuilder.AddComponentParameter(26, "X", "center");
                dialogBuilder.AddComponentParameter(27, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // Stores the rendered SfDialog so openDialog and the click handlers can show and hide
            // it.
            builder.AddComponentReferenceCapture(28, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(29, "\n\n");
            builder.AddMarkupContent(30, DeleteDialogStyle);
        }

        /// <summary>
        /// The parameter holds the same list object the ancestor cascades. Clearing it therefore
        /// leaves the ancestor with an empty list as well.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if(selectedContacts is not null)
            {
                selectedContacts.Clear();
            }

            if (ObjectReference is not null){ObjectReference?.Dispose();}
        }
        /// <summary>
        /// Same steps as DisposeAsync, with nothing awaited.
        /// </summary>
        public async void Dispose()
        {
            if (selectedContacts is not null) 
            { 
                selectedContacts.Clear(); 
            }
            if (ObjectReference is not null) 
            { 
                ObjectReference?.Dispose(); 
            }
        }
    }
}
