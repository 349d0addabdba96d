/*
 * Routed Blazor page that shows a user's charge-rate profile in a dialog and saves it back to the
 * server. On its first render it fetches the company's time-charge visibility flags and turns each
 * enabled flag into an entry of timeSheetRefs, which feeds the timesheet-type dropdown, then
 * clears notloaded after a pause. A parent calls openDialog with a ProfileData; it replaces
 * PageData when it is a different object, and then the dialog is shown. Submitting a valid form
 * PUTs PageData and shows a success or error toast depending on the boolean reply. Parent
 * callbacks report dialog closing and expander changes, and disposal empties the lists and
 * releases the JS object reference.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq.Expressions;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Blazored.LocalStorage;
using System.Net.Http;

using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Spinner;

using global::Accelist.FluentValidation.Blazor;
using Syncfusion.Blazor.Navigations;
using System.Text.Json;
using Syncfusion.Blazor.SplitButtons;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.Extensions;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    [Route("/Work/UsersPages/UsersChargeRatesDetailsPage")]
    public partial class UsersChargeRatesDetailsPage : IDisposable, IAsyncDisposable
    {




        /// <summary>
        /// Named cascading values are matched by this name, so an ancestor must cascade a value of
        /// this type under exactly "renameFields", or the property stays null.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Seeds isVisEx only once, on the first render, so later changes from the parent do not
        /// reset the local expander toggle.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }



        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }
        /// <summary>
        /// OnParametersSetAsync copies this cascaded value into the private _isEditing each time
        /// parameters are set.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        bool isEditing { get; set; } = false;


        [Parameter]
        public Action<bool> chargeDetailsCreated { get; set; }

        /// <summary>
        /// exvisCheckChanged calls this directly with the new checked value and PanelGUID, so the
        /// parent must supply it before the checkbox is used.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        /// <summary>
        /// Passed back through expanderChanged so the parent can tell which panel's expander
        /// changed.
        /// </summary>
        [Parameter]
        public string PanelGUID { get; set; }




        private bool _isEditing { get; set; } = false;
        private bool _isEnterprise { get; set; } = false;
        private bool _isHierarchy { get; set; } = false;
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        public string sfTypeVal { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Created only on the first render and null before it, which is why Dispose, DisposeAsync
        /// and DisposeOld each check it before disposing.
        /// </summary>
        private DotNetObjectReference<UsersChargeRatesDetailsPage>? ObjectReference;
        [Parameter]
        public Action<bool>? contactCreated { get; set; }


        [Inject]
        public ILocalStorageService localStorage { get; set; }
        private SfDropDownList<string, MiniTimesheetRef> tsTypePicker;


        /// <summary>
        /// diaClose invokes this without a null check, so the parent must set it before the dialog
        /// can close.
        /// </summary>
        [Parameter]
        public Action<bool>? dialogClosed { get; set; }

        public bool firstNameField { get; set; } = false;
        /// <summary>
        /// Local expander state: seeded from isVisExp on the first render and flipped by
        /// exvisCheckChanged.
        /// </summary>
        public bool isVisEx { get; set; } = false;



        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();




        #region Alert Dialog

        private AlertDialog AlertDialogs;

        /// <summary>
        /// Only triggers a re-render; the change argument is not read.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        public bool Checked { get; set; } = true;
        #endregion



        private string target { get; set; } = "#containerSpin";

        private SfSpinner SpinnerObj;

        private NominalsDDDialog<mibetix.shared.ModelsCore.NominalCodes> nominalCodesDialog;



        #region Set Field Events

        /// <summary>
        /// Set by tsTypeChange from PageData's normal labour charge description.
        /// </summary>
        private string TSTempDescItem;
        private decimal? TSTempCostItem;
        private decimal? TSTempPriceItem;

        #endregion




        #region Dialog code

        // Set when the Enter key is pressed inside the form
        bool avoidSaveOnEnter = false;

        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        public ProfileData pageDataEntity;
        public ValidationMessage<ProfileData> valMessage;

        private string textVal { get; set; }

        /// <summary>
        /// Builds a FieldIdentifier for the named property on PageData and notifies the given
        /// EditContext that the field changed, then raises a validation-state change so its
        /// messages refresh. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldContext = new FieldIdentifier(PageData, fieldN);
                if (fieldContext.FieldName != null && fieldContext.Model != null)
                {
                    args.NotifyFieldChanged(fieldContext);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        public bool isLookingUp = false;
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
            dialogClosed.Invoke(true);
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
        /// Clears sfTypeVal and loads ro through setDataForPage before ShowAsync, so the dialog
        /// opens already showing the new data.
        /// </summary>
        public async void openDialog(ProfileData ro)
        {
            sfTypeVal = null;
            await setDataForPage(ro);
            await DialogObj.ShowAsync();


        }


        /// <summary>
        /// ToastObj is shown when a save succeeds and ToastObjE when it fails.
        /// </summary>
        Syncfusion.Blazor.Notifications.SfToast ToastObj;
        Syncfusion.Blazor.Notifications.SfToast ToastObjE;
        public async void setFocused(bool args)
        {

        }
        //Code that fires after user submits the form.
        private async void HandleValidSubmit()
        {

            // Awaited first, so the PUT is only sent after httpService.setToken completes.
            await httpService.setToken();
            CancellationToken cancellationToken = default;
            // Preserve reference handling writes and expects $id/$ref metadata, and property names
            // are matched case-sensitively, so the server's JSON must follow the same conventions.
            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // A bool despite its name; it stays false for a non-success status, a malformed body
            // or a network failure, and each of these leads to the error toast.
            bool responseString = false;
            try
            {
                // Sends PageData to /UpdateUser and expects a JSON boolean in reply; the default
                // token means the request cannot be cancelled from here.
                HttpResponseMessage responseMessage = await _httpClient.PutAsJsonAsync("/UpdateUser", PageData, optionsy, cancellationToken);

                if (responseMessage.IsSuccessStatusCode)
                {
                    responseString = await responseMessage.Content.ReadFromJsonAsync<bool>(options: optionsy);
                }
            }
            catch (JsonException)
            {
                responseString = false;
            }
            catch (HttpRequestException)
            {
                responseString = false;
            }

            // Example: a 200 reply with body true shows ToastObj; a 500 reply, or a 200 with body
            // false, shows ToastObjE.
            if (responseString == false)
            {
                await this.ToastObjE.ShowAsync();
            }
            else
            {
                await this.ToastObj.ShowAsync();

            }
            Console.WriteLine("OnValidSubmit");
        }
        //code that fires when user submits an invalid form
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Only Enter sets avoidSaveOnEnter; other keys leave the flag as it is.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        #endregion

        #region Parameters
        [CascadingParameter]
        Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        #endregion


        [Parameter]
        public int selContact { get; set; } = 0;


        private bool selDD { get; set; }
        private int?[] selectVals { get; set; }




        protected async override Task OnInitializedAsync()
        {

        }

        private async Task loadActionList()
        {

            this.StateHasChanged();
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
        /// Compares by reference. Passing the object already in PageData skips setDataSources and
        /// its re-render, while a different instance, even with equal contents, reloads. Always
        /// returns true.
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
        /// Clears timeSheetRefs, then appends one entry per enabled visibility flag in a fixed
        /// order. Each entry has a fixed ID per time type, a label in Text and a field name in Ref.
        /// Example: with only NormalTimeVis and OvertimeVis true, the list becomes [1 Normal Time,
        /// 2 Overtime]. Each flag is read with .Value, so every flag must be non-null or
        /// InvalidOperationException is thrown.
        /// </summary>
        public async Task<bool> buildTimeSheetPivot()
        {
            timeSheetRefs.Clear();
            if (companies_TimeChargeVis.NormalTimeVis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 1;
                tempRef.Text = "Normal Time";
                tempRef.Ref = "ActualDuration";
                timeSheetRefs.Add(tempRef);
            }

            if (companies_TimeChargeVis.OvertimeVis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 2;
                tempRef.Text = "Overtime";
                tempRef.Ref = "Overtime";
                timeSheetRefs.Add(tempRef);
            }

            if (companies_TimeChargeVis.DoubleTimeVis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 3;
                tempRef.Text = "Double Time";
                tempRef.Ref = "DoubleTime";
                timeSheetRefs.Add(tempRef);
            }


            if (companies_TimeChargeVis.TravelTimeVis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 4;
                tempRef.Text = "Travel Time";
                tempRef.Ref = "TravelTime";
                timeSheetRefs.Add(tempRef);
            }

            if (companies_TimeChargeVis.BreakTimeVis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 5;
                tempRef.Text = "Break Time";
                tempRef.Ref = "BreakTime";
                timeSheetRefs.Add(tempRef);
            }

            // Idle Time (ID 8) is added before the 1.25x entry (ID 6), so the list order differs
            // from ID order.
            if (companies_TimeChargeVis.IdleTimeVis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 8;
                tempRef.Text = "Idle Time";
                tempRef.Ref = "Time1_75";
                timeSheetRefs.Add(tempRef);
            }
            if (companies_TimeChargeVis.Time125Vis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 6;
                tempRef.Text = "1.25x Time";
                tempRef.Ref = "Time1_25";
                timeSheetRefs.Add(tempRef);
            }

            if (companies_TimeChargeVis.Time15Vis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 7;
                tempRef.Text = "1.5x Time";
                tempRef.Ref = "Time1_5";
                timeSheetRefs.Add(tempRef);
            }

            if (companies_TimeChargeVis.Time2Vis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 9;
                tempRef.Text = "2.0x Time";
                tempRef.Ref = "Time2_0";
                timeSheetRefs.Add(tempRef);
            }

            if (companies_TimeChargeVis.Time225Vis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 10;
                tempRef.Text = "2.25x Time";
                tempRef.Ref = "Time2_25";
                timeSheetRefs.Add(tempRef);
            }

            if (companies_TimeChargeVis.time25Vis.Value)
            {
                MiniTimesheetRef tempRef = new MiniTimesheetRef();
                tempRef.ID = 11;
                tempRef.Text = "2.5x Time";
                tempRef.Ref = "Time2_5";
                timeSheetRefs.Add(tempRef);
            }

            return true;
        }

        /// <summary>
        /// Keeps _isEditing in step with the cascaded isEditing every time parameters are set.
        /// </summary>
        protected async override Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// Loads the dropdown sources before swapping in the new PageData, then re-renders so the
        /// form shows it. setDropdownSources returns true without other work.
        /// </summary>
        public async Task<bool> setDataSources(ProfileData selectedContacts)
        {
            await setDropdownSources();
            
            PageData = selectedContacts;
            StateHasChanged();
            return true;
        }


        /// <summary>
        /// Starts as a default object and is replaced on the first render by the server's reply;
        /// buildTimeSheetPivot reads its flags.
        /// </summary>
        Companies_TimeChargeVis companies_TimeChargeVis { get; set; } = new Companies_TimeChargeVis();

        public async Task<bool> setDropdownSources()
        {




            return true;
        }


        /// <summary>
        /// Flips isVisEx whatever the new value is, then forwards the checked value with PanelGUID
        /// only when it is non-null. Example: a checkbox going from false to true toggles isVisEx
        /// and calls expanderChanged(true, PanelGUID).
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            this.StateHasChanged();

        }


        /// <summary>
        /// Starts as an empty ProfileData so the form has a model before openDialog runs.
        /// setDataSources replaces it, HandleValidSubmit sends it, and setMessageStore uses it as
        /// the validation model.
        /// </summary>
        public ProfileData PageData { get; set; } = new ProfileData();





        /// <summary>
        /// All work runs only on the first render. The visibility flags must be fetched before
        /// buildTimeSheetPivot, which reads them. If the fetch throws, the remaining steps are
        /// skipped and notloaded stays true.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                // Resets the parent-supplied flag to false on the first render.
                if (ExpanderChangedd == true)
                {
                    ExpanderChangedd = false;
                }
                await httpService.setToken();
                CancellationToken cancellationToken = default;
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                companies_TimeChargeVis = await _httpClient.GetFromJsonAsync<Companies_TimeChargeVis>("/GetTimeChargeVis", options, cancellationToken);
                await buildTimeSheetPivot();
                await loadActionList();
                // Keeps notloaded true for at least 1.5 seconds after the data and action list are
                // ready.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }


        /// <summary>
        /// Ignores the selected item; it only copies NormalLabourChargeDescription into
        /// TSTempDescItem.
        /// </summary>
        private async void tsTypeChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, MiniTimesheetRef> args)
        {
            TSTempDescItem = PageData.NormalLabourChargeDescription;
        }


        public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();
        /// <summary>
        /// CanRenderDetails becomes true on the first render; notloaded stays true until
        /// first-render loading finishes.
        /// </summary>
        public bool CanRenderDetails;
        public bool notloaded { get; set; } = true;


        /// <summary>
        /// Releases only the object reference and leaves the lists untouched.
        /// </summary>
        public void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Empties HierarchyDefs, timeSheetRefs and ActionItems and disposes the object reference
        /// if one was created.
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

        /// <summary>
        /// Does the same clean-up as DisposeAsync for the synchronous disposal path.
        /// </summary>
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
        /// <summary>
        /// Texts for the success and error toasts.
        /// </summary>
        string ToastContent { get; set; } = "Succesfully Saved";
        string ToastContentE { get; set; } = "Error Saving";

        /// <summary>
        /// Holds a nullable hierarchy definition ID paired with a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }

        public string defVal = "";
        public string nameOfString = "";

        /// <summary>
        /// Each instance of this page has its own list. buildTimeSheetPivot clears and
        /// refills it, and Dispose or DisposeAsync empties it.
        /// </summary>
        public List<MiniTimesheetRef> timeSheetRefs = new List<MiniTimesheetRef>();




    }
}
