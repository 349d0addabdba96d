/*
 * A Blazor page component that clones a set of activity items, either jobs or quotes, by posting
 * each one to a server endpoint. A caller passes the items to openDialog, which shows the dialog.
 * The user sets the clone toggles and presses OK, which opens a confirmation, and diagClosedAlert
 * handles the answer. On a yes, that method copies the toggles into one shared settings object,
 * posts the items one after another and, once every post succeeds, hides the spinner and the
 * dialog and reports true through dialogClosed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Lists;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx;
using DateTimeProvider = mibetix.shared.ModelsCore.DateTimeProvider;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Buttons;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    [Route("/Work/JobsPages/JobsClone")]
    public partial class JobsClone : ComponentBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<JobsClone>? ObjectReference;

        private string target { get; set; } = "#containerTT";
        public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };
        /// <summary>
        /// One instance is reused across runs and shared by every request body in a run. Each run
        /// overwrites all of its flags before the first post.
        /// </summary>
        private CloneJobQuoteSettings cloneJobSettings = new();
        private AlertDialog AlertDialogs = default!;
        private SfSpinner SpinnerObj = default!;
        public string Xvalue = "center";
        public string Yvalue = "center";
        SfDialog DialogObj = default!;
        bool isCloning;
        private ConfirmDialog largeDialog = default!;

        [Inject] private HttpService httpService { set; get; }

        [Inject]
        private HttpClient _httpClient { set; get; }
        private List<Activities_Items> selectedContacts
        {
            get;
            set;
        }
        [Parameter]
        public Action<bool>? dialogClosed { get; set; }
        /// <summary>
        /// The list reference is stored, not copied, so Dispose and DisposeAsync later clear this
        /// same list object that the caller handed in.
        /// </summary>
        public async void openDialog(List<Activities_Items> _selectedContacts)
        {
            selectedContacts = _selectedContacts;
            await DialogObj.ShowAsync();
        }

        public bool Checked { get; set; } = true;
        /// <summary>
        /// The value is a bool, so its text is one token such as "True". Only Xvalue changes, and
        /// Yvalue keeps its earlier value.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            var position = arg.Value.ToString().Split(' ');
            Xvalue = position[0];
            if (position.Length > 1)
            {
                Yvalue = position[1];
            }
            StateHasChanged();
        }

        /// <summary>
        /// Copied to CreateNewProject when a clone run starts.
        /// </summary>
        public bool createNewProject { get; set; } = false;

        /// <summary>
        /// These defaults set the dialog's starting choices. Some map to differently named
        /// settings: cloneJobStatus to CloneUserStatus, cloneWork to CloneDetails, and
        /// clonefutherWork to CloneFWItems.
        /// </summary>
        public bool cloneJobType { get; set; } = true;
        public bool cloneJobStatus { get; set; } = false;
        public bool cloneOrderNumber { get; set; } = false;
        public bool cloneSkillset { get; set; } = false;
        public bool cloneChargability { get; set; } = true;
        public bool cloneTimeUserAss { get; set; } = true;
        public bool cloneOtherUsers { get; set; } = true;
        public bool cloneWork { get; set; } = true;
        public bool cloneAsset { get; set; } = true;
        public bool clonePartsCharge { get; set; } = true;
        public bool clonefutherWork { get; set; } = true;
        public bool cloneTimesheets { get; set; } = false;

        [Inject] public PermissionsMethodsClient permissionsMethods { get; set; }
        /// <summary>
        /// ConfirmDialog calls this with true for Ok and false for Cancel; only Ok clones. isCloning
        /// stops a second confirmation from starting another run while the first loop is still posting.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            if (args && !isCloning)
            {
                isCloning = true;
                await SpinnerObj.ShowAsync();
                cloneJobSettings.CreateNewProject = createNewProject;
                cloneJobSettings.CloneJobType = cloneJobType;
                cloneJobSettings.CloneUserStatus = cloneJobStatus;
                cloneJobSettings.CloneOrderNumber = cloneOrderNumber;
                cloneJobSettings.CloneSkillset = cloneSkillset;
                cloneJobSettings.CloneChargeability = cloneChargability;
                cloneJobSettings.CloneTimeAssignment = cloneTimeUserAss;
                cloneJobSettings.CloneOtherUsers = cloneOtherUsers;
                cloneJobSettings.CloneDetails = cloneWork;
                cloneJobSettings.CloneAssets = cloneAsset;
                cloneJobSettings.ClonePartsCharges = clonePartsCharge;
                cloneJobSettings.CloneFWItems = clonefutherWork;
                cloneJobSettings.CloneTimesheetItems = cloneTimesheets;
                var dateTimeNow = DateTimeProvider.Now;
                ObservableCollection<JobSDEntity> clonedJobs = new ObservableCollection<JobSDEntity>();
                foreach (var item in selectedContacts)
                {
                    // Null entries are skipped without error and do not stop the run.
                    if (item != null)
                    {
                        // A null IsQuote is sent as false.
                        bool isQ = false;
                        if (item.IsQuote != null)
                        {
                            isQ = (bool)item.IsQuote;
                        }
                        // Each request carries the same settings object, the item itself, its
                        // activity and assigned user, the client and customer navigations read
                        // from the activity, and the four fault ids.
                        createJobCloneData argsss = new createJobCloneData()
                        {
                            clonejsettings = cloneJobSettings,
                            isQuote = isQ,
                            act = item.Activity,
                            assignedUser = item.AssignedUser,
                            actitem = item,
                            summary = item.ActivityItemName,
                            details = item.ActivityItemDetails,
                            acttypes = item.ActivityItemType,
                            cust = item.Activity.ClientCrefNavigation,
                            cust2 = item.Activity.CustomerCrefNavigation,
                            fc = item.Fault1ID,
                            fc2 = item.Fault2ID,
                            fc3 = item.Fault3ID,
                            fc4 = item.Fault4ID
                        };
                        // The token is set again before every post, not once per run.
                        await httpService.setToken();
                        CancellationToken cancellationToken = default(CancellationToken);
                        // Preserve writes $id/$ref metadata, so a graph where the item, its
                        // activity and their navigations refer to each other can serialize. The
                        // same options are used to read the reply.
                        var serializeOptions = new System.Text.Json.JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        try
                        {
                            // The await inside the loop makes posts strictly sequential. With
                            // three items, the second request is sent only after the first reply
                            // has been read.
                            var response = await _httpClient.PostAsJsonAsync("/CreateJobClone", argsss, serializeOptions, cancellationToken);
                            // A non-success status throws here and goes to the catch. Because
                            // reading the body is also inside the try, an unreadable reply ends
                            // the run the same way.
                            response.EnsureSuccessStatusCode();
                            var _newItem = await response.Content.ReadFromJsonAsync<Activities_Items>(serializeOptions);
                        }
                        catch (Exception)
                        {
                            // A failed request stops the run and leaves the dialog open.
                            await SpinnerObj.HideAsync();
                            // Items posted before the failure stay cloned, since nothing here
                            // reverses them. Clearing the flag lets the user confirm again.
                            isCloning = false;
                            StateHasChanged();
                            return;
                        }
                    }
                }
                await SpinnerObj.HideAsync();
                await DialogObj.HideAsync();
                isCloning = false;
                // This is reached only after every non-null item has posted successfully.
                dialogClosed(true);
            }
            // Runs for a No answer, for a Yes while a run is already in progress, and after a
            // finished run.
            StateHasChanged();
        }

        private async void OnOKClick()
        {
            // This only asks for confirmation. Cloning starts when the answer comes back.
            largeDialog.openDialog("Confirm Clone", "Are you sure you want to clone selected jobs?");
        }

        private void OnCancelClick()
        {
            // The hide is not awaited, and the stored items remain set for a later openDialog
            // call.
            _ = DialogObj.HideAsync();
        }
        [CascadingParameter]
        private Task<AuthenticationState>? authenticationStateTask { set; get; }

        protected override async Task OnInitializedAsync()
        {

        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created only on the first render, so later renders do not replace it. It is
                // released by the dispose methods.
                ObjectReference = DotNetObjectReference.Create(this);

            }
        }

        public async void DisposeOld()
        {

            if (ObjectReference != null)
            { ObjectReference?.Dispose(); }
        }

        /// <summary>
        /// This does the same cleanup as Dispose, so the component ends in the same state whichever
        /// one the framework calls.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // Clearing also empties the caller's list, because openDialog kept the caller's list
            // object rather than a copy.
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (ObjectReference != null)
            { ObjectReference?.Dispose(); }
        }
        public async void Dispose()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (ObjectReference != null)
            { ObjectReference?.Dispose(); }
        }
    }

}
