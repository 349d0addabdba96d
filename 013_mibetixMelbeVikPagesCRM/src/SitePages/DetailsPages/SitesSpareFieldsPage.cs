/*
 * Renders and edits the spare custom fields of a site record held in a Customers model.
 * setDataForPage leads to setDataSources, which loads the dropdown options through
 * setDropdownSources and setDropDowns, then fetches the record from /GetAllCustomerData and
 * replaces PageData. BuildRenderTree shows a skeleton until the first-render sequence in
 * OnAfterRenderAsync clears notloaded, then renders an EditForm whose valid submit PUTs PageData
 * to /UpdateCustomer. When the cascaded editing flag is set, admins see a rename control per field
 * and a tab-visibility checkbox instead of inputs and the Save button. Closing the option-editing
 * dialog re-fetches the options and pushes fresh lists into the captured dropdown components.
 */
#pragma warning disable 1591

namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages
{
    using Accelist.FluentValidation.Blazor;
    using mibetix.shared.ModelsAuthCore;
    using mibetix.shared.ModelsCore;
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    using mibetix.shared.ModelsEx;
    using mibetix.Global;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Http;
    using Microsoft.JSInterop;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Navigations;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.SplitButtons;
    using System;
    using System.Collections.Generic;
    using System.Net.Http.Json;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Threading.Tasks;
    using Syncfusion.Blazor.Popups;
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.Logging;
    using mibetix.UIComponents.Components.GenericControls.Dialogs;
    using System.Threading;
    using Microsoft.AspNetCore.Http.Features;
    using Blazored.LocalStorage;
    using mibetix.UIComponents.Components.GenericControls.TextBox;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using MatBlazor;
    using System.Linq;
    using System.Collections;

    /// <summary>
    /// Routed Blazor component; every field it shows is bound to a property of PageData, and the
    /// rest of its state only selects which controls appear or holds references captured from the
    /// render tree.
    /// </summary>
    [Route("/CRM/SitePages/SitesSpareFieldsPage")]
    public class SitesSpareFieldsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        private string ToastContent = "Succesfully Saved";
        /// <summary>
        /// Content of the error toast, the only toast this component renders; HandleValidSubmit
        /// shows it when a save fails.
        /// </summary>
        private string ToastContentE = "Error Saving";
        /// <summary>
        /// Created on the first render and disposed by Dispose and DisposeAsync; a null check
        /// guards the case where no render ever happened.
        /// </summary>
        private DotNetObjectReference<SitesSpareFieldsPage> ObjectReference;
        [Inject] HttpService httpService { get; set; }
        [Inject] private System.Net.Http.HttpClient _httpClient { get; set; }
        /// <summary>
        /// Both cascaded lists are passed unchanged to every input, dropdown and rename control so
        /// they can resolve labels.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; }
        [Parameter] public bool isVisExp { get; set; } = false;
        [CascadingParameter(Name = "configItems")] controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] string layoutID { get; set; }
        /// <summary>
        /// Raw cascaded editing flag; OnParametersSetAsync copies it into _isEditing, and rendering
        /// only reads that copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; } = false;
        /// <summary>
        /// Called from exvisCheckChanged with the checkbox's new value and PanelGUID, so the parent
        /// can tell which panel changed.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }
        /// <summary>
        /// Local copy of the cascaded editing flag that selects between input controls and rename
        /// controls.
        /// </summary>
        private bool _isEditing { get; set; }
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Identifies this panel to the parent when the visibility checkbox changes.
        /// </summary>
        [Parameter] public string PanelGUID { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter] public Action<bool> contactCreated { get; set; }
        private AlertDialog AlertDialogs;
        private SfDialog DialogObj;
        /// <summary>
        /// Model bound to the EditForm and to every field; setDataSources and clearDataSource
        /// replace the whole instance rather than editing it, and its CustomerID decides whether
        /// setDataForPage reloads.
        /// </summary>
        public Customers PageData { get; set; } = new Customers();
        public Customers pageDataEntity;
        private EditForm? mainForm;
        private SfCheckBox<bool?>? expanderCheckbox;
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        private SfToast ToastObjE;
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        /// <summary>
        /// Although cascaded in, setDropDowns overwrites it with the fetched option list, and the
        /// disposal methods set it to null.
        /// </summary>
        [CascadingParameter(Name = "spareDropDowns")] private IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }
        public ValidationMessage<Customers>? valMessage;
        /// <summary>
        /// True until the first-render sequence finishes; while true a skeleton replaces the form,
        /// so no field or dropdown reference exists yet.
        /// </summary>
        public bool notloaded { get; set; } = true;
        [Inject] public ILocalStorageService localStorage { get; set; }
        bool avoidSaveOnEnter = false;
        public bool firstNameField { get; set; } = false;
        public bool Checked { get; set; } = true;
        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// Captured from the render tree; the editSpareNItem handlers open it, and closing it runs
        /// diagClosed.
        /// </summary>
        private SpareDDDialog<SpareDropdownValues> SpareDDDialogs;
        public bool isLookingUp = false;
        /// <summary>
        /// Raw options for each of the four slots, filtered by ParentID in setDropDowns; they stay
        /// null until a fetch returns a list, and they are what the dialog receives for editing.
        /// </summary>
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems2 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems3 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems4 { get; set; }
        /// <summary>
        /// Converted copies bound as DataSource to the four dropdowns; they are created empty so
        /// the first render has a list, and they are cleared and refilled in place so bound
        /// components keep the same instance.
        /// </summary>
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems1 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems2 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems3 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems4 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
        /// <summary>
        /// Set by reference capture only when the form renders in non-editing mode; diagClosed uses
        /// them to push refreshed options.
        /// </summary>
        private DropDownListField<SpareDropdownValuesT> spareDD1;
        private DropDownListField<SpareDropdownValuesT> spareDD2;
        private DropDownListField<SpareDropdownValuesT> spareDD3;
        private DropDownListField<SpareDropdownValuesT> spareDD4;
        /// <summary>
        /// Re-renders after a checkbox change; the argument is not read.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Builds the attribute set spread onto the form's fieldset: empty when the user has the
        /// EditSites permission, otherwise a single disabled=true entry. For example, a user
        /// without EditSites gets {"disabled": true}, so the browser disables every native control
        /// inside the fieldset.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> keyValuePairs = new();
            if (!permMethods.Permission.EditSites)
                keyValuePairs.Add("disabled", true);
            return keyValuePairs;
        }
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Passed to each rename control as updatedField; whatever value arrives, it reports true
        /// to the parent through fieldUpdatedCasc.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }
        /// <summary>
        /// Passed to fields as blurredPassMS. It builds a FieldIdentifier for the named property on
        /// the current PageData and tells the EditContext that field changed, then asks validators
        /// to refresh, so FluentValidation messages update on blur. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {


                var fieldIdentifier = new FieldIdentifier(PageData, fieldN);
                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(in fieldIdentifier);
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

        /// <summary>
        /// Runs after EditForm validation succeeds. It refreshes the auth token, PUTs the whole
        /// PageData as JSON and shows the error toast on failure. Wrapped as a plain Action in
        /// BuildRenderTree, it is not awaited by the form, so the submit handler returns before the
        /// request completes.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();

            var cts = new CancellationToken();
            // ReferenceHandler.Preserve writes $id/$ref metadata for shared or cyclic objects in
            // the model; the same options read the response back.
            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // The token is set before this call, so the request relies on setToken having
            // finished.
            var httpResponse = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, optionsy, cts);
            // On a success status the response body must be a JSON boolean. An error status or
            // false raises the error toast; success shows nothing.
            bool ss2 = httpResponse.IsSuccessStatusCode && await httpResponse.Content.ReadFromJsonAsync<bool>(optionsy);
            if (!ss2)
            {
                await ToastObjE.ShowAsync();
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
        /// Wired to the form's keypress; only Enter changes state, setting avoidSaveOnEnter.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }


        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }


        [Parameter] public bool ExpanderChangedd { get; set; }
        [Parameter] public int selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Appends one menu item per call, so repeated calls would add duplicates; it is invoked
        /// once, during the first render.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem { Text = "Copy Company Address" } );
        }
        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Loads a record only when the requested id differs from the one shown: requesting 42
        /// while PageData.CustomerID is 42 returns true without any request. It always returns
        /// true.
        /// </summary>
        public async Task<bool> setDataForPage(int selectedContacts)
        {
            if (PageData.CustomerID != selectedContacts)
            {
                await setDataSources(selectedContacts);
            }
            return true;
        }

        /// <summary>
        /// Copies the cascaded editing flag on every parameter update so the next render picks the
        /// matching controls.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Fetches dropdown options first, then refreshes the token and loads the full record for
        /// the given id. The record replaces PageData wholesale, after which the component
        /// re-renders so all fields rebind to the new instance. Always returns true.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {
            await setDropdownSources();
            await httpService.setToken();

            var cts = new CancellationToken();

            var opts = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // The id is appended as the query value c, so id 7 requests /GetAllCustomerData?c=7.
            var contactResult = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + selectedContactsid.ToString(), opts, cts);

            PageData = contactResult;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Loads the four option lists for the current PageData and always returns true.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setDropDowns(PageData);
            return true;
        }

        /// <summary>
        /// Swaps in an empty model; it does not re-render, so the change shows on the next render.
        /// </summary>
        public void clearDataSource()
        {

            Customers lastCont = new Customers();

            PageData = lastCont;
        }
        /// <summary>
        /// Flips isVisEx on each change rather than copying the new value, reports the new value
        /// with PanelGUID only when it is not null, then always signals an update through
        /// fieldUpdatedCasc and re-renders.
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
        public async void setFocused(bool args)
        {
        }

        /// <summary>
        /// Current state of the tab-visibility checkbox, seeded from isVisExp on the first render.
        /// </summary>
        public bool isVisEx { get; set; } = false;
        /// <summary>
        /// On the first render only: creates the .NET object reference, seeds the visibility state,
        /// loads the record if the parent asked for it, builds the action list, then waits 1.5
        /// seconds before clearing notloaded so the form replaces the skeleton. Later renders do
        /// nothing here.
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
                    // Clears the flag before loading so the record load is requested only once.
                    ExpanderChangedd = false;
                    await setDataForPage(selContact);
                }
                await loadActionList();
                // Holds the skeleton on screen for at least 1500 ms after the load steps complete.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        private bool selDD = false;

        public bool CanRenderDetails = false;
        /// <summary>
        /// Each editSpareNItem handler is passed to its dropdown as editCalled and opens the shared
        /// dialog with that slot's enum id and raw option list; the string argument is not read.
        /// </summary>
        public void editSpare1Item(string args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.SiteSpare1, SpareDropdownListItems1);
        }
        public void editSpare2Item(string args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.SiteSpare2, SpareDropdownListItems2);
        }
        public void editSpare3Item(string args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.SiteSpare3, SpareDropdownListItems3);
        }
        public void editSpare4Item(string args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.SiteSpare4, SpareDropdownListItems4);
        }
        /// <summary>
        /// Runs when the option dialog closes: re-fetches every option, rebuilds each converted
        /// list from the new raw list and pushes it into its dropdown through triggerBinding2,
        /// since the dropdown references are captured only while the input form is shown.
        /// </summary>
        public async void diagClosed(bool args)
        {
            await setDropDowns(PageData);

            TSpareDropdownListItems1.Clear();
            foreach (var item in SpareDropdownListItems1)
            {
                // Convert.ToInt32 throws if an id cannot be represented as an int, which would
                // stop the refresh partway through.
                TSpareDropdownListItems1.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }
            spareDD1.triggerBinding2(TSpareDropdownListItems1);

            TSpareDropdownListItems2.Clear();
            foreach (var item in SpareDropdownListItems2)
            {
                TSpareDropdownListItems2.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }
            spareDD2.triggerBinding2(TSpareDropdownListItems2);
            TSpareDropdownListItems3.Clear();
            foreach (var item in SpareDropdownListItems3)
            {
                TSpareDropdownListItems3.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }
            spareDD3.triggerBinding2(TSpareDropdownListItems3);
            TSpareDropdownListItems4.Clear();
            foreach (var item in SpareDropdownListItems4)
            {
                TSpareDropdownListItems4.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }
            spareDD4.triggerBinding2(TSpareDropdownListItems4);
        }
        /// <summary>
        /// Requests every spare option, then splits them by ParentID into the four site slots: an
        /// option whose ParentID equals SiteSpare3 lands in list 3, and options of any other parent
        /// are dropped. Each converted list is cleared and refilled in place. A null response
        /// leaves all eight lists as they were.
        /// </summary>
        public async Task setDropDowns(Customers d)
        {
            await httpService.setToken();
            var cts = new CancellationToken();
            var opts = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // Refreshes the token first; the whole option table is fetched each time, not just the
            // site slots.
            _spareDropDownValues = await _httpClient.GetFromJsonAsync<List<SpareDropdownValues>>("/GetAllSpareDropDownItemsTask", opts, cts);
            if (_spareDropDownValues != null)
            {
                SpareDropdownListItems1 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.SiteSpare1).ToList());
                TSpareDropdownListItems1.Clear();
                foreach (var item in SpareDropdownListItems1)
                {
                    TSpareDropdownListItems1.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
                }
                SpareDropdownListItems2 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.SiteSpare2).ToList());
                TSpareDropdownListItems2.Clear();
                foreach (var item in SpareDropdownListItems2)
                {
                    TSpareDropdownListItems2.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
                }
                SpareDropdownListItems3 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.SiteSpare3).ToList());
                TSpareDropdownListItems3.Clear();
                foreach (var item in SpareDropdownListItems3)
                {
                    TSpareDropdownListItems3.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
                }
                SpareDropdownListItems4 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.SiteSpare4).ToList());
                TSpareDropdownListItems4.Clear();
                foreach (var item in SpareDropdownListItems4)
                {
                    TSpareDropdownListItems4.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
                }
            }
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Emits the error toast, alert dialog and option dialog first, so their references are
        /// captured whatever mode the page is in, then the content div. Literal sequence numbers
        /// let Blazor's diff match elements across renders, so conditional blocks keep distinct
        /// numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            // The toast disappears after 1500 milliseconds.
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toast =>
            {
                toast.OpenComponent<ToastAnimationSettings>(0);
                toast.AddComponentParameter(1, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(0);
                    animation.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(2);
                    animation.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toast.CloseComponent();
                toast.OpenComponent<ToastPosition>(2);
                toast.AddComponentParameter(3, "X", "Right");
                toast.CloseComponent();
            }));
            // HandleValidSubmit needs this captured toast to show the save error.
            builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(10);
            builder.AddComponentParameter(11, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(12, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<SpareDDDialog<SpareDropdownValues>>(13);
            // Closing the option dialog triggers the reload of all dropdown options.
            builder.AddComponentParameter(14, "dialogClosed", new Action<bool>(diagClosed));
            builder.AddComponentReferenceCapture(15, value => SpareDDDialogs = (SpareDDDialog<SpareDropdownValues>)value);
            builder.CloseComponent();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "id", "targetSiteSpareFieldsPage");
            // The tab-visibility checkbox appears only in editing mode.
            if (_isEditing)
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "row mt-3 ml-2");
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(22);
                builder.AddComponentParameter(23, "Label", "Tab Visibility");
                builder.AddComponentParameter(24, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
                // The checkbox is typed as bool?, so the bool state is cast to match.
                builder.AddComponentParameter(25, "Checked", (bool?)isVisEx);
                builder.AddComponentParameter(26, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, new Action<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(exvisCheckChanged)));
                builder.AddComponentReferenceCapture(27, value => expanderCheckbox = (SfCheckBox<bool?>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            // The skeleton shows until OnAfterRenderAsync clears notloaded; only then is the form,
            // and with it every dropdown reference, created.
            if (notloaded)
            {
                builder.OpenComponent<SkeletonSpare>(28);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<EditForm>(29);
                builder.AddComponentParameter(30, "Model", PageData);
                // Both submit handlers are plain Actions, so the EditContext the form passes is
                // discarded.
                builder.AddComponentParameter(31, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
                builder.AddComponentParameter(32, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
                // EditForm passes unmatched attributes such as onkeypress onto its form element,
                // so Enter pressed in any input reaches keypressH.
                builder.AddComponentParameter(33, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
                // The form's EditContext is ignored here; fields reach it through the
                // blurredPassMS callback instead.
                builder.AddComponentParameter(34, "ChildContent", (RenderFragment<EditContext>)(context => form => BuildSpareFieldsForm(form)));
                builder.AddComponentReferenceCapture(35, value => mainForm = (EditForm)value);
                builder.CloseComponent();
            }
            builder.CloseElement();
            // Markup added after the content div on every render, followed by the inline
            // stylesheet.
            builder.AddMarkupContent(36, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            builder.AddMarkupContent(37, SpareFieldsStyle);
        }

        /// <summary>
        /// Lays out ten rows of two slots covering text, date, date-time, time, numeric, dropdown
        /// and checkbox spares. Each slot renders an input outside editing mode, a rename control
        /// in editing mode for admins, and nothing for other users while editing. Each helper call
        /// opens a region at its own sequence number, so the helpers' internal numbering cannot
        /// collide.
        /// </summary>
        private void BuildSpareFieldsForm(RenderTreeBuilder form)
        {
            form.OpenElement(0, "fieldset");
            // Spreads the permission-based disabled attribute onto the fieldset that wraps every
            // field.
            form.AddMultipleAttributes(1, DisableFormFunction());
            // Validates PageData with FluentValidation against the form's EditContext.
            form.OpenComponent<FluentValidator>(2);
            form.CloseComponent();
            form.OpenElement(3, "div");
            form.AddAttribute(4, "class", "container-fluid");

            form.OpenElement(5, "div");
            form.AddAttribute(6, "class", "row mt-3");
            // Every slot below repeats this choice, pairing one sequence number for the input and
            // the next for the rename control.
            if (!_isEditing)
                RenderSpareField<TextboxField, string>(form, 7, "Spare1", "Spare1", "CustomTextValue", PageData.Spare1, v => PageData.Spare1 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 8, "Spare1");
            if (!_isEditing)
                RenderSpareField<TextboxField, string>(form, 9, "Spare2", "Spare2", "CustomTextValue", PageData.Spare2, v => PageData.Spare2 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 10, "Spare2");
            form.CloseElement();

            form.OpenElement(11, "div");
            form.AddAttribute(12, "class", "row mt-3");
            if (!_isEditing)
                RenderSpareField<TextboxField, string>(form, 13, "Spare3", "Spare3", "CustomTextValue", PageData.Spare3, v => PageData.Spare3 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 14, "Spare3");
            if (!_isEditing)
                RenderSpareField<TextboxField, string>(form, 15, "Spare4", "Spare4", "CustomTextValue", PageData.Spare4, v => PageData.Spare4 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 16, "Spare4");
            form.CloseElement();

            form.OpenElement(17, "div");
            form.AddAttribute(18, "class", "row mt-3");
            if (!_isEditing)
                RenderSpareField<TextboxField, string>(form, 19, "Spare5", "Spare5", "CustomTextValue", PageData.Spare5, v => PageData.Spare5 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 20, "Spare5");
            if (!_isEditing)
                RenderSpareField<TextboxField, string>(form, 21, "Spare6", "Spare6", "CustomTextValue", PageData.Spare6, v => PageData.Spare6 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 22, "Spare6");
            form.CloseElement();

            form.OpenElement(23, "div");
            form.AddAttribute(24, "class", "row mt-3");
            if (!_isEditing)
                RenderSpareField<DatePickerField, DateTime?>(form, 25, "SpareDate1", "SpareDate1", "CustomDateValue", PageData.SpareDate1, v => PageData.SpareDate1 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 26, "SpareDate1");
            if (!_isEditing)
                RenderSpareField<DatePickerField, DateTime?>(form, 27, "SpareDate2", "SpareDate2", "CustomDateValue", PageData.SpareDate2, v => PageData.SpareDate2 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 28, "SpareDate2");
            form.CloseElement();

            form.OpenElement(29, "div");
            form.AddAttribute(30, "class", "row mt-3");
            // Date-time slots pass the property name and the default label name as separate
            // arguments; here they differ only in case.
            if (!_isEditing)
                RenderSpareField<DateTimePickerField, DateTime?>(form, 31, "SpareDatetime1", "SpareDateTime1", "CustomDateTimeValue", PageData.SpareDatetime1, v => PageData.SpareDatetime1 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 32, "SpareDatetime1");
            if (!_isEditing)
                RenderSpareField<DateTimePickerField, DateTime?>(form, 33, "SpareDatetime2", "SpareDateTime2", "CustomDateTimeValue", PageData.SpareDatetime2, v => PageData.SpareDatetime2 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 34, "SpareDatetime2");
            form.CloseElement();

            form.OpenElement(35, "div");
            form.AddAttribute(36, "class", "row mt-3");
            if (!_isEditing)
                RenderSpareField<TimePickerField, DateTime?>(form, 37, "SpareTime1", "SpareTime1", "CustomTimeValue", PageData.SpareTime1, v => PageData.SpareTime1 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 38, "SpareTime1");
            if (!_isEditing)
                RenderSpareField<TimePickerField, DateTime?>(form, 39, "SpareTime2", "SpareTime2", "CustomTimeValue", PageData.SpareTime2, v => PageData.SpareTime2 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 40, "SpareTime2");
            form.CloseElement();

            form.OpenElement(41, "div");
            form.AddAttribute(42, "class", "row mt-3");
            if (!_isEditing)
                RenderSpareField<NumericField, long?>(form, 43, "SpareNum1", "SpareNum1", "CustomNumericValue", PageData.SpareNum1, v => PageData.SpareNum1 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 44, "SpareNum1");
            if (!_isEditing)
                RenderSpareField<NumericField, long?>(form, 45, "SpareNum2", "SpareNum2", "CustomNumericValue", PageData.SpareNum2, v => PageData.SpareNum2 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 46, "SpareNum2");
            form.CloseElement();

            form.OpenElement(47, "div");
            form.AddAttribute(48, "class", "row mt-3");
            if (!_isEditing)
                RenderSpareField<NumericField, long?>(form, 49, "SpareNum3", "SpareNum3", "CustomNumericValue", PageData.SpareNum3, v => PageData.SpareNum3 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 50, "SpareNum3");
            if (!_isEditing)
                RenderSpareField<NumericField, long?>(form, 51, "SpareNum4", "SpareNum4", "CustomNumericValue", PageData.SpareNum4, v => PageData.SpareNum4 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 52, "SpareNum4");
            form.CloseElement();

            form.OpenElement(53, "div");
            form.AddAttribute(54, "class", "row mt-3");
            // The captured dropdown reference is stored in spareDD1 so diagClosed can rebind its
            // options later.
            if (!_isEditing)
                RenderSpareDropDown(form, 55, "SpareDropDown1", TSpareDropdownListItems1, editSpare1Item, PageData.SpareDropDown1, v => PageData.SpareDropDown1 = v, reference => spareDD1 = reference);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 56, "SpareDropDown1");
            if (!_isEditing)
                RenderSpareDropDown(form, 57, "SpareDropDown2", TSpareDropdownListItems2, editSpare2Item, PageData.SpareDropDown2, v => PageData.SpareDropDown2 = v, reference => spareDD2 = reference);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 58, "SpareDropDown2");
            form.CloseElement();

            form.OpenElement(59, "div");
            form.AddAttribute(60, "class", "row mt-3");
            if (!_isEditing)
                RenderSpareDropDown(form, 61, "SpareDropDown3", TSpareDropdownListItems3, editSpare3Item, PageData.SpareDropDown3, v => PageData.SpareDropDown3 = v, reference => spareDD3 = reference);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 62, "SpareDropDown3");
            if (!_isEditing)
                RenderSpareDropDown(form, 63, "SpareDropDown4", TSpareDropdownListItems4, editSpare4Item, PageData.SpareDropDown4, v => PageData.SpareDropDown4 = v, reference => spareDD4 = reference);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 64, "SpareDropDown4");
            form.CloseElement();

            form.OpenElement(65, "div");
            form.AddAttribute(66, "class", "row mt-3");
            // Nullable bools, so a checkbox slot can also hold no value.
            if (!_isEditing)
                RenderSpareField<CheckBoxField, bool?>(form, 67, "SpareBool1", "SpareBool1", "CustomCheckBoxValue", PageData.SpareBool1, v => PageData.SpareBool1 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 68, "SpareBool1");
            if (!_isEditing)
                RenderSpareField<CheckBoxField, bool?>(form, 69, "SpareBool2", "SpareBool2", "CustomCheckBoxValue", PageData.SpareBool2, v => PageData.SpareBool2 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 70, "SpareBool2");
            form.CloseElement();

            form.OpenElement(71, "div");
            form.AddAttribute(72, "class", "row mt-3");
            if (!_isEditing)
                RenderSpareField<CheckBoxField, bool?>(form, 73, "SpareBool3", "SpareBool3", "CustomCheckBoxValue", PageData.SpareBool3, v => PageData.SpareBool3 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 74, "SpareBool3");
            if (!_isEditing)
                RenderSpareField<CheckBoxField, bool?>(form, 75, "SpareBool4", "SpareBool4", "CustomCheckBoxValue", PageData.SpareBool4, v => PageData.SpareBool4 = v);
            else if (permMethods.isAdmin())
                RenderRenameField(form, 76, "SpareBool4");
            form.CloseElement();

            // Closes the container div; the fieldset stays open until after the Save area.
            form.CloseElement();
            // The Save area renders only outside editing mode; the submit button triggers
            // validation, which leads to HandleValidSubmit or HandleInValidSubmit.
            if (!_isEditing)
            {
                form.OpenElement(77, "div");
                // Android and iOS builds get a different container class.
                form.AddAttribute(78, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
                form.AddMarkupContent(79, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
                form.OpenComponent<ValidationSummary>(80);
                form.CloseComponent();
                form.CloseElement();
            }
            form.CloseElement();
        }

        /// <summary>
        /// Builds one input of the given component type inside its own region. Parameters are set
        /// by name, so TComponent must declare each one. valueName picks the value parameter and
        /// valueName plus "Changed" its callback: a date slot gets CustomDateValue and
        /// CustomDateValueChanged. When the input raises the change, setValue writes the value into
        /// PageData and the callback re-renders this component.
        /// </summary>
        private void RenderSpareField<TComponent, TValue>(RenderTreeBuilder builder, int sequence, string fieldName, string defaultName, string valueName, TValue value, Action<TValue> setValue) where TComponent : Microsoft.AspNetCore.Components.IComponent
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TComponent>(0);
            builder.AddComponentParameter(1, "entityType", PageData.GetType());
            builder.AddComponentParameter(2, "entityTypeOverride", "Sites");
            builder.AddComponentParameter(3, "regionalVocab", regionalVocab);
            // Passes the EditSites permission value itself as Disabled.
            builder.AddComponentParameter(4, "Disabled", permMethods.Permission.EditSites);
            builder.AddComponentParameter(5, "renameFields", renameFields);
            builder.AddComponentParameter(6, "nameOfString", fieldName);
            builder.AddComponentParameter(7, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(8, "defaultNameOfString", defaultName);
            // The value and its change callback form a two-way binding, with the getter snapshot
            // taken at render time.
            builder.AddComponentParameter(9, valueName, value);
            builder.AddComponentParameter(10, valueName + "Changed", EventCallback.Factory.Create<TValue>(this, setValue));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds one spare dropdown in its own region, bound to the converted option list. It
        /// shows the Value text, keys selections by SpareDropdownValueID, writes the chosen id back
        /// through setValue, and hands the component instance to setReference once rendered.
        /// </summary>
        private void RenderSpareDropDown(RenderTreeBuilder builder, int sequence, string fieldName, ObservableCollection<SpareDropdownValuesT> items, Action<string> editHandler, int? value, Action<int?> setValue, Action<DropDownListField<SpareDropdownValuesT>> setReference)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DropDownListField<SpareDropdownValuesT>>(0);
            builder.AddComponentParameter(1, "entityType", PageData.GetType());
            builder.AddComponentParameter(2, "showClear", true);
            builder.AddComponentParameter(3, "entityTypeOverride", "Sites");
            builder.AddComponentParameter(4, "Disabled", permMethods.Permission.EditSites);
            builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(6, "renameFields", renameFields);
            builder.AddComponentParameter(7, "nameOfString", fieldName);
            builder.AddComponentParameter(8, "DataSource", items);
            builder.AddComponentParameter(9, "itemText", "Value");
            // The selected id is bound to an int? property, which is the type the converted option
            // copies hold.
            builder.AddComponentParameter(10, "itemValue", "SpareDropdownValueID");
            builder.AddComponentParameter(11, "focussedPassMS", new Action<bool>(setFocused));
            builder.AddComponentParameter(12, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(13, "editCalled", editHandler);
            builder.AddComponentParameter(14, "defaultNameOfString", fieldName);
            builder.AddComponentParameter(15, "CustomDropDownValue", value);
            builder.AddComponentParameter(16, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            // The capture casts the rendered component and forwards it, so one helper can fill any
            // of the four reference fields.
            builder.AddComponentReferenceCapture(17, reference => setReference((DropDownListField<SpareDropdownValuesT>)reference));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the rename control for one field inside a column div; the field's own name serves
        /// as both the default and the key, and the entity is overridden as Sites.
        /// </summary>
        private void RenderRenameField(RenderTreeBuilder builder, int sequence, string fieldName)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md");
            builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(2);
            builder.AddComponentParameter(3, "updatedField", new Action<bool>(fieldUpdated));
            builder.AddComponentParameter(4, "entityType", PageData.GetType());
            builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(6, "renameFields", renameFields);
            builder.AddComponentParameter(7, "defaultValue", fieldName);
            builder.AddComponentParameter(8, "nameOfString", fieldName);
            builder.AddComponentParameter(9, "overrideName", "Sites");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Injected raw as markup on every render, so these rules apply page-wide, including the
        /// ToastTopE class used by the error toast.
        /// </summary>
        private const string SpareFieldsStyle = @"<style>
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
</style>";

        /// <summary>
        /// Empties the supplier and action lists, drops the option list and disposes the .NET
        /// object reference if it was created.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            CustomersSuppliers.Clear();
            ActionItems.Clear();
            _spareDropDownValues = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Performs the same cleanup synchronously; the clears and the null assignment can run more
        /// than once without error.
        /// </summary>
        public async void Dispose()
        {
            CustomersSuppliers.Clear();
            ActionItems.Clear();
            _spareDropDownValues = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
