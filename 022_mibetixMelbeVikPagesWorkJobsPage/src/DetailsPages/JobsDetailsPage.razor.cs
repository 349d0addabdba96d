/*
 * Code-behind for the job details page at /Work/JobsPages/JobDetailsPage. It opens edit dialogs
 * for the job's site, building, contacts and customer, switches the job's complete and cancelled
 * states on the server, and handles the callbacks raised when linked records are created. It also
 * loads the invoice and progress status text that drives two indicators. Most handlers read and
 * write the shared PageData job and then re-render. Dialog handlers follow a fixed order: fetch
 * the record, set a visibility flag, re-render, wait, then call openDialog on the dialog
 * reference. The isOpening flag lets only one of those handlers run at a time.
 */
using MatBlazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.BingGeocode;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

[Route("/Work/JobsPages/JobDetailsPage")]
public partial class JobsDetailsPage : JobsBase, IDisposable,IAsyncDisposable
{
    private SfSpinner SpinnerObjAc;

    public bool rendertoastandspin = false;
    public SfSwitch<bool> isComplete;
    public SfSwitch<bool?> isPencilled;
    public SfSwitch<bool?> isCancelled;
    private GenericEditListDialog<StockCategory> stockcategoryDialog;
    private DropDownListField<Activities_Items_Types> assTypeDD;
    private DropDownListField<Activities_Items_Status> assStatusDD;
    private AssetTypeDDDialog<Assets_Types> assetTypeDialog;
    private AssetSubTypeDDDialog<Assets_SubTypes> assetSubTypeDialog;
    private AlertDialog AlertDialogs;
    private DropDownListField<StockCategory> invCatDD;
    /// <summary>
    /// These flags are set to true by the Edit...Clicked handlers just before they re-render and
    /// use a dialog reference. The site flag is set by EditSiteClicked, contact by both contact
    /// handlers, customer by EditCustomerClicked and siteprop by EditBuildingClicked.
    /// </summary>
    public bool sitedetailsvisible = false;
    public bool partsdetailsvisible = false;
    public bool sitepropdetailsvisible = false;
    public bool contactdetailsvisible = false;
    public bool customerdetailsvisible = false;
    public bool custcontactcreatedetailsvisible = false;
    public bool sitecontactcreatedetailsvisible = false;
    public bool customercreatedetailsvisible = false;
    public bool sitecreatedetailsvisible = false;
    public bool oemcreatedetailsvisible = false;
    public bool renderacttype = false;

    private ContactsCreate sitecontCreateDialog;
    private ContactsCreate contCreateDialog;
    private CustomersCreate custCreateDialog;
    private CustomersCreate oemCreateDialog;
    private SitesCreate siteCreateDialog;
    private ActTypeDDDialog<Activities_Items_Types> actTypeDDDialog;

    private SfDialog DialogObj;

    private EditForm mainForm;

    public bool additionalvisible = false;
    public bool summaryvisible = false;

    /// <summary>
    /// Created in code with Checked set to false, rather than only being captured through a
    /// component reference.
    /// </summary>
    private SfCheckBox<bool?> expanderCheckbox = new SfCheckBox<bool?>() { Checked = false };
    private bool avoidSaveOnEnter = false;
    public Assets pageDataEntity = new Assets();

    private DropDownListField<MiniTaxCodes> TaxCodeDD;
    private DropDownListField<MiniTaxCodes> TaxCodeDDPur;

    public bool isLookingUp = false;

    public FluentValidator fv;
    private JobAdditionalDetailsPage jobAdditionalDetailsPage;
    private JobSummaryDetailsPage jobSummaryDetailsPage;
    public bool CanRenderDetails = false;

    private bool selDD = false;

    private Int32?[] selectVals;

    private SfAccordion statsExpander;
    private bool isExpanded = false;
    private bool isExpandedLodaed = false;
    private CancellationTokenSource source;
    private long countryID;

    private SfSpinner SpinnerObj;

    private SitesDetails SitesDetailsDialog;
    private CustomersDetails CustomersDetailsDialog;
    private ContactsDetails ContactsDetailsDialog;

    private JobsPartsPage jobsPartsPage;

    private NominalsDDDialog<NominalCodes> nominalCodesDialog;
    private TaxCodesDDDialog<TaxCodes> taxCodesDialog;
    private TaxCodesDDDialog<TaxCodes> taxCodesPDialog;

    decimal totalam = 0;
    decimal totalorder = 0;
    decimal totalall = 0;

    /// <summary>
    /// Because these flags are static, every instance of this page in the process shares them; they
    /// do not hold per-page state.
    /// </summary>
    static bool invstatus = false;
    static bool eststatus = false;
    static bool projstatus = false;
    static bool assstatus = false;
    static bool aistatus = false;
    static bool formsstatus = false;
    static bool psstatus = false;
    static bool tsstatus = false;
    static bool repstatus = false;
    static bool cpstatus = false;
    static bool omstatus = false;
    static bool sostatus = false;
    static bool contstatus = false;

    /// <summary>
    /// Guards the Edit...Clicked handlers against overlapping runs. A click that arrives while a
    /// handler is still fetching or waiting is ignored, because the flag is cleared only as that
    /// handler's last step.
    /// </summary>
    private bool isOpening;

    [CascadingParameter(Name = "renameFields")]
    private List<shared.ModelsCore.RenameField>? renameFields { get; set; }

    [CascadingParameter(Name = "regionalVocab")]
    private List<shared.ModelsAuthCore.RegionalVocab>? regionalVocab { get; set; }

    DotNetObjectReference<JobsDetailsPage> ObjectReference;

    [Parameter]
    public bool isVisExp { get; set; } = false;

    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    /// <summary>
    /// The default no-op lambda lets the page invoke the callback when the parent binds nothing,
    /// with no null check needed; callDelete, startSpinner and fieldUpdatedCasc use the same
    /// pattern.
    /// </summary>
    [Parameter]
    public Action<bool, mibetix.shared.ModelsCore.Activities_Items> callClone { get; set; } = (a, b) =>
    {
    };

    [Parameter]
    public Action<bool, mibetix.shared.ModelsCore.Activities_Items> callDelete { get; set; } = (a, b) =>
    {
    };

    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp? ccT { get; set; }

    /// <summary>
    /// Keeps "1" when no ancestor cascades a value named layoutID.
    /// </summary>
    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; } = "1";

    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }

    /// <summary>
    /// Unlike the callbacks around it, this has no default, so it stays null unless the parent
    /// binds it.
    /// </summary>
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }

    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    [Parameter]
    public Action<bool> startSpinner { get; set; } = (args) => { };

    public mibetix.shared.ModelsAuthCore.ProfileData profileData { get; set; }

    /// <summary>
    /// A private property separate from the cascaded isEditing above, defaulting to true.
    /// </summary>
    private bool _isEditing { get; set; } = true;

    [Parameter]
    public string PanelGUID { get; set; }

    private bool _isEnterprise { get; set; } = false;

    private bool _isHierarchy { get; set; } = false;

    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    public IJSRuntime JsRuntime { get; set; }

    [Parameter]
    public Action<bool> contactCreated { get; set; }

    [Inject]
    public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

    public bool firstNameField { get; set; } = true;

    /// <summary>
    /// Ignores the switch's new value and only re-renders, so markup that reads the bound value
    /// picks up the change.
    /// </summary>
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    [Inject]
    public IConfiguration configuration { get; set; }

    [Inject]
    public GeoCodeMethods gm { get; set; }

    /// <summary>
    /// Builds an attribute dictionary for Blazor attribute splatting. It is empty when the user has
    /// the EditJobs permission; otherwise it holds {"disabled": true}, so every element that splats
    /// it becomes read-only together.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        var attributes = new Dictionary<string, object>();
        if (!permMethods.Permission.EditJobs)
        {
            attributes.Add("disabled", true);
        }
        return attributes;
    }

    private SitesPropertiesDetailsEditPage SitesPropertiesDetailsEditPageDialog { get; set; }

    public bool isVisEx { get; set; }

    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; } = args => { };

    private string textVal { get; set; }

    /// <summary>
    /// Always forwards true to the parent, whatever arg holds.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);
    }

    /// <summary>
    /// Despite its name, the parameter is sent as the c value to /GetAllCustomerData. The result is
    /// stored in selectedCont, and its CustomerID and CustomerNameFull open the site dialog.
    /// </summary>
    protected async void EditSiteClicked(int customerID)
    {
        if (!isOpening)
        {
            isOpening = true;

            // Every request in this file calls setToken on httpService first.
            await httpService.setToken();

            // A default CancellationToken can never be cancelled, so the request always runs until
            // the server answers or fails.
            CancellationToken cts = new CancellationToken();
            // With case-sensitive names, the JSON property names must match the model exactly.
            // Preserve reads $id/$ref metadata to rebuild shared or cyclic object graphs. A
            // MaxDepth of 128 doubles System.Text.Json's default nesting limit of 64.
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            selectedCont = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.Customers>(
                    $"/GetAllCustomerData?c={customerID.ToString()}", options, cts);

            // Raising the flag and re-rendering before the call below gives the dialog component a
            // render pass before SitesDetailsDialog is used. The one-second wait is skipped on
            // Android and iOS.
            sitedetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            // The permission check comes after the fetch and after the panel is shown. Without
            // EditSites, the record is still loaded and only openDialog is replaced by an alert.
            if (permMethods.Permission.EditSites)
            {
                await SitesDetailsDialog.openDialog(selectedCont.CustomerID, selectedCont.CustomerNameFull);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a site.");
            }
            isOpening = false;
        }
    }

    /// <summary>
    /// Loads an address by ID and makes it the job's OtherAddress. When the job's address is not
    /// manual, the address fields are also copied into the activity. If the server returns null,
    /// nothing changes and the page does not re-render. No toast is shown here, whatever the
    /// outcome.
    /// </summary>
    private async void onRowPropertyChangeNoToast(int args)
    {
        await httpService.setToken();
        CancellationToken cts = new CancellationToken();
        var options = new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        mibetix.shared.ModelsCore.Customers_Addresses add =
            await _httpClient.GetFromJsonAsync<Customers_Addresses>(
                $"/getAddressById?addressID={args.ToString()}", options, cts);
        if (add != null)
        {
            PageData.OtherAddress = add;
            //only runs if manual address is false
            if (PageData.Activity.ManualAddress == false || PageData.Activity.ManualAddress == null)
            {
                // The ?? "" turns missing parts into empty strings; for example, an address with
                // City null sets ActivityCity to "", not null.
                PageData.JobBillingPostalName = add.PostalName ?? "";
                PageData.Activity.ActivityCity = add.City ?? "";
                PageData.Activity.ActivityState = add.State ?? "";
                PageData.Activity.ActivityPostcode = add.ZipCode ?? "";
                PageData.Activity.ActivityCountry = add.Country ?? "";
                PageData.Activity.ActivityAddress1 = add.Address1 ?? "";
                PageData.Activity.ActivityAddress2 = add.Address2 ?? "";
                PageData.Activity.ActivityAddress3 = add.Address3 ?? "";
                PageData.Activity.ActivityAddress4 = add.Address4 ?? "";
                PageData.Latitude = PageData.Latitude == null ? null : PageData.Latitude;
                PageData.Longitude = PageData.Longitude == null ? null : PageData.Longitude;
                // Marks that the activity's address was replaced from a stored address.
                PageData.updateAddress = true;
            }
            // Runs whether or not the address fields were copied, so a manual-address job still
            // gets its mail and phone details refreshed from the new OtherAddress.
            PageData.UpdateCustSiteMailPhone();
            StateHasChanged();
        }
    }

    /// <summary>
    /// Complete and cancelled exclude each other. IsCancelled is cleared on the client before the
    /// whole job and the new flag are PUT to /SetJobCompletion. IsCancelled is cleared even when
    /// Complete is being unchecked. A null args only re-renders.
    /// </summary>
    public async void changedIsCompelte(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
    {
        if (args != null)
        {
            PageData.IsCancelled = false;
            var paramData = new mibetix.shared.ModelsCore.setJobCompleteData() { a = PageData, isComplete = args.Checked };
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var httpmsg = await _httpClient.PutAsJsonAsync<mibetix.shared.ModelsCore.setJobCompleteData>(
                $"/SetJobCompletion", paramData, options, cts);
            // The response body must be the JSON literal true or false. A false shows the error
            // toast; the local IsCancelled change is kept either way.
            if (!await httpmsg.Content.ReadFromJsonAsync<bool>(options))
            {
                await ToastObjE.ShowAsync();
            }
        }
        StateHasChanged();
    }

    /// <summary>
    /// This is the mirror of changedIsCompelte: IsComplete is cleared first, then the job and flag
    /// go to /SetJobCancelled.
    /// </summary>
    public async void changedisCancelled(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        if (args != null)
        {
            PageData.IsComplete = false;
            // Checked must not be null here, because casting a null bool? to bool throws
            // InvalidOperationException.
            var paramData = new mibetix.shared.ModelsCore.setJobsCancelledData() { a = PageData, isCancelled = (bool)args.Checked };
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var httpmsg = await _httpClient.PutAsJsonAsync<mibetix.shared.ModelsCore.setJobsCancelledData>(
                $"/SetJobCancelled", paramData, options, cts);
            if (!await httpmsg.Content.ReadFromJsonAsync<bool>(options))
            {
                await ToastObjE.ShowAsync();
            }
        }
        StateHasChanged();
    }

    /// <summary>
    /// Fetches the address, then chooses which customer to pass to the property dialog. With
    /// CustomerCref 5 and ClientCref 9, it requests id 9. With CustomerCref 5 and ClientCref null,
    /// it requests id 5. With CustomerCref null, no dialog opens even when ClientCref is set,
    /// although the address has already been fetched. Unlike the other Edit handlers, this one
    /// checks no permission.
    /// </summary>
    protected async void EditBuildingClicked(int addressID)
    {
        if (!isOpening)
        {
            isOpening = true;

            await httpService.setToken();

            CancellationToken cts = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            selectedAddress = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.Customers_Addresses>(
                    $"/getAddressById?addressID=" + addressID.ToString(), options, cts);

            // ClientCref is used only when CustomerCref is also set; otherwise the branch below
            // falls back to CustomerCref.
            if (PageData.Activity.CustomerCref != null && PageData.Activity.ClientCref != null)
            {
                await httpService.setToken();
                CancellationToken ctscust = new CancellationToken();
                var optionscust = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var cust = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.Customers>(
                        $"/GetCustomerById?id=" + PageData.Activity.ClientCref.ToString(), optionscust, ctscust);

                sitepropdetailsvisible = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                SitesPropertiesDetailsEditPageDialog.openDialog(cust, selectedAddress);
            }
            else if (PageData.Activity.CustomerCref != null)
            {
                await httpService.setToken();
                CancellationToken ctscust = new CancellationToken();
                var optionscust = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var cust = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.Customers>(
                        $"/GetCustomerById?id=" + PageData.Activity.CustomerCref.ToString(), optionscust, ctscust);

                sitepropdetailsvisible = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                SitesPropertiesDetailsEditPageDialog.openDialog(cust, selectedAddress);
            }
            isOpening = false;
        }
    }

    /// <summary>
    /// The parameter is passed as the id to /GetAllContactData, and the result fills
    /// selectedContact. The body matches EditContactClicked, sharing contactdetailsvisible and
    /// ContactsDetailsDialog.
    /// </summary>
    protected async void EditSiteContactClicked(int customerID)
    {
        if (!isOpening)
        {
            isOpening = true;

            await httpService.setToken();

            CancellationToken cts = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            selectedContact = await _httpClient.GetFromJsonAsync<Customers_Contacts>(
                    $"/GetAllContactData?id=" + customerID.ToString(), options, cts);

            contactdetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            // The contact dialog is gated on the EditSites permission, not a contact-specific one.
            if (permMethods.Permission.EditSites)
            {
                await ContactsDetailsDialog.openDialog(selectedContact.ContactID, selectedContact.Fullname);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
            }
            isOpening = false;
        }
    }

    /// <summary>
    /// Same flow as EditSiteContactClicked: fetch the contact, show contactdetailsvisible, wait,
    /// then open ContactsDetailsDialog if the user has EditSites.
    /// </summary>
    protected async void EditContactClicked(int customerID)
    {
        if (!isOpening)
        {
            isOpening = true;
            await httpService.setToken();

            CancellationToken cts = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            selectedContact = await _httpClient.GetFromJsonAsync<Customers_Contacts>(
                    $"/GetAllContactData?id=" + customerID.ToString(), options, cts);

            contactdetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            if (permMethods.Permission.EditSites)
            {
                await ContactsDetailsDialog.openDialog(selectedContact.ContactID, selectedContact.Fullname);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
            }
            isOpening = false;
        }
    }

    /// <summary>
    /// Same shape as EditSiteClicked, also reading /GetAllCustomerData into selectedCont. It raises
    /// customerdetailsvisible, opens CustomersDetailsDialog, and again checks EditSites.
    /// </summary>
    protected async void EditCustomerClicked(int customerID)
    {
        if (!isOpening)
        {
            isOpening = true;
            await httpService.setToken();

            CancellationToken cts = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            selectedCont = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.Customers>(
                    $"/GetAllCustomerData?c=" + customerID.ToString(), options, cts);

            customerdetailsvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            if (permMethods.Permission.EditSites)
            {
                await CustomersDetailsDialog.openDialog(selectedCont.CustomerID, selectedCont.CustomerNameFull);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a customer.");
            }
            isOpening = false;
        }
    }

    /// <summary>
    /// This and the callback below ignore the flag and only re-render.
    /// </summary>
    public async void CustomersFixedPriceDetailsEditPageDialogClosedAlert(bool args)
    {
        StateHasChanged();
    }

    public async void CustomersFixedPriceDetailsEditPageDialogCreatedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Re-checks the site list for the current client. It passes 0 when either Activity or
    /// ClientCref is null; for example, ClientCref 12 calls checkSitesChange(12). fieldN is not
    /// read.
    /// </summary>
    public async void createdSite(string fieldN)
    {
        if (PageData.Activity != null)
        {
            if (PageData.Activity.ClientCref != null)
            {
                await checkSitesChange((int)PageData.Activity.ClientCref);
            }
            else
            {
                await checkSitesChange(0);
            }
        }
        else
        {
            await checkSitesChange(0);
        }
    }

    /// <summary>
    /// These close callbacks ignore their refresh arguments and only re-render.
    /// </summary>
    public async void detailsDialogClosed(int refresh, bool b)
    {
        StateHasChanged();
    }

    public async void detailsDialogClosedcust(int refresh)
    {
        StateHasChanged();
    }

    public async void detailsDialogClosedsite(int refresh)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Same pattern as createdSite, keyed on OEMCref: a null Activity or OEMCref passes 0.
    /// </summary>
    public async void createdOEM(string fieldN)
    {
        if (PageData.Activity != null)
        {
            if (PageData.Activity.OEMCref != null)
            {
                await checkOEMChange((int)PageData.Activity.OEMCref);
            }
            else
            {
                await checkOEMChange(0);
            }
        }
        else
        {
            await checkOEMChange(0);
        }
    }

    /// <summary>
    /// Tells the EditContext that the named field of PageData changed and that validation state
    /// changed. Validators re-run for that field and displayed messages refresh. A null fieldN does
    /// nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            FieldIdentifier fi = new FieldIdentifier(PageData, fieldN);
            if (fi.FieldName != null && fi.Model != null)
            {
                args.NotifyFieldChanged(fi);
                args.NotifyValidationStateChanged();
            }
        }
    }

    /// <summary>
    /// The contact reference is set only when a contact is returned. saveSubmit and then
    /// setDataForPage(selContact) always run in that order, each awaited, even when contact is
    /// null.
    /// </summary>
    public async void contCreated(bool refresh, mibetix.shared.ModelsCore.Customers_Contacts contact)
    {
        if (contact != null)
        {
            // This assigns the contact's ContactID to ContactCref, as contCustCreated does; the
            // same holds for sitecontCreated and contSiteCreated with SiteContactCref.
            PageData.Activity.ContactCref = contact.ContactID;
            PageData.Activity.ContactCrefNavigation = contact;
        }
        await saveSubmit();
        await setDataForPage(selContact);
    }

    /// <summary>
    /// Sets the site contact reference when a contact is returned, then saves and reloads exactly
    /// as contCreated does; contSiteCreated below has the same body.
    /// </summary>
    public async void sitecontCreated(bool refresh, mibetix.shared.ModelsCore.Customers_Contacts contact)
    {
        if (contact != null)
        {
            PageData.Activity.SiteContactCref = contact.ContactID;
            PageData.Activity.SiteContactCrefNavigation = contact;
        }
        await saveSubmit();
        await setDataForPage(selContact);
    }

    public async void contSiteCreated(bool refresh, mibetix.shared.ModelsCore.Customers_Contacts contact)
    {
        if (contact != null)
        {
            PageData.Activity.SiteContactCref = contact.ContactID;
            PageData.Activity.SiteContactCrefNavigation = contact;
        }
        await saveSubmit();
        await setDataForPage(selContact);
    }

    /// <summary>
    /// Links the new address through both OtherAddressId and OtherAddress. It then saves, reloads
    /// and, unlike the contact callbacks, re-renders explicitly.
    /// </summary>
    public async void buildingCreated(bool refresh, mibetix.shared.ModelsCore.Customers_Addresses add)
    {
        if (add != null)
        {
            PageData.OtherAddressId = add.AddressID;
            PageData.OtherAddress = add;
        }
        await saveSubmit();
        await setDataForPage(selContact);
        StateHasChanged();
    }

    public async void contCustCreated(bool refresh, mibetix.shared.ModelsCore.Customers_Contacts contact)
    {
        if (contact != null)
        {
            PageData.Activity.ContactCref = contact.ContactID;
            PageData.Activity.ContactCrefNavigation = contact;
        }
        await saveSubmit();
        await setDataForPage(selContact);
    }

    /// <summary>
    /// A created customer becomes the job's CustomerCref; a null customer leaves the reference
    /// alone but still saves and reloads.
    /// </summary>
    public async void custCreated(bool refresh, mibetix.shared.ModelsCore.Customers customer)
    {
        if (customer != null)
        {
            PageData.Activity.CustomerCref = customer.CustomerID;
            PageData.Activity.CustomerCrefNavigation = customer;
        }
        await saveSubmit();
        await setDataForPage(selContact);
    }

    /// <summary>
    /// A site arrives as a Customers record and is stored as the job's ClientCref, followed by the
    /// usual save, reload and re-render.
    /// </summary>
    public async void siteCreated(bool refresh, mibetix.shared.ModelsCore.Customers customer)
    {
        if (customer != null)
        {
            PageData.Activity.ClientCref = customer.CustomerID;
            PageData.Activity.ClientCrefNavigation = customer;
        }
        await saveSubmit();
        await setDataForPage(selContact);
        StateHasChanged();
    }

    /// <summary>
    /// A created OEM is stored as OEMCref and is handled like siteCreated.
    /// </summary>
    public async void oemCreated(bool refresh, mibetix.shared.ModelsCore.Customers customer)
    {
        if (customer != null)
        {
            PageData.Activity.OEMCref = customer.CustomerID;
            PageData.Activity.OEMCrefNavigation = customer;
        }
        await saveSubmit();
        await setDataForPage(selContact);
        StateHasChanged();
    }

    /// <summary>
    /// Makes two calls: a GET of the job's gross total, then a PUT of the whole job that returns
    /// its invoice status text. Both branches return true, so the result only signals completion.
    /// </summary>
    private async Task<bool> InitInvoiceCircle()
    {
        if (PageData != null)
        {
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            float resval = await _httpClient.GetFromJsonAsync<float>(
                        $"/calculateJobTotalGross?jobid=" + PageData.ActivityItemID.ToString(), options, cts);

            // The float is widened to double, so its float rounding carries over; 0.1f becomes
            // about 0.10000000149. GrossSum is set before the PUT below, so the job sent there
            // already carries the new total.
            PageData.GrossSum = (double)resval;

            await httpService.setToken();
            CancellationToken cts2 = new CancellationToken();
            var options2 = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var http2msg = await _httpClient.PutAsJsonAsync<mibetix.shared.ModelsCore.Activities_Items>(
                    $"/GetInvoiceStatusTextMain", PageData, options2, cts2);

            // The raw body is compared as-is, so it must match one of the four texts exactly, with
            // no quotes or whitespace. Any other text leaves invClass at its previous value.
            string resval2 = await http2msg.Content.ReadAsStringAsync();
            if (resval2 == "Not Paid")
            {
                invClass = "Invstatus-notpaid";
            }
            else if (resval2 == "Partial Paid")
            {
                invClass = "Invstatus-partial";
            }
            else if (resval2 == "Over Paid")
            {
                invClass = "Invstatus-over";
            }
            else if (resval2 == "Fully Paid")
            {
                invClass = "Invstatus-fully";
            }

            // An empty reply keeps the previous invCVal. For example, "Partial Paid" gives
            // invClass "Invstatus-partial" and shows the text "Partial Paid".
            if (!string.IsNullOrEmpty(resval2))
            {
                invCVal = resval2;
            }
            return true;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// POSTs the whole job to /GetJobText and maps the returned status text to a CSS class for the
    /// progress indicator. Both branches return true.
    /// </summary>
    private async Task<bool> InitProgressCircle()
    {
        if (PageData != null)
        {
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var httpmsg = await _httpClient.PostAsJsonAsync<mibetix.shared.ModelsCore.Activities_Items>(
                            $"/GetJobText", PageData, options, cts);

            string resval = await httpmsg.Content.ReadAsStringAsync();
            // Twelve exact texts are recognised, with spelling as written ("Penciled In", "Further
            // Work is Required"). For example, "Due Time Missed" gives "status-missed". An
            // unrecognised text leaves progClass unchanged.
            if (resval == "Complete")
            {
                progClass = "status-complete";
            }
            else if (resval == "Awaiting Completion")
            {
                progClass = "status-awaiting";
            }
            else if (resval == "Penciled In")
            {
                progClass = "status-penciledin";
            }
            else if (resval == "Due Time Missed")
            {
                progClass = "status-missed";
            }
            else if (resval == "Not Completed By Due Time")
            {
                progClass = "status-notcompletedintime";
            }
            else if (resval == "Due Time Expiring")
            {
                progClass = "status-expiring";
            }
            else if (resval == "Another Service Required")
            {
                progClass = "status-anotherservice";
            }
            else if (resval == "Further Work is Required")
            {
                progClass = "status-furtherwork";
            }
            else if (resval == "Cancelled")
            {
                progClass = "status-cancelled";
            }
            else if (resval == "Lost")
            {
                progClass = "status-lost";
            }
            else if (resval == "Unassigned")
            {
                progClass = "status-unassigned";
            }
            else if (resval == "Request")
            {
                progClass = "status-request";
            }

            // Only a non-empty reply replaces progCVal, so a blank response keeps the previous
            // label while the class may still have changed above.
            if (!string.IsNullOrEmpty(resval))
            {
                progCVal = resval;
            }
            return true;
        }
        else
        {
            return true;
        }
    }
}
