/*
 * Edits one Users_Activities_Items_Types_Mapping record inside a Syncfusion dialog and saves it to
 * the server with an HTTP PUT. A parent opens it through openDialog, which passes the record
 * through setDataForPage and setDataSources into PageData before the dialog is shown. Saving, by
 * button or by a valid form submit, sets the auth token, sends PageData and picks the success or
 * error toast from the reply. On first render the component fetches the company's time-charge
 * visibility flags, turns them into the timeSheetRefs option list, then clears notloaded after a
 * fixed delay. Both dispose paths empty the lists and release the .NET object reference.
 */
using System.Runtime.ExceptionServices;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;
using static System.Net.Mime.MediaTypeNames;
using mibetix.shared.ModelsAuthCore;
using System.Net.Http.Json;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using mibetix.Global;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Headers;
using mibetix.shared;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    [Route("/Work/UsersPages/UsersJobTypeChargeRatesDetailsPage")]
    public partial class UsersJobTypeChargeRatesDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once in the first OnAfterRenderAsync and released by Dispose, DisposeAsync or
        /// DisposeOld; it stays null until the first render has finished.
        /// </summary>
        DotNetObjectReference<UsersJobTypeChargeRatesDetailsPage> ObjectReference;


        [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }
        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] string layoutID { get; set; }
        /// <summary>
        /// Cascaded edit flag; OnParametersSetAsync copies it into the private _isEditing each time
        /// parameters are set, so _isEditing follows the parent rather than being changed here.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }



        /// <summary>
        /// Parent callbacks are invoked directly without a null check, so a parent that triggers
        /// one of them must supply it.
        /// </summary>
        [Parameter] public Action<bool> chargeDetailsCreated { get; set; }
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }
        private bool _isEditing { get; set; } = false;
        [Parameter] public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }
        SfDropDownList<string, MiniTimesheetRef> tsTypePicker;
        AlertDialog AlertDialogs;
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        public string sfTypeVal { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }

        [Inject] public ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// Texts for the two toasts; onSaveClick and HandleValidSubmit show ToastObj on success and
        /// ToastObjE on failure.
        /// </summary>
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        [Parameter] public Action<bool> contactCreated { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }
        private string TSTempDescItem;
        private decimal? TSTempCostItem;
        private decimal? TSTempPriceItem;
        public bool firstNameField { get; set; } = false;
        SfToast ToastObj;
        SfToast ToastObjE;
        SfDialog DialogObj;
        EditForm mainForm;
        SfCheckBox<bool?> expanderCheckbox;
        public Users_Activities_Items_Types_Mapping pageDataEntity;
        public ValidationMessage<ProfileData> valMessage;
        SfSpinner SpinnerObj;
        NominalsDDDialog<NominalCodes> nominalCodesDialog;
        private bool selDD;
        private int?[] selectVals;
        /// <summary>
        /// Stays null until OnAfterRenderAsync loads it from /GetTimeChargeVis on first render;
        /// buildTimeSheetPivot reads it, so it must not run before that load.
        /// </summary>
        private Companies_TimeChargeVis companies_TimeChargeVis;
        /// <summary>
        /// Starts as an empty instance so the form has a non-null model before openDialog runs;
        /// setDataSources then replaces it with the caller's object by reference, so edits change
        /// the object the parent passed in.
        /// </summary>
        public Users_Activities_Items_Types_Mapping PageData { get; set; } = new Users_Activities_Items_Types_Mapping();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        /// <summary>
        /// Each instance of this page has its own list; buildTimeSheetPivot clears and refills it,
        /// and Dispose empties it.
        /// </summary>
        public List<MiniTimesheetRef> timeSheetRefs = new List<MiniTimesheetRef>();
        /// <summary>
        /// Local expander state, seeded from the isVisExp parameter on first render and flipped by
        /// exvisCheckChanged.
        /// </summary>
        public bool isVisEx { get; set; } = false;

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Builds a FieldIdentifier for the named property of PageData and makes the EditContext
        /// revalidate that field and refresh its messages; a null field name does nothing.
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
        /// Forwards any dialog close to the parent as dialogClosed(true), whatever the close
        /// arguments are.
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
            dialogClosed(true);
        }

        async void onRowUsersChange(int args)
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

        private string textVal { get; set; }
        /// <summary>
        /// Saves PageData in the same way as HandleValidSubmit: the token is set first so the PUT
        /// carries current credentials.
        /// </summary>
        public async void onSaveClick(MouseEventArgs args)
        {
            await httpService.setToken();

            // ReferenceHandler.Preserve writes $id and $ref metadata and expects it when reading,
            // so the server must use matching reference handling; MaxDepth raises the nesting
            // limit to 128.
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var response4 = await _httpClient.PutAsJsonAsync("/UpdateUserJobTypeCharge", PageData, options);
            // The body is read as a JSON boolean only when the status is a success, because ||
            // stops early; a non-success status or a body of false both show the error toast.
            if (!response4.IsSuccessStatusCode || !await response4.Content.ReadFromJsonAsync<bool>(options))
            {
                await this.ToastObjE.ShowAsync();
            }

            else
            {
                await this.ToastObj.ShowAsync();

            }

        }
        /// <summary>
        /// Clears the selected timesheet type, loads the record, then shows the dialog; DialogObj
        /// must already be bound by a render, or ShowAsync is called on null.
        /// </summary>
        public async void openDialog(Users_Activities_Items_Types_Mapping ro)
        {
            sfTypeVal = null;
            await setDataForPage(ro);
            await DialogObj.ShowAsync();
        }
        /// <summary>
        /// Runs when the EditForm validates; sends the same PUT and uses the same success test as
        /// onSaveClick.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var response4 = await _httpClient.PutAsJsonAsync("/UpdateUserJobTypeCharge", PageData, options);
            if (!response4.IsSuccessStatusCode || !await response4.Content.ReadFromJsonAsync<bool>(options))
            {
                await this.ToastObjE.ShowAsync();
            }

            else
            {
                await this.ToastObj.ShowAsync();

            }
            Console.WriteLine("OnValidSubmit");
        }
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Set to true when Enter is pressed in keypressH, and stays true once set.
        /// </summary>
        bool avoidSaveOnEnter = false;
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter] public bool ExpanderChangedd { get; set; }
        [Parameter] public Users_Activities_Items_Types_Mapping selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        private async Task loadActionList()
        {


            StateHasChanged();
        }

        public async void MoreClick(MenuEventArgs args)
        {



        }

        #region pagedata
        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }


        /// <summary>
        /// Compares by reference: passing the instance already in PageData skips the reload, while
        /// any other instance, even one with equal values, goes through setDataSources. The result
        /// is true on every path.
        /// </summary>
        public async Task<bool> setDataForPage(Users_Activities_Items_Types_Mapping selectedCustomer)
        {
            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);

            }

            return true;
        }
        /// <summary>
        /// Rebuilds the option list from scratch, so repeated calls never duplicate entries. Each
        /// flag is read with .Value, so a null flag throws InvalidOperationException. The list
        /// follows the order of the if blocks, not the IDs: with only NormalTimeVis and Time15Vis
        /// true it holds ID 1 "Normal Time" (ActualDuration) and then ID 7 "1.5x Time" (Time1_5).
        /// </summary>
        public async Task<bool> buildTimeSheetPivot()
        {
            timeSheetRefs.Clear();

            if (companies_TimeChargeVis.NormalTimeVis.Value)
            {
                MiniTimesheetRef tr = new MiniTimesheetRef();
                tr.ID = 1;
                tr.Text = "Normal Time";
                tr.Ref = "ActualDuration";
                timeSheetRefs.Add(tr);
            }
            if (companies_TimeChargeVis.OvertimeVis.Value)
            {
                MiniTimesheetRef tr = new MiniTimesheetRef();
                tr.ID = 2;
                tr.Text = "Overtime";
                tr.Ref = "Overtime";
                timeSheetRefs.Add(tr);
            }
            if (companies_TimeChargeVis.DoubleTimeVis.Value)
            {
                MiniTimesheetRef tr = new MiniTimesheetRef();
                tr.ID = 3;
                tr.Text = "Double Time";
                tr.Ref = "DoubleTime";
                timeSheetRefs.Add(tr);
            }
            if (companies_TimeChargeVis.TravelTimeVis.Value)
            {
                MiniTimesheetRef tr = new MiniTimesheetRef();
                tr.ID = 4;
                tr.Text = "Travel Time";
                tr.Ref = "TravelTime";
                timeSheetRefs.Add(tr);
            }
            if (companies_TimeChargeVis.BreakTimeVis.Value)
            {
                MiniTimesheetRef tr = new MiniTimesheetRef();
                tr.ID = 5;
                tr.Text = "Break Time";
                tr.Ref = "BreakTime";
                timeSheetRefs.Add(tr);
            }
            // Idle Time takes ID 8 and the Time1_75 ref, and it is added before the IDs 6 and 7
            // entries below, so ID order and list order differ from here on.
            if (companies_TimeChargeVis.IdleTimeVis.Value)
            {
                MiniTimesheetRef tr = new MiniTimesheetRef();
                tr.ID = 8;
                tr.Text = "Idle Time";
                tr.Ref = "Time1_75";
                timeSheetRefs.Add(tr);
            }
            if (companies_TimeChargeVis.Time125Vis.Value)
            {

                MiniTimesheetRef tr = new MiniTimesheetRef();

                tr.ID = 6;
                tr.Text = "1.25x Time";
                tr.Ref = "Time1_25";
                timeSheetRefs.Add(tr);

            }
            if (companies_TimeChargeVis.Time15Vis.Value)
            {

                MiniTimesheetRef tr = new MiniTimesheetRef();

                tr.ID = 7;
                tr.Text = "1.5x Time";
                tr.Ref = "Time1_5";
                timeSheetRefs.Add(tr);

            }
            if (companies_TimeChargeVis.Time2Vis.Value)
            {

                MiniTimesheetRef tr = new MiniTimesheetRef();

                tr.ID = 9;
                tr.Text = "2.0x Time";
                tr.Ref = "Time2_0";
                timeSheetRefs.Add(tr);

            }
            if (companies_TimeChargeVis.Time225Vis.Value)
            {

                MiniTimesheetRef tr = new MiniTimesheetRef();

                tr.ID = 10;
                tr.Text = "2.25x Time";
                tr.Ref = "Time2_25";
                timeSheetRefs.Add(tr);

            }
            if (companies_TimeChargeVis.time25Vis.Value)
            {

                MiniTimesheetRef tr = new MiniTimesheetRef();

                tr.ID = 11;
                tr.Text = "2.5x Time";
                tr.Ref = "Time2_5";
                timeSheetRefs.Add(tr);

            }

            return true;
        }
        public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Refreshes the dropdown sources before PageData is switched, then re-renders so the form
        /// shows the new record.
        /// </summary>
        public async Task<bool> setDataSources(Users_Activities_Items_Types_Mapping selectedContacts)
        {

            await setDropdownSources();
            PageData = selectedContacts;

            StateHasChanged();
            return true;
        }


        private string target { get; set; } = "#containerSpin";

        public string defVal = "";
        public string nameOfString = "";
        #endregion pagedata
        public async Task<bool> setDropdownSources()
        {


            return true;
        }

        public bool isLookingUp = false;
        public bool CanRenderDetails = false;
        /// <summary>
        /// Flips isVisEx on every change, whatever the checked value. The parent is told about the
        /// new checked state and this panel's PanelGUID only when Checked is non-null.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;

            if (args.Checked != null)
            {
                expanderChanged((bool)args.Checked, PanelGUID);
            }
            StateHasChanged();
        }

        /// <summary>
        /// All loading happens once, on the first render: the object reference is created, the
        /// expander state is copied from isVisExp, the token is set, and the visibility flags are
        /// fetched. The pivot list is then built from those flags. If the fetch yields null,
        /// buildTimeSheetPivot throws on its first flag.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                // Clears the parent-supplied ExpanderChangedd flag locally, once per component
                // instance.
                if (ExpanderChangedd == true)
                {
                    ExpanderChangedd = false;
                }
                await httpService.setToken();

                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                companies_TimeChargeVis = await _httpClient.GetFromJsonAsync<Companies_TimeChargeVis>("/GetTimeChargeVis", options);

                await buildTimeSheetPivot();
                await loadActionList();

                // notloaded turns false 1500 ms after loading completes, and StateHasChanged makes
                // the markup re-render with the loaded state.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        private async void tsTypeChange(ChangeEventArgs<string, mibetix.shared.ModelsEx.MiniTimesheetRef> args)
        {
        }

        public async void setFocused(bool args)
        {
        }


        #region cleanup
        /// <summary>
        /// Releases only the object reference and leaves the lists untouched, unlike Dispose and
        /// DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Does the same work as Dispose: empties the three lists and releases the object
        /// reference. The null check skips the release when the component was disposed before its
        /// first render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            HierarchyDefs.Clear();
            timeSheetRefs.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            HierarchyDefs.Clear();
            timeSheetRefs.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion cleanup
        /// <summary>
        /// True from construction until the delayed step at the end of the first
        /// OnAfterRenderAsync.
        /// </summary>
        public bool notloaded { get; set; } = true;
        /// <summary>
        /// Pairs a nullable hierarchy definition ID with a display name; nothing else in the class
        /// uses it.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
    }
}
