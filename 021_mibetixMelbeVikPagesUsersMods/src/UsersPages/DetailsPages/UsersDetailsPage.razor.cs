/*
 * Shows and edits one user's profile in a Blazor component whose markup is built by hand in
 * BuildRenderTree. After the first render, OnAfterRenderAsync reads three feature flags from the
 * server and builds the Actions menu. It then calls setDataForPage to load the user chosen by
 * selContact, with its supplier, skillsets and hierarchy links, and the skeleton gives way to an
 * EditForm bound to PageData. Saving goes through saveSubmit, which sends the hierarchy links, the
 * profile and the skillset ids, in that order. Each action dialog joins the render tree only after
 * its render flag is set, and is opened through the component reference captured during that
 * render.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.Purchasing.SupplierPages;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages;

/// <summary>
/// All page state lives in fields. PageData is the object the EditForm edits and the object sent to
/// /UpdateUser, so replacing it changes both what is shown and what is saved.
/// </summary>
[Route("/Work/UsersPages/UsersDetailsPage")]
public class UsersDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
{
  #region Vars
  /// <summary>
  /// Set from /GetOMStatus in OnAfterRenderAsync before loadActionList runs. That method adds the
  /// Offline Mobile action only when this is true, so the menu reflects the value read at first
  /// render and later changes do not alter it.
  /// </summary>
  public bool _isOfflineMob { get; set; }
  /// <summary>
  /// Starts as an empty ProfileData so the form has a model before loading ends; setDataSources
  /// replaces it with the fetched user. Render code reads members such as PageData.Prefix and
  /// PageData.Firstname directly, so it has to stay non-null.
  /// </summary>
  public ProfileData PageData { get; set; } = new ProfileData();

  [Inject]
  private HttpService httpService { get; set; }

  [Inject]
  private HttpClient _httpClient { get; set; }

  [Inject] public PermissionsMethodsClient permMethods { get; set; }


  /// <summary>
  /// Created on the first render; each dispose method releases it only when it has been set.
  /// </summary>
  private DotNetObjectReference<UsersDetailsPage> ObjectReference;
  private string ToastContent { get; set; } = "Succesfully Saved";
  /// <summary>
  /// Text of the only toast this component renders, the error toast built at the top of
  /// BuildRenderTree. saveSubmit shows it when /UpdateUser answers false.
  /// </summary>
  private string ToastContentE { get; set; } = "Error Saving";

  private SuppliersCreate? custCreateDialogSup;

  private CustomersCreate? custCreateDialog;

  public bool Checked { get; set; } = true;
  private string target { get; set; } = "#containerSpin";

  private UsersTeamsDetailsPage? usersTeamsDetailsPage;
  private UsersOfflineMobilePage? usersOfflineMobilePage;

  private UsersWorkingHoursPage? usersWorkingHoursPage;

  private UsersChargeRatesDetailsPage? usersChargeRatesDetailsPage;

  private UsersEmploymentPage? usersEmploymentPage;


  private UsersPasswordDetailsPage? usersPasswordDetailsPage;
  private UsersEmailDetailsPage? usersEmailDetailsPage;

  private UsersGPSPage? usersGPSPage;

  private DropDownListField<Users_Teams>? userTeamsDD;

  private DropDownListField<Regions>? regionDD;

  private TextboxField? firstN;

  private TextboxField? firstN2;

  public ProfileData pageDataEntity;

  public ValidationMessage<ProfileData> valMessage;

  /// <summary>
  /// Cascaded from an ancestor under the name renameFields. It is passed to every field as a
  /// parameter and is cascaded again, under the same name, around each action dialog by
  /// AddCascadingFields.
  /// </summary>
  [CascadingParameter(Name = "renameFields")]
  private List<RenameField> renameFields { get; set; }

  [CascadingParameter(Name = "regionalVocab")]
  private List<RegionalVocab> regionalVocab { get; set; }

  [Parameter] public Action<bool, int?>? callClone { get; set; }

  /// <summary>
  /// MoreClick invokes this for the Delete action with true and PageData.ProfileDataID, without a
  /// null check, so a parent that offers the Delete item must supply it. This class performs no
  /// deletion itself.
  /// </summary>
  [Parameter] public Action<bool, int?>? callDelete { get; set; }

  /// <summary>
  /// Invoked once, with true, on first render, just before setDataForPage starts requesting the
  /// user.
  /// </summary>
  [Parameter] public Action<bool> startSpinner { get; set; }

  [Parameter] public bool isVisExp { get; set; }

  [CascadingParameter(Name = "configItems")]
  private controlsConfigTemp? ccT { get; set; }

  [CascadingParameter(Name = "layoutID")]
  private string layoutID { get; set; }

  /// <summary>
  /// OnParametersSetAsync copies this into the private _isEditing whenever parameters are set.
  /// BuildFormContent reads that copy to hide the Save button and the validation summary while
  /// editing.
  /// </summary>
  [CascadingParameter(Name = "_isEditing")]
  private bool isEditing { get; set; }

  [Parameter] public Action<bool, string>? expanderChanged { get; set; }

  [Parameter] public Action<bool>? tabRefresh { get; set; }

  private bool avoidSaveOnEnter = false;

  public bool canshowcreate = false;

  public bool supcreatcat = false;

  private bool _isEditing { get; set; }

  /// <summary>
  /// Filled once by loadActionList. MoreClick compares each chosen item's Text with fixed strings,
  /// so a text changed in one place must be changed in the other as well.
  /// </summary>
  public List<DropDownMenuItem> ActionItems = [];

  /// <summary>
  /// The render flags from here to rendercharge start false, and MoreClick sets them just before
  /// opening their dialogs. No code in this class sets them back to false, so once a dialog has
  /// been added it stays in the render tree and is reused on later opens.
  /// </summary>
  public bool renderemail = false;

  public bool rendergps = false;

  public bool renderpassword = false;

  public bool renderteams = false;

  public bool renderom = false;

  public bool renderemp = false;
  public bool renderwh = false;

  public bool rendercharge = false;

  public bool isLookingUp = false;

  public bool CanRenderDetails = false;

  /// <summary>
  /// Set by editUserTeams; while true, BuildRenderTree adds the list dialog for teams.
  /// rendertitlesDialog does the same for regions through editRegion.
  /// </summary>
  public bool rendertitles = false;

  public bool rendertitlesDialog = false;

  public bool renderdepDialog = false;

  [Parameter] public string PanelGUID { get; set; }

  /// <summary>
  /// setuserTeams replaces this collection rather than refilling it, so a component holding the
  /// previous instance only sees new teams when it is handed the new one.
  /// </summary>
  public ObservableCollection<Users_Teams> _User_Teams { get; set; } = new();

  public ObservableCollection<Regions> _regions { get; set; } = new();

  public ObservableCollection<Departments> _departments { get; set; } = new();

  public ObservableCollection<DefaultContactsPhoneMethods> _defaultContactPhoneMethods { get; set; } = new();

  public ObservableCollection<DefaultContactsEmailMethods> _defaultContactEmailMethods { get; set; } = new();

  public string defVal = "";

  public string nameOfString = "";

  private bool _isEnterprise { get; set; }

  private bool _isHierarchy { get; set; }

  /// <summary>
  /// Rebuilt by setDataForPage, which clears it and then adds at most one entry: the loaded user's
  /// supplier reduced to a MiniCustomer.
  /// </summary>
  public List<MiniCustomer> CustomersSuppliers { get; set; } = new();

  /// <summary>
  /// Every hierarchy definition from /GetHierarchyDefinitions, reduced to MiniHierarchyDefinitions.
  /// It is the DataSource of the hierarchy multi-select, so it holds the options and not just the
  /// user's own links.
  /// </summary>
  public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new();

  public List<Users_Skillsets> SkillDefs { get; set; } = new();

  [Inject] public NavigationManager NavigationManager { get; set; }
  #endregion


  #region Parameters And Services


  public ProfileData profileData { get; set; }

  /// <summary>
  /// Stays true until first-render loading has finished. While it holds, BuildRenderTree shows a
  /// Skeleton in place of the Actions menu and the form, so the form is never bound before the user
  /// data arrives.
  /// </summary>
  public bool notloaded { get; set; } = true;

  [Parameter] public Action<bool> contactCreated { get; set; }

  [Inject] public ILocalStorageService localStorage { get; set; }
  #endregion


  #region Edits
  #region Core

  public bool firstNameField { get; set; } = false;

  #endregion Core

  #region Core Interface

  public bool isVisEx { get; set; }

  [Parameter] public Action<bool>? fieldUpdatedCasc { get; set; }

  /// <summary>
  /// Passed to the teams dialog as its fieldUpdatedCasc. It forwards true to this component's own
  /// fieldUpdatedCasc whatever arg is, and does so without a null check, so the parent must provide
  /// that callback before the dialog reports a change.
  /// </summary>
  public void fieldUpdated(bool arg)
  {
    fieldUpdatedCasc(true);
  }

  private void OnChangeHandler(ChangeArgs<bool> arg) { StateHasChanged(); }

  private string? textVal { get; set; }

  /// <summary>
  /// Passed to fields as blurredPassMS. It builds a FieldIdentifier for the named property of
  /// PageData, not of the passed context's model, then tells that EditContext the field changed and
  /// that validation state changed, so its messages refresh. Example: "Firstname" marks PageData's
  /// Firstname as changed. A null name does nothing.
  /// </summary>
  public void setMessageStore(EditContext args, string? fieldN)
  {
    if (fieldN != null)
    {
      var fieldId = new FieldIdentifier(PageData, fieldN);
      if (fieldId.FieldName != null && fieldId.Model != null)
      {
        args.NotifyFieldChanged(fieldId);
        args.NotifyValidationStateChanged();
      }
    }
  }


  #endregion

  #endregion


  #region Events

  /// <summary>
  /// CValueChanged handler of the supplier dropdown. It has an empty body; the chosen id reaches
  /// PageData.SupplierID through CustomCustDropValueChanged instead.
  /// </summary>
  private async void onRowUsersChange(int args)
  {
    
  }

  private SfDialog? DialogObj;

  private EditForm? mainForm;


  #region Controls

  #region Dropdown field helpers
  public async void setFocusedJobTitles(bool args) { }

  public async void setFocusedRegions(bool args) { }
  public async void setFocusedDepartments(bool args) { }

  public async void setFocusedDefaultPhone(bool args) { }
  /// <summary>
  /// The hierarchy associations that saveSubmit posts. setDataForPage rebuilds it from the server's
  /// links and hierarchySet rebuilds it from the multi-select's selection, so whichever of the two
  /// ran last decides what is saved.
  /// </summary>
  public List<HierarchyDefinitions_UserAssociations> HierarchyCompanyLookupToSave = [];
  public async void setFocusedDefaultEmail(bool args) { }

  private GenericEditListDialog<Users_Teams>? userTeamsDialog;

  private GenericEditListDialog<Regions>? regionTitlesDialog;

  private GenericEditListDialog<Departments>? departmentTitlesDialog;
  #endregion
  #endregion

  #region Grid/Grid Events/Grid Columns

  private AlertDialog? AlertDialogs;

  public async void diagClosedAlert(bool args)
  {
    StateHasChanged();
  }


  #endregion

  #region FormEvents

  private SfCheckBox<bool?>? expanderCheckbox;

  #endregion


  /// <summary>
  /// Saves in three sequential requests, each preceded by httpService.setToken. It first posts the
  /// hierarchy list with PageData.Profile.UserID, then puts the whole PageData to /UpdateUser, then
  /// puts PageData with selectValsSkill to /DeleteAndAddSkillsets. The /UpdateUser answer decides
  /// whether the error toast appears. The method returns true once all three calls have completed,
  /// and shows and hides the spinner only if its reference has been captured.
  /// </summary>
  async Task<bool> saveSubmit()
  {
    if (SpinnerObj != null)
    {
      await SpinnerObj.ShowAsync();
    }

    await httpService.setToken();
    CancellationToken cancellationToken = new CancellationToken();
    // Sends whatever list hierarchySet last built. If the hierarchy field was never changed, this
    // is the list of the user's links loaded by setDataForPage.
    var thisdata = new createUserHierData()
    {
      c = HierarchyCompanyLookupToSave,
      userID = PageData.Profile.UserID
    };
    // Every request in this class uses these settings. Property names must match exactly in case,
    // and ReferenceHandler.Preserve makes System.Text.Json write and expect $id/$ref metadata for
    // repeated or cyclic objects. MaxDepth 128 doubles the library's default nesting limit of 64.
    var serializerOptions = new JsonSerializerOptions
    {          
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    }; 
    var result =
      await (await _httpClient.PostAsJsonAsync("/CreateHierarchyUserDefinition", thisdata, serializerOptions, cancellationToken))
        .Content.ReadFromJsonAsync<Boolean>(serializerOptions);

    await httpService.setToken();
    CancellationToken cancellationToken2 = new CancellationToken();
    var serializerOptionsy = new JsonSerializerOptions
    {          
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    }; 
    var result2 =
      await (await _httpClient.PutAsJsonAsync("/UpdateUser", PageData, serializerOptionsy, cancellationToken2))
        .Content.ReadFromJsonAsync<Boolean>(serializerOptionsy);
    // ToastObjE is set after the first render because the toast is rendered unconditionally, so
    // the null-forgiving access holds once the form can be submitted.
    if (!result2)
    {
      await ToastObjE!.ShowAsync();
    }
    
    
    // The skillset request pairs PageData with the id array setDataForPage built from the user's
    // mappings. That array is null when the user had no skillsets.
    deleteandaddskillData data = new deleteandaddskillData();
    data.a = PageData;
    data.skillids = selectValsSkill;
    await httpService.setToken();
    CancellationToken cancellationToken3 = new CancellationToken();
    var serializerOptions2 = new JsonSerializerOptions
    {          
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    }; 
    var result3 =
      await (await _httpClient.PutAsJsonAsync("/DeleteAndAddSkillsets", data, serializerOptions2, cancellationToken3))
        .Content.ReadFromJsonAsync<Boolean>(serializerOptions2);
    
    if (SpinnerObj != null)
    {
      await SpinnerObj.HideAsync();
    }

    Console.WriteLine("OnValidSubmit");
    return true;
  }
  /// <summary>
  /// EditForm's OnValidSubmit. The form raises it only after validation, including the
  /// FluentValidator placed first in the form, has passed; it then awaits saveSubmit.
  /// </summary>
  private async void HandleValidSubmit()
  {
    await saveSubmit();
    Console.WriteLine("OnValidSubmit");
  }

  private async void HandleInValidSubmit()
  {
    Console.WriteLine("OnInvalidValidSubmit");
  }


  /// <summary>
  /// Wired to the form's onkeypress. Only the Enter key sets avoidSaveOnEnter, and any other key
  /// leaves the flag as it is.
  /// </summary>
  public async void keypressH(KeyboardEventArgs args)
  {
    if (args.Key == "Enter")
    {
      avoidSaveOnEnter = true;
    }
  }


  private bool selDD = false;

  /// <summary>
  /// Hierarchy definition ids shown as selected in the multi-select and bound two ways through
  /// SyncValueChanged. setDataForPage sets it to null when the user has no hierarchy links.
  /// </summary>
  private int?[]? selectVals;

  /// <summary>
  /// Skillset ids collected by setDataForPage from the user's mappings, and null when there are
  /// none; saveSubmit sends it as skillids.
  /// </summary>
  private int?[]? selectValsSkill;
  #endregion


  #region Lifecycle

  [CascadingParameter]
  private Task<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>? authenticationStateTask { get; set; }

  [Parameter] public bool ExpanderChangedd { get; set; }

  /// <summary>
  /// Id of the user to show. It is read on first render and again after the email dialog closes or
  /// a supplier is created, each time through setDataForPage.
  /// </summary>
  [Parameter] public int selContact { get; set; }

  /// <summary>
  /// Left empty: all loading happens in OnAfterRenderAsync, so the first render always shows the
  /// Skeleton.
  /// </summary>
  protected override async Task OnInitializedAsync()
  {
  }
  /// <summary>
  /// Appends the menu entries in display order, adding Offline Mobile between Teams and Employment
  /// Details only when _isOfflineMob is true. It appends without clearing first, so it relies on
  /// OnAfterRenderAsync calling it once; a second call would list every item twice.
  /// </summary>
  private async Task loadActionList()
  {
    ActionItems.Add(new DropDownMenuItem()
    {
      Text = "Change Password"
    }
  );
    ActionItems.Add(new DropDownMenuItem()
    {
      Text = "Change Email (Username)"
    }
  );
    ActionItems.Add(new DropDownMenuItem()
    {
      Text = "Teams"
    }
  );

    if (_isOfflineMob)
    {
      ActionItems.Add(new DropDownMenuItem()
      {
        Text = "Offline Mobile"
      }
    );
    }

    ActionItems.Add(new DropDownMenuItem()
    {
      Text = "Employment Details"
    }
  );
    ActionItems.Add(new DropDownMenuItem()
    {
      Text = "Working Hours"
    }
  );
    ActionItems.Add(new DropDownMenuItem()
    {
      Text = "Charging"
    }
  );
    ActionItems.Add(new DropDownMenuItem()
    {
      Text = "Delete"
    }
  );

    StateHasChanged();
  }


  /// <summary>
  /// Only the value 0 opens the customer dialog; any other value is ignored.
  /// </summary>
  private async void createCalled(int args)
  {
    if (args == 0)
    {
      openCreateCust();
    }
  }


  public async void openCreateCust()
  {
    canshowcreate = true;
    await InvokeAsync(StateHasChanged);
    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
    {
      await Task.Delay(1000);
    }

    custCreateDialog.openDialog();
    StateHasChanged();
  }


  /// <summary>
  /// createPressed handler of the supplier dropdown. The value 0 starts openCreateCustSup and any
  /// other value is ignored.
  /// </summary>
  private async void createCalledSup(int args)
  {
    if (args == 0)
    {
      openCreateCustSup();
    }
  }

  public async void UsersEmailDetailsPageDialogCreatedAlert(bool args)
  {
    StateHasChanged();
  }

  public async void UsersGPSPageDialogCreatedAlert(bool args)
  {
    StateHasChanged();
  }

  public async void UsersGPSPageDialogClosedAlert(bool args)
  {
    StateHasChanged();
  }

  /// <summary>
  /// Unlike the other close handlers, this one reloads the user through setDataForPage before
  /// re-rendering, so the read-only Email field shows the address as the server now holds it.
  /// </summary>
  public async void UsersEmailDetailsPageDialogClosedAlert(bool args)
  {
    await setDataForPage(selContact);
    StateHasChanged();
  }

  public async void UsersTeamsDetailsPageDialogCreatedAlert(bool args)
  {
    StateHasChanged();
  }

  public async void UsersEmploymentPageDialogCreatedAlert(bool args)
  {
    StateHasChanged();
  }

  public async void UsersWHPageDialogCreatedAlert(bool args)
  {
    StateHasChanged();
  }

  public async void UsersOfflineMobilePageDialogCreatedAlert(bool args)
  {
    StateHasChanged();
  }

  public async void UsersTeamsDetailsPageDialogClosedAlert(bool args)
  {
    StateHasChanged();
  }

  public async void usersEmploymentPageDialogClosedAlert(bool args)
  {
    StateHasChanged();
  }

  public async void usersWHPageDialogClosedAlert(bool args)
  {
    StateHasChanged();
  }

  public async void userschargePageDialogClosedAlert(bool args)
  {
    StateHasChanged();
  }

  public async void UsersOfflineMobilePageDialogClosedAlert(bool args)
  {
    StateHasChanged();
  }

  /// <summary>
  /// Follows the pattern used by every dialog here. It sets the flag, re-renders through
  /// InvokeAsync so that SuppliersCreate is created and its reference captured into
  /// custCreateDialogSup, waits 1000 ms on platforms other than Android and iOS, and then opens it.
  /// Without that render the reference would still be null when openDialog is called.
  /// </summary>
  public async void openCreateCustSup()
  {
    supcreatcat = true;
    await InvokeAsync(StateHasChanged);
    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
    {
      await Task.Delay(1000);
    }

    custCreateDialogSup.openDialog();
    StateHasChanged();
  }

  /// <summary>
  /// contactCreated callback of SuppliersCreate. A non-null customer becomes the user's supplier,
  /// and then the whole page is saved and reloaded from selContact, so the dropdown shows the new
  /// supplier from fresh data. A null customer skips the assignment but still saves and reloads.
  /// </summary>
  public async void custCreatedSup(bool refresh, Customers customer)
  {
    if (customer != null)
    {
      PageData.SupplierID = customer.CustomerID;
    }

    
    await saveSubmit();
    await setDataForPage(selContact);
  }

  /// <summary>
  /// Dispatches on the exact Text of the chosen item. Each dialog branch sets its render flag,
  /// re-renders, waits 1000 ms on platforms other than Android and iOS, and then opens the dialog
  /// through the reference captured during that render. Task.Yield lets work already queued, such
  /// as that render, run before the call. The branches are separate ifs, but a given text matches
  /// only one of them.
  /// </summary>
  public async void MoreClick(MenuEventArgs args)
  {
    if (args.Item.Text == "Change Password")
    {
      renderpassword = true;
      await InvokeAsync(StateHasChanged);
      if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
      {
        await Task.Delay(1000);
      }

      await httpService.setToken();
      CancellationToken cancellationToken = new CancellationToken();
      var serializerOptions = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      // Asks this endpoint about the URL-escaped user name, sending a null name as an empty
      // string. A false answer opens the password dialog for PageData.Profile.User; a true answer
      // shows an alert instead of the dialog.
      var canchangepass = await _httpClient.GetFromJsonAsync<bool>("/CheckIfGoogleController?userName=" + Uri.EscapeDataString(PageData.UserName ?? string.Empty),
        serializerOptions, cancellationToken);
      if (canchangepass == false)
      {
        usersPasswordDetailsPage.openDialog(PageData.Profile.User);
      }
      else
      {
        AlertDialogs.openDialog("Google Account", "Please use Google to change your password.");
      }

      StateHasChanged();
    }

    if (args.Item.Text == "Change Email (Username)")
    {
      renderemail = true;
      await InvokeAsync(StateHasChanged);
      if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
      {
        await Task.Delay(1000);
      }
      await httpService.setToken();
      CancellationToken cancellationToken = new CancellationToken();
      var serializerOptions = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      // Same check as in the password branch. On false, the email dialog gets both the user and
      // PageData, and its close handler later reloads the page.
      var canchangepass = await _httpClient.GetFromJsonAsync<bool>("/CheckIfGoogleController?userName=" + Uri.EscapeDataString(PageData.UserName ?? string.Empty),
        serializerOptions, cancellationToken);
      if (canchangepass == false)
      {
        usersEmailDetailsPage.openDialog(PageData.Profile.User,PageData);
      }
      else
      {
        AlertDialogs.openDialog("Google Account", "Please use Google to change your password.");
      }
      

      StateHasChanged();
    }

    if (args.Item.Text == "Teams")
    {
      renderteams = true;
      await InvokeAsync(StateHasChanged);
      if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
      {
        await Task.Delay(1000);
      }

      await Task.Yield();
      // The dialog receives the PageData instance this form is bound to, not a freshly fetched
      // copy.
      usersTeamsDetailsPage.openDialog(PageData);
      StateHasChanged();
    }

    if (args.Item.Text == "Offline Mobile")
    {
      renderom = true;
      await InvokeAsync(StateHasChanged);
      if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
      {
        await Task.Delay(1000);
      }

      await Task.Yield();
      usersOfflineMobilePage.openDialog(PageData);
      StateHasChanged();
    }

    if (args.Item.Text == "Employment Details")
    {
      renderemp = true;
      await InvokeAsync(StateHasChanged);
      if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
      {
        await Task.Delay(1000);
      }

      await Task.Yield();
      usersEmploymentPage.openDialog(PageData);
      StateHasChanged();
    }

    if (args.Item.Text == "Working Hours")
    {
      renderwh = true;
      await InvokeAsync(StateHasChanged);
      if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
      {
        await Task.Delay(1000);
      }

      await Task.Yield();
      usersWorkingHoursPage.openDialog(PageData);
      StateHasChanged();
    }

    if (args.Item.Text == "Charging")
    {
      rendercharge = true;
      await InvokeAsync(StateHasChanged);
      if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
      {
        await Task.Delay(1000);
      }

      await Task.Yield();
      usersChargeRatesDetailsPage.openDialog(PageData);
      StateHasChanged();
    }

    if (args.Item.Text == "Location Tracking")
    {
      rendergps = true;
      await InvokeAsync(StateHasChanged);
      if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
      {
        await Task.Delay(1000);
      }

      await Task.Yield();
      usersGPSPage.openDialog(PageData);
      StateHasChanged();
    }

    if (args.Item.Text == "Delete")
    {
      // The parent receives true and the profile's ProfileDataID; what happens next depends on the
      // callback it supplied.
      callDelete(true, PageData.ProfileDataID);
    }
  }

  #region Events

  public async void tabSelected()
  {
  }

  public async void tabSelectedReload()
  {
    StateHasChanged();
  }

  #endregion

  #region Data Calls

  /// <summary>
  /// Loads the user with id selectedContactsid and everything the form shows about that user, one
  /// request at a time, with httpService.setToken before each. PageData is replaced only at the
  /// end, through setDataSources, so the form keeps showing the previous data while the requests
  /// run. The method returns true when all requests have finished.
  /// </summary>
  public async Task<bool> setDataForPage(int selectedContactsid)
  {
    await httpService.setToken();
    CancellationToken cancellationToken = new CancellationToken();
    var serializerOptions = new JsonSerializerOptions
    {          
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    }; 
    var selectedContacts = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserByID?id=" +
                                                                           selectedContactsid.ToString(),
      serializerOptions, cancellationToken);
    // Both lists are cleared before anything is added, so a reload never stacks entries from an
    // earlier load.
    CustomersSuppliers.Clear();
    HierarchyDefs.Clear();

    Customers selectedSup = null;
    // The supplier is requested, without related data, only when the user has a SupplierID.
    if (selectedContacts.SupplierID != null)
    {
      await httpService.setToken();
      CancellationToken cancellationToken2 = new CancellationToken();
      var serializerOptions1 = new JsonSerializerOptions
      {          
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      }; 
      selectedSup = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerByIdWithoutIncludes?id=" +
                                                                  selectedContacts.SupplierID.Value.ToString(),
        serializerOptions1, cancellationToken2);
    }

    await httpService.setToken();
    CancellationToken cancellationToken5 = new CancellationToken();
    var serializerOptions2 = new JsonSerializerOptions
    {          
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    }; 
    var t =
      await _httpClient.GetFromJsonAsync<List<Users_Skillsets_Mapping>>(
        "/GetUserSkillsets?profileID=" + selectedContacts.Profile.ProfileID.ToString(),
        serializerOptions2, cancellationToken5);

    // Each skillset mapping costs one more request, to fetch the skillset, and that skillset's id
    // is collected. Example: mappings to skillsets 2 and 9 give selectValsSkill = [2, 9]. No
    // mappings give null rather than an empty array.
    if (t.Count() > 0)
    {
      List<int?> selectValsTS = new List<int?>();
      foreach (var HCL in t)
      {
        await httpService.setToken();
        CancellationToken cancellationToken6 = new CancellationToken();
        var serializerOptions5 = new JsonSerializerOptions
        {          
          PropertyNameCaseInsensitive = false,
          ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
          MaxDepth = 128
        }; 
        HCL.Skillset =
          await _httpClient.GetFromJsonAsync<Users_Skillsets>("/GetUserSkillUser?skillid=" + HCL.SkillsetID.ToString(),
            serializerOptions5, cancellationToken6);

        var l = HCL.Skillset.SkillsetID;

        selectValsTS.Add(l);
      }

      selectValsSkill = selectValsTS.ToArray();
    }
    else
    {
      selectValsSkill = null;
    }


    // Turns the supplier into the one MiniCustomer entry of CustomersSuppliers. It copies
    // CustomerRef, CustomerNameFull as the name, BillingAddress1, BillingEmail, CustomerID,
    // BillingZipCode and Phone.
    if (selectedContacts != null)
    {
      if (selectedContacts.SupplierID != null)
      {
        if (selectedSup != null)
        {
          if (selectedSup != null)
          {
            MiniCustomer mdwritaery = new MiniCustomer();
            mdwritaery.CustomerRef = selectedSup.CustomerRef;
            mdwritaery.CustomerName = selectedSup.CustomerNameFull;
            mdwritaery.BillingAddress1 = selectedSup.BillingAddress1;
            mdwritaery.BillingEmail = selectedSup.BillingEmail;
            mdwritaery.CustomerID = selectedSup.CustomerID;
            mdwritaery.BillingZipCode = selectedSup.BillingZipCode;
            mdwritaery.Phone = selectedSup.Phone;
            CustomersSuppliers.Add(mdwritaery);
          }
        }
      }
    }
    
    await httpService.setToken();
    CancellationToken cancellationToken10 = new CancellationToken();
    var serializerOptionmma = new JsonSerializerOptions
    {          
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    }; 
    // All definitions are loaded, not only the user's, because HierarchyDefs serves as the option
    // list for the multi-select.
    ObservableCollection<HierarchyDefinitions> imil = new ObservableCollection<HierarchyDefinitions>(await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>(
        "/GetHierarchyDefinitions",
        serializerOptionmma, cancellationToken10));
    foreach (var hierd in imil)
    {
      MiniHierarchyDefinitions mdwritaery = new MiniHierarchyDefinitions();
      mdwritaery.Name = hierd.Name;
      mdwritaery.Description = hierd.Description;
      mdwritaery.WorkPhone = hierd.WorkPhone;
      mdwritaery.HierarchyID = hierd.HierarchyID;
      mdwritaery.HierarchyDefinitionID = hierd.HierarchyDefinitionID;
      HierarchyDefs.Add(mdwritaery);
    }
    
    
    
    List<HierarchyDefinitions_UserAssociations> hcul = new List<HierarchyDefinitions_UserAssociations>();
    
    await httpService.setToken();
    CancellationToken cancellationToken11 = new CancellationToken();
    var serializerOptions60 = new JsonSerializerOptions
    {          
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    };
    // The user's id is posted as the JSON body, and the response is read as that user's list of
    // hierarchy links.
    hcul = await (await _httpClient.PostAsJsonAsync("/GetHierarchyUser", selectedContacts.Profile.UserID, serializerOptions60, cancellationToken11))
      .Content.ReadFromJsonAsync<List<HierarchyDefinitions_UserAssociations>>(serializerOptions60);
    // Reset here so that the save list mirrors the server's links, with nothing left from a
    // previous user or from an unsaved selection.
    HierarchyCompanyLookupToSave = new List<HierarchyDefinitions_UserAssociations>();
    

    // Each link costs one more request, for its definition. selectVals takes the fetched
    // definition's id for display, while the save list takes the link's HierarchyDefinitionsID
    // with the loaded user's name and id. Example: links to definitions 4 and 7 give selectVals =
    // [4, 7] and two save entries. A null or empty result sets selectVals to null and leaves the
    // save list empty.
    if (selectedContacts != null
        && hcul != null
        && hcul.Count > 0)
    {
      List<int?> selectValsTS = new List<int?>();
      foreach (var HUCL in hcul)
      {
        await httpService.setToken();
        CancellationToken cancellationToken12 = new CancellationToken();
        var serializerOptionsmy = new JsonSerializerOptions
        {          
          PropertyNameCaseInsensitive = false,
          ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
          MaxDepth = 128
        }; 
        HUCL.HierarchyDefinitions =
          await _httpClient.GetFromJsonAsync<HierarchyDefinitions>(
            "/GetHierarchyDefinitionByIdNT?id=" + HUCL.HierarchyDefinitionsID.ToString(), serializerOptionsmy, cancellationToken12);

        int? l = HUCL.HierarchyDefinitions.HierarchyDefinitionID;

        selectValsTS.Add(l);
        HierarchyCompanyLookupToSave.Add(new HierarchyDefinitions_UserAssociations
        {
          UserName = selectedContacts.Profile.UserName,
          UserId = selectedContacts.Profile.UserID,
          HierarchyDefinitionsID = HUCL.HierarchyDefinitionsID
        });
      }

      selectVals = selectValsTS.ToArray();
    }
    else
    {
      selectVals = null;
    }
    

    // setDataSources loads teams and regions first and assigns PageData afterwards, so the form
    // re-binds only once its dropdown sources exist. If ProfileData defines no == operator, this
    // is a reference comparison, and a freshly deserialized object always differs from the current
    // one.
    if (PageData != selectedContacts)
    {
      await setDataSources(selectedContacts);
    }
    return true;



  }

  protected override async Task OnParametersSetAsync()
  {
    _isEditing = isEditing;
  }

  #endregion

  #region DataSources

  /// <summary>
  /// Awaits the dropdown sources before replacing PageData, then returns true.
  /// </summary>
  public async Task<bool> setDataSources(ProfileData selectedContacts)
  {
    await setDropdownSources();
    PageData = selectedContacts;
    return true;
  }

  /// <summary>
  /// Loads teams, then regions, one after the other.
  /// </summary>
  public async Task<bool> setDropdownSources()
  {
    await setuserTeams();
    await setRegions();
    return true;
  }

  /// <summary>
  /// Replaces PageData with a new empty ProfileData; the form binds to it on the next render.
  /// </summary>
  public void clearDataSource()
  {
    ProfileData thisdata = new ProfileData();
    PageData = thisdata;
  }

  #endregion

  #region Renders, Loaders, Populates

  private async Task loadMoreList()
  {
    StateHasChanged();
  }

  /// <summary>
  /// Does all loading once, on the first render only. The three flags are read before
  /// loadActionList and setDataForPage, because the menu depends on _isOfflineMob and the form on
  /// _isEnterprise and _isHierarchy. notloaded is cleared and StateHasChanged called last, which
  /// swaps the Skeleton for the menu and the form.
  /// </summary>
  protected override async Task OnAfterRenderAsync(bool firstRender)
  {
    if (firstRender)
    {
      ObjectReference = DotNetObjectReference.Create(this);

      try
      {
        isVisEx = isVisExp;
        CanRenderDetails = true;
        Console.WriteLine("initcontdetails");
        // ExpanderChangedd is a parameter, so this reset only changes the local value until the
        // parent next supplies parameters.
        if (ExpanderChangedd == true)
        {
          ExpanderChangedd = false;
        }
      }
      catch (Exception e)
      {
      }

      await loadMoreList();
      await httpService.setToken();
      CancellationToken cancellationToken = new CancellationToken();
      var serializerOptions = new JsonSerializerOptions
      {          
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      }; 
      var resultmyrestmymomdadsisters =
        await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", serializerOptions, cancellationToken);



      _isEnterprise = resultmyrestmymomdadsisters;
      
      await httpService.setToken();
      CancellationToken cancellationToken10 = new CancellationToken();
      var serializerOptionsd = new JsonSerializerOptions
      {          
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      }; 
      var resultg =
        await _httpClient.GetFromJsonAsync<bool>("/GetOMStatus", serializerOptionsd, cancellationToken10);

      _isOfflineMob = resultg;
      
      
      await httpService.setToken();
      CancellationToken cancellationToken11 = new CancellationToken();
      var serializerOptionse = new JsonSerializerOptions
      {          
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      }; 
      var resultr =
        await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy", serializerOptionse, cancellationToken11);



      _isHierarchy = resultr;
      await loadActionList();
      // Tells the parent to start its spinner before the user data is requested.
      startSpinner(true);
      await setDataForPage(selContact);
      notloaded = false;
      StateHasChanged();
    }
  }

  #endregion

  #region Focuses

  public async void setFocused(bool args)
  {
  }

  /// <summary>
  /// Uses the same render-then-open pattern. rendertitles adds the teams list dialog, which then
  /// opens with the current _User_Teams, and its close handler reloads the teams.
  /// </summary>
  public async void editUserTeams(string args)
  {
    rendertitles = true;
    await InvokeAsync(StateHasChanged);
    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
    {
      await Task.Delay(1000);
    }

    userTeamsDialog.openDialog(1, _User_Teams);
    StateHasChanged();
  }

  /// <summary>
  /// Called by the multi-select with the chosen ids. It rebuilds HierarchyCompanyLookupToSave from
  /// scratch, fetching each definition and skipping ids already present. Example: [3, 5, 3] gives
  /// two entries, for 3 and 5, and null gives an empty list, which the next saveSubmit posts.
  /// foreach converts each element to int, so elements must be non-null. SpinnerObj is used without
  /// a null check and relies on the always-rendered spinner.
  /// </summary>
  public async void hierarchySet(int?[]? args)
  {
    await SpinnerObj.ShowAsync();
    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
    {
      await Task.Delay(2000);
    }
    if (args == null)
    {
      HierarchyCompanyLookupToSave = new List<HierarchyDefinitions_UserAssociations>();
    }
    else
    {
      HierarchyCompanyLookupToSave = new List<HierarchyDefinitions_UserAssociations>();
      foreach (int HUCLID in args)
      {
        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        var serializerOptions = new JsonSerializerOptions
        {          
          PropertyNameCaseInsensitive = false,
          ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
          MaxDepth = 128
        }; 
        var testlu =
          await _httpClient.GetFromJsonAsync<HierarchyDefinitions>(
            "/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HUCLID).ToString(), serializerOptions, cancellationToken);
        HierarchyDefinitions_UserAssociations HCUL = new HierarchyDefinitions_UserAssociations();
        HCUL.UserName = PageData.Profile.UserName;
        HCUL.UserId = PageData.Profile.UserID;
        HCUL.HierarchyDefinitionsID = testlu.HierarchyDefinitionID;
        // Duplicates are detected by the id the server returned, not by the requested id.
        if (!HierarchyCompanyLookupToSave.Any(x => x.HierarchyDefinitionsID == HCUL.HierarchyDefinitionsID))
        {
          HierarchyCompanyLookupToSave.Add(HCUL);
        }
      }
    }
    await SpinnerObj.HideAsync();
  }
  
  /// <summary>
  /// Same render-then-open pattern for the regions list dialog. Its close handler,
  /// regionsDialogClosed, reloads the regions and passes them to regionDD.
  /// </summary>
  public async void editRegion(string args)
  {
    rendertitlesDialog = true;
    await InvokeAsync(StateHasChanged);
    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
    {
      await Task.Delay(1000);
    }

    regionTitlesDialog.openDialog(1, _regions);
    StateHasChanged();
  }

  public async void editDepartment(string args)
  {
    renderdepDialog = true;
    await InvokeAsync(StateHasChanged);
    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
    {
      await Task.Delay(1000);
    }

    departmentTitlesDialog.openDialog(1, _departments);
    StateHasChanged();
  }
  
  #region DataRefresh/focused

  /// <summary>
  /// Replaces _User_Teams with a new collection instead of refilling it, so holders of the old
  /// instance must be given the new one, as userTeamsDialogClosed does through triggerBinding2. The
  /// ObservableCollection constructor requires a non-null list.
  /// </summary>
  public async Task setuserTeams()
  {
    await httpService.setToken();
    CancellationToken cancellationToken = new CancellationToken();
    var serializerOptions = new JsonSerializerOptions
    {          
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    }; 
    var result =
      await _httpClient.GetFromJsonAsync<List<Users_Teams>>("/GetUsersTeams", serializerOptions, cancellationToken);

    _User_Teams = new ObservableCollection<Users_Teams>(result);
  }

  public async void userTeamsDialogClosed(bool args)
  {
    await setuserTeams();
    userTeamsDD.triggerBinding2(_User_Teams);
  }
  
  /// <summary>
  /// Same replace-not-refill approach as setuserTeams, applied to _regions.
  /// </summary>
  public async Task setRegions()
  {
    await httpService.setToken();
    CancellationToken cancellationToken = new CancellationToken();
    var serializerOptions = new JsonSerializerOptions
    {          
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    }; 
    var result =
      await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", serializerOptions, cancellationToken);

    _regions = new ObservableCollection<Regions>(result);
  }

  public async void regionsDialogClosed(bool args)
  {
    await setRegions();
    regionDD.triggerBinding2(_regions);
  }
  
  /// <summary>
  /// Same approach for _departments, using /GetDepartments.
  /// </summary>
  public async Task setDepartments()
  {
    await httpService.setToken();
    CancellationToken cancellationToken = new CancellationToken();
    var serializerOptions = new JsonSerializerOptions
    {          
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    }; 
    var result =
      await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", serializerOptions, cancellationToken);

    _departments = new ObservableCollection<Departments>(result);
  }
  #endregion

  #endregion

  #endregion


  #region Layout

  /// <summary>
  /// Sequence numbers are fixed literals grouped by block: dialogs use steps of 20 starting at 20,
  /// and the always-present parts run from 200 upward. The diffing therefore sees the same number
  /// at the same place on every render, even when conditional blocks appear or vanish. The error
  /// toast, the alert dialog and the spinner are rendered unconditionally, which is why saveSubmit
  /// and the handlers can rely on ToastObjE, AlertDialogs and SpinnerObj after the first render.
  /// </summary>
  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<SfToast>(0);
    builder.AddComponentParameter(1, "Title", "Info");
    builder.AddComponentParameter(2, "CssClass", "ToastTopE");
    builder.AddComponentParameter(3, "Timeout", 1500);
    builder.AddComponentParameter(4, "ShowCloseButton", true);
    builder.AddComponentParameter(5, "ShowProgressBar", true);
    builder.AddComponentParameter(6, "Icon", "e-meeting");
    builder.AddComponentParameter(7, "Content", ToastContentE);
    // The fade-in and fade-out animation and the right-hand position are given as nested child
    // components of the toast.
    builder.AddAttribute(8, "ChildContent", (RenderFragment)(toast =>
    {
      toast.OpenComponent<ToastAnimationSettings>(9);
      toast.AddAttribute(10, "ChildContent", (RenderFragment)(animation =>
      {
        animation.OpenComponent<ToastShowAnimationSettings>(11);
        animation.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
        animation.CloseComponent();
        animation.OpenComponent<ToastHideAnimationSettings>(13);
        animation.AddComponentParameter(14, "Effect", ToastEffect.FadeOut);
        animation.CloseComponent();
      }));
      toast.CloseComponent();
      toast.OpenComponent<ToastPosition>(15);
      toast.AddComponentParameter(16, "X", "Right");
      toast.CloseComponent();
    }));
    builder.AddComponentReferenceCapture(17, value => ToastObjE = (SfToast)value);
    builder.CloseComponent();

    if (renderteams)
    {
      // AddCascadingFields uses sequences 20 to 27 for its two CascadingValue wrappers, so the
      // dialog itself starts at 28. Each later dialog block follows the same offsets.
      AddCascadingFields(builder, 20, dialog =>
      {
        dialog.OpenComponent<UsersTeamsDetailsPage>(28);
        dialog.AddComponentParameter(29, "fieldUpdatedCasc", new Action<bool>(fieldUpdated));
        dialog.AddComponentParameter(30, "additionalDetailsCreated", new Action<bool>(UsersTeamsDetailsPageDialogCreatedAlert));
        dialog.AddComponentParameter(31, "dialogClosed", new Action<bool>(UsersTeamsDetailsPageDialogClosedAlert));
        dialog.AddComponentReferenceCapture(32, value => usersTeamsDetailsPage = (UsersTeamsDetailsPage)value);
        dialog.CloseComponent();
      });
    }

    if (renderom)
    {
      AddCascadingFields(builder, 40, dialog =>
      {
        dialog.OpenComponent<UsersOfflineMobilePage>(48);
        dialog.AddComponentParameter(49, "additionalDetailsCreated", new Action<bool>(UsersOfflineMobilePageDialogCreatedAlert));
        dialog.AddComponentParameter(50, "dialogClosed", new Action<bool>(UsersOfflineMobilePageDialogClosedAlert));
        dialog.AddComponentReferenceCapture(51, value => usersOfflineMobilePage = (UsersOfflineMobilePage)value);
        dialog.CloseComponent();
      });
    }

    if (renderemp)
    {
      AddCascadingFields(builder, 60, dialog =>
      {
        dialog.OpenComponent<UsersEmploymentPage>(68);
        dialog.AddComponentParameter(69, "additionalDetailsCreated", new Action<bool>(UsersEmploymentPageDialogCreatedAlert));
        dialog.AddComponentParameter(70, "dialogClosed", new Action<bool>(usersEmploymentPageDialogClosedAlert));
        dialog.AddComponentReferenceCapture(71, value => usersEmploymentPage = (UsersEmploymentPage)value);
        dialog.CloseComponent();
      });
    }

    if (renderwh)
    {
      AddCascadingFields(builder, 80, dialog =>
      {
        dialog.OpenComponent<UsersWorkingHoursPage>(88);
        dialog.AddComponentParameter(89, "additionalDetailsCreated", new Action<bool>(UsersWHPageDialogCreatedAlert));
        dialog.AddComponentParameter(90, "dialogClosed", new Action<bool>(usersWHPageDialogClosedAlert));
        dialog.AddComponentReferenceCapture(91, value => usersWorkingHoursPage = (UsersWorkingHoursPage)value);
        dialog.CloseComponent();
      });
    }

    if (rendercharge)
    {
      AddCascadingFields(builder, 100, dialog =>
      {
        dialog.OpenComponent<UsersChargeRatesDetailsPage>(108);
        dialog.AddComponentParameter(109, "dialogClosed", new Action<bool>(userschargePageDialogClosedAlert));
        dialog.AddComponentReferenceCapture(110, value => usersChargeRatesDetailsPage = (UsersChargeRatesDetailsPage)value);
        dialog.CloseComponent();
      });
    }

    if (renderpassword)
    {
      AddCascadingFields(builder, 120, dialog =>
      {
        dialog.OpenComponent<UsersPasswordDetailsPage>(128);
        // The password dialog reuses the teams dialog's created and closed handlers, which only
        // re-render.
        dialog.AddComponentParameter(129, "additionalDetailsCreated", new Action<bool>(UsersTeamsDetailsPageDialogCreatedAlert));
        dialog.AddComponentParameter(130, "dialogClosed", new Action<bool>(UsersTeamsDetailsPageDialogClosedAlert));
        dialog.AddComponentReferenceCapture(131, value => usersPasswordDetailsPage = (UsersPasswordDetailsPage)value);
        dialog.CloseComponent();
      });
    }

    if (renderemail)
    {
      AddCascadingFields(builder, 140, dialog =>
      {
        dialog.OpenComponent<UsersEmailDetailsPage>(148);
        dialog.AddComponentParameter(149, "additionalDetailsCreated", new Action<bool>(UsersEmailDetailsPageDialogCreatedAlert));
        dialog.AddComponentParameter(150, "dialogClosed", new Action<bool>(UsersEmailDetailsPageDialogClosedAlert));
        dialog.AddComponentReferenceCapture(151, value => usersEmailDetailsPage = (UsersEmailDetailsPage)value);
        dialog.CloseComponent();
      });
    }

    if (supcreatcat)
    {
      AddCascadingFields(builder, 160, dialog =>
      {
        dialog.OpenComponent<SuppliersCreate>(168);
        dialog.AddComponentParameter(169, "profileData", profileData);
        // SuppliersCreate reports a created supplier through custCreatedSup, which saves the page
        // and reloads it.
        dialog.AddComponentParameter(170, "contactCreated", new Action<bool, Customers>(custCreatedSup));
        dialog.AddComponentReferenceCapture(171, value => custCreateDialogSup = (SuppliersCreate)value);
        dialog.CloseComponent();
      });
    }

    if (rendergps)
    {
      AddCascadingFields(builder, 180, dialog =>
      {
        dialog.OpenComponent<UsersGPSPage>(188);
        dialog.AddComponentParameter(189, "additionalDetailsCreated", new Action<bool>(UsersGPSPageDialogCreatedAlert));
        dialog.AddComponentParameter(190, "dialogClosed", new Action<bool>(UsersGPSPageDialogClosedAlert));
        dialog.AddComponentReferenceCapture(191, value => usersGPSPage = (UsersGPSPage)value);
        dialog.CloseComponent();
      });
    }

    if (rendertitles)
    {
      builder.OpenComponent<GenericEditListDialog<Users_Teams>>(200);
      builder.AddComponentParameter(201, "dialogClosed", new Action<bool>(userTeamsDialogClosed));
      builder.AddComponentReferenceCapture(202, value => userTeamsDialog = (GenericEditListDialog<Users_Teams>)value);
      builder.CloseComponent();
    }

    if (rendertitlesDialog)
    {
      builder.OpenComponent<GenericEditListDialog<Regions>>(210);
      builder.AddComponentParameter(211, "dialogClosed", new Action<bool>(regionsDialogClosed));
      builder.AddComponentReferenceCapture(212, value => regionTitlesDialog = (GenericEditListDialog<Regions>)value);
      builder.CloseComponent();
    }

    // Always rendered, so the action branches of MoreClick can call AlertDialogs.openDialog at any
    // time after the first render.
    builder.OpenComponent<AlertDialog>(220);
    builder.AddComponentParameter(221, "dialogClosed", new Action<bool>(diagClosedAlert));
    builder.AddComponentReferenceCapture(222, value => AlertDialogs = (AlertDialog)value);
    builder.CloseComponent();

    builder.AddMarkupContent(230, "<div id=\"containerSpin\"></div>\n");

    builder.OpenComponent<SfSpinner>(240);
    builder.AddComponentParameter(241, "Size", "80");
    builder.AddAttribute(242, "ChildContent", (RenderFragment)(spinner =>
    {
      spinner.OpenComponent<SpinnerTemplates>(243);
      spinner.AddAttribute(244, "Template", (RenderFragment)(template =>
      {
        template.OpenComponent<CubeLoader>(245);
        template.CloseComponent();
      }));
      spinner.CloseComponent();
    }));
    builder.AddComponentReferenceCapture(246, value => SpinnerObj = (SfSpinner)value);
    builder.CloseComponent();

    builder.OpenElement(250, "div");
    builder.AddAttribute(251, "id", "targetUserDetailsPage");
    // Before loading finishes only the Skeleton is shown; afterwards the Actions menu and the form
    // appear inside the same div.
    if (notloaded)
    {
      builder.OpenComponent<Skeleton>(252);
      builder.CloseComponent();
    }
    else
    {
      builder.OpenElement(253, "div");
      builder.AddAttribute(254, "class", "row mt-3 ml-1");
      builder.OpenComponent<SfDropDownButton>(255);
      builder.AddComponentParameter(256, "Content", "Actions");
      builder.AddComponentParameter(257, "Items", ActionItems);
      builder.AddAttribute(258, "ChildContent", (RenderFragment)(menu =>
      {
        menu.OpenComponent<DropDownButtonEvents>(259);
        // Every menu choice goes to MoreClick as a MenuEventArgs carrying the chosen item.
        menu.AddComponentParameter(260, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, MoreClick));
        menu.CloseComponent();
      }));
      builder.CloseComponent();
      builder.CloseElement();

      // PageData is the form's Model. EditForm creates its EditContext from the model, so when
      // PageData is replaced after loading, the form works on a new context.
      builder.OpenComponent<EditForm>(261);
      builder.AddComponentParameter(262, "Model", PageData);
      builder.AddComponentParameter(263, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
      builder.AddComponentParameter(264, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
      builder.AddComponentParameter(265, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
      // The EditContext argument is not used; BuildFormContent writes the fields straight into the
      // form's fragment.
      builder.AddAttribute(266, "ChildContent", (RenderFragment<EditContext>)(context => form => BuildFormContent(form)));
      builder.AddComponentReferenceCapture(267, value => mainForm = (EditForm)value);
      builder.CloseComponent();
    }
    builder.CloseElement();

    builder.AddMarkupContent(270, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
    builder.AddMarkupContent(271, PageStyles);
  }

  /// <summary>
  /// Lays out the form rows. Every field reads from PageData and writes back through a setter
  /// lambda, so edits change PageData directly before any save. Email is read-only and appears only
  /// when PageData.Profile.User exists. Validation messages are rendered for Prefix, Firstname and
  /// Surname.
  /// </summary>
  private void BuildFormContent(RenderTreeBuilder form)
  {
    form.OpenComponent<FluentValidator>(300);
    form.CloseComponent();

    form.OpenElement(301, "div");
    form.AddAttribute(302, "class", "container-fluid");

    form.OpenElement(303, "div");
    form.AddAttribute(304, "class", "row mt-3");
    if (PageData != null && PageData.Profile != null && PageData.Profile.User != null)
    {
      AddTextboxField(form, 310, "Email", "Email", PageData.Profile.User.Email,
        value => PageData.Profile.User.Email = value, true, value => firstN = (TextboxField)value);
    }
    AddTextboxField(form, 330, "Prefix", "Salutation", PageData.Prefix,
      value => PageData.Prefix = value, false, value => firstN2 = (TextboxField)value);
    AddValidationMessage(form, 350, () => PageData.Prefix);
    form.CloseElement();

    form.OpenElement(360, "div");
    form.AddAttribute(361, "class", "row mt-3");
    AddTextboxField(form, 370, "Firstname", "First Name", PageData.Firstname,
      value => PageData.Firstname = value);
    AddValidationMessage(form, 390, () => PageData.Firstname);
    AddTextboxField(form, 400, "Surname", "Last Name", PageData.Surname,
      value => PageData.Surname = value);
    AddValidationMessage(form, 420, () => PageData.Surname);
    form.CloseElement();

    form.OpenElement(430, "div");
    form.AddAttribute(431, "class", "row mt-3");
    AddTextboxField(form, 440, "WorkPhone", "Phone", PageData.WorkPhone,
      value => PageData.WorkPhone = value);
    AddTextboxField(form, 460, "HomePhone", "Other Phone", PageData.HomePhone,
      value => PageData.HomePhone = value);
    form.CloseElement();

    form.OpenElement(480, "div");
    form.AddAttribute(481, "class", "row mt-3");
    AddTextboxField(form, 490, "WorkMobile", "Mobile Phone (for SMS alerts - Do NOT add country code)", PageData.WorkMobile,
      value => PageData.WorkMobile = value);
    AddTextboxField(form, 510, "PersonalMobile", "Personal Mobile", PageData.PersonalMobile,
      value => PageData.PersonalMobile = value);
    form.CloseElement();

    form.OpenElement(530, "div");
    form.AddAttribute(531, "class", "row mt-3");
    form.OpenComponent<SfCheckBox<bool?>>(532);
    form.AddComponentParameter(533, "Label", "Administrator");
    form.AddComponentParameter(534, "LabelPosition", LabelPosition.Before);
    form.AddComponentParameter(535, "Checked", PageData.isCompanyAdmin);
    // CheckedChanged writes the value back into PageData and CheckedExpression names that same
    // property for the EditContext; the two must point at the same member.
    form.AddComponentParameter(536, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, new Action<bool?>(value => PageData.isCompanyAdmin = value)));
    form.AddComponentParameter(537, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.isCompanyAdmin));
    form.CloseComponent();
    form.OpenComponent<SfCheckBox<bool?>>(538);
    form.AddComponentParameter(539, "Label", "Subcontractor");
    form.AddComponentParameter(540, "CssClass", "ml-4");
    form.AddComponentParameter(541, "LabelPosition", LabelPosition.Before);
    form.AddComponentParameter(542, "Checked", PageData.IsSubcontractor);
    form.AddComponentParameter(543, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, new Action<bool?>(value => PageData.IsSubcontractor = value)));
    form.AddComponentParameter(544, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.IsSubcontractor));
    form.CloseComponent();
    form.CloseElement();

    // The supplier picker is shown only when IsSubcontractor is exactly true, so null and false
    // both hide it. It receives searchType.Supplier and writes the chosen id to
    // PageData.SupplierID.
    if (PageData.IsSubcontractor == true)
    {
      form.OpenElement(550, "div");
      form.AddAttribute(551, "class", "row mt-3");
      form.OpenComponent<CustSupDropDownListField>(552);
      form.AddComponentParameter(553, "IsBrowse", false);
      form.AddComponentParameter(554, "jobType", 0);
      form.AddComponentParameter(555, "createPressed", new Action<int>(createCalledSup));
      form.AddComponentParameter(556, "canCreate", permMethods.GetSupplierNewP());
      form.AddComponentParameter(557, "searchT", (searchType?)searchType.Supplier);
      form.AddComponentParameter(558, "entityType", PageData.GetType());
      form.AddComponentParameter(559, "regionalVocab", regionalVocab);
      form.AddComponentParameter(560, "CValueChanged", new Action<int>(onRowUsersChange));
      form.AddComponentParameter(561, "renameFields", renameFields);
      form.AddComponentParameter(562, "nameOfString", "SupplierID");
      form.AddComponentParameter(563, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
      form.AddComponentParameter(564, "defaultNameOfString", "Supplier");
      form.AddComponentParameter(565, "pageData", PageData);
      form.AddComponentParameter(566, "CustomCustDropValue", PageData.SupplierID);
      form.AddComponentParameter(567, "CustomCustDropValueChanged", EventCallback.Factory.Create<int?>(this, new Action<int?>(value => PageData.SupplierID = value)));
      form.CloseComponent();
      form.CloseElement();
    }

    // The hierarchy multi-select appears only when both the enterprise and the hierarchy flags are
    // true. Selections go to hierarchySet, and SyncValue binds selectVals two ways.
    if (_isEnterprise && _isHierarchy)
    {
      form.OpenElement(570, "div");
      form.AddAttribute(571, "class", "row mt-3");
      form.OpenComponent<HierarchyMultiSelectField<int?[]>>(572);
      form.AddComponentParameter(573, "entityType", PageData.GetType());
      form.AddComponentParameter(574, "regionalVocab", regionalVocab);
      form.AddComponentParameter(575, "renameFields", renameFields);
      form.AddComponentParameter(576, "nameOfString", "HierarchyCompanyLookup");
      form.AddComponentParameter(577, "hierarchySet", new Action<int?[]>(hierarchySet));
      form.AddComponentParameter(578, "DataSource", HierarchyDefs);
      form.AddComponentParameter(579, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
      form.AddComponentParameter(580, "defaultNameOfString", "Hierarchy");
      form.AddComponentParameter(581, "SyncValue", selectVals);
      form.AddComponentParameter(582, "SyncValueChanged", EventCallback.Factory.Create<int?[]>(this, new Action<int?[]>(value => selectVals = value)));
      form.CloseComponent();
      form.CloseElement();
    }

    form.CloseElement();

    // Save is a plain submit button, so it triggers EditForm validation and then
    // HandleValidSubmit. It is hidden while the cascaded edit flag is set, and its container class
    // differs on Android and iOS.
    if (!_isEditing)
    {
      form.OpenElement(590, "div");
      form.AddAttribute(591, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
      form.AddMarkupContent(592, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
      form.OpenComponent<ValidationSummary>(593);
      form.CloseComponent();
      form.CloseElement();
    }
  }

  /// <summary>
  /// Wraps childContent in two nested CascadingValue components that carry renameFields and
  /// regionalVocab under those names, using sequence to sequence+7. Callers start their own content
  /// at sequence+8; for example, teams uses 20 to 27 here and 28 for the dialog.
  /// </summary>
  private void AddCascadingFields(RenderTreeBuilder builder, int sequence, RenderFragment childContent)
  {
    builder.OpenComponent<CascadingValue<List<RenameField>>>(sequence);
    builder.AddComponentParameter(sequence + 1, "Value", renameFields);
    builder.AddComponentParameter(sequence + 2, "Name", "renameFields");
    builder.AddComponentParameter(sequence + 3, "ChildContent", (RenderFragment)(inner =>
    {
      inner.OpenComponent<CascadingValue<List<RegionalVocab>>>(sequence + 4);
      inner.AddComponentParameter(sequence + 5, "Value", regionalVocab);
      inner.AddComponentParameter(sequence + 6, "Name", "regionalVocab");
      inner.AddComponentParameter(sequence + 7, "ChildContent", childContent);
      inner.CloseComponent();
    }));
    builder.CloseComponent();
  }

  /// <summary>
  /// Emits one TextboxField using sequence+1 to sequence+10. isReadOnly is passed only when true,
  /// and a null capture adds no reference capture. Skipped numbers stay reserved, so each parameter
  /// keeps the same sequence on every render. Example: the Email field at 310 uses 311 to 320, and
  /// the Prefix field starts at 330.
  /// </summary>
  private void AddTextboxField(RenderTreeBuilder builder, int sequence, string fieldName, string defaultName,
    string value, Action<string> setValue, bool isReadOnly = false, Action<object>? capture = null)
  {
    builder.OpenComponent<TextboxField>(sequence);
    builder.AddComponentParameter(sequence + 1, "entityType", PageData.GetType());
    builder.AddComponentParameter(sequence + 2, "regionalVocab", regionalVocab);
    if (isReadOnly)
    {
      builder.AddComponentParameter(sequence + 3, "isReadOnly", true);
    }
    builder.AddComponentParameter(sequence + 4, "renameFields", renameFields);
    builder.AddComponentParameter(sequence + 5, "nameOfString", fieldName);
    builder.AddComponentParameter(sequence + 6, "defaultNameOfString", defaultName);
    builder.AddComponentParameter(sequence + 7, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
    builder.AddComponentParameter(sequence + 8, "CustomTextValue", value);
    builder.AddComponentParameter(sequence + 9, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, setValue));
    if (capture != null)
    {
      builder.AddComponentReferenceCapture(sequence + 10, capture);
    }
    builder.CloseComponent();
  }

  /// <summary>
  /// Renders a ValidationMessage&lt;string&gt; for the property named by the expression, for
  /// example () =&gt; PageData.Firstname, which the form's EditContext resolves to that field of
  /// the model.
  /// </summary>
  private static void AddValidationMessage(RenderTreeBuilder builder, int sequence, Expression<Func<string>> field)
  {
    builder.OpenComponent<ValidationMessage<string>>(sequence);
    builder.AddComponentParameter(sequence + 1, "For", field);
    builder.CloseComponent();
  }

  /// <summary>
  /// Added as raw markup at the end of every render; it includes the ToastTopE background used by
  /// the error toast.
  /// </summary>
  private const string PageStyles = """
<style>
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

    .DialogClass {
        max-width: 450px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }


    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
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
</style>
""";

  #endregion


  #region Dispose
  /// <summary>
  /// Releases only ObjectReference and leaves the collections untouched.
  /// </summary>
  public async void DisposeOld()
  {
    if (ObjectReference != null)
    {
      {
        ObjectReference?.Dispose();
      }
    }
  }

  /// <summary>
  /// Empties the list fields and releases ObjectReference, the same steps Dispose takes, so either
  /// path leaves the component in the same state.
  /// </summary>
  public async ValueTask DisposeAsync()
  {
    ActionItems.Clear();
    _User_Teams.Clear();
    _regions.Clear();
    _defaultContactPhoneMethods.Clear();
    _defaultContactEmailMethods.Clear();
    CustomersSuppliers.Clear();
    HierarchyDefs.Clear();
    if (ObjectReference != null)
    {
      {
        ObjectReference?.Dispose();
      }
    }
  }


  public async void Dispose()
  {
    ActionItems.Clear();
    _User_Teams.Clear();
    _regions.Clear();
    _defaultContactPhoneMethods.Clear();
    _defaultContactEmailMethods.Clear();
    CustomersSuppliers.Clear();
    HierarchyDefs.Clear();
    if (ObjectReference != null)
    {
      {
        ObjectReference?.Dispose();
      }
    }
  }

  #endregion

  /// <summary>
  /// Both are captured by reference captures in BuildRenderTree and are null until the first render
  /// has completed.
  /// </summary>
  private SfToast? ToastObjE;
  private SfSpinner? SpinnerObj;
  
  /// <summary>
  /// Pairs a hierarchy definition id with a name.
  /// </summary>
  public class HierarchySelectTemp
  {
    public int? HierarchyDefinitionID { get; set; }

    public string Name { get; set; }
  }
}
