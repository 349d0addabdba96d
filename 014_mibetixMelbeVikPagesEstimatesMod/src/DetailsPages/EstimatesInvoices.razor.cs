/*
 * Shows the invoices raised for an estimate's order in a modal dialog, with the render tree
 * written by hand instead of Razor markup. A caller invokes openDialog with an order id once the
 * component has rendered; it reveals the dialog and spinner, posts the id to
 * /GetInvoiceForEstimate, stores the returned rows in estProps and re-renders. Until the
 * first-render delay finishes, notloaded keeps a skeleton placeholder where the table would be.
 * Each row's View button hands the invoice id to the dialogClosed callback and hides the dialog.
 * Disposal clears the static inventoryCharges list, which every instance of this component shares,
 * and releases the .NET object reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    [Route("/Work/EstimatesPages/EstimatesInvoices")]
    public class EstimatesInvoices : ComponentBase, IDisposable, IAsyncDisposable
    {

        #region
        /// <summary>
        /// Empties inventoryCharges and releases the DotNetObjectReference created on first render;
        /// because the list is static, the clear affects every live instance, not just this one.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            inventoryCharges.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Same work as DisposeAsync, for the synchronous IDisposable path.
        /// </summary>
        public async void Dispose()
        {

          

            inventoryCharges.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        #endregion
        /// <summary>
        /// Rows shown in the dialog table; it starts empty, so the "No invoices" row renders before
        /// any fetch.
        /// </summary>
        private List<InvoiceSimplified> estProps { get; set; } = new List<InvoiceSimplified>();

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        private Orders order = new Orders();
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Receives the InvoiceID of the row whose View button was pressed; editQR invokes it
        /// without a null check, so the parent must set it before any row is clicked.
        /// </summary>
        [Parameter]
        public  Action<long> dialogClosed { get; set; }

     

        [Inject]
        public NavigationManager NavigationManager { get; set; }
        public DialogButton saveBtn = new DialogButton()  { Content = "Save", IsPrimary = true};
        public DialogButton updateBtn = new DialogButton() { Content = "No", IsPrimary = false };
        public DialogButton CancelBtn = new DialogButton() { Content = "No" };

        /// <summary>
        /// Needs DialogObj and SpinnerObj2, which are captured only during rendering, so it must be
        /// called after the component has rendered. It returns true once the list has loaded; an
        /// exception from the request or from reading the JSON propagates to the caller before the
        /// spinner is hidden.
        /// </summary>
        public  async Task<bool> openDialog(long _orderID)
        {
          
            await DialogObj.ShowAsync();
            await SpinnerObj2.ShowAsync();


            estimvsListData args = new estimvsListData();
            args.orderID = _orderID;


            await httpService.setToken();

            // A newly constructed CancellationToken is the default token and never signals, so
            // nothing here can cancel the request.
            CancellationToken cancellation = new CancellationToken();

            // Property matching is case-sensitive, and Preserve reference handling writes and
            // reads $id/$ref metadata. The same options serialize the request and parse the
            // response, so both carry that metadata.
            var options = new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var res = await _httpClient.PostAsJsonAsync("/GetInvoiceForEstimate", args, options, cancellation);
            var itemList = await res.Content.ReadFromJsonAsync<List<InvoiceSimplified>>(options);


            // Replaces the list rather than merging into it, so each open shows only the current
            // order's invoices.
            estProps = itemList;

            StateHasChanged();

            await SpinnerObj2.HideAsync();

            return true;
        }

        private DurationField durfield;

        private SfColorPicker colorpick;
        private System.Nullable<Guid>[] selectVals;

        public string Xvalue = "center";
        public string Yvalue = "center";
        private SfDialog DialogObj;

    

      

        public void setMessageStore(EditContext args, string fieldN)
        {
        }

        public bool canRenderQuoteReqV = false;
        public int countt;
        public List<QuickEstimateItemSelection> qei;

        public bool canRenderQR = false;

        public async void estimateQuoteRequestClosedAlert(bool args)
        {

            StateHasChanged();
        }
        public async Task acceptedBuidlers()
        {


        }
        public async Task failedBuidlers()
        {

        }

        /// <summary>
        /// Passes the chosen invoice's id to the parent; the Action runs synchronously, before
        /// HideAsync is awaited.
        /// </summary>
        private async void editQR(InvoiceSimplified rq)
        {

            dialogClosed.Invoke(rq.InvoiceID);
            await DialogObj.HideAsync();
         
            StateHasChanged();




        }
        public async void qrDialogClosed(JobRequests args, ObservableCollection<QuickEstimateItemSelection> qui)
        {
            


        }

        /// <summary>
        /// The null check covers a call made before the dialog content has rendered and captured
        /// the spinner.
        /// </summary>
        public async void DialogFinishedOpen(bool args)
        {
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }

        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// On Android and iOS the link always opens in the current window through JS, whatever
        /// openInNewTab says. Elsewhere a new tab goes through JS with the _blank target, while
        /// same-tab navigation uses NavigationManager. Each JS path creates a fresh
        /// ScreenSizeJSInterop and stores it in JSscreen.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else
            {
                if (openInNewTab)
                {

                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.openLink(url, "_blank");
                }
                else
                {
                    this.NavigationManager.NavigateTo(url);
                }
            }
        }

  

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }


        public bool Checked { get; set; } = true;

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        private  SfSpinner SpinnerObj2;
        protected override async Task OnInitializedAsync()
        {

        }

      

        public bool notloaded { get; set; } = true;

        /// <summary>
        /// On the first render only, creates the object reference that the dispose methods later
        /// release, then waits 1.5 seconds before clearing notloaded and re-rendering, which swaps
        /// the skeleton for the invoice table. Later renders do nothing here.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                await Task.Delay(1500);
                notloaded = false;
                this.StateHasChanged();

             
            }
        }
        private DotNetObjectReference<EstimatesInvoices> ObjectReference;

        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }



        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();


    


        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();
        public Orders_Items_Cats cat = new Orders_Items_Cats();

        private Int32? days = 0;
        private Int32? hours = 0;
        private Int32? seconds = 0;
        private Int32? minutes = 0;

        /// <summary>
        /// Builds a hidden modal SfDialog 400px wide inside a wrapper div, with a fixed "Invoices"
        /// header, content from BuildDialogContent and a centred position. The sequence numbers are
        /// fixed literals that Blazor's diffing uses to match frames between renders, so they must
        /// stay unique and unchanged within this method.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetEditinvestESTProp");

            builder.OpenComponent<SfDialog>(2);
            builder.AddComponentParameter(3, "Width", "400px");
            builder.AddComponentParameter(4, "ZIndex", 1111d);
            // Visible starts false; the dialog appears only when openDialog calls ShowAsync.
            builder.AddComponentParameter(5, "Visible", false);
            builder.AddComponentParameter(6, "IsModal", true);
            builder.AddComponentParameter(7, "ShowCloseIcon", true);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(9);
                dialogBuilder.AddAttribute(10, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(11, "<div style=\"text-align: left;font-weight:350;\">Invoices</div>");
                }));
                dialogBuilder.AddAttribute(12, "Content", (RenderFragment)BuildDialogContent);
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(52);
                dialogBuilder.AddComponentParameter(53, "X", "center");
                dialogBuilder.AddComponentParameter(54, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // Sets DialogObj once the dialog component is created during rendering; before that it
            // stays null.
            builder.AddComponentReferenceCapture(55, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();

            // The style block is emitted as raw markup after the wrapper, so its rules apply to
            // the whole page, including the html and body rules at its top.
            builder.AddMarkupContent(57, InvoicesStyle);
        }

        /// <summary>
        /// Renders the spinner first, so SpinnerObj2 is captured even while the skeleton is shown,
        /// then renders either the skeleton or the invoice table.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfSpinner>(13);
            builder.AddComponentParameter(14, "ZIndex", "1400");
            builder.AddComponentParameter(15, "Size", "80");
            builder.AddComponentParameter(16, "CssClass", "e-spin-overlay");
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(18);
                spinnerBuilder.AddAttribute(19, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(20);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(21, value => SpinnerObj2 = (SfSpinner)value);
            builder.CloseComponent();

            if (notloaded)
            {
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "id", "targetEstAddressPage");
                builder.OpenComponent<SkeletonRectField>(24);
                builder.CloseComponent();
                builder.CloseElement();
                return;
            }

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "style", "overflow-x: auto;");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "style", "max-height:500px");
            builder.AddAttribute(29, "class");
            builder.OpenElement(30, "table");
            builder.AddAttribute(31, "class", "styled-table-invs");
            builder.AddMarkupContent(32, "<thead><tr><th>Ref</th><th>Date</th><th>Amount</th><th>View</th></tr></thead>");
            builder.OpenElement(33, "tbody");

            if (estProps.Count > 0)
            {
                // Iterates a copy, so the loop is unaffected if estProps is changed while the rows
                // are being built.
                foreach (var item in estProps.ToList())
                {
                    builder.OpenElement(34, "tr");

                    builder.OpenElement(35, "td");
                    builder.AddContent(36, item.UserDefinedID.ToString());
                    builder.CloseElement();

                    // The date uses the current culture's short date pattern; the amount uses
                    // two-decimal currency, so 1234.5 gives "$1,234.50" under en-US.
                    if (item.InvoiceDate.HasValue)
                    {
                        builder.OpenElement(37, "td");
                        builder.AddContent(38, item.InvoiceDate.Value.ToString("d"));
                        builder.CloseElement();
                    }

                    if (item.Gross.HasValue)
                    {
                        builder.OpenElement(39, "td");
                        builder.AddContent(40, item.Gross.Value.ToString("C2", CultureInfo.CurrentCulture));
                        builder.CloseElement();
                    }

                    builder.OpenElement(41, "td");
                    builder.OpenComponent<SfButton>(42);
                    // The action fires on mouse down, not on click. Click propagation is stopped
                    // and the keypress default is suppressed, so the press is not passed to parent
                    // elements. Each lambda captures its own row's item.
                    builder.AddComponentParameter(43, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => editQR(item)));
                    builder.AddEventStopPropagationAttribute(44, "onclick", true);
                    builder.AddComponentParameter(45, "type", "button");
                    builder.AddEventPreventDefaultAttribute(46, "onkeypress", true);
                    builder.AddComponentParameter(47, "CssClass", "e-success");
                    builder.AddAttribute(48, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(49, "View");
                    }));
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(50, "<tr><td>No invoices have been created</td></tr>");
            }

            // Closes tbody, table and the two wrapper divs, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Styling for the invoice table, with a blue header row and alternate body rows shaded.
        /// </summary>
        private const string InvoicesStyle = @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }

    .styled-table-invs {
        border-collapse: collapse;
        margin: 25px 0;
        font-size: 0.9em;
        font-family: sans-serif;
        min-width: 320px;
        width: 320px;
        box-shadow: 0 0 20px rgba(0, 0, 0, 0.15);
    }

    .styled-table-invs thead tr {
        background-color: #03A9F4;
        color: #ffffff;
        text-align: left;
    }

    .styled-table-invs th,
    .styled-table-invs td {
        padding: 12px 15px;
    }

    .styled-table-invs tbody tr {
        border-bottom: 1px solid #dddddd;
    }

    .styled-table-invs tbody tr:nth-of-type(even) {
        background-color: #727272;
    }

    .styled-table-invs tbody tr:last-of-type {
        border-bottom: 2px solid #03A9F4;
    }

    .styled-table-invs tbody tr.active-row {
        font-weight: bold;
        color: #03A9F4;
    }

    tempInvis {
        visibility: hidden;
    }

    .DialogClasintUnit {
        max-width: 400px;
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
</style>";
       
    }


}
