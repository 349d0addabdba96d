/*
 * Shows a modal dialog that lists the proposal documents sent for one order and lets the user open
 * any of them on a signing page. A caller passes an order ID to openDialog. That method shows the
 * dialog and spinner, posts the ID to the proposals endpoint, keeps only non-invoice rows sorted
 * by version, formats their tick values as local time strings and re-renders. BuildRenderTree
 * draws a table row per entry in estProps, and each row's button runs editQR. editQR fetches the
 * company record, encrypts a catalog~order-version string into a URL and hands it to editQRs,
 * which opens it. DialogObj and SpinnerObj2 are set only by reference captures during rendering,
 * so every method that uses them depends on the dialog having rendered first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System.Text.Encodings.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.Global;
using System.Linq;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Buttons;
using mibetix.MelbeVik.Pages.CRM;
using System.Net.Mail;
using MatBlazor;
using mibetix.shared.ModelsCore;
using System.Drawing;
using System.Dynamic;
using Microsoft.JSInterop;


namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    [Route("/Work/EstimatesPages/EstimatesProposalReview")]
    public class EstimatesProposalReview : ComponentBase, IDisposable, IAsyncDisposable
    {




        /// <summary>
        /// Rows from /getProposalsList after filtering and sorting. openDialog replaces the whole
        /// list, and the table body reads it on every render.
        /// </summary>
        List<proposalsListDataRet> estProps { get; set; } = new List<proposalsListDataRet>();
        /// <summary>
        /// Created on the first render and disposed by DisposeOld, Dispose and DisposeAsync.
        /// </summary>
        private DotNetObjectReference<EstimatesProposalReview> ObjectReference;
        private DurationField? durfield;
        private Orders order = new Orders();
        public Syncfusion.Blazor.Popups.DialogButton saveBtn = new Syncfusion.Blazor.Popups.DialogButton { Content = "Save", IsPrimary = true };
        public Syncfusion.Blazor.Popups.DialogButton updateBtn = new Syncfusion.Blazor.Popups.DialogButton { Content = "No", IsPrimary = false };
        public Syncfusion.Blazor.Popups.DialogButton CancelBtn = new Syncfusion.Blazor.Popups.DialogButton { Content = "No" };
        SfColorPicker colorpick;

        public string Xvalue = "center";
        public string Yvalue = "center";



        public bool Checked { get; set; } = true;
        private int? days = 0;
        private int? hours = 0;
        private int? seconds = 0;
        private int? minutes = 0;
        /// <summary>
        /// Set by the reference capture at the end of BuildRenderTree and null until then.
        /// openDialog and OnSaveClick call it without a null check.
        /// </summary>
        Syncfusion.Blazor.Popups.SfDialog? DialogObj;
        public Orders_Items_Cats cat = new Orders_Items_Cats();

        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }

        public List<MiniForm> FormDefs { get; set; } = new();

        public bool canRenderQuoteReqV = false;
        public int countt = 0;
        public List<QuickEstimateItemSelection> qei = new List<QuickEstimateItemSelection>();

        public bool canRenderQR = false;

        /// <summary>
        /// Stays true until the first render plus a 1.5 second delay. While it is true, the dialog
        /// content shows a skeleton placeholder instead of the table.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Captured inside the dialog's Content fragment, so it exists only after that fragment has
        /// rendered. DialogFinishedOpen checks it for null, but openDialog and editQRs do not.
        /// </summary>
        private SfSpinner SpinnerObj2;

        private Guid?[]? selectVals;

        /// <summary>
        /// Static, so one list is shared by every instance of this component. Dispose or
        /// DisposeAsync on any single instance empties it for all of them.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();

        [Inject] public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Called with true by OnSaveClick after the dialog hides. There is no null check there, so
        /// a parent must set it before the Close button is used.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }


        [Inject] public NavigationManager NavigationManager { get; set; }

      [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        [Inject] GlobalVariable glob { get; set; }
        /// <summary>
        /// Loads and shows the sent documents for _orderID. It returns true once the list is
        /// formatted and the spinner hidden. If the request fails, or the body cannot be read as a
        /// list, the exception leaves this method with the dialog and spinner still shown.
        /// </summary>
        public async Task<bool> openDialog(long _orderID)
        {


            // Shows the dialog before the spinner, so the spinner overlays the visible dialog
            // while the request runs.
            await DialogObj.ShowAsync();
            await SpinnerObj2.ShowAsync();
            proposalsListData proposalsListData = new proposalsListData();
            proposalsListData.orderID = _orderID;

            // Awaited before the post so its token setup finishes before any request is sent.
            await httpService.setToken();
            CancellationToken cancellationToken = default(CancellationToken);
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions();
            // Property names must match in case. Preserve makes the request body carry $id
            // metadata and lets the response carry $id/$ref metadata, because the same options are
            // used for reading.
            jsonSerializerOptions.PropertyNameCaseInsensitive = false;
            jsonSerializerOptions.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            jsonSerializerOptions.MaxDepth = 128;
            var respTeams = await _httpClient.PostAsJsonAsync("/getProposalsList", proposalsListData, jsonSerializerOptions, cancellationToken);
            estProps = await respTeams.Content.ReadFromJsonAsync<List<proposalsListDataRet>>(jsonSerializerOptions);




            // Sorts numerically before filtering. For example, versions "2", "10", "1" order as
            // 10, 2, 1, not as text. A versionNo that is not numeric throws. Rows are kept when
            // isInv is null, "0", or "false" in any case, so "1" or "True" rows are dropped.
            estProps = estProps.OrderByDescending(x => Convert.ToInt32(x.versionNo)).Where(x => x.isInv == null || x.isInv == "0" || x.isInv.ToLower()=="false").ToList();
            foreach (var item in estProps)
            {
                // The tick string is read as UTC 100-nanosecond ticks, converted to this machine's
                // local time and printed as month/day/year with 12-hour time and AM/PM. A null
                // tick string is not equal to "", so it passes this test and converts as zero
                // ticks.
                if (item.accesstimeticks != "" && item.isViewed == "1")
                {

                    item.accesstimeticksL = new DateTime(Convert.ToInt64(item.accesstimeticks), DateTimeKind.Utc).ToLocalTime().ToString("MM/dd/yyyy h:mm tt");
                }
                else
                {
                    // Uses an empty string rather than null, so the Open Date cell still renders
                    // (the table skips it only for null) and the row's columns stay aligned with
                    // the header.
                    item.accesstimeticksL = "";
                }

                // Formats the modified time in the same way and under the same isViewed gate. The
                // table below does not display modtimeticksL.
                if (item.modtimeticks != "" && item.isViewed == "1")
                {
                    item.modtimeticksL = new DateTime(Convert.ToInt64(item.modtimeticks), DateTimeKind.Utc).ToLocalTime().ToString("MM/dd/yyyy h:mm tt"); ;
                }
                else
                {
                    item.modtimeticksL = "";
                }

               
            }
            // Redraws the table with the new rows before the spinner is hidden.
            StateHasChanged();
            await SpinnerObj2.HideAsync();
            return true;
        }

        public void setMessageStore(EditContext args, string fieldN)
        {
        }

        /// <summary>
        /// Redraws when a quote request dialog reports closing. The argument is ignored.
        /// </summary>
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
        /// Runs on mouse down from each row's button. Being async void, the event callback does not
        /// wait for it, so the final StateHasChanged covers the render after the awaits complete.
        /// </summary>
        private async void editQR(proposalsListDataRet rq)
        {
            string QRURL = "";
            bool isProd= true;
            isProd = true;

            await httpService.setToken();

            CancellationToken cancellationToken = default(CancellationToken);

            JsonSerializerOptions jsonSerializerOptions1 = new JsonSerializerOptions();
            jsonSerializerOptions1.PropertyNameCaseInsensitive = false;
            jsonSerializerOptions1.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            jsonSerializerOptions1.MaxDepth = 128;

            // Fetches the company record on every click. Only its CompanyCatalog is used, as the
            // first part of par.
            var _company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", jsonSerializerOptions1, cancellationToken);

            // The format is catalog~orderID-versionNo|false. For example, catalog cat1, order 512
            // and version 3 give cat1~512-3|false.
            var par = _company.CompanyCatalog + "~" + rq.orderID.ToString() + "-" + rq.versionNo.ToString() + "|false";
            var key = @"YOUR-32-CHARACTER-ENCRYPTION-KEY"; //must be 32 chars

            // The returned string is appended below as the ar query value as-is, without URL
            // encoding.
            var DBVJobString = mibetix.shared.Helpers.StringEncrypt.EncryptString(par, key);

            if (!isProd)
            {
                QRURL = "https://" + glob.MainLocalHostDomain + "/SignPage/?isCS=1&ar=" + DBVJobString;
            }
            else
            {
                QRURL = "https://app." + glob.Domain + "/SignPage/?isCS=1&ar=" + DBVJobString;
            }
            // editQRs shows the spinner, waits on desktop, and then opens the URL.
            await editQRs(QRURL);
            StateHasChanged();

        }
        public async void qrDialogClosed(JobRequests args, ObservableCollection<QuickEstimateItemSelection> qui)
        {

        }

        /// <summary>
        /// Hides the spinner after the dialog finishes opening. The null check covers a call that
        /// arrives before the Content fragment has captured the spinner.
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
        /// On Android or iOS it always opens the URL in the same window through JS, whatever
        /// openInNewTab is. Elsewhere, a new tab goes through JS and the same tab goes through
        /// NavigationManager. Each JS call creates a new ScreenSizeJSInterop and stores it in
        /// JSscreen.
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
        /// <summary>
        /// Shows the spinner, sets canRenderQR and re-renders. Outside Android and iOS it waits 2
        /// seconds before hiding the spinner and opening pageURL. On desktop it opens in a new tab,
        /// and on mobile in the same window. Any exception from opening is swallowed, and the
        /// method always returns true.
        /// </summary>
        public async Task<bool> editQRs(string pageURL)
        {



            await SpinnerObj2.ShowAsync();
            canRenderQR = true;

            // InvokeAsync runs the re-render on the renderer's dispatcher, which matters because
            // callers such as editQR are async void.
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(2000);
            }
            await SpinnerObj2.HideAsync();
            try
            {
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.openLink(pageURL, "_self");
                }
                else
                {

                    await NavigateToUrlAsync(pageURL, true);
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return true;
        }



        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = (arg.Value.ToString()).Split(' ')[0];
            Yvalue = (arg.Value.ToString()).Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// Bound to the dialog's Close button. It awaits the hide first, then reports true to the
        /// parent through dialogClosed.
        /// </summary>
        private async void OnSaveClick()
        {
            await DialogObj.HideAsync();
            dialogClosed(true);
        }

        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {

        }
        /// <summary>
        /// On the first render only, it creates the object reference and waits 1.5 seconds. It then
        /// clears notloaded, so the next render swaps the skeleton for the table.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    /// <summary>
    /// Builds the dialog tree: a modal SfDialog holding a header, a content area (spinner plus
    /// skeleton or table), a Close button and a centre position. The numbers passed to each builder
    /// call are fixed sequence positions that the renderer uses to diff one render against the
    /// next.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        #pragma warning disable 1998

        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "id", "targetEditUnitESTProp");

        // Starts hidden (Visible false) as a 504px modal at z-index 1111. It appears only when
        // openDialog calls ShowAsync through DialogObj.
        __builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(2);
        __builder.AddComponentParameter(3, "Width", "504px");
        __builder.AddComponentParameter(4, "ZIndex", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<double>(1111));
        __builder.AddComponentParameter(5, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
        __builder.AddComponentParameter(6, "IsModal", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddComponentParameter(7, "ShowCloseIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
        __builder.AddAttribute(8, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(9);
            __builder2.AddAttribute(10, "Header", (RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(11, "<div style=\"text-align: left;font-weight:350;\">Sent Documents</div>");
            }
            ));
            __builder2.AddAttribute(12, "Content", (RenderFragment)((__builder3) => {
                // Its z-index of 1400 is above the dialog's 1111, so the overlay covers the table
                // while loading.
                __builder3.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(13);
                __builder3.AddComponentParameter(14, "ZIndex", "1400");
                __builder3.AddComponentParameter(15, "Size", "80");
                __builder3.AddComponentParameter(16, "CssClass", "e-spin-overlay");
                __builder3.AddAttribute(17, "ChildContent", (RenderFragment)((__builder4) => {
                    __builder4.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(18);
                    __builder4.AddAttribute(19, "Template", (RenderFragment)((__builder5) => {
                        __builder5.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(20);
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                ));
                // Assigns SpinnerObj2 each time this fragment renders. This is the only place the
                // field is set.
                __builder3.AddComponentReferenceCapture(21, (__value) => {
                    #pragma warning disable CS0168
                    this.SpinnerObj2 = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
                #pragma warning restore CS0168

                }
                );
                __builder3.CloseComponent();
                // notloaded flips to false only in OnAfterRenderAsync, so the first 1.5 seconds
                // always show the skeleton, even if openDialog has already filled estProps.
                if (notloaded)
                {

                    __builder3.OpenElement(22, "div");
                    __builder3.AddAttribute(23, "id", "targetEstAddressPage");

                    __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.SkeletonRectField>(24);

                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                else
                {
                    __builder3.OpenElement(25, "div");
                    __builder3.AddAttribute(26, "style", "overflow-x: auto;");
                    __builder3.OpenElement(27, "div");
                    __builder3.AddAttribute(28, "style", "max-height:500px");
                    __builder3.AddAttribute(29, "class");
                    __builder3.OpenElement(30, "table");
                    __builder3.AddAttribute(31, "class", "est-styled-table");
                    // Six header columns. Each row below emits the version, three check icons, the
                    // Open Date cell and a button cell in that order.
                    __builder3.AddMarkupContent(32, "<thead><tr><th>Doc No</th>\n                           \n                            <th>Appr</th>\n                            <th>Decline</th>\n                                        <th>Open</th>\n                                        <th>Open Date</th>\n                             <th>View</th></tr></thead>\n\n\n\n                     ");
                    __builder3.OpenElement(33, "tbody");
                         // Iterates a copy, so replacing or changing estProps during the loop
                         // cannot break the enumeration.
                         foreach (var item in estProps.ToList())
                        {

                    __builder3.OpenElement(34, "tr");
                    __builder3.OpenElement(35, "td");
                    __builder3.AddContent(36, 
                                    item.versionNo
                    );
                    __builder3.CloseElement();
                                    // Only the exact string "1" shows a checked box. Any other
                                    // value, including null, shows an empty box.
                                    if (item.isApproved == "1")
                                    {
                    __builder3.AddMarkupContent(37, "<td><i class=\"fa-regular fa-square-check\"></i></td>");
                                    }
                                    else
                                    {
                    __builder3.AddMarkupContent(38, "<td><i class=\"fa-regular fa-square\"></i></td>");
                                    }

                                    if (item.isDeclined == "1")
                                    {
                    __builder3.AddMarkupContent(39, "<td><i class=\"fa-regular fa-square-check\"></i></td>");
                                    }
                                    else
                                    {
                    __builder3.AddMarkupContent(40, "<td><i class=\"fa-regular fa-square\"></i></td>");
                                    }

                                    if (item.isViewed == "1")
                                    {
                    __builder3.AddMarkupContent(41, "<td><i class=\"fa-regular fa-square-check\"></i></td>");
                                    }
                                    else
                                    {
                    __builder3.AddMarkupContent(42, "<td><i class=\"fa-regular fa-square\"></i></td>");
                                    }

                                     // openDialog sets this to either a formatted time or "" for
                                     // every row, so after loading the cell always renders.
                                     if (item.accesstimeticksL != null)
                                     {
                    __builder3.OpenElement(43, "td");
                    __builder3.AddContent(44, 
                                                         item.accesstimeticksL
                    );
                    __builder3.CloseElement();
                                     }

                                    // Both branches render the same button calling editQR for the
                                    // row. Only the label differs: Open for approved rows, View
                                    // for the rest.
                                    if (item.isApproved == "1")
                                    {
                    __builder3.OpenElement(45, "td");
                    __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(46);
                    // Fires on mouse down, with click propagation stopped and the keypress default
                    // prevented. The lambda captures this iteration's item, so each button opens
                    // its own row.
                    __builder3.AddComponentParameter(47, "onmousedown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                                                     () => editQR(item)
                    ));
                    Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder3, 48, "onclick", 
                                                                                       true
                    );
                    __builder3.AddComponentParameter(49, "type", "button");
                    Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder3, 50, "onkeypress", 
                                                                        true
                    );
                    __builder3.AddComponentParameter(51, "CssClass", "e-success");
                    __builder3.AddAttribute(52, "ChildContent", (RenderFragment)((__builder4) => {
                        __builder4.AddContent(53, "Open");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                                    }
                                    else
                                    {
                    __builder3.OpenElement(54, "td");
                    __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(55);
                    __builder3.AddComponentParameter(56, "onmousedown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
                                                     () => editQR(item)
                    ));
                    Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder3, 57, "onclick", 
                                                                                       true
                    );
                    __builder3.AddComponentParameter(58, "type", "button");
                    Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder3, 59, "onkeypress", 
                                                                        true
                    );
                    __builder3.AddComponentParameter(60, "CssClass", "e-success");
                    __builder3.AddAttribute(61, "ChildContent", (RenderFragment)((__builder4) => {
                        __builder4.AddContent(62, "View");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                                    }

                    __builder3.CloseElement();
                        }

                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(63, "\n        ");
            __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogButtons>(64);
            __builder2.AddAttribute(65, "ChildContent", (RenderFragment)((__builder3) => {
                __builder3.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(66);
                __builder3.AddComponentParameter(67, "Content", "Close");
                __builder3.AddComponentParameter(68, "IsPrimary", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                // The Close button runs OnSaveClick, so closing this way also reports true to the
                // parent.
                __builder3.AddComponentParameter(69, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnSaveClick)));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(70, "\n        ");
            __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(71);
            __builder2.AddComponentParameter(72, "X", "center");
            __builder2.AddComponentParameter(73, "Y", "center");
            __builder2.CloseComponent();
        }
        ));
        // Assigns DialogObj once the dialog component exists. openDialog, OnSaveClick and
        // OnCancelClick all rely on this.
        __builder.AddComponentReferenceCapture(74, (__value) => {
            #pragma warning disable CS0168
            this.DialogObj = (Syncfusion.Blazor.Popups.SfDialog)__value;
        #pragma warning restore CS0168

        }
        );
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(75, "\n\n");
        // A plain style element, so these rules apply to the whole page while the component is
        // shown. That includes html and body at full height with overflow hidden.
        __builder.AddMarkupContent(76, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }

    .est-styled-table {
    border-collapse: collapse;
    margin: 25px 0;
    font-size: 0.9em;
    font-family: sans-serif;
    min-width: 320px;
        width: 320px;
    box-shadow: 0 0 20px rgba(0, 0, 0, 0.15);
}

        .est-styled-table thead tr {
    background-color: #03A9F4;
    color: #ffffff;
    text-align: left;
}

        .est-styled-table th,
        .est-styled-table td {
    padding: 12px 15px;
}


        .est-styled-table tbody tr {
    border-bottom: 1px solid #dddddd;
}

            .est-styled-table tbody tr:nth-of-type(even) {
    background-color: #727272;
}

            .est-styled-table tbody tr:last-of-type {
    border-bottom: 2px solid #03A9F4;
}

            .est-styled-table tbody tr.active-row {
    font-weight: bold;
    color: #03A9F4;
}



    tempInvis {
        visibility: hidden;
    }

    .DialogClassEditUnit {
        max-width: 700px;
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

    #pragma warning restore 1998
    }

        /// <summary>
        /// Clears the static inventoryCharges shared by all instances, then disposes the object
        /// reference created on the first render.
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
        /// Does the same work as DisposeAsync. It contains no await, so it runs to completion
        /// synchronously despite being async void.
        /// </summary>
        public async void Dispose()
        {
            inventoryCharges.Clear();
            
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            
            }
        }


    }
}
