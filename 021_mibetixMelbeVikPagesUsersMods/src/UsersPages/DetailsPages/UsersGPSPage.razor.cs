/*
 * Holds the state and handlers behind the GPS details dialog. openDialog is the entry point.
 * setDataForPage swaps PageData only when a different profile object arrives. updateMap then
 * fetches the last GPS record for PageData.ProfileDataID, fills the text labels and copies
 * PageData's coordinates into ThePin, and the dialog is shown. HandleValidSubmit PUTs PageData to
 * /UpdateUser, shows the error toast if the reply is false, notifies the parent and hides the
 * dialog. Parent callbacks such as dialogClosed and additionalDetailsCreated are invoked without
 * null checks, so the parent must set them.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.Administration;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.BingGeocode;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages;

public partial class UsersGPSPage
{
    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    [Inject] public IConfiguration configuration { get; set; }

    private DotNetObjectReference<UsersGPSPage> ObjectReference;

    private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;

    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    public List<PayT> payTypes = new List<PayT>()
    {
        new PayT() { ID = 0, Name = "Hourly" }, new PayT() { ID = 1, Name = "Monthly" }
    };


    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; } = null;

    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; } = null;

    [Parameter]
    public bool isVisExp { get; set; }

    private string textVal { get; set; }

    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }

    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }

    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }

    /// <summary>
    /// unique guid for panel
    /// </summary>
    [Parameter]
    public string PanelGUID { get; set; }
    
    /// <summary>
    /// when additional details is created
    /// </summary>
    [Parameter]
    public Action<bool> additionalDetailsCreated { get; set; }
    
    /// <summary>
    /// when additional details visibility is changed
    /// </summary>
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }
    
    /// <summary>
    /// when tabs are refreshed
    /// </summary>
    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    /// <summary>
    /// determines if component is in edit mode
    /// </summary>
    private bool _isEditing { get; set; }

    /// <summary>
    /// determines if component is an enterprise component
    /// </summary>
    private bool _isEnterprise { get; set; }

    /// <summary>
    /// determines if component is a hierarchy
    /// </summary>
    private bool _isHierarchy { get; set; }

    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    public bool firstNameField { get; set; }
    public bool isVisEx { get; set; }


    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    public IJSRuntime JsRuntime { get; set; }
    
    [Parameter]
    public Action<bool> contactCreated { get; set; }

    [Inject]
    public ILocalStorageService localStorage { get; set; }

    /// <summary>
    /// dialog closed
    /// </summary>
    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    /// <summary>
    /// Called by each field on blur. It builds a FieldIdentifier for the named property on
    /// PageData, then tells the EditContext that the field changed and that validation state
    /// changed, so field and summary messages refresh. A null fieldN does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if(fieldN != null)
        {
            FieldIdentifier _identifier = new FieldIdentifier(PageData, fieldN);
            if(_identifier.FieldName != null && _identifier.Model != null)
            {
                args.NotifyFieldChanged(in _identifier);
                args.NotifyValidationStateChanged();
            }
        }
    }

    public async void updateMap()
    {
        await GetUserGeoInfo();
        ThePin[0].Latitude = Convert.ToDouble(PageData.Latitude);
        ThePin[0].Longitude = Convert.ToDouble(PageData.Longitude);
        StateHasChanged();
    }

    /// <summary>
    /// Does the same pin copy as updateMap without the fetch, and finishes synchronously despite
    /// its async signature.
    /// </summary>
    public async Task<bool> updateMaps()
    {
        ThePin[0].Latitude = Convert.ToDouble(PageData.Latitude);
        ThePin[0].Longitude = Convert.ToDouble(PageData.Longitude);
        StateHasChanged();
        return true;
    }


    /// <summary>
    /// Flips isVisEx. When the checkbox reports a value, it passes that value together with
    /// PanelGUID to the parent's expanderChanged.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked != null)
            expanderChanged((bool)args.Checked, PanelGUID);
        StateHasChanged();
    }

    /// <summary>
    /// Returns false on any exception, such as a failed request or a null country reply. In that
    /// case the labels keep whatever they held before the failure. countryID is a field, fetched
    /// only while it is 0 and kept for later calls; if the first reply is still 0, the same request
    /// is made once more.
    /// </summary>
    protected async Task<bool> GetUserGeoInfo()
    {
        try
        {
            await httpService.setToken();
            CancellationToken ct = new CancellationToken();
            var optionsa = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            // Asks for the last GPS record of this profile. The id goes into the query string as
            // its plain ToString text.
            GPSTrackingData LastGPSData =
                await _httpClient.GetFromJsonAsync<GPSTrackingData>(
                    "/GetLastUserGPSTrackingData?profileid=" + PageData.ProfileDataID.ToString(), optionsa, ct);


            if (countryID == 0)
            {
                await httpService.setToken();
                CancellationToken ctq = new CancellationToken();
                var optionst = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                Countries UserCountry =
                    await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", optionst, ctq);
                countryID = UserCountry.CountryID;
            }

            if (countryID == 0)
            {
                await httpService.setToken();
                CancellationToken ctr = new CancellationToken();
                var optionsz = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                Countries UserCountry =
                    await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", optionsz, ctr);
                countryID = UserCountry.CountryID;
            }

            // With no last record, the labels are emptied, so none of another profile's stay.
            if (LastGPSData != null)
                await CreateUserPointOfInterestUsDet(PageData, LastGPSData);
            else
                BatteryLabel = SpeedLabel = AltitudeLabel = DirectionLabel = TimeLabel = "";

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public string BatteryLabel = "";
    public string SpeedLabel = "";
    public string AltitudeLabel = "";
    public string DirectionLabel = "";
    public string TimeLabel = "";

    /// <summary>
    /// Rounds speed, altitude and direction to two places; for example, 3.14159 gives 3.14. Speed,
    /// Altitude and Direction must have values, because .Value on an empty one throws.
    /// GetUserGeoInfo catches that throw and returns false, with the labels set before the failing
    /// one already changed.
    /// </summary>
    public async Task<bool> CreateUserPointOfInterestUsDet(ProfileData profileData, GPSTrackingData gpsTracking)
    {
        SpeedLabel = Math.Round((double)gpsTracking.Speed.Value, 2).ToString();
        AltitudeLabel = Math.Round((double)gpsTracking.Altitude.Value, 2).ToString();
        DirectionLabel = Math.Round((double)gpsTracking.Direction.Value, 2).ToString();
        TimeLabel = gpsTracking.CurrentDateTime.ToString();
        BatteryLabel = gpsTracking.BatteryPower.ToString();


        return true;
    }

    public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
    {
        dialogClosed(true);
    }

    private async void onRowUsersChange(int args)
    {
    }

    public async void setFocusedJobTitles(bool args)
    {
    }

    public async void setFocusedRegions(bool args)
    {
    }

    public async void setFocusedStockTax(bool args)
    {
    }

    public async void setFocusedStockCat(bool args)
    {
    }

    public async void setFocusedDepartments(bool args)
    {
    }

    public async void setFocusedDefaultPhone(bool args)
    {
    }

    public async void setFocusedDefaultEmail(bool args)
    {
    }

    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }
    


    private string ToastContent { get; set; } = "Succesfully Saved";
    private string ToastContentE { get; set; } = "Error Saving";
    public ProfileData PageData { get; set; } = new ProfileData();

    public ProfileData pageDataEntity;


    /// <summary>
    /// Async void entry point used to open the dialog for one profile. PageData is set to the
    /// profile first; updateMap is then started, not awaited, so its fetch and pin read that profile.
    /// </summary>
    public async void openDialog(ProfileData ro)
    {
        await setDataForPage(ro);
        updateMap();
        await DialogObj.ShowAsync();
    }

    private Syncfusion.Blazor.Popups.SfDialog DialogObj;

    private Microsoft.AspNetCore.Components.Forms.EditForm mainForm;
    private Syncfusion.Blazor.Buttons.SfCheckBox<bool?> expanderCheckbox;

    /// <summary>
    /// Async void submit handler. It reads the reply body as a bool and shows the error toast when
    /// it is false. For either reply, it then runs additionalDetailsCreated(true) and hides the
    /// dialog. A failed request throws out of this method before the parent is notified.
    /// </summary>
    private async void HandleValidSubmit()
    {
        await httpService.setToken();
        CancellationToken ct = new CancellationToken();
        var optionsy = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        if (!await (await _httpClient.PutAsJsonAsync("/UpdateUser", PageData, optionsy, ct)).Content
                .ReadFromJsonAsync<bool>(optionsy))
            await ToastObjE.ShowAsync();
        additionalDetailsCreated(true);
        await DialogObj.HideAsync();
        Console.WriteLine("OnValidSubmit");
    }

    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }
    private bool avoidSaveOnEnter = false;

    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    /// <summary>
    /// used for AuthenticationState
    /// </summary>
    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    [Parameter]
    public bool ExpanderChangedd { get; set; } = false;

    [Parameter]
    public int selContact { get; set; }
    public ValidationMessage<ProfileData> valMessage;


    protected override async Task OnInitializedAsync()
    {
    }

    private async Task loadActionList()
    {
        StateHasChanged();
    }

    public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
    {
    }

    public async void tabSelected()
    {
    }

    public async void tabSelectedReload()
    {
    }

    /// <summary>
    /// Compares by reference. Passing the same instance again keeps PageData and skips
    /// setDataSources, while an equal but distinct object replaces PageData.
    /// </summary>
    public async Task<bool> setDataForPage(ProfileData selectedCustomer)
    {
        if (PageData != selectedCustomer)
        {
            await setDataSources(selectedCustomer);
        }

        return true;
    }

    /// <summary>
    /// when values are set
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // Copies the cascaded flag, on every parameter update, into the field the markup reads.
        _isEditing = isEditing;
    }

    public async Task<bool> setDataSources(
         ProfileData selectedContacts)
    {
        await setDropdownSources();
        PageData = selectedContacts;
        StateHasChanged();
        return true;
    }

    public async Task<bool> setDropdownSources()
    {
        return true;
    }

    private bool selDD = false;
    private string target { get; set; } = "#containerSpin";

    private int?[] selectVals;

    /// <summary>
    /// On the first render only, creates the .NET object reference and copies isVisExp. It then
    /// waits 1500 ms before clearing notloaded, so the skeleton gives way to the form.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            isVisEx = isVisExp;
            CanRenderDetails = true;

            Console.WriteLine("initcontdetails");

            if (ExpanderChangedd)
                ExpanderChangedd = false;
            await loadActionList();
            await Task.Delay(1500);
            notloaded = false;
            StateHasChanged();
        }
    }


    public bool isLookingUp;

    public async void setFocused(bool args)
    {
    }

 

    public bool notloaded { get; set; } = true;
    private long countryID = 0;
    public bool CanRenderDetails;

    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Dispose and DisposeAsync do the same work: they empty HierarchyDefs and ActionItems and
    /// release ObjectReference.
    /// </summary>
    public async void Dispose()
    {
        HierarchyDefs.Clear();

        ActionItems.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async ValueTask DisposeAsync()
    {
        HierarchyDefs.Clear();

        ActionItems.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }


    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }

    public string defVal = "";

    public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems =
        new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();

    public string nameOfString = "";
    private Syncfusion.Blazor.Spinner.SfSpinner SpinnerObj;

    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

    public bool Checked { get; set; } = true;

    private mibetix.UIComponents.Components.GenericControls.Dialogs.NominalsDDDialog<NominalCodes>
        nominalCodesDialog;

    /// <summary>
    /// One-item list that serves as the map marker's data source. updateMap and updateMaps write
    /// into index 0, so the list must keep that item.
    /// </summary>
    public List<PinLocation> ThePin = new List<PinLocation>()
    {
        new PinLocation()
        { Latitude = null, Longitude = null, Text = "unknown" }
    };

    private Syncfusion.Blazor.Notifications.SfToast ToastObjE;
}
