/*
 * A contact picker built on a Syncfusion dropdown that loads its list from the server as the user
 * opens or types into it, shows a hover card for the chosen contact, and renames or hides its own
 * label from per-entity rules. Setting CustomContactDropValue fetches that contact by id, makes it
 * the only list item, fills the TT card fields and raises both change callbacks. Opening the popup
 * or filtering goes through getDComboBoxData, which searches contacts tied to RelatedObject.
 * Rendering is gated by shouldRender, and value comparison in OnParametersSet only starts once the
 * first-render setup has set FirstRender.
 */
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Serialization;
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using FluentValidation;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.XlsIO;
using Tewr.Blazor.FileReader;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using PreserveSigAttribute = System.Runtime.InteropServices.PreserveSigAttribute;
using Microsoft.JSInterop;
using static System.Collections.Specialized.BitVector32;
using Syncfusion.Blazor.Buttons;
using System.Collections.ObjectModel;
using System.Net.Http;
using mibetix.shared;
using System.Linq.Expressions;
using System.Threading;
using Newtonsoft.Json;


namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public partial class ContactDropDownListField:ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        private HttpService httpService { get; set; }

        /// <summary>
        /// Created once on first render and released by either dispose method.
        /// </summary>
        private DotNetObjectReference<ContactDropDownListField> ObjectReference;
     
        private SfButton newConBut;

        /// <summary>
        /// The dropdown whose popup, spinner and filtered items the search methods drive.
        /// </summary>
        private SfDropDownList<int?, MiniContact> genericAssetPicker;

        private SfCheckBox<bool> genericCheckBox;

        public ValidationMessageStore ValidationMessageStore;

        private Type models = typeof(MiniCustomer);

        [Inject]
        HttpClient _httpClient { get; set; }

        [Parameter]
        public bool Disabled { get; set; } = true;




        [Parameter]
        public bool canEdit { get; set; }=true;

        [Parameter]
        public Type entityType { get; set; }

        [Parameter]
        public List<RenameField> renameFields { get; set; }

        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public string entityTypeOverride { get; set; }

        [Parameter]
        public string nameOfString { get; set; }

        [Parameter]
        public string defaultNameOfString { get; set; }

        [Parameter]
        public string genericPickerVal { get; set; } = "Asset";

        /// <summary>
        /// Backing store for the dropdown items; the value setter and the DataSource parameter both
        /// replace or refill it.
        /// </summary>
        public ObservableCollection<MiniContact> DataSourceObs { get; set; } = new ObservableCollection<MiniContact>();

        [Parameter]
        public List<MiniContact> DataSource
        {
            // ToList builds a new list on each read, so changes made to the returned list do not
            // reach DataSourceObs.
            get { return  DataSourceObs.ToList(); }
            set
            {
                // A null assignment is ignored and the current collection is kept.
                if (value != null)
                {
                    DataSourceObs = new ObservableCollection<MiniContact>(value);
                }
            }
        }

        [Parameter]
        public object pageData { get; set; }



        [Parameter]
        public bool canCreate { get; set; }
      
        [Parameter]
        public Action<int> popupLinkClick { get; set; }



        [Parameter]
        public Action<int> createPressed { get; set; }
      
        [Parameter]
        public Action<string> createdControl { get; set; }
        

        [Parameter]
        public Action<int?> CValueChanged { get; set; }

        [Parameter]
        public object RelatedObject { get; set; }
        public string genericTextBoxVis { get; set; }

        public string TTFullName = "";

        public string TTPhone = "";

        public string TTEmail = "";

        public string TTZip = "";

        public string TTAdd1 = "";


        [Parameter]
        public string TTContent { get; set; } = "";
        private int? _value { get; set; }
        /// <summary>
        /// False until OnAfterRenderAsync finishes its first-render setup, so the render gate below
        /// stays open until then.
        /// </summary>
        private bool FirstRender { get; set; }

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
        /// <summary>
        /// After first render, a render is allowed only when the bound value differs from the last
        /// one seen; for example prev 5 and value 5 give false, value 7 gives true and stores 7.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (FirstRender)

            {
                shouldRender = CustomContactDropValue != CustomCustDropValuePrev;
                CustomCustDropValuePrev = CustomContactDropValue.GetValueOrDefault();
            }
        }

        #region ShouldRender Boolean Control


        /// <summary>
        /// Set to true by the value setter and its async loads right before StateHasChanged; only
        /// OnParametersSet sets it back to false.
        /// </summary>
        private bool shouldRender = true;
        //below, we only render the component if something (other than the component itself) tells it to, OR it renders manually
        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        #endregion

        public int TTContID = 0;
        /// <summary>
        /// Cleared when the value becomes null and set once a fetched contact fills the card
        /// fields.
        /// </summary>
        public bool TTVis = false;
        /// <summary>
        /// Setting a non-null id loads that contact twice: once to make it the only item in the
        /// list, so the dropdown can show its name, and once to fill the hover card fields. Both
        /// calls are awaited in InvokeAsync, and each re-renders when the server replies.
        /// </summary>
        [Parameter]
        public int? CustomContactDropValue
        {
            get { return _value; }
            set
            {
                // This runs before the equality check, so a null assignment hides the card even
                // when the value was already null.
                if (value == null)
                {
                    TTVis = false;
                } 
                // An unchanged value returns here, so a parent that echoes the bound value back
                // triggers no fetch and no callbacks.
                if (EqualityComparer<int?>.Default.Equals(value, _value))
                    return;

                if (value != null)
                {
                    _ = InvokeAsync(async () => {
                    httpService.setTokenNA();
                    CancellationToken cancellationToken = new CancellationToken();
                    var serializeOptions = new System.Text.Json.JsonSerializerOptions();
                    serializeOptions.PropertyNameCaseInsensitive = false;
                    serializeOptions.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    serializeOptions.MaxDepth = 128;
                    var ContactGet = await _httpClient.GetFromJsonAsync<MiniContact>("/GetContactByIdNA?id=" + value.Value.ToString(), serializeOptions, cancellationToken);
                    // The collection is emptied rather than replaced whenever it exists, so the
                    // fetched contact is added to an empty list.
                    if (DataSourceObs == null)
                    {
                        DataSourceObs = new ObservableCollection<MiniContact>();
                    } else
                    {
                        DataSourceObs.Clear();
                    }
                    if (DataSourceObs != null && DataSourceObs.Count == 0 && ContactGet != null)
                    {
                        // Only the id, name, email and phone are copied into the list item; any
                        // other fields keep their defaults.
                        MiniContact cc = new MiniContact()
                        {
                            CustomerContactID = ContactGet.CustomerContactID,
                            FullName = ContactGet.FullName,
                            Email = ContactGet.Email,
                            Phone = ContactGet.Phone,
                        };
                        DataSourceObs.Add(cc);
                    }
                    shouldRender = true;
                    StateHasChanged();
                    });
                }

                // The value is stored after the first load is scheduled, and both change callbacks
                // are started without being awaited.
                _value = value;
                CustomContactDropValueChanged.InvokeAsync(value);
                ValueChanged.InvokeAsync(value);
                StateHasChanged();
                if (value != null)
                {
                    _ = InvokeAsync(async () => {
                    httpService.setTokenNA();
                    CancellationToken cancellationToken = new CancellationToken();
                    var serializeOptions = new System.Text.Json.JsonSerializerOptions();
                    serializeOptions.PropertyNameCaseInsensitive = false;
                    serializeOptions.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    serializeOptions.MaxDepth = 128;
                    var ContactGet = await _httpClient.GetFromJsonAsync<MiniContact>("/GetContactByIdNA?id=" + value.ToString(), serializeOptions, cancellationToken);
                    // If the server returns no contact, the card fields keep their old values and
                    // TTVis is not changed.
                    if (ContactGet != null)
                    {
                        TTContID = ContactGet.CustomerContactID;
                        TTFullName = ContactGet.FullName;
                        TTPhone = ContactGet.Phone;
                        TTEmail = ContactGet.Email;
                        TTVis = true;
                    }
                    shouldRender = true;
                    StateHasChanged();
                    });
                }
            }
        }
        [Parameter]
        public EventCallback<int?> ValueChanged { get; set; }
        [Parameter]
        public EventCallback<int?> CustomContactDropValueChanged { get; set; }

        private int? CustomCustDropValuePrev { get; set; }
        [CascadingParameter, Parameter]
        public FluentValidator fluentValidator { get; set; }
        protected override async Task OnInitializedAsync()
        {
      
        }


        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }
        private string genericTextBoxBindVal { get; set; }
        bool isSearching { get; set; } = false;
        /// <summary>
        /// Hides the popup and shows the spinner while the search runs, then reopens the popup once
        /// the spinner is gone.
        /// </summary>
        private async void searchCombo(Syncfusion.Blazor.DropDowns.FilteringEventArgs args)
        {

            await this.genericAssetPicker.HidePopup();

            await this.genericAssetPicker.ShowSpinnerAsync();
 
            await getDComboBoxData(args.Text);

            await this.genericAssetPicker.HideSpinnerAsync();


            await this.genericAssetPicker.ShowPopup();
        }
        public void openCreateCust(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            // The create callback is always passed 0; a null createPressed would throw here.
            createPressed(0);
        }

        /// <summary>
        /// Runs the same sequence as searchCombo with empty search text, waiting 200 ms and
        /// re-rendering before the popup is shown again.
        /// </summary>
        private async Task searchDD()
        {
            string test = "";

            await this.genericAssetPicker.HidePopup();

            await this.genericAssetPicker.ShowSpinner();

            await getDComboBoxData(test);

            await this.genericAssetPicker.HideSpinner();
            await Task.Delay(200);

            StateHasChanged();


            await this.genericAssetPicker.ShowPopup();
        }


        private async Task CCFilter(Syncfusion.Blazor.DropDowns.FilteringEventArgs args)
        {
            string text = args.Text;
            // Stops the dropdown from filtering its own items, so only the server results passed
            // to FilterAsync are shown.
            args.PreventDefaultAction = true;
            // A null filter text skips the request and the list is left as it was.
            if (text != null)
            {

                var pack = await getDComboBoxData(text);
                await this.genericAssetPicker.FilterAsync(pack, null, null);
            }

        }

        private async  Task Created(object args)
        {
            // Tells the parent, with the text "done", that the dropdown was created; nothing
            // happens if no handler was given.
            if (createdControl != null)
            {
                createdControl("done");
            }
        }

        private async void searchComboD(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            await this.searchDD();
        }

        /// <summary>
        /// Returns at most 10 contacts matching the text for the id in RelatedObject, which must
        /// hold a boxed int; a null text is sent as empty.
        /// </summary>
        public async Task<List<MiniContact>> getDComboBoxData(string argst)
        {


          try
                {
            // While one request is in flight, a second call does not wait and returns null at
            // once.
            if (isSearching == false)
            {
                isSearching = true;
                await this.httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                var serializeOptions = new System.Text.Json.JsonSerializerOptions();
                serializeOptions.PropertyNameCaseInsensitive = false;
                serializeOptions.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                serializeOptions.MaxDepth = 128;
                List<MiniContact> T_MiniContact = await _httpClient.GetFromJsonAsync<List<MiniContact>>("/SimpleContactsSearchMini?MaxResults=10&searchText=" + Uri.EscapeDataString(argst ?? "") + "&id=" + ((int)RelatedObject).ToString(), serializeOptions, cancellationToken);
                isSearching = false;
              return T_MiniContact;
              
              }

            } catch (Exception ex)
              {
                // Any failure, including a RelatedObject that is not an int, clears the in-flight
                // flag and returns null so later searches can run.
                isSearching = false;
                return null;
            }
            return null; 

        }
        
        private async void CCBlur(object args)
        {

        }
        [Parameter]
        public System.Action<EditContext, string> blurredPass { get; set; }

        private readonly Random _random = new Random();

        public bool AutoPopulateSearch { get; set; } = true;
        int skipSecondOpen = 0;
        int contactsCount = 0;
        /// <summary>
        /// Loads happen on every other open: with the counter at 0 the list is fetched and the
        /// counter becomes 1, and the next open only resets it to 0.
        /// </summary>
        private async Task CCOpened(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
        {
            if (AutoPopulateSearch)
            {
                if (skipSecondOpen < 1)
                {
                    var T_MiniContact = await getDComboBoxData("");
                    skipSecondOpen = skipSecondOpen + 1;

                    await this.genericAssetPicker.FilterAsync(T_MiniContact, null, null);

                }
                else
                {
                    skipSecondOpen = 0;
                }
            }
        }

        /// <summary>
        /// The current bound value is passed on, not the value from args. A parent that gives no
        /// CValueChanged is skipped.
        /// </summary>
        private async void onValueChange(ChangeEventArgs<int?, MiniContact> args)
        {
            if (CustomContactDropValue != null)
            {
                CValueChanged?.Invoke(CustomContactDropValue);
            }
            else
            {
                CValueChanged?.Invoke(null);
            }

            await CustomContactDropValueChanged.InvokeAsync(CustomContactDropValue);
        }



        /// <summary>
        /// Builds size random letters, for example size 3 gives three characters between 'A' and
        /// 'Z'; Random.Next excludes its upper bound, so _char + 26 never yields the character
        /// after 'Z' or 'z'.
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new StringBuilder(size);

            // Unicode/ASCII Letters are divided into two blocks
            // (Letters 65–90 / 97–122):
            // The first group containing the uppercase letters and
            // the second group containing the lowercase.  

            var _char = lowerCase ? 'a' : 'A';
            for (var i = 0; i < size; i++)
            {
                var @char = (char)_random.Next(_char, _char + 26);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }

        private async void vBluredd()
        {
        }

        /// <summary>
        /// Replaces each vocab MergeName with its MergeValue and then strips braces, so "{Client}
        /// Name" with an entry for "{Client}" becomes the mapped text plus " Name", while an
        /// unmatched "{Client}" becomes "Client"; a null value gives "".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            if (value != null)
            {
                string ParseString = value;
                //Check for merge fields in VALUE
                byte[] CustomerID = new byte[500];
                // The profile bytes come from AppContext3 when isBlazor is set, and otherwise from
                // the session of AppContext2.
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out CustomerID);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out CustomerID);
                }

                // This branch runs whenever profile bytes are present, and the decode result is
                // never null. regionalVocab must therefore be non-null here, or the loop
                // throws.
                if (CustomerID != null && Convert.ToString(System.Text.Encoding.UTF8.GetString(CustomerID)) != null)
                {
                    foreach (RegionalVocab rv in regionalVocab)
                    {
                        ParseString = ParseString.Replace(rv.MergeName, rv.MergeValue);

                    }

                }

                // Braces are removed only when the text holds both '{' and '}'.
                if ((ParseString.Contains('{') && (ParseString.Contains('}'))))
                {
                    ParseString = ParseString.Replace("{", "").Replace("}", "");

                }

                return ParseString;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Builds a key such as "Contact-Phone" from the table name or its override plus the field
        /// name; a matching rename entry wins over the vocab result, which otherwise replaces
        /// rfd.value. renameFields must be non-null.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string ret = rfd.value;
            string ObjName = "";
            if (rfd.typeOverride == null)
            {
                ObjName = rfd.tableName;
            }
            else
            {
                ObjName = rfd.typeOverride;
            }
            string _ID = ObjName + "-" + rfd.fieldName;
            string RetString = GetRegionalVocabNA(rfd.value, regionalVocab);
            // GetRegionalVocabNA never returns null, so a null rfd.value turns the result into an
            // empty string unless a rename entry matches.
            if (RetString != null)
            {
                ret = RetString;
            }

            RenameField RenameFieldEntity = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (RenameFieldEntity != null)
            {
                ret = RenameFieldEntity.FieldName;
            }
            return ret;
        }

        /// <summary>
        /// Returns a CSS display value: "none" only when a matching rename entry is marked not
        /// visible, and "block" when none matches.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string ObjName = "";

            if (rfd.typeOverride == null)
            {
                ObjName = rfd.tableName;
            }
            else
            {
                ObjName = rfd.typeOverride;
            }
            string _ID = ObjName + "-" + rfd.fieldName;

            bool ret = true;
            RenameField RenameFieldEntity = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (RenameFieldEntity != null)
            {
                ret = RenameFieldEntity.IsVisible;
            }

            if (ret == false)
            {
                return "none";
            }
            else
            {
                return "block";
            }
        }

        //Used to set defaults of controls
        public async Task<Boolean> setValues()
        {
            // Runs only when the entity type, rename rules and vocab are all given; otherwise
            // genericPickerVal keeps "Asset" and genericTextBoxVis stays null, and true is
            // returned either way.
            if ((entityType != null) && (renameFields != null) && (regionalVocab != null) && (renameFields != null))
            {
                // Uses the same table name, override and field name as the label lookup, so
                // visibility and text come from one rename entry.
                renameFieldData temp = new renameFieldData() { renameFields = renameFields, fieldName = nameOfString, entType = entityType, typeOverride = entityTypeOverride, tableName = entityType.Name };
                genericTextBoxVis = await GetRenamedFieldDetailVisNA(temp);

                var temp2 = new renameFieldDatas() { value = defaultNameOfString, renameFields = renameFields, regionalVocab = regionalVocab, fieldName = nameOfString, typeName = entityType.Name, typeOverride = entityTypeOverride, tableName = entityType.Name, entType = entityType };
                genericPickerVal = await GetRenamedFieldNA(temp2);
            }
            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
        }

        private async void popupLinkClicked(int args)
        {
            if (popupLinkClick != null)
            {
                popupLinkClick(args);
            }
        }



        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The first-render setup runs once: it sets the auth token, fetches the contact count,
            // applies label rules and creates the object reference.
            if (firstRender == true)
            {
                await this.httpService.setToken();
                var serializeOptions = new System.Text.Json.JsonSerializerOptions();
                serializeOptions.PropertyNameCaseInsensitive = false;
                serializeOptions.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                serializeOptions.MaxDepth = 128;
                contactsCount = await this._httpClient.GetFromJsonAsync<int>("/GetContactsCount", serializeOptions, new CancellationToken());

                await this.setValues();
                ObjectReference = DotNetObjectReference.Create(this);
                // shouldRender still holds its starting true here, so this render goes through and
                // shows the label set by setValues.
                StateHasChanged();
                // Set last, so OnParametersSet starts gating renders only after the setup above
                // has rendered.
                FirstRender = true;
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
        /// Disposes the object reference from first render; the same work is done by Dispose for
        /// callers using the sync path.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            DataSource = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            DataSource = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
