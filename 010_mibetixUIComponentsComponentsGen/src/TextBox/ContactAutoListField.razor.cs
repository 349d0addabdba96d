/*
 * Renders a Syncfusion autocomplete for picking a contact by full name, with an optional Add
 * Contact button, and keeps a bound string value in step with the server. Typing raises the
 * Filtering handler, which suppresses the built-in filter and fetches up to ten matches through
 * getDComboBoxData, guarded by a semaphore. Setting CustomContactDropValue, from a parent or from
 * the picker's own callback, looks the contact up by name, refills DataSourceObs, copies its
 * details into the TT fields and notifies the parent. Label text and visibility come from
 * renameFields and regionalVocab, resolved once after the first render, after which
 * OnParametersSet limits redraws to changes in a few tracked values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using MiniEntities = mibetix.shared.ModelsEx.MiniEntities;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public class ContactAutoListField : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created after the first render and disposed by Dispose, DisposeAsync and DisposeOld;
        /// nothing in this class passes it to JavaScript.
        /// </summary>
        DotNetObjectReference<ContactAutoListField> ObjectReference;
        SfButton newCustBut;
        SfButton newSiteBut;
        SfButton newOEMBut;
        SfButton newConBut;
        public int TTContID;
        public bool TTVis = false;

        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree, so it is null until the
        /// first render; every handler that hides, shows or filters the popup relies on it being
        /// set.
        /// </summary>
        SfAutoComplete<string, MiniContact> genericCustomerPicker;
        SfCheckBox<Boolean> genericCheckBox;
        public ValidationMessageStore ValidationMessageStore;
        /// <summary>
        /// Holds the typed text when it matched no contact exactly, and null after an exact match;
        /// a change to it is one of the triggers that lets OnParametersSet allow a redraw.
        /// </summary>
        public string filterValOnClose;
        /// <summary>
        /// Counter that makes CCOpened load data on one popup opening and skip the next.
        /// </summary>
        int skipSecondOpen = 0;
        bool isSearching = false;
        /// <summary>
        /// Capacity of one, so the bodies of getDComboBoxData run strictly one after another.
        /// </summary>
        private readonly SemaphoreSlim searchLock = new SemaphoreSlim(1, 1);

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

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
        public bool readOny { get; set; }
        [Parameter]
        public string defaultNameOfString { get; set; }
        [Parameter]
        public object pageData { get; set; }
        [Parameter]
        public int jobType { get; set; }
        [Parameter]
        public int assetType { get; set; }
        [Parameter]
        public Action<string> getTextValueName { get; set; } //Use this to obtain the text typed into the DComboBox for popup purposes
        [Parameter]
        public Action<string> CValueChanged { get; set; }
        [Parameter]
        public Action<int> popupLinkClick { get; set; }
        /// <summary>
        /// The getter returns a fresh list copied from DataSourceObs; the setter ignores null, so
        /// passing null leaves the current items in place rather than clearing them.
        /// </summary>
        [Parameter]
        public List<MiniContact> DataSource
        {
            get
            {
                return DataSourceObs.ToList();
            }
            set
            {
                if (value != null)
                {
                    DataSourceObs = new ObservableCollection<MiniContact>(value);
                }
            }
        }
        /// <summary>
        /// Receives "block" or "none" from setValues and is written into the wrapper's display
        /// style; until setValues runs it is null and the style reads "display:".
        /// </summary>
        public string genericTextBoxVis { get; set; }
        ///<summary>
        ///Whether the control is enable/disable.
        ///</summary>
        [Parameter] public bool Disabled { get; set; } = true;
        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }
        [Parameter]
        public EventCallback<string> CustomContactDropValueChanged { get; set; }
        [Parameter]
        public FluentValidator fluentValidator { get; set; }

        [Parameter]
        public bool canEdit { get; set; } = true;
        [Parameter]
        public bool canCreate { get; set; } = false;
        private string _value { get; set; }
        /// <summary>
        /// Setting a new non-null name stores it, raises CustomContactDropValueChanged and
        /// ValueChanged, and starts two background lookups of that name: one replaces DataSourceObs
        /// with the single matching contact, the other copies the contact into the TT fields and
        /// sets TTVis.
        /// </summary>
        [Parameter]
        public string CustomContactDropValue
        {
            get { return _value; }

            set
            {
                // A null value hides the TT display even when the stored value is already null.
                if (value == null)
                {
                    TTVis = false;
                }
                // Assigning the same string again, including null over null, returns before any
                // lookup or notification, so re-rendering an unchanged value does not refetch.
                if (EqualityComparer<string>.Default.Equals(value, _value))
                {
                    return; // Avoid unwanted updates
                }
                if (value != null)
                {
                    // Queued on the renderer's context without being awaited, so _value is
                    // assigned and the parent callbacks fire before this lookup completes.
                    _ = InvokeAsync(async () => {
                    httpService.setTokenNA();

                    // A default CancellationToken can never be cancelled, so the request runs
                    // until it completes or fails.
                    CancellationToken cancellationToken = new CancellationToken();
                    // The contact name itself is sent as the id query value, appended to the path
                    // as is.
                    var result = await _httpClient.GetFromJsonAsync<MiniContact>("/GetContactByNameNA?id=" + value,
                        new System.Text.Json.JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        }, cancellationToken
                    );
                    if (result != null)
                    {
                        // Dispose sets DataSourceObs to null, so it is recreated here instead of
                        // assumed to exist.
                        if (DataSourceObs == null)
                        {
                            DataSourceObs = new ObservableCollection<MiniContact>();
                        }
                        else
                        {
                            DataSourceObs.Clear();
                        }
                        // After the clear or creation the count is always zero, so this branch
                        // always runs and the list ends up holding exactly the one contact
                        // returned.
                        if (DataSourceObs != null && DataSourceObs.Count == 0)
                        {
                            DataSourceObs.Add(new MiniContact()
                            {
                                CustomerContactID = result.CustomerContactID,
                                FullName = result.FullName,
                                Email = result.Email,
                                Phone = result.Phone
                            });
                        }
                    }
                    // Overrides the OnParametersSet decision so this late-arriving data is drawn.
                    shouldRender = true;
                    StateHasChanged();
                    });

                    _value = value;
                    // Both callbacks are fired without awaiting, so the parent sees the new name
                    // before either lookup finishes.
                    CustomContactDropValueChanged.InvokeAsync(value);
                    ValueChanged.InvokeAsync(value);

                    // Repeats the same request independently and uses its result only for the TT
                    // fields.
                    _ = InvokeAsync(async () => {
                    httpService.setTokenNA();
                    CancellationToken cancellationToken = new CancellationToken();
                    var result2 = await _httpClient.GetFromJsonAsync<MiniContact>("/GetContactByNameNA?id=" + value,
                        new System.Text.Json.JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        }, cancellationToken
                    );
                    if (result2!=null)
                    {
                        TTContID = result2.CustomerContactID;
                        TTFullName = result2.FullName;
                        TTPhone = result2.Phone;
                        TTEmail = result2.Email;
                        TTVis = true;
                    }
                    shouldRender = true;
                    StateHasChanged();
                    });
                }
                else
                {
                    // Clears the stored value without notifying the parent or touching
                    // DataSourceObs.
                    _value = null;
                }
            }
        }
        /// <summary>
        /// Set only at the end of the first OnAfterRenderAsync; until then OnParametersSet leaves
        /// shouldRender alone.
        /// </summary>
        bool FirstRender { get; set; }
        /// <summary>
        /// Starts true so the first renders, including the StateHasChanged after setValues, always
        /// go through.
        /// </summary>
        private bool shouldRender = true;
        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        /// <summary>
        /// Snapshots from the previous OnParametersSet, compared with the current values to decide
        /// whether to redraw.
        /// </summary>
        string CustomCustDropValuePrev { get; set; }
        string filterValOnClosePrev { get; set; }
        bool DisabledPrev { get; set; }
        bool readOnyPrev { get; set; }
        bool canCreatePrev { get; set; }
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {
                // Re-rendering is limited only after the first render has finished; from then on
                // the component redraws only when the bound value or the leftover filter text
                // changes, or when Disabled, readOny or canCreate change.
                shouldRender = (CustomContactDropValue != CustomCustDropValuePrev || filterValOnClose != filterValOnClosePrev || Disabled != DisabledPrev || readOny != readOnyPrev || canCreate != canCreatePrev) ? true : false;
                // Snapshots are refreshed on every call, so a changed value allows one redraw and
                // the next parameter set with equal values turns rendering off again.
                CustomCustDropValuePrev = CustomContactDropValue;
                filterValOnClosePrev = filterValOnClose;
                DisabledPrev = Disabled;
                readOnyPrev = readOny;
                canCreatePrev = canCreate;
            }

        }

        /// <summary>
        /// Nothing is loaded here; labels and visibility are resolved in OnAfterRenderAsync.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Called with "done" by Created once the picker reports that it has been created.
        /// </summary>
        [Parameter]
        public Action<string> createdControl { get; set; }
        /// <summary>
        /// Called with 0 from the Add Contact button.
        /// </summary>
        [Parameter]
        public Action<int> createPressed { get; set; }
        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }

        string genericTextBoxBindVal { get; set; }

        /// <summary>
        /// Hides the popup, shows the spinner, runs a search for the typed text, then shows the
        /// popup again; being async void, callers cannot await it.
        /// </summary>
        private async void searchCombo(FilteringEventArgs args)
        {
            await genericCustomerPicker.HidePopup();
            await genericCustomerPicker.ShowSpinnerAsync();
            await getDComboBoxData(args.Text);
            await genericCustomerPicker.HideSpinnerAsync();
            await genericCustomerPicker.ShowPopup();
        }

        /// <summary>
        /// Same sequence with an empty search text, plus a 200 ms pause and a re-render before the
        /// popup is reopened.
        /// </summary>
        private async Task searchDD()
        {
            string test = "";
            await genericCustomerPicker.HidePopup();
            await genericCustomerPicker.ShowSpinner();
            await getDComboBoxData(test);
            await genericCustomerPicker.HideSpinner();
            await Task.Delay(200);
            StateHasChanged();
            await genericCustomerPicker.ShowPopup();
        }



        /// <summary>
        /// Setting PreventDefaultAction stops the picker's own filtering, so the list shown comes
        /// only from the server results passed to FilterAsync.
        /// </summary>
        private async Task CCFilter(FilteringEventArgs args)
        {
            string test = args.Text;
            args.PreventDefaultAction = true;
            // A null filter text does nothing at all, leaving filterValOnClose unchanged.
            if (test != null)
            {
                var lMiniC = await getDComboBoxData(test);
                // Example: typing "Jo" that returns one contact "John Smith" shows that contact,
                // finds no exact match and leaves filterValOnClose as "Jo"; typing "John Smith"
                // matches exactly and sets it to null.
                if (lMiniC != null && lMiniC.Count > 0)
                {
                    await genericCustomerPicker.FilterAsync(lMiniC, null, null);
                    filterValOnClose = null;

                    if (lMiniC.Any(x => x.FullName == test))
                    {
                        getTextValueName(null);
                    }
                    else
                    {
                        filterValOnClose = test;
                        getTextValueName(test);
                    }
                    // Reports filterValOnClose once more after the branch above, so
                    // getTextValueName receives the same value twice on every search that found
                    // contacts.
                    getTextValueName(filterValOnClose);
                }
                else
                {
                    // No matches, or a search that returned null, keeps the typed text for the
                    // parent and closes the popup.
                    filterValOnClose = test;
                    getTextValueName(test);
                    await genericCustomerPicker.HidePopupAsync();
                }
            }
        }

        [Inject]
        private IJSRuntime jsRuntime { get; set; }

        /// <summary>
        /// createPressed must be supplied whenever canEdit and canCreate make this button appear.
        /// </summary>
        public void openCreateCust(MouseEventArgs args)
        {
            createPressed(0);
        }
        /// <summary>
        /// Lets a parent close the popup; being async void, it returns before the hide has
        /// finished.
        /// </summary>
        public async void closePopup()
        {
            await genericCustomerPicker.HidePopupAsync();
        }

        /// <summary>
        /// Acts only when AutoPopulateSearch is true; it defaults to false and is not a parameter,
        /// so whoever holds the component must set it directly.
        /// </summary>
        private async Task CCOpened(PopupEventArgs args)
        {
            if (AutoPopulateSearch)
            {
                // With the counter at 0 the popup is filled from an unfiltered search and the
                // counter becomes 1; the next opening only resets it to 0, so data loads on every
                // other opening.
                if (skipSecondOpen < 1)
                {
                    var lMiniC = await getDComboBoxData("");
                    skipSecondOpen++;
                    await genericCustomerPicker.FilterAsync(lMiniC, null, null);
                }
                else
                {
                    skipSecondOpen = 0;
                }
            }
        }

        /// <summary>
        /// Forwards to createdControl only when one was supplied.
        /// </summary>
        private async Task Created(object args)
        {
            if (createdControl != null)
            {
                createdControl("done");
            }
        }

        private readonly Random _random = new Random();

        /// <summary>
        /// Builds size random letters, uppercase unless lowerCase is set; a size of 0 gives "".
        /// Example: size 3 yields three characters each between 'A' and 'Z', such as "QKD".
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            StringBuilder builder = new StringBuilder(size);

            // Unicode/ASCII Letters are divided into two blocks
            // (Letters 65–90 / 97–122):
            // The first group containing the uppercase letters and
            // the second group containing the lowercase.  

            // char is a single Unicode character  
            char offset = lowerCase ? 'a' : 'A';

            for (var i = 0; i < size; i++)
            {

                // _random.Next returns an int within the range
                // The maximum value (Letters in this case) is exclusive.
                var @char = (char)_random.Next(offset, offset + 26);

                // Add this letter to the end of the string.
                builder.Append(@char);
            }

            // The letters are already lowercase when lowerCase is set, so ToLower leaves them
            // unchanged.
            if (lowerCase) return builder.ToString().ToLower();

            return builder.ToString();
        }

        /// <summary>
        /// Expects pageData to be a Customers_Contacts; it clears that record's Customer and
        /// redraws.
        /// </summary>
        private async void clearSel(MouseEventArgs args)
        {
            (pageData as Customers_Contacts).Customer = null;
            StateHasChanged();
        }
        private async void searchComboD(MouseEventArgs args)
        {
            await searchDD();
        }

        /// <summary>
        /// Assigns the parameter property directly, so the value holds only until the parent next
        /// sets searchT.
        /// </summary>
        public async void setSearchT(MiniEntities.searchType? val)
        {
            searchT = val;
        }

        [Parameter]
        public MiniEntities.searchType? searchT { get; set; }
        public bool AutoPopulateSearch { get; set; }
        /// <summary>
        /// When set, getDComboBoxData casts it to int for the id filter, so it must hold a boxed
        /// int; when null the id sent is 0.
        /// </summary>
        public object RelatedObject { get; set; }

        /// <summary>
        /// Returns what the server sends for at most ten results, or null when the request or JSON
        /// parsing throws, or when isSearching was already true on entry.
        /// </summary>
        public async Task<List<MiniContact>> getDComboBoxData(string argst)
        {
            await searchLock.WaitAsync();
            try
            {
                // Only one search runs at a time; a call made while another is in flight waits
                // for it to finish.
                if (!isSearching)
                {
                    isSearching = true;
                    await httpService.setToken();

                    CancellationToken cancellationToken = new CancellationToken();

                    if (RelatedObject != null)
                    {

                        // Example: argst "Jo" with RelatedObject 42 requests
                        // "/SimpleContactsSearchMini?MaxResults=10&searchText=Jo&id=42".
                        var dm = await _httpClient.GetFromJsonAsync<List<MiniContact>>
                        (
                            "/SimpleContactsSearchMini?MaxResults=10&searchText=" + argst + "&id=" + ((int)RelatedObject).ToString(),
                            new System.Text.Json.JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            }, cancellationToken
                        );
                        // isSearching is cleared on each return path and in the catch so the next
                        // call is not turned away.
                        isSearching = false;
                        return dm;
                    }
                    else
                    {
                        var dm = await _httpClient.GetFromJsonAsync<List<MiniContact>>
                        (
                            "/SimpleContactsSearchMini?MaxResults=10&searchText=" + argst + "&id=0",
                            new System.Text.Json.JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            }, cancellationToken
                        );
                        isSearching = false;
                        return dm;
                    }
                }
            }
            catch (Exception ex)
            {
                isSearching = false;
                return null;
            }
            finally
            {
                // Releasing in finally frees the semaphore on success, failure and early return
                // alike.
                searchLock.Release();
            }

            // Reached only when isSearching was already true after the lock was taken.
            return null;
        }

        /// <summary>
        /// Forwards the clicked id to popupLinkClick only when one was supplied.
        /// </summary>
        private async void popupLinkClicked(int args)
        {
            if (popupLinkClick != null)
            {
                popupLinkClick(args);
            }
        }
        private async void CCBlur(Object args)
        {
        }

        
        /// <summary>
        /// When pageData is set it looks the picked name up and fills the TT fields, otherwise it
        /// hides them; it then reports the stored CustomContactDropValue to CValueChanged and
        /// CustomContactDropValueChanged and closes the popup.
        /// </summary>
        private async void onValueSelChange(Syncfusion.Blazor.DropDowns.SelectEventArgs<MiniContact> args)
        {
            if (args.ItemData.FullName != null)
            {
                if (pageData != null)
                {
                    await httpService.setToken();

                    CancellationToken cancellationToken = new CancellationToken();
                    var res = await _httpClient.GetFromJsonAsync<MiniContact>("/GetContactByNameNA?id=" + args.ItemData.FullName,
                        new System.Text.Json.JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        }, cancellationToken
                    );
                    if (res != null)
                    {
                        TTContID = res.CustomerContactID;
                        TTFullName = res.FullName;
                        TTPhone = res.Phone;
                        TTEmail = res.Email;
                        TTVis = true;
                    }

                }
                else
                {
                    TTVis = false;
                }
                // Together with the check below, a non-null stored value with a non-null picked
                // FullName reaches CValueChanged twice.
                if (CValueChanged != null)
                {
                    if (CustomContactDropValue != null)
                    {
                        CValueChanged(CustomContactDropValue);
                    }

                }
            }
            if (CValueChanged != null && CustomContactDropValue != null)
            {
                CValueChanged(CustomContactDropValue);
            }
            else
            {
                // When the stored value is null, CValueChanged receives null, if it was supplied.
                CValueChanged?.Invoke(null);
            }
            // The value sent is the component's stored one, not args.ItemData, so it reflects
            // whatever the setter last accepted.
            await CustomContactDropValueChanged.InvokeAsync(CustomContactDropValue);
            await genericCustomerPicker.HidePopupAsync();
        }
        /// <summary>
        /// Same flow as onValueSelChange, keyed on args.Value instead of the selected item's
        /// FullName.
        /// </summary>
        private async void onValueChange(ChangeEventArgs<string, MiniContact> args)
        {
            if (args.Value != null)
            {
                if (pageData != null)
                {
                    await httpService.setToken();

                    CancellationToken cancellationToken = new CancellationToken();
                    var res = await _httpClient.GetFromJsonAsync<MiniContact>("/GetContactByNameNA?id=" + args.Value,
                        new System.Text.Json.JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        }, cancellationToken
                    );
                    if (res!=null)
                    {
                        TTContID = res.CustomerContactID;
                        TTFullName = res.FullName;
                        TTPhone = res.Phone;
                        TTEmail = res.Email;
                        TTVis = true;
                    }
                }
                else
                {
                    TTVis = false;
                }
                if (CValueChanged != null)
                {
                    if (CustomContactDropValue != null)
                    {
                        CValueChanged(CustomContactDropValue);
                    }

                }
            }
            if (CValueChanged != null && CustomContactDropValue != null)
            {
                CValueChanged(CustomContactDropValue);
            }
            else
            {
                CValueChanged?.Invoke(null);
            }
            await CustomContactDropValueChanged.InvokeAsync(CustomContactDropValue);
            await genericCustomerPicker.HidePopupAsync();
        }



        private async void vBluredd()
        {
        }

        /// <summary>
        /// Returns "" for a null value; otherwise applies merge replacements only when a
        /// ProfileDataID entry is found, then strips braces.
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            var res = value;
            if (res != null)
            {
                byte[] val = new byte[500];
                // AppContext3.isBlazor decides which store ProfileDataID is read from.
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out val);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out val);
                }
                // When the lookup leaves val null, profileData stays null and no replacements are
                // made.
                string profileData = val == null ? null : Convert.ToString(System.Text.Encoding.UTF8.GetString(val));

                if (profileData != null)
                {
                    // Each entry replaces every occurrence of its MergeName in list order, so a
                    // later entry can rewrite text produced by an earlier one.
                    foreach (RegionalVocab rv in regionalVocab)
                    {
                        res = res.Replace(rv.MergeName, rv.MergeValue);

                    }
                }
                // Example: "{Customer} Contact" with no matching entry becomes "Customer Contact";
                // braces are removed only when both kinds are present, so "{Customer" is left as
                // it is.
                if (res.Contains('{') && res.Contains('}'))
                {
                    res = res.Replace("{", "").Replace("}", "");
                }
                return res;
            }
            return "";
        }
        
        /// <summary>
        /// Resolves a label: regional vocabulary is applied first, then a matching rename entry
        /// replaces the result entirely.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            var value = rfd.value;

            string type = "";
            if (rfd.typeOverride == null)
            {
                type = rfd.tableName;
            }
            else
            {
                type = rfd.typeOverride;
            }

            // Example: tableName "Jobs" with no typeOverride and fieldName "ContactID" gives
            // "Jobs-ContactID"; a typeOverride of "Sites" gives "Sites-ContactID" instead.
            string _ID = type + "-" + rfd.fieldName;

            var regionalVocabb = GetRegionalVocabNA(rfd.value, regionalVocab);
            // GetRegionalVocabNA never returns null, so this always replaces value, turning a null
            // rfd.value into "".
            if (regionalVocabb != null)
            {
                value = regionalVocabb;
            }


            // renameFields must be non-null here; setValues checks that before calling.
            var renameField = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (renameField != null)
            {
                value = renameField.FieldName;
            }
            return value;
        }

        /// <summary>
        /// Returns "none" only when a rename entry with the same type-and-field key has IsVisible
        /// false; no entry means "block".
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            string type = "";
            if (rfd.typeOverride == null)
            {
                type = rfd.tableName;
            }
            else
            {
                type = rfd.typeOverride;
            }
            string _ID = type + "-" + rfd.fieldName;
            var vis = true;
            var renameField = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (renameField != null)
            {
                vis = renameField.IsVisible;
            }

            if (vis == false)
            { return "none"; }
            else
            {
                return "block";
            }
        }

        private Type models = typeof(MiniCustomer);

        public ObservableCollection<MiniContact> DataSourceObs { get; set; } = new ObservableCollection<MiniContact>();

        [Parameter]
        public string genericPickerVal { get; set; } = "Contact";
        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
        /// <summary>
        /// Runs both lookups only when entityType, renameFields and regionalVocab are all set;
        /// otherwise the placeholder stays "Contact" and genericTextBoxVis stays null. It always
        /// returns true.
        /// </summary>
        public async Task<bool> setValues()
        {
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                // nameOfString is the field name in the lookup key, while defaultNameOfString is
                // the text that gets translated.
                genericTextBoxVis = await GetRenamedFieldDetailVisNA(new renameFieldData { renameFields = renameFields, fieldName = nameOfString, entType = entityType, typeOverride = entityTypeOverride, tableName = entityType.Name });
                genericPickerVal = await GetRenamedFieldNA(new renameFieldDatas { value = defaultNameOfString, renameFields = renameFields, regionalVocab = regionalVocab, fieldName = nameOfString, typeName = entityType.Name, typeOverride = entityTypeOverride, tableName = entityType.Name, entType = entityType });
            }
            return true;
        }

        protected override async Task OnParametersSetAsync()
        {
        }

        /// <summary>
        /// On the first render it resolves labels, creates the object reference and requests one
        /// more render so the resolved labels show; later renders do nothing here.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await setValues();

                ObjectReference = DotNetObjectReference.Create(this);

                StateHasChanged();

                // Set only after that render request, so OnParametersSet starts comparing
                // snapshots from the next parameter set on.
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
        /// True only when pageData is one of four types; for any other type or null, the header and
        /// item templates render nothing.
        /// </summary>
        private bool ShowsNameColumn()
        {
            if (pageData == null)
            {
                return false;
            }
            var pageType = pageData.GetType();
            return pageType == typeof(Activities_Items)
                || pageType == typeof(JobRequests)
                || pageType == typeof(Orders)
                || pageType == typeof(Customers);
        }

        /// <summary>
        /// Sequence numbers are fixed constants so the renderer can match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);

            builder.OpenComponent<SfAutoComplete<string, MiniContact>>(3);
            builder.AddAttribute(4, "EnableVirtualization", false);
            builder.AddAttribute(5, "Width", "calc(100%)");
            builder.AddAttribute(6, "Readonly", readOny);
            // Enabled receives Disabled unchanged, so the default true leaves the picker enabled
            // and false disables it.
            builder.AddAttribute(7, "Enabled", Disabled);
            builder.AddAttribute(8, "CssClass", "e-multi-column");
            builder.AddAttribute(9, "ShowClearButton", true);
            builder.AddAttribute(10, "FilterBarPlaceholder", "Enter search text here");
            builder.AddAttribute(11, "FloatLabelType", FloatLabelType.Auto);
            builder.AddAttribute(12, "Placeholder", genericPickerVal);
            builder.AddAttribute(13, "AllowFiltering", false);
            builder.AddAttribute(14, "PopupHeight", "400px");
            // The picker gets the ObservableCollection itself, so the setter's Clear and Add
            // change the list it shows.
            builder.AddAttribute(15, "DataSource", DataSourceObs);
            builder.AddAttribute(16, "Value", CustomContactDropValue);
            // Writing through the property setter means a pick in the picker runs the same lookup
            // and notification path as a value set by the parent.
            builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => { CustomContactDropValue = newValue; }));
            builder.AddAttribute(18, "ValueExpression", (Expression<Func<string>>)(() => CustomContactDropValue));
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<AutoCompleteTemplates<MiniContact>>(20);
                content.AddAttribute(21, "NoRecordsTemplate", (RenderFragment)(noRecords =>
                {
                    noRecords.AddMarkupContent(22, "<span class='norecord'>Enter a contact name</span>");
                }));
                content.AddAttribute(23, "HeaderTemplate", (RenderFragment)(header =>
                {
                    if (ShowsNameColumn())
                    {
                        header.AddMarkupContent(24, "<table><tr><th>Name</th></tr></table>");
                    }
                }));
                content.AddAttribute(25, "ItemTemplate", (RenderFragment<MiniContact>)(contact => item =>
                {
                    if (ShowsNameColumn())
                    {
                        item.OpenElement(26, "table");
                        item.OpenElement(27, "tbody");
                        item.OpenElement(28, "tr");
                        item.OpenElement(29, "td");
                        item.AddContent(30, contact.FullName);
                        item.CloseElement();
                        item.CloseElement();
                        item.AddContent(31, " ");
                        item.CloseElement();
                        item.CloseElement();
                    }
                }));
                content.CloseComponent();

                content.OpenComponent<AutoCompleteFieldSettings>(32);
                // Text and value are both FullName, so the bound string is the contact's name,
                // which the lookups then send as id.
                content.AddAttribute(33, "Text", "FullName");
                content.AddAttribute(34, "Value", "FullName");
                content.CloseComponent();

                content.OpenComponent<AutoCompleteEvents<string, MiniContact>>(35);
                content.AddAttribute(36, "Blur", EventCallback.Factory.Create<object>(this, vBluredd));
                content.AddAttribute(37, "Filtering", EventCallback.Factory.Create<FilteringEventArgs>(this, CCFilter));
                content.AddAttribute(38, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs<string, MiniContact>>(this, onValueChange));
                content.AddAttribute(39, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<MiniContact>>(this, onValueSelChange));
                content.AddAttribute(40, "Opened", EventCallback.Factory.Create<PopupEventArgs>(this, CCOpened));
                content.AddAttribute(41, "Created", EventCallback.Factory.Create<object>(this, Created));
                content.CloseComponent();
            }));
            // Re-captured on every render; the event handlers call the popup and filter methods
            // through this reference.
            builder.AddComponentReferenceCapture(42, picker => genericCustomerPicker = (SfAutoComplete<string, MiniContact>)picker);
            builder.CloseComponent();

            // The button appears only when canEdit and canCreate are both true; canCreate defaults
            // to false.
            if (canEdit && canCreate)
            {
                builder.OpenComponent<SfButton>(43);
                builder.AddAttribute(44, "Content", "Add Contact");
                builder.AddAttribute(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, openCreateCust));
                builder.AddAttribute(46, "IconPosition", IconPosition.Left);
                builder.AddAttribute(47, "type", "button");
                builder.AddAttribute(48, "CssClass", "e-link");
                builder.AddComponentReferenceCapture(49, button => newConBut = (SfButton)button);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.AddMarkupContent(50, "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n\n\n\n    .e-tooltip-css {\n        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));\n        visibility: visible;\n    }\n\n    .e-tooltipblank-css {\n        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));\n        visibility: hidden;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n</style>");
        }

        /// <summary>
        /// Clears DataSourceObs and disposes the object reference, as Dispose does; a background
        /// lookup finishing afterwards recreates the collection because the setter checks for null.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            DataSourceObs = null;
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }
        public async void Dispose()
        {
            DataSourceObs = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Can arrive from a cascading value or as a plain parameter and defaults to "".
        /// </summary>
        [CascadingParameter]
        [Parameter]
        public string TTContent { get; set; } = "";
        /// <summary>
        /// Filled together with TTContID whenever a contact lookup returns a result.
        /// </summary>
        public string TTFullName = "";
        public string TTPhone = "";
        public string TTEmail = "";
        public string TTZip = "";
        public string TTAdd1 = "";
    }
}
