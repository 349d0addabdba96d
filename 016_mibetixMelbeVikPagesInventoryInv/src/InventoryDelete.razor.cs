/*
 * Shows a modal Yes/No dialog that deletes stock items over HTTP and reports the deleted items
 * back to its parent. openDialog records an optional item ID and shows the dialog. The Yes button
 * runs OnOKClick, which posts either that single ID or the cascaded selection list, hides the
 * dialog, then passes the result to the dialogClosed callback. DialogObj is filled in by a
 * reference capture during rendering, so the dialog can only be shown after the component has
 * rendered. Disposal releases the .NET object reference created on first render.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;


namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    /// <summary>
    /// The route attribute makes the component reachable by navigation at this path, as well as
    /// usable inside another component.
    /// </summary>
    [Route("/Objects/InventoryPages/InventoryDelete")]
    public class InventoryDelete : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Its setToken is awaited before each POST in OnOKClick, in both the single and the batch
        /// branch.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        /// <summary>
        /// Cascaded by an ancestor under the name "selectedConts". It is null when no ancestor
        /// supplies it. The batch branch posts this exact list and also hands it back to
        /// dialogClosed.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")] private List<Stock>? selectedContacts { get; set; }

        /// <summary>
        /// Created once in OnAfterRenderAsync on the first render; Dispose, DisposeAsync and
        /// DisposeOld each release it.
        /// </summary>
        DotNetObjectReference<InventoryDelete> ObjectReference;
        /// <summary>
        /// Assigned by the component reference capture in BuildRenderTree; it stays null until that
        /// render has happened.
        /// </summary>
        SfDialog DialogObj;

        public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };

        public string Xvalue = "center";
        public string Yvalue = "center";
        /// <summary>
        /// A null value selects batch deletion of selectedContacts in OnOKClick; a value selects
        /// deletion of that single item.
        /// </summary>
        public Nullable<long> StockID = new Nullable<long>();

        /// <summary>
        /// Invoked only after a successful delete. The single branch passes a one-element list
        /// holding the server's returned Stock; the batch branch passes selectedContacts itself,
        /// not the server's reply.
        /// </summary>
        [Parameter] public Action<List<Stock>> dialogClosed { get; set; }

        public bool Checked { get; set; } = true;

        /// <summary>
        /// Each open sets StockID: an ID deletes that one item, and a null argument (the list's
        /// batch Delete) clears an ID left by an earlier open, so the selection is deleted.
        /// </summary>
        public async void openDialog(Nullable<long> stockID = null)
        {
            StockID = stockID;
            await DialogObj.ShowAsync();
        }


        /// <summary>
        /// Splits the value's text at spaces, takes the first word as the horizontal and the second
        /// as the vertical position, then re-renders.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// Any failure in either branch lands in the catch block, which hides the dialog without
        /// invoking dialogClosed.
        /// </summary>
        private async void OnOKClick()
        {
            try
            {
                // StockID was set by the most recent openDialog call.
                if (StockID != null)
                {
                    await httpService.setToken();
                    // Preserve adds $id/$ref metadata when writing, and property names must match
                    // exactly. The reply is read with the same options, so reference metadata in
                    // it is resolved.
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                    var response = await _httpClient.PostAsJsonAsync<long>("/DeleteStockbyID", StockID.Value, options);
                    // A non-success status throws here, before the dialog is hidden or the
                    // callback runs.
                    response.EnsureSuccessStatusCode();
                    // The reply body is taken as the deleted Stock and becomes the single entry of
                    // the list given to dialogClosed.
                    var done = await response.Content.ReadFromJsonAsync<Stock>(options);
                    await DialogObj.HideAsync();
                    List<Stock> list = new List<Stock>();
                    list.Add(done);
                    dialogClosed(list);
                }
                else
                {
                    await httpService.setToken();
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                    // Sends the whole cascaded selection in one request.
                    var response = await _httpClient.PostAsJsonAsync<List<Stock>>("/DeleteStocks", selectedContacts, options);
                    response.EnsureSuccessStatusCode();
                    var done = await response.Content.ReadFromJsonAsync<List<Stock>>(options);
                    await DialogObj.HideAsync();
                    // The parent receives the same list object it cascaded in, unchanged by this
                    // component.
                    dialogClosed(selectedContacts);
                }
            }
            catch (Exception ex)
            {
                // Errors go only to the error console; the user just sees the dialog close.
                Console.Error.WriteLine(ex);
                await DialogObj.HideAsync();
            }
        }

        private void OnCancelClick()
        {
            // The hide task is not awaited, so the handler returns while the dialog is still
            // closing.
            DialogObj.HideAsync();
        }

        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created only on the first render, so later renders do not allocate new
                // references.
                ObjectReference = DotNetObjectReference.Create(this);

            }

        }

        /// <summary>
        /// Empties the cascaded list in place. Because the parent holds the same list object, the
        /// parent's selection is emptied too.
        /// </summary>
        public async void DisposeOld()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }

            ObjectReference?.Dispose();

        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetInventoryDelete");
            // Starts hidden and modal. It becomes visible only through ShowAsync in openDialog.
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
                    headerBuilder.AddMarkupContent(10, "<div style=\"text-align: left;font-weight:350;\">Delete Inventory</div>");
                }));
                dialogBuilder.AddAttribute(11, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddContent(12, "Are you sure you want to delete the selected inventory items?");
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(13, "\n        ");
                dialogBuilder.OpenComponent<DialogButtons>(14);
                dialogBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(16);
                    buttonsBuilder.AddComponentParameter(17, "Content", "Yes");
                    buttonsBuilder.AddComponentParameter(18, "IsPrimary", true);
                    // The Yes button is bound to OnOKClick; the No button below is bound to
                    // OnCancelClick.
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
                dialogBuilder.AddComponentParameter(26, "X", "center");
                dialogBuilder.AddComponentParameter(27, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // Stores the rendered SfDialog instance so that openDialog and the click handlers can
            // show and hide it.
            builder.AddComponentReferenceCapture(28, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(29, "\n\n\n\n");
            // Emits a page-wide style block; rules such as the html/body sizing apply outside this
            // component as well.
            builder.AddMarkupContent(30,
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
                "    .DialogClassInventDel {\n" +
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
                "</style>");
        }

        /// <summary>
        /// The null-conditional call allows disposal when no first render happened and no reference
        /// was created.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            ObjectReference?.Dispose();
        }

        /// <summary>
        /// The synchronous path performs the same release as DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            ObjectReference?.Dispose();
        }
    }
}
