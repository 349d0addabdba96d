/*
 * A Blazor component that renders a Syncfusion dropdown for choosing a user, keyed by
 * ProfileDataID, with a team dropdown in the popup header that narrows the list. The selected id
 * is bound both ways through CustomUValue. When that value is set, the component fetches that
 * single user so the dropdown has an item to show. Filter text and team changes post a search
 * through getDComboBoxData and pass the results to the picker with FilterAsync. A shared
 * PreventClose flag, set and cleared by the popup events, keeps the main popup open while the
 * header team list is in use. After the first render, setValues works out the placeholder and the
 * visibility from renameFields and regionalVocab, and from then on OnParametersSet allows a
 * re-render only when the value changes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Web;
using mibetix.shared.Helpers;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.ObjectModel;
using System.Data;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// Implements both IDisposable and IAsyncDisposable. Each disposal path drops the data source
    /// and releases the object reference created after the first render.
    /// </summary>
    public class UsersDropDownListField : ComponentBase, IDisposable, IAsyncDisposable
    {


        [Inject]
        HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Created in OnAfterRenderAsync on the first render and released by Dispose, DisposeAsync
        /// and DisposeOld.
        /// </summary>
        private DotNetObjectReference<UsersDropDownListField> ObjectReference;
        /// <summary>
        /// OnClose reads this flag and cancels the main popup's close while it is true. It is set
        /// when the main popup opens, on a mousedown in the header, when the team popup opens and
        /// when the team changes. It is cleared when the team popup closes, when a user is
        /// selected, and in closePress and ChangeState.
        /// </summary>
        public bool PreventClose = false;
        /// <summary>
        /// Filled by the component reference capture in UserPicker, so it is null until the first
        /// render. Every method that calls popup or spinner methods on it relies on that render
        /// having happened.
        /// </summary>
        private SfDropDownList<int?, MiniUser> genericCustomerPicker;
        private Syncfusion.Blazor.Buttons.SfCheckBox<bool> genericCheckBox;
        public ValidationMessageStore ValidationMessageStore;

        /// <summary>
        /// Passed unchanged as the dropdown's Enabled attribute, so the default of true leaves the
        /// picker usable.
        /// </summary>
        [Parameter]
        public bool Disabled { get; set; } = true;
     
        /// <summary>
        /// Bound as the DataSource of the header team dropdown. setTeams replaces the whole
        /// collection.
        /// </summary>
        public ObservableCollection<Users_Teams> _Teams { get; set; } = new ObservableCollection<Users_Teams>();
       
        private Type models = typeof(MiniUser);
        [Parameter]
        public Type entityType { get; set; }
        [Parameter]
        public List<RenameField> renameFields { get; set; }
        [Parameter]
        public string entityTypeOverride { get; set; }
        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public string nameOfString { get; set; }

        [Parameter]
        public string defaultNameOfString { get; set; }

        [Parameter]
        public object pageData { get; set; }

        /// <summary>
        /// The getter returns a new List copied from DataSourceObs. The setter ignores null and
        /// otherwise wraps the list in a new ObservableCollection, so a parent that later changes
        /// its own list does not change what the picker shows.
        /// </summary>
        [Parameter]
        public List<MiniUser> DataSource
        {
            get
            {
                return DataSourceObs.ToList();
            }
            set
            {
                if (null != value)
                {
                    DataSourceObs = new ObservableCollection<MiniUser>(value);
                }
            }
        }

        [Parameter]
        public string TTContent { get; set; } = "";
        /// <summary>
        /// This is the collection bound to the picker. The DataSource setter replaces it,
        /// LoadSingleUserAsync clears and refills it, and disposal sets it to null.
        /// </summary>
        public ObservableCollection<MiniUser> DataSourceObs { get; set; } = new ObservableCollection<MiniUser>();
        [Parameter]
        public string genericPickerVal { get; set; } = "User";

        /// <summary>
        /// Bound both ways to the header team dropdown. CCFilter sends it as the team id so typed
        /// searches stay inside the chosen team.
        /// </summary>
        public long? selUserTeam { get; set; }

        public string genericTextBoxVis { get; set; }

        /// <summary>
        /// Guard used by getDComboBoxData. A call made while a request is in flight returns null at
        /// once and sends no second request.
        /// </summary>
        private bool isSearching;

        /// <summary>
        /// Returned by ShouldRender. After the first render, OnParametersSet recomputes it on every
        /// parameter update, and LoadSingleUserAsync forces it back to true.
        /// </summary>
        private bool shouldRender = true;

        private int? _value { get; set; }

        /// <summary>
        /// Two-way bound value holding the selected user's ProfileDataID. The picker's ValueChanged
        /// also writes through this setter, so a selection in the UI follows the same path as a
        /// parent update.
        /// </summary>
        [Parameter]
        public int? CustomUValue
        {
            get
            {
                return _value;
            }
            set
            {

                // An equal value returns early, so no load starts and no callback fires. Example:
                // setting 42 while _value is already 42 does nothing.
                if (EqualityComparer<int?>.Default.Equals(value, _value))
                {
                    return;
                }

                // The load is started and not awaited, so _value is updated and the callbacks fire
                // before the server responds. Example: going from null to 42 starts
                // LoadSingleUserAsync(42), sets _value to 42 and raises both callbacks with 42.
                if (value.HasValue)
                {
                    _ = LoadSingleUserAsync(value.Value);
                }

                _value = value;
                CustomUValueChanged.InvokeAsync(value);
                this.ValueChanged.InvokeAsync(value);
            }
        }


        /// <summary>
        /// Fetches one MiniUser by id and replaces the picker's items with a copy of it. This lets
        /// a value set from outside display its name even when the list was never searched.
        /// </summary>
        private async Task LoadSingleUserAsync(int id)
        {
            httpService.setTokenNA();
            // A new CancellationToken() is equal to CancellationToken.None, so this request is
            // never cancelled.
            CancellationToken cancellationToken = new CancellationToken();
            // ReferenceHandler.Preserve lets $id/$ref reference metadata in the response map to
            // shared objects. With case-insensitive matching turned off, JSON property names must
            // match the C# names exactly. getDComboBoxData, setTeams and onValueChange build the
            // same options.
            System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            var response = await _httpClient.GetFromJsonAsync<MiniUser>("/GetUserByIDMini?id=" + id.ToString(), options, cancellationToken);
            // Drops a stale response. Example: the value is set to 5 and then to 7 before the
            // reply for 5 arrives. _value is 7, so the reply for 5 is ignored and only the load
            // for 7 fills the list.
            if (_value != id)
            {
                return;
            }
            // After this branch the collection is empty, so the Count check below holds and
            // exactly one item is added.
            if (DataSourceObs == null)
            {
                DataSourceObs = new ObservableCollection<MiniUser> { };
            }
            else
            {
                DataSourceObs.Clear();
            }
            if (DataSourceObs != null)
            {
                if (DataSourceObs.Count() == 0)
                {
                    // Copies only UserID, ProfileDataID, Fullname and WorkPhone into a new
                    // MiniUser, which are the fields the item template and field settings read.
                    MiniUser tlv2 = new MiniUser();
                    tlv2.UserID = response.UserID;
                    tlv2.ProfileDataID = response.ProfileDataID;
                    tlv2.Fullname = response.Fullname;
                    tlv2.WorkPhone = response.WorkPhone;
                    DataSourceObs.Add(tlv2);
                }
            }
            // Forces the next render to go ahead even if OnParametersSet had switched rendering
            // off for an unchanged value.
            shouldRender = true;
            await InvokeAsync(StateHasChanged);
        }

        private bool FirstRender { get; set; } = false;

        private int? CustomCustDropValuePrev { get; set; }


        /// <summary>
        /// Starts working only after OnAfterRenderAsync sets FirstRender. It then allows a render
        /// only when CustomUValue differs from the last value seen. Example: the previous value is
        /// 3. A parameter update carrying 3 sets shouldRender to false, while one carrying 4 sets
        /// it to true and stores 4. A null value is stored as 0 by GetValueOrDefault.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                this.shouldRender = this.CustomUValue != CustomCustDropValuePrev;
                CustomCustDropValuePrev = this.CustomUValue.GetValueOrDefault();
            }
        }

        protected override bool ShouldRender()
        {
            return this.shouldRender;
        }

        [Parameter] public EventCallback<int?> ValueChanged { get; set; }

        [Parameter]
        public EventCallback<int?> CustomUValueChanged { get; set; }

        [CascadingParameter, Parameter] public FluentValidator fluentValidator { get; set; }


        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();



        protected override async Task OnInitializedAsync()
        {
        }

        [Parameter] public Action<EditContext, string> blurredPassMS { get; set; }


        [Parameter] public Action CValueSelect { get; set; }

        [Parameter] public Action<int> CValueChanged { get; set; }


        private string genericTextBoxBindVal { get; set; }



        /// <summary>
        /// Hides the popup and shows the spinner, runs a search with the filter text, then hides
        /// the spinner and shows the popup again.
        /// </summary>
        private async void searchCombo(FilteringEventArgs args)
        {
            await genericCustomerPicker.HidePopup();
            await genericCustomerPicker.ShowSpinnerAsync();
            var list = await getDComboBoxData(args.Text);
            await genericCustomerPicker.HideSpinnerAsync();
            await genericCustomerPicker.ShowPopup();
        }

        /// <summary>
        /// Searches with an empty string, so the server receives no search text. It then waits 200
        /// ms and re-renders before reopening the popup. searchComboD calls this method.
        /// </summary>
        private async Task searchDD()
        {
            var test = "";
            await genericCustomerPicker.HidePopup();
            await genericCustomerPicker.ShowSpinnerAsync();
            var list = await getDComboBoxData(test);
            await genericCustomerPicker.HideSpinnerAsync();
            await Task.Delay(200);
            StateHasChanged();
            await genericCustomerPicker.ShowPopup();

        }

        /// <summary>
        /// Wired to the team dropdown's OnOpen event. It keeps the main user popup from closing
        /// while the team list is open inside its header.
        /// </summary>
        private async void openedchild()
        {
            PreventClose = true;


        }
        /// <summary>
        /// Wired to mousedown on the header row. Setting the flag before the click moves focus
        /// keeps the main popup open.
        /// </summary>
        private async void testac()
        {
            PreventClose = true;


        }


        private async void closedchild()
        {

        }

        /// <summary>
        /// Handles the picker's Filtering event. PreventDefaultAction stops the built-in filter, so
        /// the server results for the typed text, limited to selUserTeam, become the shown items.
        /// Null filter text sends no request.
        /// </summary>
        private async Task CCFilter(FilteringEventArgs args)
        {
            var value = args.Text;
            args.PreventDefaultAction = true;
            if (value != null)
            {
                var filteredData = await getDComboBoxData(value,selUserTeam);
                await this.genericCustomerPicker.FilterAsync(filteredData);
            }
        }
        /// <summary>
        /// Loads every team and replaces _Teams. If the response is null, the ObservableCollection
        /// constructor throws ArgumentNullException.
        /// </summary>
        public async Task setTeams()
        {

            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            var response = await _httpClient.GetFromJsonAsync<List<Users_Teams>>("/GetUsersTeams", options, cancellationToken);

            _Teams = new ObservableCollection<Users_Teams>(response);
        }
        /// <summary>
        /// Clears the flag before hiding the popup so that OnClose does not cancel this close.
        /// </summary>
        private async void closePress()
        {
            PreventClose = false;
            await genericCustomerPicker.HidePopup();
        }

        /// <summary>
        /// Runs when the header team selection changes. It keeps the main popup open, asks the
        /// server for users in the chosen team, or for all users when the team is cleared, and
        /// hands the list to the picker.
        /// </summary>
        private async void onValueChange(ChangeEventArgs<long?, Users_Teams> args)
        {
            PreventClose = true;
            if (args.Value != null)
            {
                var filteredData = await getDComboBoxData("",args.Value);
                await this.genericCustomerPicker.FilterAsync(filteredData);
            }
            else
            {
                var filteredData = await getDComboBoxData("");
                await this.genericCustomerPicker.FilterAsync(filteredData);
            }
            StateHasChanged();
        }




        /// <summary>
        /// Cancels the main popup's close whenever PreventClose is true. This is what keeps the
        /// list open during header interaction.
        /// </summary>
        public void OnClose(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
        {

            args.Cancel = PreventClose;
        }
		 /// <summary>
		 /// The team popup closing clears the flag, so the next close of the main popup goes
		 /// through.
		 /// </summary>
		 public void OnCloseC(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
        {
            PreventClose = false;
        }

        public void OnOpen()
        {
            PreventClose = true;
        }


        /// <summary>
        /// Typed for a MiniStock dropdown, and it only clears the close guard.
        /// </summary>
        public void ChangeState(ChangeEventArgs<long?, MiniStock> args)
        {
            PreventClose = false;
        }



        /// <summary>
        /// Clears the owner on a ReminderTemp page model and re-renders. Other pageData types are
        /// left unchanged.
        /// </summary>
        private async void clearSel(MouseEventArgs args)
        {
            if (pageData.GetType() == typeof(ReminderTemp))
            {
                (pageData as ReminderTemp).OwnerProfileDataID = null;
            }
            StateHasChanged();
        }



        private readonly Random _random = new Random();

        /// <summary>
        /// Generate a random string composed of the 26 letters in the English alphabet.
        /// </summary>
        /// <param name="size">Length of generated string.</param>
        /// <param name="lowerCase">Return a lower case result if true, else upper case.</param>
        public string RandomString(int size, bool lowerCase = false)
        {
            StringBuilder builder = new StringBuilder(size);

            // Unicode/ASCII Letters are divided into two blocks
            // (Letters 65–90 / 97–122):
            // The first group containing the uppercase letters and
            // the second group containing the lowercase.  

            // char is a single Unicode character  
            char offset = lowerCase ? 'a' : 'A';
            for (int i = 0; i < size; i++)
            {
                // Random.Next excludes its upper bound, so offset + 26 yields exactly the 26
                // letters from 'a' or 'A' through 'z' or 'Z'.
                char @char = (char)_random.Next(offset, offset + 26);
                builder.Append(@char);
            }
            if (lowerCase)
            {
                return builder.ToString().ToLower();
            }
            else
            {
                return builder.ToString();
            }
        }

        private async void searchComboD(MouseEventArgs args)
        {
            await searchDD();
        }


        /// <summary>
        /// Posts the search text and an optional team id and returns the matching users. It returns
        /// null when another search is running, or when the request or deserialization throws.
        /// isSearching is reset on both the success and the failure path, so a failed call does not
        /// block later searches.
        /// </summary>
        private async Task<List<MiniUser>> getDComboBoxData(string argst, long? team=null)
        {
            try
            {
                if (!isSearching)
                {
                    isSearching = true;
                    await httpService.setToken();
                    CancellationToken cancellationToken = new CancellationToken();
                    // HierarchyVal is always sent as null. teamID is null unless the caller passes
                    // a team, which searches across all teams.
                    var serviceData = new getProfileDataSimpleData { searcharg = argst, HierarchyVal = null, teamID=team };
                    System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = ReferenceHandler.Preserve;
                    options.MaxDepth = 128;
                    // The post and the read use the same options, so the Preserve handling and
                    // exact-case names apply to the response too.
                    var response = await (await _httpClient.PostAsJsonAsync("/GetAllCompanyUsersMiniSimpleTask", serviceData, options, cancellationToken)).Content.ReadFromJsonAsync<List<MiniUser>>(options);
                    isSearching = false;
                    return response;
                }
            }
            catch (Exception ex)
            {
                isSearching = false;
                return null;
            }



            return null;

        }


        private async void CCBlur(object args)
        {

        }

        private async void vBluredd()
        {

        }

        /// <summary>
        /// Clears the close guard so the popup can close after a pick, then calls CValueSelect.
        /// There is no null check, so the parent must supply that action.
        /// </summary>
        private async void onValueSelectmu(SelectEventArgs<MiniUser> args)
        {
            PreventClose = false;
            CValueSelect();
        }

        /// <summary>
        /// Handles a change of user. When pageData is a ReminderTemp, a non-null selection fetches
        /// that ProfileData and copies its ProfileDataID into OwnerProfileDataID, and a cleared
        /// selection sets the owner to null. For any other pageData, or null pageData, only the
        /// callbacks below run.
        /// </summary>
        private async void onValueChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, MiniUser> args)
        {
            if (args.Value != null)
            {
                if (pageData != null)
                {
                    if (pageData.GetType() == typeof(ReminderTemp))
                    {
                        await httpService.setToken();
                        CancellationToken cancellationToken = new CancellationToken();
                        System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions();
                        options.PropertyNameCaseInsensitive = false;
                        options.ReferenceHandler = ReferenceHandler.Preserve;
                        options.MaxDepth = 128;
                        // The selected id is posted as the JSON body on its own, not wrapped in an
                        // object.
                        var response = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", (int)args.Value, options, cancellationToken)).Content.ReadFromJsonAsync<ProfileData>(options);
                        (pageData as ReminderTemp).OwnerProfileDataID = response.ProfileDataID;
                    }

                }
            }
            else
            {
                if (pageData != null)
                {
                    if (pageData.GetType() == typeof(ReminderTemp))
                    {
                        (pageData as ReminderTemp).OwnerProfileDataID = null;
                    }

                }

            }
            // CValueChanged is invoked only for a non-null value, and only when the parent gives
            // one. CustomUValueChanged is raised in both cases.
            if (CustomUValue != null)
            {
                CValueChanged?.Invoke((int)(CustomUValue));
            }

            await this.CustomUValueChanged.InvokeAsync(CustomUValue);

        }



        /// <summary>
        /// Hides the user popup without touching PreventClose, so OnClose can still cancel this
        /// close.
        /// </summary>
        public async void closeMan()
        {
            await genericCustomerPicker.HidePopup();
        }
        /// <summary>
        /// Turns a label into display text. Null gives "". Each MergeName is replaced with its
        /// MergeValue only when a ProfileDataID is stored in the app context or session.
        /// Afterwards, all braces are removed if both kinds appear. Example: "{Customer} Owner"
        /// with an entry "{Customer}"→"Client" gives "Client Owner". With no ProfileDataID stored,
        /// brace removal alone gives "Customer Owner".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string filtered = value;
            if (value != null)
            {
                if (value != null)
                {
                    byte[] currentUserRole = new byte[500];
                    // Chooses where the ProfileDataID bytes come from, either the AppContext3
                    // store or the AppContext2 session, depending on AppContext3.isBlazor.
                    if (AppContext3.isBlazor == true)
                    {
                        AppContext3.Current.TryGetValue("ProfileDataID", out currentUserRole);
                    }
                    else
                    {
                        AppContext2.Current.Session.TryGetValue("ProfileDataID", out currentUserRole);
                    }
                    // The stored bytes are decoded as UTF-8. A null array leaves ProfileDataID
                    // null, which skips the vocabulary substitution.
                    string ProfileDataID = currentUserRole == null ? null : System.Convert.ToString(Encoding.UTF8.GetString(currentUserRole));
                    if (ProfileDataID != null)
                    {
                        // Entries are applied in list order, so a later entry can rewrite text
                        // produced by an earlier one. regionalVocab must not be null on this path.
                        foreach (var item in regionalVocab)
                        {
                            filtered = filtered.Replace(item.MergeName, item.MergeValue);
                        }
                    }
                }


                // Removes braces only when both '{' and '}' are present. "a{b" is returned as it
                // is.
                if (filtered.Contains('{') && filtered.Contains('}'))
                {
                    filtered = filtered.Replace("{", "").Replace("}", "");
                }
                return filtered;
            }
            return "";

        }
        /// <summary>
        /// Builds the lookup key from typeOverride, or from tableName when typeOverride is null,
        /// then "-" and the field name. Example: "ReminderTemp" and "Owner" give
        /// "ReminderTemp-Owner". The default text first goes through the regional vocabulary. A
        /// RenameField whose ID matches the key then replaces it with its FieldName. With duplicate
        /// IDs, the first match wins.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {

            string filtered = rfd.value;
            string typeNameCheck = "";
            if (rfd.typeOverride == null)
            {
                typeNameCheck = rfd.tableName;
            }
            else
            {
                typeNameCheck = rfd.typeOverride;
            }

            string _ID = typeNameCheck + "-" + rfd.fieldName;
            var temp = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (temp != null)
            {
                filtered = temp;

            }
            var filteredLro = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (filteredLro != null)
            {
                filtered = filteredLro.FieldName;
            }

            return filtered;
        }

        /// <summary>
        /// Uses the same type-field key as GetRenamedFieldNA. The result is "block" unless a
        /// matching RenameField has IsVisible set to false, which gives "none". BuildRenderTree
        /// uses it as the CSS display value of the wrapper div.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string typeNameCheck = "";
            if (rfd.typeOverride == null)
            {
                typeNameCheck = rfd.tableName;
            }
            else
            {
                typeNameCheck = rfd.typeOverride;
            }

            string _ID = typeNameCheck + "-" + rfd.fieldName;
            bool filteredLro = true;
            var filteredLro2 = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (filteredLro2 != null)
            {
                filteredLro = filteredLro2.IsVisible;
            }

            if (filteredLro == false)
            {
                return "none";
            }
            else
            {
                return "block";
            }
        }


        /// <summary>
        /// Computes the field's visibility and its placeholder label, but only when entityType,
        /// renameFields and regionalVocab are all supplied. Otherwise the placeholder stays "User"
        /// and genericTextBoxVis stays null, which renders as "display:". It returns true on both
        /// paths.
        /// </summary>
        public async Task<bool> setValues()
        {

            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {

                renameFieldData rfd = new renameFieldData { renameFields = this.renameFields, fieldName = nameOfString, entType = entityType, typeOverride = entityTypeOverride, tableName = entityType.Name };
                this.genericTextBoxVis = await GetRenamedFieldDetailVisNA(rfd);
                renameFieldDatas rfn = new renameFieldDatas { value = this.defaultNameOfString, renameFields = this.renameFields, regionalVocab = this.regionalVocab, fieldName = nameOfString, typeName = entityType.Name, typeOverride = entityTypeOverride, tableName = entityType.Name, entType = entityType };
                this.genericPickerVal = await GetRenamedFieldNA(rfn);
            }


            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
        }

        /// <summary>
        /// On the first render only, it computes the labels, creates the object reference and
        /// requests a render so the new label and visibility appear. It sets FirstRender last, so
        /// OnParametersSet does not yet gate this extra render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {



                await this.setValues();


                ObjectReference = DotNetObjectReference.Create(this);

                StateHasChanged();
                FirstRender = true;
            }
        }





        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "col-md pl-0");
            // Whether the whole picker is shown depends on the value setValues stored in
            // genericTextBoxVis.
            __builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);
            // Only an exact empty string skips the tooltip. A null TTContent falls into the
            // tooltip branch.
            if (TTContent == "")
            {
                __builder.AddContent(3, UserPicker("_usersLD22"));
            }
            else
            {
                __builder.OpenComponent<Syncfusion.Blazor.Popups.SfTooltip>(4);
                // A new random five-letter ID is generated on every render of this branch.
                __builder.AddAttribute(5, "ID", RandomString(5, true));
                // The tooltip finds the picker through the same id that is passed to UserPicker in
                // the next call.
                __builder.AddAttribute(6, "Target", "#usernoidcontd");
                __builder.AddAttribute(7, "Content", TTContent);
                __builder.AddAttribute(8, "OpensOn", "Hover");
                __builder.AddAttribute(9, "ChildContent", UserPicker("usernoidcontd"));
                __builder.CloseComponent();
            }
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n</style>");
        }

        /// <summary>
        /// Builds the user dropdown with the given element id. Its items come from DataSourceObs
        /// and its value is bound both ways through CustomUValue. Built-in filtering is turned off,
        /// so every search goes through the server handlers wired below.
        /// </summary>
        private RenderFragment UserPicker(string pickerId) => __builder =>
        {
            __builder.OpenComponent<SfDropDownList<int?, MiniUser>>(0);
            __builder.AddAttribute(1, "EnableVirtualization", false);
            __builder.AddAttribute(2, "ID", pickerId);
            __builder.AddAttribute(3, "Width", "calc(100%)");
            __builder.AddAttribute(4, "CssClass", "e-multi-column");
            __builder.AddAttribute(5, "Enabled", Disabled);
            __builder.AddAttribute(6, "FilterBarPlaceholder", "Enter search text here");
            __builder.AddAttribute(7, "ShowClearButton", true);
            __builder.AddAttribute(8, "FloatLabelType", FloatLabelType.Auto);
            __builder.AddAttribute(9, "Placeholder", genericPickerVal);
            __builder.AddAttribute(10, "AllowFiltering", false);
            __builder.AddAttribute(11, "PopupHeight", "400px");
            __builder.AddAttribute(12, "DataSource", DataSourceObs);
            __builder.AddAttribute(13, "Value", CustomUValue);
            // Because a selection writes through the CustomUValue setter, picking id 12 starts
            // LoadSingleUserAsync(12). Once that load returns, the list is narrowed to that one
            // user.
            __builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? __value) => { CustomUValue = __value; }));
            __builder.AddAttribute(15, "ValueExpression", (Expression<Func<int?>>)(() => CustomUValue));
            __builder.AddAttribute(16, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<DropDownListTemplates<MiniUser>>(17);
                // The header holds a team dropdown. The mousedown on its row runs testac before
                // the team list gets focus, which keeps the main popup open.
                __builder2.AddAttribute(18, "HeaderTemplate", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenElement(19, "row");
                    __builder3.AddAttribute(20, "style", "margin-left: -10px;");
                    __builder3.AddAttribute(21, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => testac()));
                    __builder3.OpenComponent<SfDropDownList<long?, Users_Teams>>(22);
                    __builder3.AddAttribute(23, "EnableVirtualization", false);
                    __builder3.AddAttribute(24, "AllowFiltering", false);
                    __builder3.AddAttribute(25, "Readonly", false);
                    __builder3.AddAttribute(26, "ID", "_usersLD2");
                    __builder3.AddAttribute(27, "ShowClearButton", true);
                    __builder3.AddAttribute(28, "Width", "calc(99%)");
                    __builder3.AddAttribute(29, "FloatLabelType", FloatLabelType.Auto);
                    __builder3.AddAttribute(30, "Placeholder", "Team");
                    __builder3.AddAttribute(31, "DataSource", _Teams);
                    __builder3.AddAttribute(32, "Value", selUserTeam);
                    __builder3.AddAttribute(33, "ValueChanged", EventCallback.Factory.Create<long?>(this, (long? __value) => { selUserTeam = __value; }));
                    __builder3.AddAttribute(34, "ValueExpression", (Expression<Func<long?>>)(() => selUserTeam));
                    __builder3.AddAttribute(35, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        // These team-list events drive the close guard. Opening sets it, closing
                        // clears it, and a value change re-runs the user search for the chosen
                        // team.
                        __builder4.OpenComponent<DropDownListEvents<long?, Users_Teams>>(36);
                        __builder4.AddAttribute(37, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ClosedEventArgs>(this, () => closedchild()));
                        __builder4.AddAttribute(38, "OnOpen", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs>(this, () => openedchild()));
                        __builder4.AddAttribute(39, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<long?, Users_Teams>>(this, new Action<ChangeEventArgs<long?, Users_Teams>>(onValueChange)));
                        __builder4.AddAttribute(40, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.PopupEventArgs>(this, new Action<Syncfusion.Blazor.DropDowns.PopupEventArgs>(OnCloseC)));
                        __builder4.CloseComponent();
                        __builder4.OpenComponent<DropDownListFieldSettings>(41);
                        __builder4.AddAttribute(42, "Value", "TeamID");
                        __builder4.AddAttribute(43, "Text", "TeamName");
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(44, "<table><tr><th>UserName</th><th class=\"e-text-right\">Phone</th></tr></table>");
                }));
                // Each row shows the user's full name and a tel: link built from WorkPhone.
                __builder2.AddAttribute(45, "ItemTemplate", (RenderFragment<MiniUser>)(context => __builder3 =>
                {
                    __builder3.OpenElement(46, "table");
                    __builder3.OpenElement(47, "tbody");
                    __builder3.OpenElement(48, "tr");
                    __builder3.OpenElement(49, "td");
                    __builder3.AddContent(50, context.Fullname);
                    __builder3.CloseElement();
                    __builder3.OpenElement(51, "td");
                    __builder3.AddAttribute(52, "th", true);
                    __builder3.AddAttribute(53, "class", "e-text-right");
                    __builder3.OpenElement(54, "a");
                    __builder3.AddAttribute(55, "style", "color: #37b8eb;");
                    __builder3.AddAttribute(56, "href", "tel:" + context.WorkPhone);
                    __builder3.AddContent(57, context.WorkPhone);
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.AddContent(58, " ");
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }));
                __builder2.CloseComponent();
                // The picker's value is the user's ProfileDataID, not UserID, so CustomUValue and
                // every id passed to the server handlers hold ProfileDataIDs.
                __builder2.OpenComponent<DropDownListFieldSettings>(59);
                __builder2.AddAttribute(60, "Text", "Fullname");
                __builder2.AddAttribute(61, "Value", "ProfileDataID");
                __builder2.CloseComponent();
                // Connects selection, server-side filtering, value changes and the open and close
                // hooks that read and write PreventClose.
                __builder2.OpenComponent<DropDownListEvents<int?, MiniUser>>(62);
                __builder2.AddAttribute(63, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<MiniUser>>(this, new Action<SelectEventArgs<MiniUser>>(onValueSelectmu)));
                __builder2.AddAttribute(64, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, new Func<FilteringEventArgs, Task>(CCFilter)));
                __builder2.AddAttribute(65, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, MiniUser>>(this, new Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, MiniUser>>(onValueChange)));
                __builder2.AddAttribute(66, "OnClose", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.PopupEventArgs>(this, new Action<Syncfusion.Blazor.DropDowns.PopupEventArgs>(OnClose)));
                __builder2.AddAttribute(67, "OnOpen", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs>(this, new Action(OnOpen)));
                __builder2.CloseComponent();
            }));
            // Stores the rendered dropdown so the handlers can call HidePopup, ShowPopup, the
            // spinner methods and FilterAsync on it.
            __builder.AddComponentReferenceCapture(68, __value => genericCustomerPicker = (SfDropDownList<int?, MiniUser>)__value);
            __builder.CloseComponent();
        };

        /// <summary>
        /// Drops the item collection and releases the object reference. Dispose does the same work.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            DataSourceObs = null;

            if (ObjectReference != null) ObjectReference?.Dispose();
        }
        public async void Dispose()
        {
            DataSourceObs = null;
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

        /// <summary>
        /// Releases only the object reference and leaves DataSourceObs as it is.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

    }
}
