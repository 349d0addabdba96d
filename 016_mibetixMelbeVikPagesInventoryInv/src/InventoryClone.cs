/*
 * Shows a modal Yes/No dialog that clones inventory stock items through HTTP calls, with a cube
 * spinner shown over it while the requests run. A caller first calls openDialog, with or without
 * one stock ID. Yes then either fetches that single item and posts it for cloning, or posts each
 * item in the cascaded selection list. In both cases the dialog is then hidden, and the
 * dialogClosed callback reports whether any request threw. The spinner and dialog references are
 * captured at render time, so openDialog and the click handlers rely on the component having
 * rendered first.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    [Route("/Objects/InventoryPages/InventoryClone")]
    public class InventoryClone : ComponentBase, IDisposable
    {
        /// <summary>
        /// Created on the first render and released by the Dispose methods; the null checks cover
        /// disposal that happens before any render.
        /// </summary>
        private DotNetObjectReference<InventoryClone> ObjectReference;
        private SfDialog DialogObj;
        public DialogButton OkBtn = new DialogButton() { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton() { Content = "No" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// Source of the items cloned when StockID is null. The list is shared by reference with
        /// whoever cascades it, so DisposeOld's Clear empties it for that provider too.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
        private List<Stock> selectedContacts { get; set; }
        /// <summary>
        /// Null selects batch mode in OnOKClick; a value selects single-item mode.
        /// </summary>
        public long? StockID;
        /// <summary>
        /// Invoked once per Yes click, after the dialog is hidden: true if no request threw, false
        /// otherwise.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        private SfSpinner SpinnerObj;
        [Inject]
        private HttpClient _httpClient { get; set; }
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The spinner's z-index of 1001 is above the dialog's 1000, so the loader covers the
            // modal while clones are posted.
            builder.OpenComponent<SfSpinner>(0);
            builder.AddComponentParameter(1, "Size", "80");
            builder.AddComponentParameter(2, "ZIndex", "1001");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(4);
                spinnerBuilder.AddAttribute(5, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(6);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            // This capture lets OnOKClick show and hide the spinner; before the capture the field
            // is null, and OnOKClick checks for that.
            builder.AddComponentReferenceCapture(7, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\n\n");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "id", "targetInventoryClone");
            // The dialog starts hidden and modal, and only openDialog makes it visible.
            builder.OpenComponent<SfDialog>(11);
            builder.AddComponentParameter(12, "Width", "250px");
            builder.AddComponentParameter(13, "ZIndex", 1000d);
            builder.AddComponentParameter(14, "Visible", false);
            builder.AddComponentParameter(15, "IsModal", true);
            builder.AddComponentParameter(16, "ShowCloseIcon", true);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(18);
                dialogBuilder.AddAttribute(19, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(20, "<div style=\"text-align: left;font-weight:350;\">Clone Inventory</div>");
                }));
                dialogBuilder.AddAttribute(21, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddContent(22, "Are you sure you want to clone the selected inventory items?");
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(23, "\n        ");
                dialogBuilder.OpenComponent<DialogButtons>(24);
                dialogBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(26);
                    buttonsBuilder.AddComponentParameter(27, "Content", "Yes");
                    buttonsBuilder.AddComponentParameter(28, "IsPrimary", true);
                    // Yes runs the clone; No only hides the dialog and never calls dialogClosed.
                    buttonsBuilder.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOKClick));
                    buttonsBuilder.CloseComponent();
                    buttonsBuilder.AddMarkupContent(30, "\n            ");
                    buttonsBuilder.OpenComponent<DialogButton>(31);
                    buttonsBuilder.AddComponentParameter(32, "Content", "No");
                    buttonsBuilder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(34, "\n        ");
                dialogBuilder.OpenComponent<DialogPositionData>(35);
                dialogBuilder.AddComponentParameter(36, "X", "center");
                dialogBuilder.AddComponentParameter(37, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // openDialog, OnOKClick and OnCancelClick all call through DialogObj, so they depend
            // on this capture having run.
            builder.AddComponentReferenceCapture(38, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(39, "\n\n");
            // This style block is rendered with the component and targets global selectors such as
            // html and body, so it applies to the whole document while the component is present.
            builder.AddMarkupContent(40, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


    tempInvis {
        visibility: hidden;
    }

    .DialogClassInventC {
        max-width: 450px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }

    #container {
        height: 365px;
    }

    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
    }

    #target {
        min-height: 450px;
        height: 100%;
    }

    .e-dialog .e-dlgcontent {
        padding: 10px 16px 10px;
    }

    .e-radio + label .e-label {
        line-height: 18px;
    }

    td {
        padding: 4px;
    }
</style>");
        }

        /// <summary>
        /// Each open sets StockID: an ID clones that one item, and a null stockID (the list's
        /// batch Clone) clears an ID left by an earlier open, so the selection is cloned.
        /// </summary>
        public async void openDialog(long? stockID = null)
        {
            StockID = stockID;
            await DialogObj.ShowAsync();
        }
        private void OnChangeHandler(ChangeArgs<bool> arg) {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        private async void OnOKClick()
        {
            // Taken once, before any request, so every clone in a batch is sent the same
            // timestamp.
            DateTime now = DateTimeProvider.Now;
            // Preserve writes and reads $id/$ref metadata, so shared or cyclic references in Stock
            // graphs survive a round trip. Property names are matched case-sensitively, and
            // nesting deeper than 128 levels fails.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            // Starts true and is set false only in the catch, so an empty selection list sends no
            // requests and still reports success.
            bool succeeded = true;
            try
            {
                if (StockID.HasValue)
                {
                    // setToken is awaited before each request, including both the GET and the POST
                    // for the same item.
                    await httpService.setToken();
                    // For example, StockID 42 requests /GetStockByIDAsync?stockID=42, and the
                    // fetched Stock is then posted as it was returned.
                    Stock c = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + StockID.ToString(), options);
                    var args = new cloneStockData() { c = c, now = now };
                    await httpService.setToken();
                    var Clone = await _httpClient.PostAsJsonAsync<cloneStockData>("/CloneStock", args, options);
                    // A non-success status throws here and is handled like any other failure.
                    Clone.EnsureSuccessStatusCode();
                    Stock clonedStock = await Clone.Content.ReadFromJsonAsync<Stock>(options);
                }
                else
                {
                    // Items are posted one at a time in list order. A failure ends the loop, so
                    // earlier items stay cloned and later ones are not sent.
                    foreach (Stock cc in selectedContacts)
                    {
                        var args = new cloneStockData() { c = cc, now = now };
                        await httpService.setToken();
                        var Clone = await _httpClient.PostAsJsonAsync<cloneStockData>("/CloneStock", args, options);
                        Clone.EnsureSuccessStatusCode();
                        Stock clonedStock = await Clone.Content.ReadFromJsonAsync<Stock>(options);
                    }
                }
            }
            catch (Exception)
            {
                // Every exception lands here, including the one from iterating a null selection
                // list, so the spinner hide, the dialog hide and the callback still run.
                succeeded = false;
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            // The dialog is hidden before dialogClosed is called, whatever the outcome.
            await DialogObj.HideAsync();
            dialogClosed(succeeded);
        }
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {

        }
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            // The reference is created on the first render only; later renders keep the same one.
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        /// <summary>
        /// Clears the shared selection list as well as releasing the object reference, so the
        /// provider of the list loses its selection.
        /// </summary>
        public async void DisposeOld()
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
        //Dispose Async methods
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// The framework calls this through IDisposable; it releases only the object reference and
        /// leaves the selection list as it is.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
