/*
 * Shows and saves the spare custom fields of a job record (`Activities_Items`): text, date, time,
 * numeric, dropdown and checkbox values, rendered in code through `BuildRenderTree`.
 * `setDataForPage` and `setDataSources` fetch the record by ID and call `setDropDowns`.
 * `setDropDowns` fetches every spare dropdown option, splits it into four per-dropdown lists and
 * copies each into a second list that the dropdown field is bound to. Submitting the form PUTs
 * `PageData` to `/UpdateJob`, and a false or failed reply shows an error toast. When the cascaded
 * editing flag is set, each field is swapped for a rename control (admins only) and a
 * tab-visibility checkbox appears. The form itself stays hidden behind a skeleton until 1.5
 * seconds after the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Web;
using mibetix.Administration;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Notifications;
using System.ComponentModel.DataAnnotations;
using Microsoft.Win32;
using MatBlazor;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Linq;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsAuthCore;
using MatBlazor;
using System.Net.Http.Json;
using Microsoft.JSInterop;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Blazored.LocalStorage;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using Syncfusion.Blazor.Buttons;
using mibetix.Global;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    [Route("/Work/JobsPages/JobsSpareFieldsPage")]
    public class JobsSpareFieldsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        public bool Checked { get; set; } = true;
        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// Created on the first render and released by `Dispose`, `DisposeAsync` or `DisposeOld`.
        /// </summary>
        private DotNetObjectReference<JobsSpareFieldsPage>? ObjectReference;
        [Inject] private HttpService httpService { get; set; }
        [Inject] private System.Net.Http.HttpClient _httpClient { get; set; }
        /// <summary>
        /// The rename and regional vocabulary lists are passed through unchanged to every field
        /// input and every rename control built in `BuildSpareField`.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] private List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }
        private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;
        [Parameter]
        public bool isVisExp { get; set; }
        /// <summary>
        /// The cascaded `_isEditing` value lands here and is copied into the private `_isEditing`
        /// property in `OnParametersSetAsync`; rendering reads only the copy.
        /// </summary>
        [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        /// <summary>
        /// While true, the render shows the tab-visibility checkbox, replaces every field with a
        /// rename control (or with nothing for non-admins) and leaves out the Save button and
        /// validation summary.
        /// </summary>
        private bool _isEditing { get; set; }
        /// <summary>
        /// Bound as the `EditForm` model and read directly by every field in `BuildFormContent`. It
        /// starts as an empty object so the first render can read its properties. `setDataSources`
        /// replaces it and `clearDataSource` resets it.
        /// </summary>
        public mibetix.shared.ModelsCore.Activities_Items PageData { get; set; } = new mibetix.shared.ModelsCore.Activities_Items();
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Parameter] public string PanelGUID { get; set; }
        public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();
        [Inject] public IJSRuntime JsRuntime { get; set; }
        private SfDialog DialogObj;
        EditForm mainForm;

        [Parameter] public Action<bool> contactCreated { get; set; }
        public bool firstNameField { get; set; }


        /// <summary>
        /// Although declared as a cascading value, `setDropDowns` overwrites it with the full
        /// option list from the server, and the dispose methods set it to null.
        /// </summary>
        [CascadingParameter(Name = "spareDropDowns")] private IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        [Inject]
        public ILocalStorageService? localStorage { get; set; } = default!;

        private Syncfusion.Blazor.Buttons.SfCheckBox<bool?> expanderCheckbox;

        /// <summary>
        /// Tab visibility state shown by the checkbox. It is copied from `isVisExp` on the first
        /// render and then flipped on each checkbox change.
        /// </summary>
        public bool isVisEx
        {
            get;set;
        }
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Passed to every `RenameFieldGen` as `updatedField`; whatever the argument, it tells the
        /// host through `fieldUpdatedCasc` that a field changed.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        /// <summary>
        /// Builds the attributes spread onto the form's fieldset. Without the `EditJobs` permission
        /// it yields `disabled=true`, and the browser then disables every control inside the
        /// fieldset, the Save button included. With the permission it yields an empty dictionary,
        /// so no attribute is written.
        /// </summary>
        private Dictionary<string, Object> DisableFormFunction()
        {
            Dictionary<string, Object> myString = new Dictionary<string, Object>();
            if (!permMethods.Permission.EditJobs)
            {
                myString.Add("disabled", true);
            }
            return myString;
        }

        /// <summary>
        /// Passed to each field as `blurredPassMS`. It builds a `FieldIdentifier` on `PageData` for
        /// the named property, for example "Spare3", and tells the `EditContext` that the field and
        /// its validation state changed, so the form's validator runs again for that field. A null
        /// name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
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

        public async void diagClosedAlert(bool args) { StateHasChanged(); }
        /// <summary>
        /// Runs only when `EditForm` validates the model after the Save button submits the form; an
        /// invalid model goes to `HandleInValidSubmit` instead.
        /// </summary>
        private async void HandleValidSubmit()
        {         
            // The token is set before every request this component makes, here and in
            // `setDataSources` and `setDropDowns`.
            await httpService.setToken();
            CancellationToken ctk = new CancellationToken();
            // `ReferenceHandler.Preserve` writes `$id` and `$ref` metadata into the request body
            // and resolves such metadata when reading. The same option set is used for the reply.
            JsonSerializerOptions optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // Only the current `PageData` is sent, with no custom-field details.
            updatejobData ct = new updatejobData()
            {
                ai = PageData,
                cfdetails = null
            };
            // A default CancellationToken never cancels, so the request runs until the HttpClient
            // times out. The body is read as a bool only on a success status.
            var newTask = await _httpClient.PutAsJsonAsync<updatejobData>("/UpdateJob", ct, optionsy, ctk);
            var photographData = newTask.IsSuccessStatusCode && await newTask.Content.ReadFromJsonAsync<bool>(options: optionsy).ConfigureAwait(true);
            // The server's boolean reply decides the outcome. An error status or false shows the
            // error toast; a true reply shows nothing.
            if (photographData== false)
            {
                await ToastObjE.ShowAsync();
            }
            Console.WriteLine("OnValidSubmit");
        }
        /// <summary>
        /// Passed to the spare dropdown dialog as `dialogClosed`. After the options for one of the
        /// four types were edited, it reloads all option lists from the server so the dropdowns
        /// show the changes.
        /// </summary>
        public async void diagClosed(bool args)
        {
            
            await setDropDowns(PageData);
            // setDropDowns has already filled each T list with fresh items. Clearing here and
            // rebuilding from the reloaded SpareDropdownListItems leaves each T list holding
            // exactly one copy of the current options before the dropdown rebinds.
            TSpareDropdownListItems1.Clear();
            foreach (var item in SpareDropdownListItems1)
            {
                TSpareDropdownListItems1.Add(new SpareDropdownValuesT
                {
                    Name = item.Name,
                    ParentID = item.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID),
                    Value = item.Value
                });
            }
            // The T lists keep the same instances across reloads, so the dropdown field is told to
            // rebind explicitly rather than relying on a new `DataSource` reference. The same
            // applies to the other three dropdowns below.
            spareDD1.triggerBinding2(TSpareDropdownListItems1);

            TSpareDropdownListItems2.Clear();
            foreach (var item in SpareDropdownListItems2)
            {
                TSpareDropdownListItems2.Add(new SpareDropdownValuesT
                {
                    Name = item.Name,
                    ParentID = item.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID),
                    Value = item.Value
                });
            }
            spareDD2.triggerBinding2(TSpareDropdownListItems2);

            TSpareDropdownListItems3.Clear();
            foreach (var item in SpareDropdownListItems3)
            {
                TSpareDropdownListItems3.Add(new SpareDropdownValuesT
                {
                    Name = item.Name,
                    ParentID = item.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID),
                    Value = item.Value
                });
            }
            spareDD3.triggerBinding2(TSpareDropdownListItems3);

            TSpareDropdownListItems4.Clear();
            foreach (var item in SpareDropdownListItems4)
            {
                TSpareDropdownListItems4.Add(new SpareDropdownValuesT
                {
                    Name = item.Name,
                    ParentID = item.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID),
                    Value = item.Value
                });
            }
            spareDD4.triggerBinding2(TSpareDropdownListItems4);
        }
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Flips `isVisEx` rather than reading the new value from `args`, so the stored state stays
        /// correct only while each change event matches one click. The host is told the new value
        /// only when `args.Checked` is not null, but `fieldUpdatedCasc` is called in either case.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();

        }

        #region blurEvent
        public async void keypressH(KeyboardEventArgs args)
        {
            
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        #endregion


        #region dataInput
        private bool avoidSaveOnEnter = false;
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        [Parameter]
        public long selContact { get; set; }
        public bool isLookingUp = false;
        protected override async Task OnInitializedAsync()
        {
            
        }
        /// <summary>
        /// Adds one menu entry each time it runs; it is called once, on the first render, and
        /// `ActionItems` is cleared on dispose.
        /// </summary>
        private async Task loadActionList()
        {
          
            ActionItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem
            {
                Text = "Copy Company Address"

            });
         
            
        }
        public async void tabSelected() { }
        public async void tabSelectedReload() { }
       
        /// <summary>
        /// Skips the reload when `PageData` already holds the requested record, so asking twice for
        /// the same ID costs no requests. It returns true whether or not a load happened.
        /// </summary>
        public async Task<bool> setDataForPage(long selectedContactsid)
        {
            if (PageData.ActivityItemID != selectedContactsid)
            {
                await setDataSources(selectedContactsid);
            }
            
           
            return true;
        }
        /// <summary>
        /// Copies the cascaded editing flag each time parameters are set, so a change in the host's
        /// edit mode takes effect on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        public bool CanRenderDetails = false;
        /// <summary>
        /// Fetches the record, then the dropdown options, and only then replaces `PageData` and
        /// re-renders. This keeps the fields from showing the new record before its options are
        /// loaded.
        /// </summary>
        public async Task<bool> setDataSources(long selectedContactsid)
        {
            
            await httpService.setToken();
            
            CancellationToken ctk = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // For ID 42 the request is `/GetActivityItemById?id=42`. The default token never
            // cancels, and a non-success status makes `GetFromJsonAsync` throw.
            var selectedContacts = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + selectedContactsid.ToString(), options, ctk);

            // At this point `PageData` still holds the previous record; `setDropDowns` does not
            // depend on the record, so the order is harmless.
            await setDropdownSources();

            PageData = selectedContacts;

            

            StateHasChanged();

           
            return true;
        }

        public async Task<bool> setDropdownSources()
        {
            await setDropDowns(PageData);
            return true;
        }
        /// <summary>
        /// Drops the loaded record; because the new object's ID is compared in `setDataForPage`,
        /// the next call with a real ID reloads from the server.
        /// </summary>
        public void clearDataSource()
        {
            Activities_Items n = new Activities_Items();
            PageData = n;
        }

        public async void setFocused(bool args)
        {
            
            
        }

        /// <summary>
        /// Only the first render does setup. If the host set `ExpanderChangedd`, the flag is
        /// cleared so the load runs once and the record for `selContact` is fetched.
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
                    await setDataForPage(selContact);
                }
                await loadActionList();
                // The 1.5 second wait keeps the skeleton on screen after loading. Setting
                // `notloaded` to false and calling `StateHasChanged` then swaps the skeleton for
                // the form.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// The per-type option lists as received, one per job spare dropdown. They are rebuilt as
        /// new collections on each load and handed to the option-editing dialog by `editSpare1Item`
        /// to `editSpare4Item`.
        /// </summary>
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems2 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems3 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems4 { get; set; }

        /// <summary>
        /// Copies of the options in the shape the dropdown fields bind to. These instances are
        /// created once and only cleared and refilled, so each dropdown keeps the same `DataSource`
        /// object for the life of the component.
        /// </summary>
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems1 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems2 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems3 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems4 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();

        /// <summary>
        /// Loads every spare dropdown option in one request and splits it into the four job spare
        /// groups by `ParentID`. Each group is then copied into its T list with the ID converted to
        /// int, a conversion that throws if the ID doesn't fit in an int.
        /// </summary>
        public async Task setDropDowns(Activities_Items d)
        {
            await httpService.setToken();
            CancellationToken ctk = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            _spareDropDownValues = await _httpClient.GetFromJsonAsync<List<SpareDropdownValues>>("/GetAllSpareDropDownItemsTask", options, ctk);

            // A null reply leaves all eight lists exactly as they were.
            if (_spareDropDownValues != null)
            {
                // An option whose `ParentID` equals the integer value of `JobSpare1` goes only
                // into list 1, and options for other parents go into none of the four lists. The
                // other three filters work the same way with `JobSpare2` to `JobSpare4`.
                SpareDropdownListItems1 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.JobSpare1).ToList<SpareDropdownValues>());
                TSpareDropdownListItems1.Clear();
                foreach (var item in SpareDropdownListItems1)
                {
                    // Each T list is cleared just before its loop, so a reload replaces its items
                    // rather than adding to them.
                    TSpareDropdownListItems1.Add(new SpareDropdownValuesT
                    {
                        Name = item.Name,
                        ParentID = item.ParentID,
                        SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID),
                        Value = item.Value
                    });
                }
                SpareDropdownListItems2 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.JobSpare2).ToList<SpareDropdownValues>());
                TSpareDropdownListItems2.Clear();
                foreach (var item in SpareDropdownListItems2)
                {
                    TSpareDropdownListItems2.Add(new SpareDropdownValuesT
                    {
                        Name = item.Name,
                        ParentID = item.ParentID,
                        SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID),
                        Value = item.Value
                    });
                }
                SpareDropdownListItems3 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.JobSpare3).ToList<SpareDropdownValues>());
                TSpareDropdownListItems3.Clear();
                foreach (var item in SpareDropdownListItems3)
                {
                    TSpareDropdownListItems3.Add(new SpareDropdownValuesT
                    {
                        Name = item.Name,
                        ParentID = item.ParentID,
                        SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID),
                        Value = item.Value
                    });
                }
                SpareDropdownListItems4 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.JobSpare4).ToList<SpareDropdownValues>());
                TSpareDropdownListItems4.Clear();
                foreach (var item in SpareDropdownListItems4)
                {
                    TSpareDropdownListItems4.Add(new SpareDropdownValuesT
                    {
                        Name = item.Name,
                        ParentID = item.ParentID,
                        SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID),
                        Value = item.Value
                    });
                }
            }
        }
        #endregion dataInput

        /// <summary>
        /// Releases only the object reference; the option list and `ActionItems` are left as they
        /// are.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Does the same cleanup as `Dispose`: it drops the option list, empties `ActionItems` and
        /// releases the object reference. All three steps tolerate running a second time.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (_spareDropDownValues != null)
            {
                _spareDropDownValues = null;
            }
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same three steps as `DisposeAsync`, so whichever of the two the framework calls leaves
        /// the component in the same state.
        /// </summary>
        public async void Dispose()
        {
            if (_spareDropDownValues != null)
            {
                _spareDropDownValues = null;
            }
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #region layout
        /// <summary>
        /// Renders, in order: an error toast, an alert dialog, the spare dropdown option dialog,
        /// and a div holding the optional visibility checkbox and then either the skeleton or the
        /// form. A decorative strip and the page style block follow.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Configured as an error toast, with its content set to the "Error Saving" text and
            // the `ToastTopE` class from `PageStyle` giving it an orangered background. It hides
            // after 1500 ms.
            builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toast =>
            {
                toast.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(9);
                toast.AddComponentParameter(10, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(11);
                    animation.AddComponentParameter(12, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(13);
                    animation.AddComponentParameter(14, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toast.CloseComponent();
                toast.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(15);
                toast.AddComponentParameter(16, "X", "Right");
                toast.CloseComponent();
            }));
            // `HandleValidSubmit` shows the toast through this captured reference, so the toast
            // must render before any save can report an error.
            builder.AddComponentReferenceCapture(17, value => ToastObjE = (Syncfusion.Blazor.Notifications.SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(20);
            builder.AddComponentParameter(21, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(22, value => AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)value);
            builder.CloseComponent();

            // The dialog opened by `editSpare1Item` to `editSpare4Item`. Closing it calls
            // `diagClosed`, which reloads the options.
            builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.SpareDDDialog<SpareDropdownValues>>(23);
            builder.AddComponentParameter(24, "dialogClosed", new Action<bool>(diagClosed));
            builder.AddComponentReferenceCapture(25, value => SpareDDDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.SpareDDDialog<SpareDropdownValues>)value);
            builder.CloseComponent();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "id", "targetJobSpareFieldsPage");
            if (_isEditing)
            {
                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "row mt-3 ml-2");
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "col-md");
                builder.OpenComponent<Syncfusion.Blazor.Buttons.SfCheckBox<bool?>>(36);
                builder.AddComponentParameter(37, "Label", "Tab Visibility");
                builder.AddComponentParameter(38, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                // The checkbox is bound one way from `isVisEx`; `exvisCheckChanged` updates that
                // state and re-renders.
                builder.AddComponentParameter(39, "Checked", new bool?(isVisEx));
                builder.AddComponentParameter(40, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(41, value => expanderCheckbox = (Syncfusion.Blazor.Buttons.SfCheckBox<bool?>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            if (notloaded)
            {
                builder.OpenComponent<SkeletonSpare>(42);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<EditForm>(43);
                builder.AddComponentParameter(44, "Model", PageData);
                builder.AddComponentParameter(45, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                builder.AddComponentParameter(46, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                builder.AddComponentParameter(47, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                // The form's `EditContext` is not used in the fragment; `BuildFormContent` reads
                // `PageData` directly, which is the same object passed as `Model`.
                builder.AddComponentParameter(48, "ChildContent", (RenderFragment<EditContext>)(context => form => BuildFormContent(form)));
                builder.AddComponentReferenceCapture(49, value => mainForm = (EditForm)value);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(50, "\n<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
            // The style block is emitted on every render. Its `html` and `body` rules apply to the
            // whole document while this component is shown.
            builder.AddMarkupContent(51, PageStyle);
        }

        /// <summary>
        /// Lays out the fields two per row, except `Spare5`, which sits alone. Every field goes
        /// through `BuildSpareField`, so edit mode and permissions apply to all of them the same
        /// way.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder form)
        {
            form.OpenElement(0, "fieldset");
            // Every input, the dropdowns and the Save button all sit inside this fieldset, so the
            // disabled attribute from `DisableFormFunction` covers them all.
            form.AddMultipleAttributes(1, DisableFormFunction());
            form.OpenComponent<FluentValidator>(2);
            form.CloseComponent();
            form.OpenElement(3, "div");
            form.AddAttribute(4, "class", "container-fluid");

            form.OpenElement(10, "div");
            form.AddAttribute(11, "class", "row mt-3");
            BuildSpareField<TextboxField, string>(form, 12, "Spare1", "CustomTextValue", PageData.Spare1, v => PageData.Spare1 = v);
            BuildSpareField<TextboxField, string>(form, 13, "Spare2", "CustomTextValue", PageData.Spare2, v => PageData.Spare2 = v);
            form.CloseElement();

            form.OpenElement(20, "div");
            form.AddAttribute(21, "class", "row mt-3");
            BuildSpareField<TextboxField, string>(form, 22, "Spare3", "CustomTextValue", PageData.Spare3, v => PageData.Spare3 = v);
            BuildSpareField<TextboxField, string>(form, 23, "Spare4", "CustomTextValue", PageData.Spare4, v => PageData.Spare4 = v);
            form.CloseElement();

            form.OpenElement(30, "div");
            form.AddAttribute(31, "class", "row mt-3");
            BuildSpareField<TextboxField, string>(form, 32, "Spare5", "CustomTextValue", PageData.Spare5, v => PageData.Spare5 = v);
            form.CloseElement();

            form.OpenElement(40, "div");
            form.AddAttribute(41, "class", "row mt-3");
            BuildSpareField<DatePickerField, DateTime?>(form, 42, "SpareDate1", "CustomDateValue", PageData.SpareDate1, v => PageData.SpareDate1 = v);
            BuildSpareField<DatePickerField, DateTime?>(form, 43, "SpareDate2", "CustomDateValue", PageData.SpareDate2, v => PageData.SpareDate2 = v);
            form.CloseElement();

            form.OpenElement(50, "div");
            form.AddAttribute(51, "class", "row mt-3");
            BuildSpareField<TimePickerField, DateTime?>(form, 52, "SpareTime1", "CustomTimeValue", PageData.SpareTime1, v => PageData.SpareTime1 = v);
            BuildSpareField<TimePickerField, DateTime?>(form, 53, "SpareTime2", "CustomTimeValue", PageData.SpareTime2, v => PageData.SpareTime2 = v);
            form.CloseElement();

            form.OpenElement(60, "div");
            form.AddAttribute(61, "class", "row mt-3");
            BuildSpareField<NumericField, long?>(form, 62, "SpareNum1", "CustomNumericValue", PageData.SpareNum1, v => PageData.SpareNum1 = v);
            BuildSpareField<NumericField, long?>(form, 63, "SpareNum2", "CustomNumericValue", PageData.SpareNum2, v => PageData.SpareNum2 = v);
            form.CloseElement();

            form.OpenElement(70, "div");
            form.AddAttribute(71, "class", "row mt-3");
            BuildSpareField<NumericField, long?>(form, 72, "SpareNum3", "CustomNumericValue", PageData.SpareNum3, v => PageData.SpareNum3 = v);
            BuildSpareField<NumericField, long?>(form, 73, "SpareNum4", "CustomNumericValue", PageData.SpareNum4, v => PageData.SpareNum4 = v);
            form.CloseElement();

            form.OpenElement(80, "div");
            form.AddAttribute(81, "class", "row mt-3");
            // Dropdowns also get their bound T list, the matching dialog-opening method and a
            // capture that stores the rendered field into `spareDD1` to `spareDD4` for later
            // rebinding.
            BuildSpareField<DropDownListField<SpareDropdownValuesT>, int?>(form, 82, "SpareDropDown1", "CustomDropDownValue", PageData.SpareDropDown1, v => PageData.SpareDropDown1 = v,
                DropDownParameters(TSpareDropdownListItems1, editSpare1Item, field => spareDD1 = field));
            BuildSpareField<DropDownListField<SpareDropdownValuesT>, int?>(form, 83, "SpareDropDown2", "CustomDropDownValue", PageData.SpareDropDown2, v => PageData.SpareDropDown2 = v,
                DropDownParameters(TSpareDropdownListItems2, editSpare2Item, field => spareDD2 = field));
            form.CloseElement();

            form.OpenElement(90, "div");
            form.AddAttribute(91, "class", "row mt-3");
            BuildSpareField<DropDownListField<SpareDropdownValuesT>, int?>(form, 92, "SpareDropDown3", "CustomDropDownValue", PageData.SpareDropDown3, v => PageData.SpareDropDown3 = v,
                DropDownParameters(TSpareDropdownListItems3, editSpare3Item, field => spareDD3 = field));
            BuildSpareField<DropDownListField<SpareDropdownValuesT>, int?>(form, 93, "SpareDropDown4", "CustomDropDownValue", PageData.SpareDropDown4, v => PageData.SpareDropDown4 = v,
                DropDownParameters(TSpareDropdownListItems4, editSpare4Item, field => spareDD4 = field));
            form.CloseElement();

            form.OpenElement(100, "div");
            form.AddAttribute(101, "class", "row mt-3");
            BuildSpareField<CheckBoxField, bool?>(form, 102, "SpareBool1", "CustomCheckBoxValue", PageData.SpareBool1, v => PageData.SpareBool1 = v);
            BuildSpareField<CheckBoxField, bool?>(form, 103, "SpareBool2", "CustomCheckBoxValue", PageData.SpareBool2, v => PageData.SpareBool2 = v);
            form.CloseElement();

            form.OpenElement(110, "div");
            form.AddAttribute(111, "class", "row mt-3");
            BuildSpareField<CheckBoxField, bool?>(form, 112, "SpareBool3", "CustomCheckBoxValue", PageData.SpareBool3, v => PageData.SpareBool3 = v);
            BuildSpareField<CheckBoxField, bool?>(form, 113, "SpareBool4", "CustomCheckBoxValue", PageData.SpareBool4, v => PageData.SpareBool4 = v);
            form.CloseElement();

            // This closes the container div; the Save area below still sits inside the fieldset,
            // which the last `CloseElement` closes.
            form.CloseElement();
            if (!_isEditing)
            {
                form.OpenElement(120, "div");
                // Android and iOS get a different container class than other platforms; the button
                // markup is the same.
                form.AddAttribute(121, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
                form.AddMarkupContent(122, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
                form.OpenComponent<ValidationSummary>(123);
                form.CloseComponent();
                form.CloseElement();
            }
            form.CloseElement();
        }

        /// <summary>
        /// Renders a spare field input, or its rename control for admins while the layout is being edited.
        /// </summary>
        private void BuildSpareField<TComponent, TValue>(RenderTreeBuilder builder, int sequence, string fieldName, string valueName, TValue value, Action<TValue> setValue, Action<RenderTreeBuilder>? extraParameters = null)
            where TComponent : IComponent
        {
            // The region gives each call its own sequence numbering, so the fixed numbers 0 to 28
            // inside can repeat across the many calls without confusing Blazor's render diffing.
            builder.OpenRegion(sequence);
            // Outside edit mode the input is rendered for everyone; in edit mode admins get a
            // rename control instead, and other users get nothing in this slot.
            if (!_isEditing)
            {
                builder.OpenComponent<TComponent>(0);
                builder.AddComponentParameter(1, "entityType", PageData.GetType());
                builder.AddComponentParameter(2, "Disabled", permMethods.Permission.EditJobs);
                builder.AddComponentParameter(3, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(4, "renameFields", renameFields);
                builder.AddComponentParameter(5, "nameOfString", fieldName);
                builder.AddComponentParameter(6, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(7, "defaultNameOfString", fieldName);
                // The value and its change callback follow the two-way binding naming rule. For
                // `Spare1`, for example, the field gets `CustomTextValue` set to `PageData.Spare1`
                // and `CustomTextValueChanged` set to a callback that writes `PageData.Spare1`.
                // Because the callback is created with this component as receiver, the page
                // re-renders after each write.
                builder.AddComponentParameter(8, valueName, value);
                builder.AddComponentParameter(9, valueName + "Changed", EventCallback.Factory.Create<TValue>(this, setValue));
                // Extra parameters use sequence numbers 10 to 16, after the shared ones and before
                // `CloseComponent`, so they fit inside the same region without clashing.
                extraParameters?.Invoke(builder);
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "col-md");
                builder.OpenComponent<RenameFieldGen>(22);
                builder.AddComponentParameter(23, "updatedField", new Action<bool>(fieldUpdated));
                builder.AddComponentParameter(24, "entityType", PageData.GetType());
                builder.AddComponentParameter(25, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(26, "renameFields", renameFields);
                builder.AddComponentParameter(27, "defaultValue", fieldName);
                builder.AddComponentParameter(28, "nameOfString", fieldName);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseRegion();
        }

        /// <summary>
        /// Returns a deferred step that `BuildSpareField` runs while the dropdown component is
        /// still open, adding the data source, the display and value property names, and the
        /// captured reference.
        /// </summary>
        private Action<RenderTreeBuilder> DropDownParameters(ObservableCollection<SpareDropdownValuesT> items, Action<string> editCalled, Action<DropDownListField<SpareDropdownValuesT>> capture)
        {
            return builder =>
            {
                builder.AddComponentParameter(10, "showClear", true);
                builder.AddComponentParameter(11, "DataSource", items);
                // Options display their `Value` text and store `SpareDropdownValueID`, the int
                // produced in `setDropDowns`, into the bound `SpareDropDown` property.
                builder.AddComponentParameter(12, "itemText", "Value");
                builder.AddComponentParameter(13, "itemValue", "SpareDropdownValueID");
                builder.AddComponentParameter(14, "focussedPassMS", new Action<bool>(setFocused));
                // Called by the dropdown's edit action; the string argument is ignored by
                // `editSpare1Item` to `editSpare4Item`.
                builder.AddComponentParameter(15, "editCalled", editCalled);
                // The capture runs each time the component renders, so the stored field reference
                // follows the live dropdown instance.
                builder.AddComponentReferenceCapture(16, value => capture((DropDownListField<SpareDropdownValuesT>)value));
            };
        }

        /// <summary>
        /// Raw CSS injected as markup at the end of each render.
        /// </summary>
        private const string PageStyle = @"<style>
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

    #container {
        height: 365px;
    }

    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
    }


    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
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
</style>";
        #endregion layout

        /// <summary>
        /// Captured during render and awaited in `HandleValidSubmit` to show the save error.
        /// </summary>
        private Syncfusion.Blazor.Notifications.SfToast ToastObjE;
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        public List<mibetix.shared.ModelsEx.MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();



        /// <summary>
        /// Opens the shared option dialog for one dropdown type with that type's raw option list.
        /// When the dialog closes, `diagClosed` reloads and rebinds all four dropdowns.
        /// </summary>
        public void editSpare1Item(string args) { SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.JobSpare1, SpareDropdownListItems1); }
        public void editSpare2Item(string args) { SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.JobSpare2, SpareDropdownListItems2); }
        public void editSpare3Item(string args) { SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.JobSpare3, SpareDropdownListItems3); }
        public void editSpare4Item(string args) { SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.JobSpare4, SpareDropdownListItems4); }
        private mibetix.UIComponents.Components.GenericControls.Dialogs.SpareDDDialog<SpareDropdownValues> SpareDDDialogs;

        /// <summary>
        /// Filled by the reference captures in `DropDownParameters` once the form with its
        /// dropdowns has rendered; `diagClosed` uses them to rebind after the option lists are
        /// rebuilt.
        /// </summary>
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<SpareDropdownValuesT> spareDD1;
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<SpareDropdownValuesT> spareDD2;
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<SpareDropdownValuesT> spareDD3;
        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<SpareDropdownValuesT> spareDD4;


        public Activities_Items pageDataEntity;
        public ValidationMessage<Activities_Items> valMessage;
        private bool selDD;
        /// <summary>
        /// True until the first-render delay finishes; while true, the skeleton renders in place of
        /// the form.
        /// </summary>
        public bool notloaded { get; set; } = true;
    }
}
