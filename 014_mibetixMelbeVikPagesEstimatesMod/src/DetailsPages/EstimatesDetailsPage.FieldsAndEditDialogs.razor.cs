/*
 * Holds the state of an estimate details page: its parameters, injected services, dialog
 * references and visibility flags. It also holds the handlers for the status checkboxes, the edit
 * dialogs and the type change. Each status handler clears the other status flags on PageData, PUTs
 * the order ID and the checkbox value to a server route, and shows ToastObjE when the server
 * answers false. Each edit handler is guarded by isOpening. It fetches layout info and a record,
 * sets a visibility flag, re-renders, pauses on non-mobile platforms, then opens the matching
 * dialog or a permission alert. httpService.setToken is awaited before every HTTP request.
 */
using MatBlazor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Text.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;

using mibetix.Administration.AdminPages;

using mibetix.DocDesigner;
using mibetix.DocDesigner.DocDesignerPages.DetailsPages;

using mibetix.Global;

using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.BingGeocode;

using mibetix.shared.Services;


using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.Admin.Emailers;
using mibetix.MelbeVik.Pages.Billing.InvoicesPages;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;

using Blazored.LocalStorage;

using System.Threading;

using Microsoft.AspNetCore.Components.Forms;

using System;

using System.Collections.Generic;

using System.Linq;

using System.Net.Http;

using System.Net.Http.Json;

using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using Microsoft.JSInterop;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Navigations;
using static Microsoft.AspNetCore.Http.StatusCodes;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.SplitButtons;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    [Route("/Work/EstimatesPages/EstimatesDetailsPage")]
    public partial class EstimatesDetailsPage : EstimatesBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Cascading parameters are matched by Name as well as by type, so an ancestor must supply
        /// a CascadingValue with exactly this name and a matching type, or the property keeps its
        /// default value.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }

        private DotNetObjectReference<EstimatesDetailsPage> ObjectReference;
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        public bool rendertoastandspin = false;
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        public ProfileData profileData { get; set; }
        [Inject]
        public sendMethod sendMeth { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public mibetix.shared.ModelsEx.CalcTotals _calcTotals { get; set; }

        [Parameter]
        public Action<bool> startSpinner { get; set; }



        private SfSpinner SpinnerObjAc;
        public SfCheckBox<bool?> isPending;
        public SfCheckBox<bool?> isComplete;

        public SfCheckBox<bool?> isCancelled;
        public SfListView<QLListData> QLListView;
        public SfDropDownButton QLDDBut;
        public SfDropDownButton QLDDQuoteBut;

        private InvoiceStagesEstimateDDDialog<InvoiceEstimateStages> invoiceStagesEstimateDDDialog { get; set; }
        private GenericEditListDialog<StockCategory> stockcategoryDialog { get; set; }


        private DropDownListField<Orders_Item_Types> assTypeDD { get; set; }
        private DropDownListField<Activities_Items_Status> assStatusDD { get; set; }


        private AssetTypeDDDialog<Assets_Types> assetTypeDialog { get; set; }

        private AssetSubTypeDDDialog<Assets_SubTypes> assetSubTypeDialog { get; set; }

        private AlertDialog AlertDialogs { get; set; }
        private AlertDialog AlertDialogsNoTemplate { get; set; }

        private DropDownListField<StockCategory> invCatDD { get; set; }

        private ContactsCreate sitecontCreateDialog { get; set; }
        private ContactsCreate contCreateDialog { get; set; }

        private CustomersCreate custCreateDialog { get; set; }
        private CustomersCreate oemCreateDialog { get; set; }
        private SitesCreate siteCreateDialog { get; set; }
        public ConfirmTypeChangDialog ConfirmDialogs { get; set; }
        public EstimatesConfirmEmailSend estimatesConfirmEmailSend { get; set; }
        private EstTypeDDDialog<Orders_Item_Types> estTypeDDDialog { get; set; }
        private EstimatesProposalReview estimatesProposalReview;

        private SfDialog DialogObj;

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        private EditForm mainForm { get; set; }
        private SfCheckBox<bool?> expanderCheckbox { get; set; }

        public Assets pageDataEntity { get; set; }

        decimal totalam = 0;
        decimal totalorder = 0;
        decimal totalall = 0;

        [Parameter]
        public Action<bool> addressChanged { get; set; }
        [Parameter]
        public Action<bool> typeChange { get; set; }
        [Parameter]
        public Action<bool> propChange { get; set; }
        /// <summary>
        /// The parent can override this value; when it sets none, the value is 5.
        /// </summary>
        [Parameter]
        public int countests { get; set; } = 5;
        [Parameter]
        public Action<bool, long?> callClone { get; set; }

        [Parameter]
        public Action<bool, long?> callDelete { get; set; }

        GuideNotificationEstimateDetails guideNot1;
        GuideNotificationEstimateDetails guideNot2;
        GuideNotificationEstimateDetails guideNot3;
        GuideNotificationEstimateDetails guideNot4;
        [Inject]


        private GuideMethodsEstimateDetails gm { get; set; }

        private DropDownListField<MiniTaxCodes> TaxCodeDD;
        private DropDownListField<MiniTaxCodes> TaxCodeDDPur;

        private ScreenSizeJSInterop JSscreen { get; set; }
        public FluentValidator fv;

        public bool sitedetailsvisible = false;
        public bool partsdetailsvisible = false;
        public bool sitepropdetailsvisible = false;
        public bool contactdetailsvisible = false;
        public bool invoicedetailsvisible = false;
        public bool customerdetailsvisible = false;

        public bool custcontactcreatedetailsvisible = false;
        public bool sitecontactcreatedetailsvisible = false;
        public bool customercreatedetailsvisible = false;
        public bool sitecreatedetailsvisible = false;
        public bool oemcreatedetailsvisible = false;
        [Inject] public IJSRuntime JsRuntime { get; set; }


        [Parameter]
        public string PanelGUID { get; set; }
        public bool firstNameField { get; set; } = false;
        private EstimatesAdditionalDetailsPage estimateAdditionalDetailsPage;
        private mibetix.DocDesigner.DocDesignerPages.DetailsPages.EstimatesDesignPage estimatesDesignPage;
        private SfButton InvoiceIndicator;
        private SfAccordion statsExpander;
        private SfSpinner SpinnerObj;
        private bool _isEnterprise { get; set; } = false;
        private bool _isHierarchy { get; set; } = false;

        private SitesDetails SitesDetailsDialog { get; set; }

        [Inject] public IConfiguration configuration { get; set; }
        private InvoicesDetails InvoicesDetailsDialog { get; set; }
        private CustomersDetails CustomersDetailsDialog { get; set; }
        private ContactsDetails ContactsDetailsDialog { get; set; }

        public EstimatesDetailsPage()
        {

        }

        private SitesPropertiesDetailsEditPage SitesPropertiesDetailsEditPageDialog { get; set; }

        [Inject] private IServiceProvider ServiceProvider { get; set; }
        [Inject] private GlobalVariable glob { get; set; }
        NominalsDDDialog<NominalCodes> nominalCodesDialog { get; set; }

        TaxCodesDDDialog<TaxCodes> taxCodesDialog { get; set; }
        TaxCodesDDDialog<TaxCodes> taxCodesPDialog { get; set; }
        public bool isVisEx { get; set; } = false;
        [Inject]
        private ZipTaxService zipService { get; set; }
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        [Inject]
        public GeoCodeMethods gmm { get; set; }
        private ConfirmInvoiceDialog confirmDialog;
        PDFPrintAlert pDFPrintAlert { get; set; }
        PDFEmailAlert pdfEmailAlert { get; set; }

        WrapperSubscriptionDialog wrapSub { get; set; }

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// The incoming arg is ignored and true is always forwarded, so the parent is told of a
        /// change on every call; fieldUpdatedCasc must be set by the parent before this runs.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }
        /// <summary>
        /// The new checked value is not read here; the handler only asks Blazor to re-render so
        /// that bindings which depend on the checkbox refresh.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        public bool renderinvstage = false;

        /// <summary>
        /// Builds an attribute dictionary meant to be splatted onto inputs. If the EditQuotes
        /// permission is false the result is {"disabled": true}, which disables the element.
        /// Otherwise the dictionary is empty and adds no attributes.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            var htmlAttributes = new Dictionary<string, object>();
            if (permMethods.Permission.EditQuotes == false)
            {
                htmlAttributes.Add("disabled", true);
            }
            return htmlAttributes;
        }

        /// <summary>
        /// Being async void, this runs as a fire-and-forget event handler: the caller resumes at
        /// the first await, and the final StateHasChanged runs only after the PUT and the response
        /// read have finished.
        /// </summary>
        public async void changedIsCompelte(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            if (args != null)
            {
                PageData.Pending = false;

                // The request object carries the OrderID in its a member, and the checkbox value
                // in its isCancelled member, even though this is the completion route; the server
                // route, not the member name, decides what the value means.
                orderComplCanData a = new() { a = PageData.OrderID, isCancelled = args.Checked.Value };
                await httpService.setToken();
                // Names must match exactly (no case folding), and Preserve writes and reads
                // $id/$ref reference metadata with nesting up to 128 levels. The same options are
                // used both to send the request and to parse the reply.
                var js = new JsonSerializerOptions();
                js.PropertyNameCaseInsensitive = false;
                js.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js.MaxDepth = 128;
                var updateMoveRecord = await _httpClient.PutAsJsonAsync<orderComplCanData>
                                   ("/SetOrderCompletion", a, js);
                // The reply body is parsed as a JSON bool; only an explicit false shows the error
                // toast, while a body that is not a bool makes ReadFromJsonAsync throw.
                if (await updateMoveRecord.Content.ReadFromJsonAsync<bool>(js) == false)
                {
                    await ToastObjE.ShowAsync();
                }

            }
            // This re-render runs whether or not args was null, so a null event still refreshes
            // the view.
            StateHasChanged();
        }
        /// <summary>
        /// Marking an order pending clears both IsCancelled and IsComplete locally before the
        /// server call, so the three flags are not left set together on the page.
        /// </summary>
        public async void changedIsPending(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            if (args != null)
            {
                PageData.IsCancelled = false;
                PageData.IsComplete = false;
                orderComplCanData a = new() { a = PageData.OrderID, isCancelled = args.Checked.Value };
                await httpService.setToken();
                var js = new JsonSerializerOptions();
                js.PropertyNameCaseInsensitive = false;
                js.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js.MaxDepth = 128;
                var updateMoveRecord = await _httpClient.PutAsJsonAsync<orderComplCanData>
                                   ("/SetOrderPending", a, js);
                if (await updateMoveRecord.Content.ReadFromJsonAsync<bool>(js) == false)
                {
                    await ToastObjE.ShowAsync();
                }
            }
            StateHasChanged();
        }
        /// <summary>
        /// Unlike the completion handler, which clears only Pending, this handler clears both
        /// Pending and IsComplete before sending the checkbox value to /SetOrderCancelled.
        /// </summary>
        public async void changedisCancelled(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            if (args != null)
            {
                PageData.Pending = false;
                PageData.IsComplete = false;
                orderComplCanData a = new() { a = PageData.OrderID, isCancelled = args.Checked.Value };
                await httpService.setToken();
                var js = new JsonSerializerOptions();
                js.PropertyNameCaseInsensitive = false;
                js.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js.MaxDepth = 128;
                var updateMoveRecord = await _httpClient.PutAsJsonAsync<orderComplCanData>
                                   ("/SetOrderCancelled", a, js);
                if (await updateMoveRecord.Content.ReadFromJsonAsync<bool>(js) == false)
                {
                    await ToastObjE.ShowAsync();
                }
            }
            StateHasChanged();
        }


        string textVal { get; set; }

        /// <summary>
        /// Opens the site dialog for a customer. It fetches the layouts into
        /// currentSiteCompanyLayoutInfo and the customer into selectedCont, then shows the dialog
        /// if EditSites is granted. isOpening blocks re-entry until the sequence completes. In this
        /// handler the flag is raised only after the spinner's ShowAsync is awaited.
        /// </summary>
        protected async void EditSiteClicked(int customerID)
        {

            if (!isOpening)
            {
                // The spinner reference is null-checked because component references are not
                // assigned until the component has rendered.
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }
                isOpening = true;
                await httpService.setToken();
                var token = new CancellationToken();
                var js2 = new JsonSerializerOptions();
                js2.PropertyNameCaseInsensitive = false;
                js2.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js2.MaxDepth = 128;
                currentSiteCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>
                ("/GetLayouts?panelID=3", js2, token);
                await httpService.setToken();
                var token2 = new CancellationToken();
                var js3 = new JsonSerializerOptions();
                js3.PropertyNameCaseInsensitive = false;
                js3.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js3.MaxDepth = 128;
                // The dialog is driven by customer data: the argument is sent as c to
                // /GetAllCustomerData, and the returned CustomerID and CustomerNameFull are passed
                // to SitesDetailsDialog.openDialog.
                selectedCont = await _httpClient.GetFromJsonAsync<Customers>
                                                    ("/GetAllCustomerData?c=" + customerID.ToString(), js3, token2);

                // The visibility flag is set and a render is requested before the dialog reference
                // is used; outside Android and iOS the code then waits 2000 ms before calling
                // openDialog.
                sitedetailsvisible = true;

                await InvokeAsync(StateHasChanged);
                if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
                {
                    await Task.Delay(2000);
                }
                // The permission is checked only after both fetches and the render, so the
                // requests are made even for a user without EditSites, who then gets the alert
                // instead of the dialog.
                if (permMethods.Permission.EditSites)
                {
                    await SitesDetailsDialog.openDialog(selectedCont.CustomerID, selectedCont.CustomerNameFull
            );
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a site.");
                }
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
                // Clearing isOpening last is what lets the next click on any of the edit handlers
                // through the guard.
                isOpening = false;
            }
        }
        /// <summary>
        /// Runs when the clone/type-change confirmation closes. When args is true it applies the
        /// job type identified by tempJTID to PageData, then saves and notifies the parent.
        /// _bringCats and _bringItems are not read in this method.
        /// </summary>
        public async void diagConfirmClosedCloneAlert(bool args, bool _bringCats, bool _bringItems)
        {
            if (args)
            {
                await httpService.setToken();
                var token = new CancellationToken();
                var js = new JsonSerializerOptions();
                js.PropertyNameCaseInsensitive = false;
                js.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js.MaxDepth = 128;
                // The company record is fetched only for its Job_CopyJobTypeDetails flag, which
                // decides whether the job type's default text is merged into the order name.
                var Company = await _httpClient.GetFromJsonAsync<Companies>
                                        ("/GetAllCompany", js, token);



                await httpService.setToken();
                var token2 = new CancellationToken();
                var js2 = new JsonSerializerOptions();
                js2.PropertyNameCaseInsensitive = false;
                js2.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js2.MaxDepth = 128;
                // tempJTID has to be set before this handler runs; it is sent as id to
                // /GetActivityItemTypeByIdOrd, and the result may be null.
                var jobType = await _httpClient.GetFromJsonAsync<Activities_Items_Types>
                                                    ("/GetActivityItemTypeByIdOrd?id=" + tempJTID.ToString(), js2, token2);

                // Both the name merge and InitTypeCircle happen only when the company flag is
                // true; InitTypeCircle receives jobType even if it is null.
                if (Company.Job_CopyJobTypeDetails == true)
                {
                    // "Enter details here" is treated as an unedited name, so the type's default
                    // text replaces it outright. jobType is checked for null here, as in the
                    // else branch.
                    if (PageData.OrderName == "Enter details here")
                    {
                        if (jobType != null && !String.IsNullOrEmpty(jobType.DefaultJobText))
                        {
                            if (PageData.OrderName == null || (PageData.OrderName != null && !PageData.OrderName.Contains(jobType.DefaultJobText)))
                            {
                                PageData.OrderName = jobType.DefaultJobText;
                            }
                        }
                    }
                    else
                    {
                        if (jobType != null)
                        {
                            if (!String.IsNullOrEmpty(jobType.DefaultJobText))
                            {
                                // Appends rather than replaces. Example: OrderName "Boiler check"
                                // with DefaultJobText "Annual service" becomes "Boiler check.
                                // Annual service". A name that already contains the text stays
                                // unchanged. A null name becomes ". Annual service", because
                                // concatenating null yields an empty string.
                                if (PageData.OrderName == null || (PageData.OrderName != null && !PageData.OrderName.Contains(jobType.DefaultJobText)))
                                {
                                    PageData.OrderName = PageData.OrderName + ". " + jobType.DefaultJobText;
                                }
                            }
                        }

                    }
                    await InitTypeCircle(jobType);
                }
                if (jobType != null)
                {
                    // The stored TimeSpan is turned into a DateTime on today's date. For example,
                    // a duration of 2 h 30 min gives today at 02:30, so the duration is carried in
                    // the time-of-day part.
                    if (jobType.ProposedDurationTS2 != null)
                    {
                        jobType.ProposedDuration = DateTime.Today.Add((TimeSpan)jobType.ProposedDurationTS2);
                    }
                }
                // Adding Custom fields from parent.
                // Deact all asset customfields ONLY.
                if (PageData.Activities_Items_CustomFormDetailsNID.Any())
                {
                    // Only custom-form entries with no AssetID are marked Inactive; entries tied
                    // to an asset are left as they are, and nothing is removed from the list.
                    List<Activities_Items_CustomFormDetailsNID> acts = PageData.Activities_Items_CustomFormDetailsNID
                        .Where(x => x.AssetID == null).ToList();
                    foreach (Activities_Items_CustomFormDetailsNID item in acts)
                    {
                        item.Inactive = true;
                    }
                }
                // jobTTaxSet records whether the chosen job type carries its own tax code; it is
                // false when the type could not be loaded.
                if (jobType != null && jobType.TaxCodeId != null)
                {
                    jobTTaxSet = true;
                }
                else
                {
                    jobTTaxSet = false;
                }
                // saveSubmit is awaited before typeChange(true), so the parent is notified only
                // after the save has finished.
                await saveSubmit();
                // process it then return on close.
                typeChange(true);

                StateHasChanged();
            }
            // tempJTID is cleared whether the dialog was confirmed or dismissed, so each
            // confirmation needs a fresh ID.
            tempJTID = null;
        }
        /// <summary>
        /// Opens the contact dialog. Unlike EditSiteClicked, it raises isOpening before showing the
        /// spinner. Layouts come from panelID 5 into currentContactCompanyLayoutInfo, and the
        /// argument is sent as id to /GetAllContactData.
        /// </summary>
        protected async void EditSiteContactClicked(int customerID)
        {


            if (!isOpening)
            {
                isOpening = true;
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }
                await httpService.setToken();
                var token = new CancellationToken();
                var js2 = new JsonSerializerOptions();
                js2.PropertyNameCaseInsensitive = false;
                js2.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js2.MaxDepth = 128;
                currentContactCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>
                ("/GetLayouts?panelID=5", js2, token);
                await httpService.setToken();
                var token2 = new CancellationToken();
                var js3 = new JsonSerializerOptions();
                js3.PropertyNameCaseInsensitive = false;
                js3.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js3.MaxDepth = 128;
                selectedContact = await _httpClient.GetFromJsonAsync<Customers_Contacts>
                                                    ("/GetAllContactData?id=" + customerID.ToString(), js3, token2);

                contactdetailsvisible = true;

                await InvokeAsync(StateHasChanged);
                if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                // Editing a contact from this page is gated on the EditSites permission, not on a
                // contact-specific one.
                if (permMethods.Permission.EditSites)
                {
                    await ContactsDetailsDialog.openDialog(selectedContact.ContactID, selectedContact.Fullname
            );
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
                }
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
                isOpening = false;
            }
        }
        /// <summary>
        /// Follows the same steps as EditSiteContactClicked. Both write selectedContact and
        /// contactdetailsvisible and open the shared ContactsDetailsDialog, so whichever opened
        /// last owns that state.
        /// </summary>
        protected async void EditContactClicked(int customerID)
        {


            if (!isOpening)
            {
                isOpening = true;
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }
                await httpService.setToken();
                var token = new CancellationToken();
                var js2 = new JsonSerializerOptions();
                js2.PropertyNameCaseInsensitive = false;
                js2.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js2.MaxDepth = 128;
                currentContactCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>
                ("/GetLayouts?panelID=5", js2, token);
                await httpService.setToken();
                var token2 = new CancellationToken();
                var js3 = new JsonSerializerOptions();
                js3.PropertyNameCaseInsensitive = false;
                js3.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js3.MaxDepth = 128;
                selectedContact = await _httpClient.GetFromJsonAsync<Customers_Contacts>
                                                   ("/GetAllContactData?id=" + customerID.ToString(), js3, token2);

                contactdetailsvisible = true;

                await InvokeAsync(StateHasChanged);
                if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                if (permMethods.Permission.EditSites)
                {
                    await ContactsDetailsDialog.openDialog(selectedContact.ContactID, selectedContact.Fullname
            );
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
                }
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
                isOpening = false;

            }
        }

        /// <summary>
        /// Opens the customer dialog with layouts from panelID 1 and the record from
        /// /GetAllCustomerData. It also requires EditSites and writes the same selectedCont field
        /// that EditSiteClicked uses.
        /// </summary>
        protected async void EditCustomerClicked(int customerID)
        {

            if (!isOpening)
            {
                isOpening = true;
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }
                await httpService.setToken();
                var token = new CancellationToken();
                var js2 = new JsonSerializerOptions();
                js2.PropertyNameCaseInsensitive = false;
                js2.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js2.MaxDepth = 128;
                currentCustomerCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>
                ("/GetLayouts?panelID=1", js2, token);
                await httpService.setToken();
                var token2 = new CancellationToken();
                var js3 = new JsonSerializerOptions();
                js3.PropertyNameCaseInsensitive = false;
                js3.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                js3.MaxDepth = 128;
                selectedCont = await _httpClient.GetFromJsonAsync<Customers>
                                                    ("/GetAllCustomerData?c=" + customerID.ToString(), js3, token2);

                customerdetailsvisible = true;

                await InvokeAsync(StateHasChanged);
                if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                if (permMethods.Permission.EditSites)
                {
                    await CustomersDetailsDialog.openDialog(selectedCont.CustomerID, selectedCont.CustomerNameFull
            );
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a customer.");
                }
                // Here isOpening is cleared before the spinner is hidden, so another edit click
                // can start while the spinner's HideAsync is still pending.
                isOpening = false;
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
            }
        }
        /// <summary>
        /// These dialog-closed and created callbacks ignore their arguments and only re-render the
        /// page.
        /// </summary>
        public async void CustomersFixedPriceDetailsEditPageDialogClosedAlert(bool args)
        {
            StateHasChanged();
        }
        public async void CustomersFixedPriceDetailsEditPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }
        public async void detailsDialogClosed(int refresh, bool b)
        {
            StateHasChanged();
        }
        public async void detailsDialogClosedcust(int refresh)
        {
            StateHasChanged();
        }
        public async void detailsDialogClosedinv(long refresh, bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Despite the handler's name, the flag cleared here is invoicedetailsvisible;
        /// sitedetailsvisible is left as it was.
        /// </summary>
        public async void detailsDialogClosedsite(int refresh)
        {
            invoicedetailsvisible = false;

            StateHasChanged();
        }

        public bool renderpropret = false;
        public bool renderacttype = false;
        public bool canshowSub = false;
        public bool additionalvisible = false;
        public bool templatevisible = false;
        public bool templatedesvisible = false;
        public bool summaryvisible = false;

        private bool isExpanded = false;
        private bool isExpandedLodaed = false;
        /// <summary>
        /// These flags are static, so every instance of the page in the same process reads and
        /// writes the same values.
        /// </summary>
        private static bool invstatus = false;
        private static bool eststatus = false;
        private static bool projstatus = false;
        private static bool assstatus = false;
        private static bool aistatus = false;
        private static bool formsstatus = false;
        private static bool psstatus = false;
        private static bool tsstatus = false;
        private static bool repstatus = false;
        private static bool cpstatus = false;
        private static bool omstatus = false;
        private static bool sostatus = false;
        private static bool contstatus = false;

        public bool popCont = false;
        private EstimatesInvoices estimatesInvoices { get; set; }
        /// <summary>
        /// avoidSaveOnEnter starts false, so Enter-triggered saving is not suppressed until
        /// something sets it.
        /// </summary>
        private bool avoidSaveOnEnter = false;
        private bool _isEditing { get; set; } = false;
        public bool isLookingUp { get; set; } = false;
        public bool CanRenderDetails = false;
        bool selDD = false;
        int?[] selectVals;
        bool showTypes = false;
        /// <summary>
        /// CompanyG starts as a new, empty instance rather than null, so its members can be read
        /// before any company details are loaded.
        /// </summary>
        public compDetailsData CompanyG = new compDetailsData();
        /// <summary>
        /// Shared re-entry guard for the edit handlers above; while it is true, further edit clicks
        /// do nothing.
        /// </summary>
        bool isOpening = false;
        /// <summary>
        /// Holds the job type ID read by diagConfirmClosedCloneAlert; it is null when no type
        /// change is pending.
        /// </summary>
        private int? tempJTID = null;
        private CancellationTokenSource source2;
        private CancellationTokenSource source;
        private long countryID = 0;


    }
}
