/*
 * Loads one CRM contact's spare fields and lets the user edit them in a Blazor component whose
 * render tree is built by hand instead of from Razor markup. A caller invokes setDataForPage or
 * setDataSources, which first fetch every spare dropdown option and split them into four lists,
 * then fetch the contact and replace PageData. BuildRenderTree wraps PageData in an EditForm, and
 * the Save button sends it back with a PUT. When the cascaded edit flag is set, each field is
 * swapped for an admin-only rename control and a tab-visibility checkbox appears. Closing the
 * dropdown-options dialog refetches the option lists and pushes them into the captured dropdown
 * controls.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameFieldGen = mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen;

namespace mibetix.MelbeVik.Pages.CRM.Contacts.DetailsPages
{
    /// <summary>
    /// Besides this route, the component reads cascading values and Action parameters that only a
    /// hosting parent can supply; fieldUpdatedCasc and expanderChanged are invoked without null
    /// checks, so they must be set before the tab-visibility checkbox or a rename control fires.
    /// </summary>
    [Route("/CRM/Contacts/ContactsSpareFieldsPage")]
    public class ContactsSpareFieldsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render and released in Dispose, DisposeAsync or DisposeOld; it stays
        /// null until the first render completes.
        /// </summary>
        DotNetObjectReference<ContactsSpareFieldsPage> ObjectReference;

        /// <summary>
        /// Every request below awaits httpService.setToken() before using _httpClient, and that
        /// order is kept in each call path.
        /// </summary>
        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        #region Parameters

        /// <summary>
        /// Filled by AddComponentReferenceCapture in BuildRenderTree, so it is null until the
        /// component has rendered once.
        /// </summary>
        private AlertDialog AlertDialogs { get; set; }
        Syncfusion.Blazor.Popups.SfDialog DialogObj;
        SfCheckBox<bool?> expanderCheckbox;
        /// <summary>
        /// The error toast instance captured in BuildRenderTree; HandleValidSubmit shows it when
        /// the server reports that the save failed.
        /// </summary>
        SfToast ToastObjE;

        #endregion
        #region Cascading

        /// <summary>
        /// Passed unchanged to every field editor and rename control, which use it to resolve field
        /// captions.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isVisExp { get; set; }

        #endregion CascadingEnd
        #region Cascading2
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }
        /// <summary>
        /// Cascaded edit-mode flag; OnParametersSetAsync copies it into _isEditing, which rendering
        /// reads.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        bool isEditing { get; set; }

        /// <summary>
        /// Called with the checkbox's new value and PanelGUID so the parent can tell which panel's
        /// visibility changed.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        /// <summary>
        /// The copy of isEditing used by BuildRenderTree, BuildFormContent and AddSpareField,
        /// refreshed every time parameters are set.
        /// </summary>
        bool _isEditing { get; set; }
        #endregion
        #region Inject

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        #endregion
        #region BrowserEvents
        [Parameter]
        public Action<bool> contactCreated { get; set; }

        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Text for the error toast built in BuildRenderTree, shown when /UpdateContact returns
        /// false.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        #endregion
        /// <summary>
        /// The model bound by the EditForm and read by every field; setDataSources and
        /// clearDataSource replace the whole object rather than mutate it.
        /// </summary>
        public Customers_Contacts PageData { get; set; } = new Customers_Contacts();
        public Customers_Contacts pageDataEntity;
        public ValidationMessage<Customers_Contacts> valMessage;

        private bool avoidSaveOnEnter = false;

        public bool isLookingUp = false;
        /// <summary>
        /// Starts as a cascaded value, but setDropDowns overwrites it with the server's full option
        /// list before splitting it per field.
        /// </summary>
        [CascadingParameter(Name = "spareDropDowns")]
        IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Handed to each RenameFieldGen as updatedField; it ignores its argument and always
        /// reports true upward.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }
        /// <summary>
        /// Receives field-blur notifications from the editors; it builds a FieldIdentifier on
        /// PageData from the name it gets, so that name must match a PageData property exactly,
        /// including case.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fid = new FieldIdentifier(PageData, fieldN);
                if (fid.FieldName != null & fid.Model != null)
                {
                    // Marking the field changed lets FluentValidator re-validate just that member,
                    // and the state-change notice makes ValidationSummary and the field messages
                    // refresh.
                    args.NotifyFieldChanged(fid);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        bool selDD = false;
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
        EditForm mainForm;
        /// <summary>
        /// Produces the attributes spread onto the form's fieldset; without EditContacts permission
        /// it adds disabled, which the browser applies to every control inside the fieldset, and
        /// otherwise it returns an empty dictionary so no attribute is written.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            if (permMethods.Permission.EditContacts == false)
            {
                attributes.Add("disabled", true);
            }
            return attributes;
        }
        private async void HandleValidSubmit()
        {
            // Runs only after the EditForm finds PageData valid; the JSON options preserve
            // references, writing $id/$ref metadata so shared or cyclic objects in the contact
            // graph can be serialized, and raise the depth limit to 128.
            await httpService.setToken();

            // Adjust this as required to correctly serialise your object(s)
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // The response body is read as a JSON bool with the same options; false shows the
            // error toast, and true shows nothing.
            bool rser = await (await _httpClient.PutAsJsonAsync("/UpdateContact", PageData, options)).Content.ReadFromJsonAsync<bool>(options);
            if (rser == false)
            {
                await ToastObjE.ShowAsync();
            }
            Console.WriteLine("OnValidSubmit");
        }


        /// <summary>
        /// Wired as the AlertDialog's dialogClosed callback; it only re-renders the page.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                this.avoidSaveOnEnter = true;

            }
        }
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// When true at first render, OnAfterRenderAsync loads selContact and then resets this
        /// flag, so the load happens only once.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; } = false;
        [Parameter]
        public int selContact { get; set; } = 0;
        protected async override Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Menu entries for the action split button; MoreClick matches on their Text.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Called once, on first render, so the list holds a single entry; the text must stay
        /// identical to the string MoreClick compares against.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Copy Company Address" }); ;
        }

        /// <summary>
        /// Overwrites the contact's postal name and geocoded address fields with the billing
        /// address of PageData.Customer, so the contact and its Customer must already be loaded.
        /// </summary>
        private void copyCompanyAddress()
        {
            var company = PageData.Customer;
            PageData.PostalName = company.BillingPostalName;
            PageData.Address1Geocoded = company.BillingAddress1;
            PageData.Address2Geocoded = company.BillingAddress2;
            PageData.Address3Geocoded = company.BillingAddress3;
            PageData.Address4Geocoded = company.BillingAddress4;
            PageData.CityGeocoded = company.BillingCity;
            PageData.StateGeocoded = company.BillingState;
            PageData.ZipCodeGeocoded = company.BillingZipCode;
            PageData.CountryGeocoded = company.BillingCountry;
            StateHasChanged();
        }

        /// <summary>
        /// Dispatches by exact menu text; any item whose text does not match is ignored.
        /// </summary>
        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            if (args.Item.Text == "Copy Company Address")
            {
                this.copyCompanyAddress();

            }
        }
        public async void tabSelected() { }
        public async void tabSelectedReload()
        {

        }
        /// <summary>
        /// Skips the fetch when the requested contact is already shown; for example, if
        /// PageData.ContactID is 42, a call with 42 returns true at once, and a call with 7 loads
        /// contact 7.
        /// </summary>
        public async Task<bool> setDataForPage(int selectedContacts)
        {
            if (PageData.ContactID != selectedContacts)
            {
                await setDataSources(selectedContacts);
            }
            return true;
        }
        /// <summary>
        /// Copying here means a change of the cascaded edit flag takes effect in the render that
        /// follows the parameter update.
        /// </summary>
        protected async override Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Option lists are fetched before the contact, so the dropdowns already have their data
        /// when the new PageData renders.
        /// </summary>
        public async Task<bool> setDataSources(int selectedContactsid)
        {
            await setDropdownSources();

            await httpService.setToken();

            // Adjust this as required to correctly serialise your object(s)
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // For id 42 the request is GET /GetAllContactData?id=42, and the body is read with the
            // reference-preserving options, so the server's $id/$ref metadata is resolved.
            Customers_Contacts data = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData" + "?id=" + selectedContactsid.ToString(), options);


            // Because PageData is the EditForm's Model, a new object makes the form build a fresh
            // EditContext, discarding earlier field and validation state.
            PageData = data;
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Thin wrapper that always returns true once setDropDowns has finished.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setDropDowns(PageData);
            return true;

        }
        /// <summary>
        /// Replaces the model with an empty contact without calling StateHasChanged, so the caller
        /// decides when the page re-renders.
        /// </summary>
        public void clearDataSource()
        {
            Customers_Contacts data = new Customers_Contacts();
            PageData = data;
        }
        /// <summary>
        /// Flips the flag that feeds the checkbox's Checked value on the next render, reports the
        /// checked value to the parent when the event carries one, and always signals a field
        /// update.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged.Invoke(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }

        public bool firstNameField { get; set; }

        public async void setFocused(bool args)
        {
        }
        public bool isVisEx { get; set; }
        /// <summary>
        /// First-render setup: create the interop reference, take the initial visibility from
        /// isVisExp, optionally load the selected contact, build the action menu, and then reveal
        /// the form.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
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
                // For 1.5 seconds notloaded stays true and BuildFormContent shows SkeletonSpare;
                // clearing it and re-rendering swaps in the real fields.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Gates the form body between the skeleton and the fields; the spareDD references are
        /// captured only after it becomes false.
        /// </summary>
        public bool notloaded { get; set; } = true;
        public bool CanRenderDetails = false;
        /// <summary>
        /// Raw option lists for the four spare dropdowns; they stay null until setDropDowns runs
        /// and are what SpareDDDialog edits.
        /// </summary>
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems2 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems3 { get; set; }
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems4 { get; set; }
        /// <summary>
        /// Typed copies with an int ID that the DropDownListField controls bind to; they start
        /// empty so the dropdowns always have a collection to bind.
        /// </summary>
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems1 { get; set; } = new();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems2 { get; set; } = new();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems3 { get; set; } = new();
        public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems4 { get; set; } = new();
        public string defVal = "";
        public string nameOfString = "";

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        /// <summary>
        /// Fetches every spare dropdown option in one request and splits the options by ParentID
        /// into the four contact spare fields; if the response is null, every list keeps its
        /// previous contents.
        /// </summary>
        public async Task setDropDowns(Customers_Contacts d)
        {
            await httpService.setToken();

            // Adjust this as required to correctly serialise your object(s)
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            _spareDropDownValues = await _httpClient.GetFromJsonAsync<List<SpareDropdownValues>>("/GetAllSpareDropDownItemsTask", options);

            if (_spareDropDownValues != null)
            {
                // Only options whose ParentID equals the ContactSpare1 enum value go to field 1;
                // fields 2 to 4 repeat this filter with their own enum values.
                SpareDropdownListItems1 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare1).ToList());
                foreach (var item in SpareDropdownListItems1)
                {
                    // Convert.ToInt32 makes the ID an int that matches the int? stored in
                    // PageData.SpareDropDown1; a null ID becomes 0, and a value that can't be read
                    // as a 32-bit integer throws.
                    TSpareDropdownListItems1.Add(new SpareDropdownValuesT() { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
                }
                SpareDropdownListItems2 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare2).ToList());
                foreach (var item in SpareDropdownListItems2)
                {
                    TSpareDropdownListItems2.Add(new SpareDropdownValuesT() { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
                }
                SpareDropdownListItems3 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare3).ToList());
                foreach (var item in SpareDropdownListItems3)
                {
                    TSpareDropdownListItems3.Add(new SpareDropdownValuesT() { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
                }
                SpareDropdownListItems4 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare4).ToList());
                foreach (var item in SpareDropdownListItems4)
                {
                    TSpareDropdownListItems4.Add(new SpareDropdownValuesT() { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
                }
            }
        }
        // spare dropdowns

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Shared dialog for editing the options of any of the four spare dropdowns; its
        /// dialogClosed callback is diagClosed.
        /// </summary>
        private SpareDDDialog<SpareDropdownValues> SpareDDDialogs { get; set; }

        /// <summary>
        /// The string argument is ignored; the dialog receives the field's enum ID and its current
        /// raw list.
        /// </summary>
        public void editSpare1Item(string args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare1, SpareDropdownListItems1);
        }

        public void editSpare2Item(string args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare2, SpareDropdownListItems2);
        }

        public void editSpare3Item(string args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare3, SpareDropdownListItems3);
        }

        public void editSpare4Item(string args)
        {
            SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.ContactSpare4, SpareDropdownListItems4);
        }

        /// <summary>
        /// Captured in AddSpareDropDownParameters only when the dropdowns are rendered, that is,
        /// outside edit mode after loading has finished.
        /// </summary>
        DropDownListField<SpareDropdownValuesT> spareDD1, spareDD2, spareDD3, spareDD4;

        /// <summary>
        /// After the option dialog closes it refetches all four lists, rebuilds each typed list and
        /// hands it to its dropdown control so the new options appear without reloading the
        /// contact.
        /// </summary>
        public async void diagClosed(bool args)
        {
            await setDropDowns(PageData);

            // setDropDowns has just appended to the typed lists, so clearing and refilling leaves
            // each one holding the current server options exactly once.
            TSpareDropdownListItems1.Clear();
            foreach (var item in SpareDropdownListItems1)
            {
                TSpareDropdownListItems1.Add(new SpareDropdownValuesT() { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }
            // Hands the rebuilt list to the captured dropdown control so it refreshes its items;
            // this step is repeated for each of the four dropdowns.
            spareDD1.triggerBinding2(TSpareDropdownListItems1);
            TSpareDropdownListItems2.Clear();
            foreach (var item in SpareDropdownListItems2)
            {
                TSpareDropdownListItems2.Add(new SpareDropdownValuesT() { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }
            spareDD2.triggerBinding2(TSpareDropdownListItems2);
            TSpareDropdownListItems3.Clear();
            foreach (var item in SpareDropdownListItems3)
            {
                TSpareDropdownListItems3.Add(new SpareDropdownValuesT() { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }
            spareDD3.triggerBinding2(TSpareDropdownListItems3);
            TSpareDropdownListItems4.Clear();
            foreach (var item in SpareDropdownListItems4)
            {
                TSpareDropdownListItems4.Add(new SpareDropdownValuesT() { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }
            spareDD4.triggerBinding2(TSpareDropdownListItems4);
        }

        /// <summary>
        /// Releases the interop reference on its own, without clearing the option or menu lists
        /// that Dispose also clears.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Emitted as raw markup at the end of the tree; since it is a plain style element,
        /// selectors such as html, body and td affect the whole document while this component is
        /// rendered.
        /// </summary>
        private const string PageStyles = @"<style>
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
        /// Sequence numbers are fixed per call site so Blazor's diff can match frames across
        /// renders; conditional branches reuse their own numbers, and form content lives in a
        /// separate fragment with its own numbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nested fragments give the toast fade-in and fade-out animations and place it at the
            // right edge.
            RenderFragment toastAnimations = animations =>
            {
                animations.OpenComponent<ToastShowAnimationSettings>(0);
                animations.AddAttribute(1, "Effect", ToastEffect.FadeIn);
                animations.CloseComponent();
                animations.OpenComponent<ToastHideAnimationSettings>(2);
                animations.AddAttribute(3, "Effect", ToastEffect.FadeOut);
                animations.CloseComponent();
            };
            RenderFragment toastContent = content =>
            {
                content.OpenComponent<ToastAnimationSettings>(0);
                content.AddAttribute(1, "ChildContent", toastAnimations);
                content.CloseComponent();
                content.OpenComponent<ToastPosition>(2);
                content.AddAttribute(3, "X", "Right");
                content.CloseComponent();
            };

            // Error toast, which closes after 1500 ms and has a close button and progress bar.
            builder.OpenComponent<SfToast>(0);
            builder.AddAttribute(1, "Title", "Info");
            builder.AddAttribute(2, "CssClass", "ToastTopE");
            builder.AddAttribute(3, "Timeout", 1500);
            builder.AddAttribute(4, "ShowCloseButton", true);
            builder.AddAttribute(5, "ShowProgressBar", true);
            builder.AddAttribute(6, "Icon", "e-meeting");
            builder.AddAttribute(7, "Content", ToastContentE);
            builder.AddAttribute(8, "ChildContent", toastContent);
            builder.AddComponentReferenceCapture(9, toast => ToastObjE = (SfToast)toast);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(10);
            builder.AddAttribute(11, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(12, dialog => AlertDialogs = (AlertDialog)dialog);
            builder.CloseComponent();

            // The generic SpareDDDialog uses the raw option type, matching the lists passed by the
            // editSpare methods.
            builder.OpenComponent<SpareDDDialog<SpareDropdownValues>>(13);
            builder.AddAttribute(14, "dialogClosed", new Action<bool>(diagClosed));
            builder.AddComponentReferenceCapture(15, dialog => SpareDDDialogs = (SpareDDDialog<SpareDropdownValues>)dialog);
            builder.CloseComponent();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "id", "targetSpareFieldsPage");
            // Only in edit mode does the tab-visibility checkbox appear above the form.
            if (_isEditing)
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "row mt-3 ml-2");
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(22);
                builder.AddAttribute(23, "Label", "Tab Visibility");
                builder.AddAttribute(24, "LabelPosition", LabelPosition.After);
                // The checkbox mirrors isVisEx, which starts from isVisExp on first render and
                // flips in exvisCheckChanged.
                builder.AddAttribute(25, "Checked", (bool?)isVisEx);
                builder.AddAttribute(26, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(27, checkBox => expanderCheckbox = (SfCheckBox<bool?>)checkBox);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The EditContext argument is ignored; the fields read and write PageData directly
            // through their bound callbacks.
            RenderFragment<EditContext> formContent = context => BuildFormContent;
            builder.OpenComponent<EditForm>(28);
            // PageData is the form's model, so validation and the Save submit act on whatever
            // object PageData holds at render time.
            builder.AddAttribute(29, "Model", PageData);
            builder.AddAttribute(30, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddAttribute(31, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            builder.AddAttribute(32, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            builder.AddAttribute(33, "ChildContent", formContent);
            builder.AddComponentReferenceCapture(34, form => mainForm = (EditForm)form);
            builder.CloseComponent();
            builder.CloseElement();

            // A fixed-height spacer div is placed after the form, followed by the page style
            // block.
            builder.AddMarkupContent(35, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            builder.AddMarkupContent(36, PageStyles);
        }

        /// <summary>
        /// Builds the inside of the EditForm: a fieldset that can be disabled, the FluentValidator,
        /// and then either the skeleton or rows of paired spare fields with an optional Save
        /// button.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "fieldset");
            builder.AddMultipleAttributes(1, DisableFormFunction());
            // Attaches FluentValidation to the form's EditContext, so field notifications from
            // setMessageStore and the submit button run its rules.
            builder.OpenComponent<FluentValidator>(2);
            builder.CloseComponent();
            if (notloaded)
            {
                builder.OpenComponent<SkeletonSpare>(3);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "container-fluid");

                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "row mt-3");
                // Each field has its own sequence number because AddSpareField opens a region
                // under it, which lets the inner frames restart at 0 without clashing with other
                // fields.
                AddSpareField<TextboxField>(builder, 12, "Spare1", "Spare1", b => AddBoundValue(b, "CustomTextValue", PageData.Spare1, value => PageData.Spare1 = value));
                AddSpareField<TextboxField>(builder, 13, "Spare2", "Spare2", b => AddBoundValue(b, "CustomTextValue", PageData.Spare2, value => PageData.Spare2 = value));
                builder.CloseElement();

                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "row mt-3");
                AddSpareField<TextboxField>(builder, 22, "Spare3", "Spare3", b => AddBoundValue(b, "CustomTextValue", PageData.Spare3, value => PageData.Spare3 = value));
                AddSpareField<TextboxField>(builder, 23, "Spare4", "Spare4", b => AddBoundValue(b, "CustomTextValue", PageData.Spare4, value => PageData.Spare4 = value));
                builder.CloseElement();

                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "row mt-3");
                AddSpareField<TextboxField>(builder, 32, "Spare5", "Spare5", b => AddBoundValue(b, "CustomTextValue", PageData.Spare5, value => PageData.Spare5 = value));
                AddSpareField<TextboxField>(builder, 33, "Spare6", "Spare6", b => AddBoundValue(b, "CustomTextValue", PageData.Spare6, value => PageData.Spare6 = value));
                builder.CloseElement();

                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "row mt-3");
                // Date, date-time, time, numeric and checkbox fields follow the same pattern,
                // differing only in component type and the name of the bound parameter.
                AddSpareField<DatePickerField>(builder, 42, "SpareDate1", "SpareDate1", b => AddBoundValue(b, "CustomDateValue", PageData.SpareDate1, value => PageData.SpareDate1 = value));
                AddSpareField<DatePickerField>(builder, 43, "SpareDate2", "SpareDate2", b => AddBoundValue(b, "CustomDateValue", PageData.SpareDate2, value => PageData.SpareDate2 = value));
                builder.CloseElement();

                builder.OpenElement(50, "div");
                builder.AddAttribute(51, "class", "row mt-3");
                // The property name uses Datetime while the default caption name uses DateTime;
                // the first must match the PageData member, so the two are kept separate.
                AddSpareField<DateTimePickerField>(builder, 52, "SpareDatetime1", "SpareDateTime1", b => AddBoundValue(b, "CustomDateTimeValue", PageData.SpareDatetime1, value => PageData.SpareDatetime1 = value));
                AddSpareField<DateTimePickerField>(builder, 53, "SpareDatetime2", "SpareDateTime2", b => AddBoundValue(b, "CustomDateTimeValue", PageData.SpareDatetime2, value => PageData.SpareDatetime2 = value));
                builder.CloseElement();

                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "class", "row mt-3");
                AddSpareField<TimePickerField>(builder, 62, "SpareTime1", "SpareTime1", b => AddBoundValue(b, "CustomTimeValue", PageData.SpareTime1, value => PageData.SpareTime1 = value));
                AddSpareField<TimePickerField>(builder, 63, "SpareTime2", "SpareTime2", b => AddBoundValue(b, "CustomTimeValue", PageData.SpareTime2, value => PageData.SpareTime2 = value));
                builder.CloseElement();

                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "row mt-3");
                AddSpareField<NumericField>(builder, 72, "SpareNum1", "SpareNum1", b => AddBoundValue(b, "CustomNumericValue", PageData.SpareNum1, value => PageData.SpareNum1 = value));
                AddSpareField<NumericField>(builder, 73, "SpareNum2", "SpareNum2", b => AddBoundValue(b, "CustomNumericValue", PageData.SpareNum2, value => PageData.SpareNum2 = value));
                builder.CloseElement();

                builder.OpenElement(80, "div");
                builder.AddAttribute(81, "class", "row mt-3");
                AddSpareField<NumericField>(builder, 82, "SpareNum3", "SpareNum3", b => AddBoundValue(b, "CustomNumericValue", PageData.SpareNum3, value => PageData.SpareNum3 = value));
                AddSpareField<NumericField>(builder, 83, "SpareNum4", "SpareNum4", b => AddBoundValue(b, "CustomNumericValue", PageData.SpareNum4, value => PageData.SpareNum4 = value));
                builder.CloseElement();

                builder.OpenElement(90, "div");
                builder.AddAttribute(91, "class", "row mt-3");
                // Dropdown fields bind the typed option list, open the option dialog through
                // editSpareNItem, and capture their control reference into spareDD1 to spareDD4
                // for diagClosed.
                AddSpareField<DropDownListField<SpareDropdownValuesT>>(builder, 92, "SpareDropDown1", "SpareDropDown1", b => AddSpareDropDownParameters(b, TSpareDropdownListItems1, editSpare1Item, PageData.SpareDropDown1, value => PageData.SpareDropDown1 = value, field => spareDD1 = field));
                AddSpareField<DropDownListField<SpareDropdownValuesT>>(builder, 93, "SpareDropDown2", "SpareDropDown2", b => AddSpareDropDownParameters(b, TSpareDropdownListItems2, editSpare2Item, PageData.SpareDropDown2, value => PageData.SpareDropDown2 = value, field => spareDD2 = field));
                builder.CloseElement();

                builder.OpenElement(100, "div");
                builder.AddAttribute(101, "class", "row mt-3");
                AddSpareField<DropDownListField<SpareDropdownValuesT>>(builder, 102, "SpareDropDown3", "SpareDropDown3", b => AddSpareDropDownParameters(b, TSpareDropdownListItems3, editSpare3Item, PageData.SpareDropDown3, value => PageData.SpareDropDown3 = value, field => spareDD3 = field));
                AddSpareField<DropDownListField<SpareDropdownValuesT>>(builder, 103, "SpareDropDown4", "SpareDropDown4", b => AddSpareDropDownParameters(b, TSpareDropdownListItems4, editSpare4Item, PageData.SpareDropDown4, value => PageData.SpareDropDown4 = value, field => spareDD4 = field));
                builder.CloseElement();

                builder.OpenElement(110, "div");
                builder.AddAttribute(111, "class", "row mt-3");
                AddSpareField<CheckBoxField>(builder, 112, "SpareBool1", "SpareBool1", b => AddBoundValue(b, "CustomCheckBoxValue", PageData.SpareBool1, value => PageData.SpareBool1 = value));
                AddSpareField<CheckBoxField>(builder, 113, "SpareBool2", "SpareBool2", b => AddBoundValue(b, "CustomCheckBoxValue", PageData.SpareBool2, value => PageData.SpareBool2 = value));
                builder.CloseElement();

                builder.OpenElement(120, "div");
                builder.AddAttribute(121, "class", "row mt-3");
                AddSpareField<CheckBoxField>(builder, 122, "SpareBool3", "SpareBool3", b => AddBoundValue(b, "CustomCheckBoxValue", PageData.SpareBool3, value => PageData.SpareBool3 = value));
                AddSpareField<CheckBoxField>(builder, 123, "SpareBool4", "SpareBool4", b => AddBoundValue(b, "CustomCheckBoxValue", PageData.SpareBool4, value => PageData.SpareBool4 = value));
                builder.CloseElement();

                builder.CloseElement();

                // Outside edit mode the submit button and validation summary are added; clicking
                // Save makes the EditForm validate and then call HandleValidSubmit or
                // HandleInValidSubmit.
                if (!_isEditing)
                {
                    builder.OpenElement(130, "div");
                    // The container class depends on whether the runtime OS is Android or iOS.
                    builder.AddAttribute(131, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
                    builder.AddMarkupContent(132, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
                    builder.OpenComponent<ValidationSummary>(133);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Outside edit mode it renders the field editor with shared metadata plus the value
        /// parameters supplied by the caller; in edit mode it renders a rename control only for
        /// admins, and non-admins get an empty region.
        /// </summary>
        private void AddSpareField<TComponent>(RenderTreeBuilder builder, int sequence, string fieldName, string defaultName, Action<RenderTreeBuilder> addValueParameters) where TComponent : IComponent
        {
            // The region gives the frames below their own sequence space, so the numbers 0 to 28
            // here and the 8 to 16 in the helpers are unique only within one field.
            builder.OpenRegion(sequence);
            if (!_isEditing)
            {
                builder.OpenComponent<TComponent>(0);
                // The field receives the contact type and its property name, which it needs to
                // resolve captions from renameFields and regionalVocab.
                builder.AddAttribute(1, "entityType", PageData.GetType());
                builder.AddAttribute(2, "regionalVocab", regionalVocab);
                builder.AddAttribute(3, "Disabled", permMethods.Permission.EditContacts);
                builder.AddAttribute(4, "renameFields", renameFields);
                builder.AddAttribute(5, "nameOfString", fieldName);
                builder.AddAttribute(6, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddAttribute(7, "defaultNameOfString", defaultName);
                addValueParameters(builder);
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "col-md");
                // The rename control is keyed by the exact property name for both its default
                // value and its name.
                builder.OpenComponent<RenameFieldGen>(22);
                builder.AddAttribute(23, "updatedField", new Action<bool>(fieldUpdated));
                builder.AddAttribute(24, "entityType", PageData.GetType());
                builder.AddAttribute(25, "regionalVocab", regionalVocab);
                builder.AddAttribute(26, "renameFields", renameFields);
                builder.AddAttribute(27, "defaultValue", fieldName);
                builder.AddAttribute(28, "nameOfString", fieldName);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseRegion();
        }

        /// <summary>
        /// Follows Blazor's two-way binding convention: the value goes in as parameterName, and the
        /// setter is wired as the parameterNameChanged callback; sequences 8 and 9 continue after
        /// AddSpareField's 0 to 7.
        /// </summary>
        private void AddBoundValue<TValue>(RenderTreeBuilder builder, string parameterName, TValue value, Action<TValue> setValue)
        {
            builder.AddAttribute(8, parameterName, value);
            builder.AddAttribute(9, parameterName + "Changed", EventCallback.Factory.Create<TValue>(this, setValue));
        }

        /// <summary>
        /// Adds the dropdown's binding plus its data source, its display and value property names
        /// on SpareDropdownValuesT, its clear button, focus and edit callbacks, and its reference
        /// capture, using sequences 10 to 16 after AddBoundValue's 8 and 9.
        /// </summary>
        private void AddSpareDropDownParameters(RenderTreeBuilder builder, ObservableCollection<SpareDropdownValuesT> dataSource, Action<string> editCalled, int? value, Action<int?> setValue, Action<DropDownListField<SpareDropdownValuesT>> setReference)
        {
            AddBoundValue(builder, "CustomDropDownValue", value, setValue);
            builder.AddAttribute(10, "showClear", true);
            builder.AddAttribute(11, "DataSource", dataSource);
            builder.AddAttribute(12, "itemText", "Value");
            builder.AddAttribute(13, "itemValue", "SpareDropdownValueID");
            builder.AddAttribute(14, "focussedPassMS", new Action<bool>(setFocused));
            builder.AddAttribute(15, "editCalled", editCalled);
            builder.AddComponentReferenceCapture(16, field => setReference((DropDownListField<SpareDropdownValuesT>)field));
        }

        /// <summary>
        /// Drops the option list and menu items and releases the interop reference; Dispose
        /// performs the same steps.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _spareDropDownValues = null;
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            _spareDropDownValues = null;
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
