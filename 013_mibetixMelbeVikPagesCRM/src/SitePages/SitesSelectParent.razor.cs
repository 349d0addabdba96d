/*
 * Modal dialog for choosing a parent site for a set of selected customers, with its UI built
 * directly in BuildRenderTree. After the first render it loads rename fields and the company
 * country, then posts that country to get regional vocabulary, and cascades these into a site
 * search drop-down. The drop-down stores the chosen id in rowCustomerVal through a two-way
 * callback. Yes sends that id and the selected customers in a PUT to /SetParentCustomer; the
 * dialog closes and dialogClosed receives the same list only when no parent was chosen or the
 * server returns true. Callers open it with openDialog, which needs the dialog reference captured
 * during rendering.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Notifications;
using System;
using System.Dynamic;
using mibetix.shared;
using System.Net.Http.Json;

using ChangeArgs = Syncfusion.Blazor.Buttons.ChangeArgs<bool>;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.JSInterop;
using ChangeEventArgsInt = Microsoft.AspNetCore.Components.ChangeEventArgs;
using Syncfusion.Blazor.DropDowns;
using MatBlazor;

namespace mibetix.MelbeVik.Pages.CRM.SitePages
{
    /// <summary>
    /// Reachable as a routed page and also usable as a child component; selectedContacts comes from
    /// the cascading value named "selectedConts".
    /// </summary>
    [Route("/CRM/SitePages/SitesSelectParent")]
    public class SitesSelectParent : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created after the first render; all three disposal methods check it for null, so
        /// disposing before the first render skips it.
        /// </summary>
        private DotNetObjectReference<SitesSelectParent> ObjectReference;

        /// <summary>
        /// The list sent as cs in the parent request and handed back to dialogClosed.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
        private List<MiniCustomerSearch>? selectedContacts { get; set; }
        [Parameter]
        public Action<List<MiniCustomerSearch>>? dialogClosed { get; set; }
        [Parameter]
        public List<Customers>? currentCustomers { get; set; }

        public List<MiniCustomer>? CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<RenameField>? renameFields { get; set; }
        public List<RegionalVocab>? regionalVocab { get; set; }
        public Countries? companyCountry { get; set; }

        /// <summary>
        /// Id of the chosen parent site, written by the drop-down's change callback; it stays null
        /// until a choice is made.
        /// </summary>
        public int? rowCustomerVal;



        public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };

        private SfDialog? DialogObj;
        [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Adds a blank MiniCustomer to CustomersSuppliers on each call, then shows the dialog
        /// through DialogObj, which is only set once BuildRenderTree has run.
        /// </summary>
        public async void openDialog()
        {
            CustomersSuppliers.Add(new MiniCustomer());
            await this.DialogObj.ShowAsync();
        }

        public string Xvalue = "center";
        public string Yvalue = "center";

        /// <summary>
        /// Splits the value at the space, so "left top" gives Xvalue "left" and Yvalue "top"; a
        /// value with no space makes the index 1 lookup throw IndexOutOfRangeException.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<string> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            this.StateHasChanged();
        }


        public bool Checked { get; set; } = true;

        [CascadingParameter]
        Task<AuthenticationState>? authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        private async void custvalchange(int args)
        {

        }

        private async void OnOKClick() { 
            // The payload is built before the check, and GetValueOrDefault gives parentID 0 when
            // nothing is chosen; that payload is only sent if rowCustomerVal has a value.
            mibetix.shared.ModelsCore.setParentCustData setpc = new mibetix.shared.ModelsCore.setParentCustData()
            {
                cs = selectedContacts,
                parentID = rowCustomerVal.GetValueOrDefault()
            };

            if(rowCustomerVal.HasValue)
            {
                // The token is set before the request, and the options use Preserve reference
                // handling, so the same options are reused to read the reply.
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var response = await _httpClient.PutAsJsonAsync("/SetParentCustomer", setpc, options);
                // On a non-success status the method returns with the dialog still open and no
                // callback.
                if (!response.IsSuccessStatusCode)
                    return;

                // The boolean result is read here, and the dialog is then hidden and the callback
                // raised only when that result is true.
                var cc = await response.Content.ReadFromJsonAsync<bool>(options);
                if (!cc)
                    return;
            }

            // Reached either when no parent was chosen, so no request was made, or when the server
            // returned true.
            await this.DialogObj.HideAsync();
            dialogClosed.Invoke(selectedContacts);
        }
        /// <summary>
        /// Closes without raising dialogClosed, so the caller gets no result.
        /// </summary>
        private void OnCancelClick()
        {
            this.DialogObj.HideAsync();
        }

        /// <summary>
        /// On the first render only, the three requests run in order, each after a fresh setToken;
        /// the regional vocabulary POST needs companyCountry from the call before it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFields", options);

                await httpService.setToken();
                options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                companyCountry = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options);

                await httpService.setToken();
                options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var response = await _httpClient.PostAsJsonAsync<Countries>("/GetRegionalVocabs", companyCountry, options);

                // The POST's status code is not checked; the body is read directly as the
                // vocabulary list.
                var cc = await response.Content.ReadFromJsonAsync<List<RegionalVocab>>(options);
                regionalVocab = cc;
                // Re-renders so the loaded lists reach the cascading values around the drop-down.
                StateHasChanged();

                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        /// <summary>
        /// Releases only the .NET object reference and leaves the lists alone.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Builds a hidden, modal, 400px SfDialog inside a div. Its content wraps
        /// CustSupDropDownListField in three named cascading values: entityType set to Customers,
        /// renameFields and regionalVocab. The numbers passed to the builder are fixed sequence
        /// positions that Blazor uses to match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetSitesSelectParent");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Width", "400px");
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "IsModal", true);
            builder.AddAttribute(6, "ShowCloseIcon", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(10, "<div style=\"text-align: left;font-weight:350;\">Select Parent Site</div>");
                }));
                dialogBuilder.AddAttribute(11, "Content", (RenderFragment)(contentBuilder =>
                {
                    // The cascading values nest in this order, so the drop-down can receive all
                    // three by name.
                    contentBuilder.OpenComponent<CascadingValue<Type>>(12);
                    contentBuilder.AddAttribute(13, "Value", typeof(Customers));
                    contentBuilder.AddAttribute(14, "Name", "entityType");
                    contentBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(typeBuilder =>
                    {
                        typeBuilder.OpenComponent<CascadingValue<List<RenameField>>>(16);
                        typeBuilder.AddAttribute(17, "Value", renameFields);
                        typeBuilder.AddAttribute(18, "Name", "renameFields");
                        typeBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(renameBuilder =>
                        {
                            renameBuilder.OpenComponent<CascadingValue<List<RegionalVocab>>>(20);
                            renameBuilder.AddAttribute(21, "Value", regionalVocab);
                            renameBuilder.AddAttribute(22, "Name", "regionalVocab");
                            renameBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(vocabBuilder =>
                            {
                                vocabBuilder.OpenComponent<CustSupDropDownListField>(24);
                                vocabBuilder.AddAttribute(25, "IsBrowse", false);
                                vocabBuilder.AddAttribute(26, "nameOfString", "Parent Selection:");
                                // Sets the drop-down to search sites.
                                vocabBuilder.AddAttribute(27, "searchT", (mibetix.shared.ModelsEx.MiniEntities.searchType?)mibetix.shared.ModelsEx.MiniEntities.searchType.Sites);
                                vocabBuilder.AddAttribute(28, "CValueChanged", new Action<int>(custvalchange));
                                vocabBuilder.AddAttribute(29, "defaultNameOfString", "Parent Selection:");
                                // Two-way binding: the current rowCustomerVal goes down, and the
                                // change callback writes the new value back, with this component
                                // as the receiver.
                                vocabBuilder.AddAttribute(30, "CustomCustDropValue", rowCustomerVal);
                                vocabBuilder.AddAttribute(31, "CustomCustDropValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => rowCustomerVal = value));
                                vocabBuilder.CloseComponent();
                            }));
                            renameBuilder.CloseComponent();
                        }));
                        typeBuilder.CloseComponent();
                    }));
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(32, "\n        ");
                dialogBuilder.OpenComponent<DialogButtons>(33);
                dialogBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(35);
                    buttonsBuilder.AddAttribute(36, "Content", "Yes");
                    buttonsBuilder.AddAttribute(37, "IsPrimary", true);
                    // Yes and No are wired to OnOKClick and OnCancelClick through EventCallback
                    // with this component as the receiver, so the component re-renders after the
                    // handler returns.
                    buttonsBuilder.AddAttribute(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new System.Action(OnOKClick)));
                    buttonsBuilder.CloseComponent();
                    buttonsBuilder.AddMarkupContent(39, "\n            ");
                    buttonsBuilder.OpenComponent<DialogButton>(40);
                    buttonsBuilder.AddAttribute(41, "Content", "No");
                    buttonsBuilder.AddAttribute(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new System.Action(OnCancelClick)));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(43, "\n        ");
                // The dialog is placed at the center on both axes.
                dialogBuilder.OpenComponent<DialogPositionData>(44);
                dialogBuilder.AddAttribute(45, "X", "center");
                dialogBuilder.AddAttribute(46, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // Stores the rendered SfDialog in DialogObj, which openDialog, OnOKClick and
            // OnCancelClick use to show and hide it.
            builder.AddComponentReferenceCapture(47, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(48, "\n\n");
            // Inline stylesheet output after the dialog, covering page height and overflow, dialog
            // width and padding, and table borders.
            builder.AddMarkupContent(49, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassSitePasr {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// currentCustomers holds the same list the parent passed in, so clearing it also empties
        /// that list for the parent.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (currentCustomers != null)
            {
                currentCustomers.Clear();
            }

            CustomersSuppliers.Clear();

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Same clearing and release steps as DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            if (currentCustomers != null)
            {
                currentCustomers.Clear();
            }

            CustomersSuppliers.Clear();

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
    }
}
