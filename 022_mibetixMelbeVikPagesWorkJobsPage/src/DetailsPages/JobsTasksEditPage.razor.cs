/*
 * Runs a dialog for adding or editing one to-do item that belongs to an activity item. openDialog
 * clears the lists, loads the company users and fetches the activity item. It then either loads an
 * existing to-do item with its user and asset or builds a fresh one, and only then shows the
 * dialog. HandleValidSubmit posts a new item or puts an edited one according to isNew, tells the
 * parent through additionalDetailsCreated and hides the dialog. Each server call refreshes the
 * token through httpService before using the injected HttpClient, and the dispose methods empty
 * the lists and release the object reference made on the first render.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.RenderTree;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Win32;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared;
using mibetix.MelbeVik.TimeSheetCard;
using System.Collections.ObjectModel;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Net.Http.Json;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using Accelist.FluentValidation.Blazor;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using System.Net.Http;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    [Route("/Work/JobsPages/JobsTasksEditPage")]
    public partial class JobsTasksEditPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// Created on the first render in OnAfterRenderAsync; DisposeOld, Dispose and DisposeAsync
        /// each release it when it is set.
        /// </summary>
        private DotNetObjectReference<JobsTasksEditPage> ObjectReference;
        private AssetDropDownListField assetDropDown;
        [Inject]
        private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Users offered for the to-do item; openDialog empties it and setUsers then replaces the
        /// whole list with the server result.
        /// </summary>
        public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();
        /// <summary>
        /// In edit mode setDataForPage leaves at most one entry here: the item's own asset, or an
        /// empty MiniAsset when the lookup returns null.
        /// </summary>
        public List<MiniAsset> AssetsL { get; set; } = new List<MiniAsset>();
        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        /// <summary>
        /// Set by openDialog, true when no existing item is passed, and read by HandleValidSubmit
        /// to pick between the add and update endpoints.
        /// </summary>
        private bool isNew { get; set; }
        SfToast ToastObjE;
        /// <summary>
        /// Texts for the success and error toasts; of the two toast objects, only ToastObjE is
        /// shown by code in this class.
        /// </summary>
        string ToastContent { get; set; } = "Succesfully Saved";
        string ToastContentE { get; set; } = "Error Saving";
        private bool _isEditing { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        string target { get; set; } = "#containerSpin";
        /// <summary>
        /// The to-do item the form edits; openDialog replaces it with a new item or, through
        /// setDataSources, with the passed one, and HandleValidSubmit sends it as it stands.
        /// </summary>
        public ToDoListItems PageData { get; set; } = new ToDoListItems();
        public ToDoListItems pageDataEntity;
        public ValidationMessage<ToDoListItems> valMessage;
        public bool firstNameField { get; set; } = false;
        SfDialog DialogObj;
        EditForm mainForm;

        public bool isVisEx { get; set; } = false;
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// The argument is ignored; the parent always receives true.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }
        /// <summary>
        /// With EditJobs permission the dictionary stays empty and adds no attributes; without it,
        /// it carries disabled set to true.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            if (!permMethods.Permission.EditJobs)
            {
                attributes.Add("disabled", true);
            }
            return attributes;
        }
        public bool Checked { get; set; } = true;
        AlertDialog AlertDialogs;
        SfCheckBox<bool?> expanderCheckbox;
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        string textVal { get; set; }
        /// <summary>
        /// Marks one PageData property as changed in the given EditContext so its validation reruns
        /// and its messages redraw; a null field name does nothing, which matters because
        /// FieldIdentifier does not accept a null name.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var fieldIdentifier = new FieldIdentifier(PageData, fieldN);
                if (fieldIdentifier.FieldName != null)
                {
                    if (fieldIdentifier.Model != null)
                    {
                        // The field change is reported first so validators run for that field,
                        // then the validation state change lets message components re-render.
                        args.NotifyFieldChanged(fieldIdentifier);
                        args.NotifyValidationStateChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Only forwards the close to the parent through dialogClosed; the event arguments are not
        /// used.
        /// </summary>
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
        /// <summary>
        /// s supplies the activity item the to-do belongs to; ro is the existing to-do item to
        /// edit, or null to add one. For example openDialog(activity, null) sets isNew to true and
        /// shows an empty item whose Activities_Items_ID is that activity's ActivityItemID.
        /// </summary>
        public async void openDialog(Activities_Items s, ToDoListItems ro)
        {
            SkillDefs.Clear();
            UsersL.Clear();
            // setUsers replaces UsersL with the server list, which the user dropdown offers in
            // both add and edit mode.
            await setUsers();
            await httpService.setToken();
            CancellationToken cancellation = new CancellationToken();
            // ReferenceHandler.Preserve makes the serializer write and read $id and $ref metadata,
            // so objects referenced twice or in cycles survive the round trip; every call in this
            // class uses these same settings.
            var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
            // The activity item is fetched again by id rather than taken from s, and the fetched
            // copy is kept in curS.
            Activities_Items currentA = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemByIdNoIncludes?id=" + s.ActivityItemID.ToString(), options, cancellation);
            curS = currentA;

            if(ro != null)
            {

            roT = ro.ToDoListItemId;
            }
            if(ro != null)
            {
                isNew = false;
                // setDataForPage loads the item's user and asset and only then swaps PageData, so
                // the asset list is filled before the form shows the item.
                await setDataForPage(ro);
            }
            else
            {
                isNew = true;
                await setDropdownSources();
                var newData = new ToDoListItems();
                newData.Activities_Items_ID = s.ActivityItemID;
                PageData = newData;
                

            }

            // Shown last, after PageData has been set on either path.
            await DialogObj.ShowAsync();

        }
        /// <summary>
        /// Runs only after the EditForm has validated. The server answers with a bool, and false
        /// shows the error toast. In both modes the parent is then notified and the dialog hidden,
        /// whatever the answer was.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (isNew)
            {
                await httpService.setToken();
                CancellationToken cancellation = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // New items go to AddToDoItem by POST; edits go to UpdateToDoItem by PUT, both
                // with the whole PageData as the body.
                var messageWithUser = await _httpClient.PostAsJsonAsync("/AddToDoItem", PageData, options, cancellation);

                // The response body is read as a single bool with the same JSON settings as the
                // request.
                bool resultOP = await messageWithUser.Content.ReadFromJsonAsync<bool>(options);
                if (!resultOP)
                {
                    await ToastObjE.ShowAsync();
                }
            }
            else
            {
                await httpService.setToken();
                CancellationToken cancellation = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var messageWithUser = await _httpClient.PutAsJsonAsync("/UpdateToDoItem", PageData, options, cancellation);

                bool resultOP = await messageWithUser.Content.ReadFromJsonAsync<bool>(options);
                if (!resultOP)
                {
                    await ToastObjE.ShowAsync();
                }
            }
            additionalDetailsCreated(true);

            await DialogObj.HideAsync();

            Console.WriteLine("OnValidSubmit");

        }
        private async void HandleInValidSubmit()
        {


            Console.WriteLine("OnInvalidValidSubmit");
        }
        /// <summary>
        /// The request body is the search filter, and the list the server returns is assigned to
        /// UsersL as a whole, not merged with earlier entries.
        /// </summary>
        public async Task setUsers()
        {
            await httpService.setToken();
            CancellationToken cancellation = new CancellationToken();
            //SearchData,hier default null,teams default null

            var getSearchData = new getProfileDataSimpleData { searcharg = "", HierarchyVal = null, teamID = null};
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var messageWithUser = await _httpClient.PostAsJsonAsync("/GetAllCompanyUsersMiniSimpleTask", getSearchData, options, cancellation);

            List<MiniUser> users = await messageWithUser.Content.ReadFromJsonAsync<List<MiniUser>>(options);
            UsersL = users;
        }







        /// <summary>
        /// Only the Enter key does anything: it sets avoidSaveOnEnter to true, and other keys leave
        /// the flag unchanged.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {


            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;

            }



        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        [Parameter]

        public bool ExpanderChangedd { get; set; }
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }

        }
        [Parameter]
        public ToDoListItems selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
      

        }

        private async Task loadActionList()
        {

            StateHasChanged();
        }
        private async void custvalchange(Guid? args)
        {

        }
        private async void contvalchange(long? args)
        {

        }
        private async void cvalsel()
        {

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
        /// Prepares an existing item for editing in three steps: look up its user and that user's
        /// profile data when UserId is set, rebuild AssetsL from AssetID when that is set, then
        /// hand the item to setDataSources. It returns true on every path.
        /// </summary>
        public async Task<bool> setDataForPage(ToDoListItems selectedInventory)
        {
            AssetsL.Clear();
            if (selectedInventory != null)
            {
                if (selectedInventory.UserId != null)
                {

                    await httpService.setToken();
                    var getUserString = new getUserStringData { userid = selectedInventory.UserId.ToString() };
                    CancellationToken cancellationD = new CancellationToken();
                    var options55 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The user id travels as a string inside getUserStringData, made from UserId
                    // with ToString.
                    var messageWithUser = await _httpClient.PostAsJsonAsync("/GetUsersForIDStringAsync", getUserString, options55, cancellationD);
                    // The reply is read as a Users object, whose Profiles and their ProfileData
                    // are checked below before any further request.
                    Users currentUserT = await messageWithUser.Content.ReadFromJsonAsync<Users>(options55);

                    // A user with no profile or no profile data has no ProfileDataID to read, so
                    // that fetch is skipped.
                    if (currentUserT?.Profiles?.FirstOrDefault()?.ProfileData?.FirstOrDefault() != null)
                    {
                        await httpService.setToken();
                        CancellationToken cancellation8 = new CancellationToken();
                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // This reads the first profile's first ProfileData of the user.
                        var messageWithData = await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", currentUserT.Profiles.FirstOrDefault().ProfileData.FirstOrDefault().ProfileDataID, options, cancellation8);

                        ProfileData currentUserTR = await messageWithData.Content.ReadFromJsonAsync<ProfileData>(options);


                    }
                }
            }
            if (selectedInventory != null)
            {
                // Without an AssetID the asset list stays empty from the Clear at the start of the
                // method.
                if (selectedInventory.AssetID != null)
                {

                    await httpService.setToken();
                    CancellationToken cancellationF = new CancellationToken();
                    var options5 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    Assets aLoc = await _httpClient.GetFromJsonAsync<Assets>("/GetAssetById?id=" + selectedInventory.AssetID.ToString(), options5, cancellationF);
                    AssetsL.Clear();
                    if (aLoc != null)
                    {

                        MiniAsset mAssetT = new MiniAsset();
                        mAssetT.AssetID = aLoc.AssetID;
                        mAssetT.Name = aLoc.Name;
                        mAssetT.SerialNumber = aLoc.SerialNumber;
                        AssetsL.Add(mAssetT);
                    }
                    else
                    {
                        // A placeholder entry keeps the list non-empty when the asset id does not
                        // resolve to an asset.
                        AssetsL.Add(new MiniAsset());
                    }

                }

            }
            // Only when PageData differs from the incoming item is it replaced and the component
            // re-rendered; passing the item already bound skips that step.
            if (PageData != selectedInventory)
            {
                await setDataSources(selectedInventory);

            }
            return true;
        }

        /// <summary>
        /// Copies the cascaded isEditing into the private _isEditing each time parameters arrive,
        /// so a change from the parent is picked up before the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// Dropdown sources are set up before PageData changes, then StateHasChanged redraws the
        /// form with the new item.
        /// </summary>
        public async Task<bool> setDataSources(ToDoListItems selectedContacts)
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

        /// <summary>
        /// isVisEx flips on every change, whatever the new value is. The parent hears of it only
        /// when the checkbox reports true or false rather than null, and it receives PanelGUID to
        /// tell which panel changed.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            StateHasChanged();
        }
        /// <summary>
        /// Its body runs once, on the first render: it copies isVisExp into isVisEx, sets
        /// CanRenderDetails and clears ExpanderChangedd.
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
                {
                    ExpanderChangedd = false;


                }
                await loadActionList();
                // notloaded stays true through the first render and for at least 1500 ms after it;
                // then it turns false and a re-render follows.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }

        }
        public async void setFocused(bool args)
        {
        }
        /// <summary>
        /// Replaces _cats with a new collection built from the server list rather than editing the
        /// old one.
        /// </summary>
        public async Task setCategories()
        {
            await httpService.setToken();
            CancellationToken cancellation = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<StockCategory> access = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", options, cancellation);

            _cats = new ObservableCollection<StockCategory>(access);
        }
        /// <summary>
        /// Releases only the object reference; the lists stay as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            
        }
        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// Empties the shared lists and releases the object reference, the same steps as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            HierarchyDefs.Clear();
            _cats.Clear();
            UsersL.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            HierarchyDefs.Clear();
            _cats.Clear();
            UsersL.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
          
        }

        public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool isLookingUp { get; set; } = false;
        public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();
        public bool CanRenderDetails;
        private bool selDD;
        private int?[] selectVals;
        SfSpinner SpinnerObj;
        /// <summary>
        /// Starts true and is cleared once, after the delay in OnAfterRenderAsync.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// The activity item fetched in openDialog for the item being shown.
        /// </summary>
        Activities_Items curS;
        /// <summary>
        /// Id of the to-do item passed to openDialog; it is set only when an item is passed, so
        /// after opening for an add it still holds the last edited id.
        /// </summary>
        int? roT;
        bool avoidSaveOnEnter = false;
    }
}
