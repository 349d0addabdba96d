/*
 * Shows and saves the sales details of one customer, held in PageData. After the first render, if
 * the parent set ExpanderChangedd, it loads the stage list and then the customer record for
 * selContact from the HTTP API. A valid submit sends PageData back with a PUT and shows an error
 * toast when the save fails. Expander and field-change events go up to the parent through the
 * Action parameters. Dispose and DisposeAsync both clear the local lists and release the .NET
 * object reference.
 */
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Data;
using mibetix.Administration.Pages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages
{
  [Route("/CRM/CustomerPages/CustomersSalesPage")]
  public partial class CustomersSalesPage : ComponentBase, IAsyncDisposable, IDisposable
  {

    [Inject]
    private HttpService httpService { get; set; }
    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }
    [Inject] HttpClient _httpClient { get; set; }
    [Parameter]
    public bool isVisExp { get; set; }
    private DotNetObjectReference<CustomersSalesPage> ObjectReference;
    private AlertDialog AlertDialogs;
    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }

    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }
    private SfDialog DialogObj;
    private EditForm mainForm;
    private SfCheckBox<bool?> expanderCheckbox;
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }
    /// <summary>
    /// Copy of the cascading isEditing value, refreshed in OnParametersSetAsync each time the
    /// parent sets parameters.
    /// </summary>
    bool _isEditing { get; set; } = false;

    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }
    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }
    [Inject]
    public NavigationManager NavigationManager { get; set; }
    [Inject]
    public IJSRuntime JsRuntime { get; set; }
    [Parameter]
    public Action<bool> contactCreated { get; set; }
    [Parameter]
    public Action<bool> tabRefresh { get; set; }
    public ObservableCollection<Stage> _stages { get; set; } = new();
    [Inject]
    public ILocalStorageService localStorage { get; set; }
    public Customers PageData { get; set; } = new();
    public Customers pageDataEntity;
    public bool firstNameField { get; set; } = false;
    public bool isVisEx { get; set; } = false;

    [Parameter]
    public string PanelGUID { get; set; }
    public List<DropDownMenuItem> ActionItems = new();
    public bool Checked { get; set; } = true;
    private string ToastContent { get; set; } = "Succesfully Saved";
    /// <summary>
    /// Fixed list of contract periods with IDs 0 to 4 in the order shown; both dispose methods
    /// clear it, so it is empty after disposal.
    /// </summary>
    public ObservableCollection<contractLength> contPeriod = new ObservableCollection<contractLength>()
    {
        new contractLength{Name="Annually",ID=0 },
        new contractLength{Name="Monthly",ID=1 },
        new contractLength{Name="Weekly",ID=2 },
        new contractLength{Name="Daily",ID=3 },
        new contractLength{Name="Hourly",ID=4 },

    };
    private DropDownListField<contractLength> contractPeriodDD;
    private DropDownListField<Stage> StageDD;
    private string ToastContentE { get; set; } = "Error Saving";
    public string defVal = "";
    public string nameOfString = "";
    /// <summary>
    /// Returns an attribute dictionary: empty when the user has the EditCustomers permission, so it
    /// adds nothing, otherwise a single "disabled" = true entry.
    /// </summary>
    Dictionary<string, object> DisableFormFunction()
    {
      Dictionary<string, object> ps = new Dictionary<string, object>();
      if (!permMethods.Permission.EditCustomers)
      {
        ps.Add("disabled", true);
      }
      return ps;
    }
    private SfToast ToastObjE;
    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
      StateHasChanged();
    }

    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Ignores its argument and always passes true to the parent, so the parent must supply
    /// fieldUpdatedCasc before this runs.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
      fieldUpdatedCasc(true);
    }
    /// <summary>
    /// Marks the named PageData field as changed and then raises a validation-state change so
    /// validation messages for the edit context are evaluated again; a null field name does
    /// nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
      if (fieldN != null)
      {
        var fieldIdent = new FieldIdentifier(PageData, fieldN);
        if (fieldIdent.FieldName != null && fieldIdent.Model != null)
        {
          args.NotifyFieldChanged(fieldIdent);
          args.NotifyValidationStateChanged();
        }
      }
    }

    public async void setFocusedJobTitles(bool args)
    {
      
    }
    public async void setFocusedRegions(bool args)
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
    public async void setFocusedStage(bool args)
    {
     
    }
    /// <summary>
    /// Sets the auth token, sends the whole PageData to /UpdateCustomer and reads the reply with
    /// the same serializer options.
    /// </summary>
    private async void HandleValidSubmit()
    {
      await httpService.setToken();
      // A default token can never be cancelled, so the request runs until the HttpClient itself
      // gives up.
      CancellationToken cancellationToken = default(CancellationToken);
      // Preserve reference handling writes and expects $id/$ref metadata, so the server side must
      // use the same format for the body and the reply.
      var optionsy = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      HttpResponseMessage responseS = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, optionsy, cancellationToken);

      Stream stream = await responseS.Content.ReadAsStreamAsync();

      // The API replies with a bare JSON boolean. A false body or a non-success status brings up
      // the error toast, and a successful save shows nothing.
      bool returned = responseS.IsSuccessStatusCode && await JsonSerializer.DeserializeAsync<bool>(stream, optionsy);

      if (returned == false)
      {

        await ToastObjE.ShowAsync(null);
      }
      Console.WriteLine("OnValidSubmit");

    }
    public async void diagClosedAlert(bool args)
    {
      StateHasChanged();
    }
    private async void HandleInValidSubmit()
    {

      Console.WriteLine("OnInvalidValidSubmit");
    }

    /// <summary>
    /// Only the Enter key sets avoidSaveOnEnter; other keys leave the flag as it is.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
      if (args.Key == "Enter")
      {
        avoidSaveOnEnter = true;
      }
    }
    private bool avoidSaveOnEnter = false;

    public bool isLookingUp = false;
    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }
    [Parameter]
    public bool ExpanderChangedd { get; set; }

    [Parameter]
    public int selContact { get; set; }

    protected async override Task OnInitializedAsync()
    {
    }

    private async Task loadActionList()
    {
      ActionItems.Add(new DropDownMenuItem { Text = "Copy Company Address" });

    }
    /// <summary>
    /// On Android or iOS the link always opens in the same window through JS interop, whatever
    /// openInNewTab says; elsewhere it opens a new tab through JS, or navigates inside the app
    /// without a full reload.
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
          // forceLoad false keeps the app loaded, and replace false adds a new history entry.
          NavigationManager.NavigateTo(url, false, false);

        }
      }
    }

    public async void tabSelected()
    {


    }
    /// <summary>
    /// Replaces _stages with a new collection rather than filling the old one, so anything bound to
    /// the old instance sees the new stages only after a re-render.
    /// </summary>
    public async Task setStage()
    {
      await httpService.setToken();
      CancellationToken cancellationToken = default(CancellationToken);

      JsonSerializerOptions options = new()
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      List<Stage> custs = await _httpClient.GetFromJsonAsync<List<Stage>>("/GetStages", options, cancellationToken);
      _stages = new ObservableCollection<Stage>(custs);
    }
    public async void tabSelectedReload()
    {


    }
    /// <summary>
    /// Skips the reload when the requested customer is already loaded: with PageData.CustomerID 12,
    /// a request for 12 makes no calls, while a request for 15 loads customer 15. The result is
    /// always true.
    /// </summary>
    public async Task<bool> setDataForPage(int selectedContacts)
    {
      if (PageData.CustomerID != selectedContacts)

      {
        await setDataSources(selectedContacts);
      }

      return true;
    }

    protected override async Task OnParametersSetAsync()
    {
      _isEditing = isEditing;
    }
    /// <summary>
    /// Loads the stages first and the customer record second, then replaces PageData wholesale with
    /// the returned object and re-renders.
    /// </summary>
    public async Task<bool> setDataSources(int selectedContactsid)
    {

      await setDropdownSources();

      await httpService.setToken();
      CancellationToken cancellationToken = default(CancellationToken);

      JsonSerializerOptions options = new()
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
      };

      // The customer ID goes to the server as the query parameter c.
      Customers custs = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + selectedContactsid.ToString(), options, cancellationToken);
      PageData = custs;
      StateHasChanged();
      return true;
    }
    public async Task<bool> setDropdownSources()
    {
      await setStage();


      return true;

    }


    /**************************************************************
Components Used Functions
**************************************************************/





    public void clearDataSource()
    {
      Customers ret = new Customers();
      PageData = ret;
    }
    /// <summary>
    /// Flips isVisEx on every change, whatever the new checkbox value is. The parent's
    /// expanderChanged is called only when the checkbox has a definite value, while
    /// fieldUpdatedCasc is always called.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
      isVisEx = !isVisEx;
      if (args.Checked.HasValue)
      {
        expanderChanged.Invoke(args.Checked.Value, PanelGUID);
      }
      fieldUpdatedCasc(true);

      StateHasChanged();
    }
    /// <summary>
    /// All the work happens on the first render only: it creates the object reference, copies
    /// isVisExp and, if the parent asked for a load, resets ExpanderChangedd and loads selContact
    /// before building the action list.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
      if (firstRender)
      {


        ObjectReference = DotNetObjectReference.Create(this);
        isVisEx = isVisExp;
        CanRenderDetails = true;

        Console.WriteLine("initcontdetails");
        if (ExpanderChangedd == true)
        {
          // Resetting the flag before loading keeps a later first-render path in this instance
          // from loading again; the parent can still overwrite the parameter.
          ExpanderChangedd = false;
         
          await setDataForPage(selContact);
          

        }
        await loadActionList();
        // notloaded stays true for at least 1.5 seconds after any data load and the action list
        // are done.
        await Task.Delay(1500);
        notloaded = false;
        StateHasChanged();
      }
    }

    /// <summary>
    /// Starts true and is cleared only in the first-render path of OnAfterRenderAsync.
    /// </summary>
    public bool notloaded { get; set; } = true;
    public bool CanRenderDetails;

    private bool selDD = false;
    public async void DisposeOld()
    {
      if (ObjectReference != null)
      {
        ObjectReference?.Dispose();
      }
    }
    /// <summary>
    /// Does the same clean-up as Dispose: it empties CustomersSuppliers, contPeriod, _stages and
    /// ActionItems and disposes the object reference if one was created.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
      CustomersSuppliers.Clear();
      contPeriod.Clear();
      _stages.Clear();
      ActionItems.Clear();
      if (ObjectReference != null)
      {
        ObjectReference?.Dispose();
      }
    }
    public async void Dispose()
    {
      CustomersSuppliers.Clear();
      contPeriod.Clear();
      _stages.Clear();
      ActionItems.Clear();
      if (ObjectReference != null)
      {
        ObjectReference?.Dispose();
      }
    }

    /// <summary>
    /// Starts empty and is cleared by both dispose methods.
    /// </summary>
    public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
    public ScreenSizeJSInterop JSscreen { get; set; }
    public ValidationMessage<Customers> valMessage;
  }
}
