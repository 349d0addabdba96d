/*
 * Wraps an autocomplete picker that searches customers, suppliers or sites over HTTP and writes
 * the chosen customer back into the parent page's entity. Typing raises the Filtering event, which
 * runs getDComboBoxData against the endpoint chosen by searchT and hands the results to the
 * picker. Picking or clearing a value runs onValueChange and onValueSelChange, which fetch the
 * customer's details into the TT fields, set or clear the matching customer link on pageData, and
 * notify the parent. Setting CustomCustDropValue also fetches the customer by name and replaces
 * the data source with that single record. The first render computes the placeholder and
 * visibility from renameFields and regionalVocab, and after it OnParametersSet and ShouldRender
 * limit re-renders to changes in the value or the filter text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using RestSharp;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using MatBlazor;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using System.Data;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// The render tree is built by hand in BuildRenderTree, so the markup, the event wiring and the
    /// component reference all live in this class. The picker reference genericCustomerPicker is
    /// set only once that tree has rendered, and the methods that show, hide or filter the popup
    /// depend on it.
    /// </summary>
    public class CustSupAutoCompleteField : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and disposed by Dispose, DisposeAsync and DisposeOld; the
        /// null check covers disposal before any render has happened.
        /// </summary>
        DotNetObjectReference<CustSupAutoCompleteField> ObjectReference;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject] HttpClient _httpClient { get; set; }

        private SfButton newCustBut;
        private SfButton newSiteBut;
        private SfButton newOEMBut;


        /// <summary>
        /// Specifies whether the text can be modified or not.
        /// </summary>
        [Parameter] public bool Disabled { get; set; } = true;

        /// <summary>
        /// Specifies whether the text can be modified or not.
        /// </summary>
        [Parameter] public bool canEdit { get; set; } = true;

        /// <summary>
        /// Chooses which search endpoint getDComboBoxData posts to; a null value, or a value with
        /// no matching case, makes searches return an empty list.
        /// </summary>
        [Parameter] public searchType? searchT { get; set; }
        [Parameter] public Type entityType { get; set; }
        [Parameter] public List<RenameField> renameFields { get; set; }
        [Parameter] public List<RegionalVocab> regionalVocab { get; set; }
        [Parameter] public string entityTypeOverride { get; set; }
        [Parameter] public string nameOfString { get; set; }
        [Parameter] public bool readOny { get; set; }
        [Parameter] public string defaultNameOfString { get; set; }
        /// <summary>
        /// The entity the parent is editing. Its runtime type, compared exactly with GetType,
        /// decides which customer field a selection sets or clears and which columns the popup
        /// shows, so a subclass of a listed type matches none of the checks.
        /// </summary>
        [Parameter] public object pageData { get; set; }
        /// <summary>
        /// When pageData is Activities_Items and the value is cleared, 0 clears the Activity's
        /// CustomerCrefNavigation, 1 its ClientCrefNavigation and 2 its OEMCrefNavigation; any
        /// other value clears none of them.
        /// </summary>
        [Parameter] public int jobType { get; set; }

        /// <summary>
        /// When pageData is Assets and the value is cleared, 0 clears CurrentClientCrefNavigation,
        /// 1 BelongsToCrefNavigation and 2 OriginatorCrefNavigation; any other value clears
        /// nothing.
        /// </summary>
        [Parameter] public int assetType { get; set; }

        /// <summary>
        /// Backing collection for the picker's DataSource attribute. The CustomCustDropValue setter
        /// replaces its contents, and both Dispose methods set it to null.
        /// </summary>
        public ObservableCollection<MiniCustomer> DataSourceObs { get; set; } =
          new ObservableCollection<MiniCustomer>();

        /// <summary>
        /// When true, CCOpened runs an empty-text search as the popup opens. It is a plain property
        /// rather than a parameter, so only code holding a reference to the component can set it.
        /// </summary>
        public bool AutoPopulateSearch { get; set; }

        public object RelatedObject { get; set; }


        /// <summary>
        /// Called by CCFilter with the typed text when no result matches it exactly, and with null
        /// when one does, so the parent can tell free text from a known name. CCFilter calls it
        /// without a null check, so a parent that lets filtering run must supply it.
        /// </summary>
        [Parameter] public Action<string> getTextValueName { get; set; }

        /// <summary>
        /// Receives the bound value after a selection or a clear; null is passed when the field was
        /// emptied.
        /// </summary>
        [Parameter] public Action<string> CValueChanged { get; set; }

        [Parameter] public Action<int> popupLinkClick { get; set; }

        [Parameter]
        public List<MiniCustomer> DataSource
        {
            // Returns a new list on each read, so adding to the returned list does not change the
            // picker's items.
            get { return DataSourceObs.ToList(); }
            set
            {
                // A null assignment is ignored, so the current items stay in place.
                if (value != null)
                {
                    DataSourceObs = new ObservableCollection<MiniCustomer>(value);
                }
            }
        }

        public string genericTextBoxVis { get; set; }

        [Parameter] public bool canCreate { get; set; }

        private string _value { get; set; }
        /// <summary>
        /// Two-way bound picker value, which is the selected customer's name. A non-null new value
        /// starts two background lookups by name and then notifies both change callbacks. A null
        /// value hides the TT details.
        /// </summary>
        [Parameter]
        public string CustomCustDropValue
        {
            get { return _value; }
            set
            {
                // TTVis drops even when the value was already null, before the equality check
                // below can return early.
                if (value == null)
                {
                    TTVis = false;
                }
                // Equal values return early, so re-binding the same name (for example "Acme" to
                // "Acme") starts no lookups and raises no callbacks.
                if (EqualityComparer<string>.Default.Equals(value, _value))
                {
                    return;
                }
                if (value != null)
                {
                    // The first lookup rebuilds the data source, so the picker holds an entry for
                    // the bound name even when that name did not come from a search.
                    _ = InvokeAsync(async () => {
                    httpService.setTokenNA();
                    // A property setter cannot await, so this lookup runs in InvokeAsync. The value
                    // is the customer name, because the field settings use CustomerName as both
                    // Text and Value, so the lookup is keyed by name.
                    MiniCustomer x = await _httpClient.GetFromJsonAsync<MiniCustomer>("/GetCustomerByNameMini?id=" + value,
                        new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });

                    if (x != null)
                    {
                        if (DataSourceObs == null)
                        {
                            DataSourceObs = new ObservableCollection<MiniCustomer>();
                        }
                        else
                        {
                            DataSourceObs.Clear();
                        }

                        if (DataSourceObs != null)
                        {
                            // The list was just created or cleared, so it is empty and exactly one
                            // entry is added here.
                            if (DataSourceObs.Count == 0)
                            {
                                // Only seven fields are copied into the new entry: the reference,
                                // name, first billing address line, billing email, ID, billing zip
                                // code and phone.
                                var arg = new MiniCustomer();
                                arg.CustomerRef = x.CustomerRef;
                                arg.CustomerName = x.CustomerName;
                                arg.BillingAddress1 = x.BillingAddress1;
                                arg.BillingEmail = x.BillingEmail;
                                arg.CustomerID = x.CustomerID;
                                arg.BillingZipCode = x.BillingZipCode;
                                arg.Phone = x.Phone;
                                DataSourceObs.Add(arg);
                            }
                        }
                    }
                    // Forces ShouldRender to return true, so the new list appears even when
                    // OnParametersSet had turned rendering off.
                    shouldRender = true;
                    StateHasChanged();
                    });

                    // The second lookup repeats the same request to fill the TT fields with the
                    // customer's ID, name, phone, email, zip and first address line. It makes them
                    // visible only when the customer is found.
                    _ = InvokeAsync(async () => {
                    httpService.setTokenNA();
                    MiniCustomer m = await _httpClient.GetFromJsonAsync<MiniCustomer>("/GetCustomerByNameMini?id=" + value,
                        new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });

                    if (m != null)
                    {
                        TTCustID = m.CustomerID;
                        TTCustName = m.CustomerName;
                        TTPhone = m.Phone;
                        TTEmail = m.BillingEmail;
                        TTZip = m.BillingZipCode;
                        TTAdd1 = m.BillingAddress1;

                        TTVis = true;
                    }
                    shouldRender = true;
                    StateHasChanged();
                    });
                }
                else
                {
                    _value = null;
                }

                // The InvokeAsync calls above are not awaited, so _value changes and the callbacks
                // fire with the new name before either lookup has finished.
                _value = value;
                // Both callbacks are started but not awaited, so the setter returns before the
                // parent has handled them.
                CustomCustDropValueChanged.InvokeAsync(value);
                ValueChanged.InvokeAsync(value);
            }
        }

        /// <summary>
        /// Set to true at the end of the first render; until then OnParametersSet leaves
        /// shouldRender alone.
        /// </summary>
        private bool FirstRender { get; set; }
        
        /// <summary>
        /// Value seen at the last OnParametersSet after the first render, used to detect a change
        /// in the bound value.
        /// </summary>
        private string CustomCustDropValuePrev { get; set; }
       
        /// <summary>
        /// Filter text seen at the last OnParametersSet after the first render, used the same way
        /// as CustomCustDropValuePrev.
        /// </summary>
        private string filterValOnClosePrev { get; set; }

        /// <summary>
        /// Method invoked when the component has received parameters from its parent in
        /// the render tree, and the incoming values have been assigned to properties.
        /// </summary>
        protected override void OnParametersSet()
        {
            // After the first render, each parameter set from the parent re-renders only if the
            // value or filterValOnClose changed. Example: value "Acme" both times and the same
            // filter text give shouldRender false, so the picker is not re-rendered.
            if (FirstRender)
            {
                shouldRender =
                    (CustomCustDropValue != CustomCustDropValuePrev) 
                    || (filterValOnClose != filterValOnClosePrev);
                // The current values are stored after the comparison, so the next call compares
                // against this one.
                CustomCustDropValuePrev = CustomCustDropValue;
                filterValOnClosePrev = filterValOnClose;              
            }
        }

        /// <summary>
        /// Returns the flag set by OnParametersSet or by the setter's lookups. While it is false,
        /// StateHasChanged calls from other methods do not re-render.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        /// <summary>
        /// Invoked when the value in the input is changed
        /// </summary>
        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }
        
        /// <summary>
        /// Invoked when the value in the input is changed
        /// </summary>
        [Parameter]
        public EventCallback<string> CustomCustDropValueChanged { get; set; }


        /// <summary>
        /// Specifies a component to report validation information to.
        /// </summary>
        [Parameter] public FluentValidator fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        [Parameter] public Action<string> createdControl { get; set; }
        [Parameter] public Action<int> createPressed { get; set; }

        [Parameter] public Action<EditContext,string> blurredPassMS { get; set; }

        /// <summary>
        /// The TT fields hold the details of the last customer found by name, and TTVis says
        /// whether they are shown. The setter's second lookup, onValueChange and onValueSelChange
        /// fill them.
        /// </summary>
        public int TTCustID = 0;
        public bool TTVis = false;

        /// <summary>
        /// Captured in BuildRenderTree by AddComponentReferenceCapture, so it is null before the
        /// first render.
        /// </summary>
        private SfAutoComplete<string, MiniCustomer> genericCustomerPicker;
        private string genericTextBoxBindVal { get; set; }
        [Parameter]
        public string genericPickerVal { get; set; } = "Customer";

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
        /// <summary>
        /// Starts as true, so every render goes ahead until OnParametersSet runs with FirstRender
        /// set.
        /// </summary>
        private bool shouldRender = true;

        private SfCheckBox<bool> genericCheckBox;

        // Declare a ValidationMessageStore instance
        public ValidationMessageStore ValidationMessageStore;

        [CascadingParameter] [Parameter] public string TTContent { get; set; } = "";

        
        private System.Type models = typeof(MiniCustomer); 

        /// <summary>
        /// Runs a search with the typed text while the popup is hidden and a spinner shows, then
        /// reopens the popup. Because the method is async void, nothing awaits it.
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
        /// Runs a search with empty text, so the endpoint receives searchText as "". It then waits
        /// 200 ms and asks for a render before showing the popup, and that render only happens
        /// while shouldRender is true.
        /// </summary>
        private async Task searchDD()
        {
            var text = "";
            await genericCustomerPicker.HidePopup();
            await genericCustomerPicker.ShowSpinner();
            await getDComboBoxData(text);
            await genericCustomerPicker.HideSpinner();
            await Task.Delay(200);
            StateHasChanged();
            await genericCustomerPicker.ShowPopup();
        }

        [Inject] IJSRuntime jsRuntime { get; set; }

        /// <summary>
        /// Holds typed text that matched no result exactly, or null when it did. OnParametersSet
        /// compares it with its previous value to decide whether to re-render.
        /// </summary>
        public string filterValOnClose;
        /// <summary>
        /// Replaces the picker's own filtering with a server search. Example: typing "Ac" returns
        /// "Acme" and "Acorn"; neither equals "Ac", so the picker shows both, filterValOnClose
        /// becomes "Ac" and getTextValueName receives "Ac". Typing "Acme" exactly would send null
        /// instead.
        /// </summary>
        private async Task CCFilter(FilteringEventArgs args)
        {
            var val = args.Text;
            // Stops the picker from filtering its own data, so only the list passed to FilterAsync
            // is shown.
            args.PreventDefaultAction = true;

            if (val != null)
            {
                var lMiniC = await getDComboBoxData(val);

                // The pattern is also false for null, which getDComboBoxData returns when a search
                // is already running or throws. That case, like an empty result, hides the popup
                // and treats the text as free text.
                if (lMiniC is { Count: > 0 })
                {
                    await genericCustomerPicker.FilterAsync(lMiniC);
                    filterValOnClose = null;
                  
                    // The comparison is exact and case-sensitive, so "acme" does not match "Acme".
                    if (lMiniC.Any(x => x.CustomerName == val))
                    {
                        getTextValueName(null);
                    }
                    else
                    {
                        filterValOnClose = val;
                        getTextValueName(val);
                    }
                }
                else
                {
                    filterValOnClose = val;
                    getTextValueName(val);
                    await genericCustomerPicker.HidePopupAsync();
                }
            }
        }


        /// <summary>
        /// Tells the parent which create action was asked for: 0 here for a customer, 1 from
        /// openCreateSite and 2 from openCreateOEM. createPressed is called without a null check.
        /// </summary>
        public void openCreateCust(MouseEventArgs args)
        {
            createPressed(0);
        }

        public void openCreateSite(MouseEventArgs args)
        {
            createPressed(1);
        }

        public void openCreateOEM(MouseEventArgs args)
        {
            createPressed(2);
        }


        /// <summary>
        /// Counts popup opens for CCOpened, so the automatic search runs on every other open.
        /// </summary>
        private int skipSecondOpen = 0;

        /// <summary>
        /// Example with AutoPopulateSearch true: the first open (counter 0) searches with empty
        /// text, sets the counter to 1 and filters the picker to the results. The second open
        /// resets the counter to 0 without searching, and the third searches again. When
        /// AutoPopulateSearch is false, nothing happens.
        /// </summary>
        private async Task CCOpened(PopupEventArgs args)
        {
            if (AutoPopulateSearch)
            {
                if (skipSecondOpen < 1)
                {
                    var lMiniC = await getDComboBoxData("");
                    skipSecondOpen++;
                    await genericCustomerPicker.FilterAsync(lMiniC);
                }
                else
                {
                    skipSecondOpen = 0;
                }
            }
        }

        /// <summary>
        /// Wired to the picker's Created event; it passes the fixed string "done" to the parent
        /// when createdControl is set.
        /// </summary>
        private async Task Created(object args)
        {
            if (createdControl != null)
            {
                createdControl("done");
            }
        }

        /// <summary>
        /// Builds size random letters from the 26-letter block starting at offset. Random.Next
        /// excludes its upper bound, so offset + 26 keeps 'Z' or 'z' as the last possible letter.
        /// Example: size 4 might give "QHBX". With lowerCase true the letters already come from 'a'
        /// to 'z', so ToLower changes nothing, and a size of 0 returns "".
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new StringBuilder(size);

            // Unicode/ASCII Letters are divided into two blocks
            // (Letters 65–90 / 97–122):
            // The first group containing the uppercase letters and
            // the second group containing the lowercase.  

            // char is a single Unicode character  
            char offset = lowerCase ? 'a' : 'A';
            const int lettersOffset = 26; // A...Z or a..z: length=26  

            for (var i = 0; i < size; i++)
            {
                var
                    @char =
                        (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }

        /// <summary>
        /// One Random instance serves every RandomString call on this component.
        /// </summary>
        private readonly Random _random = new();

        /// <summary>
        /// Clears the customer on pageData, which must be a Customers_Contacts. With any other type
        /// or with null, the as cast yields null and the assignment throws.
        /// </summary>
        private async void clearSel(MouseEventArgs args)
        {
            (pageData as Customers_Contacts).Customer = null;
            StateHasChanged();
        }

        /// <summary>
        /// Mouse-event adapter that runs the empty-text search in searchDD.
        /// </summary>
        private async void searchComboD(MouseEventArgs args)
        {
            await searchDD();
        }

        /// <summary>
        /// Changes the endpoint used by later searches. If the parent passes searchT, its next
        /// parameter set replaces this value.
        /// </summary>
        public async void setSearchT(searchType? val)
        {
            searchT = val;
        }

        /// <summary>
        /// Lets only one getDComboBoxData request run at a time; a call made while it is true
        /// returns null at once.
        /// </summary>
        private bool isSearching = false;
      

        /// <summary>
        /// Posts the search text with id -1 and MaxResults 10 to the endpoint chosen by searchT,
        /// and returns the list it reads back. Returns null when a search is already running or
        /// when any step throws. The flag is reset on both the normal and the failing path, so
        /// later searches can still run.
        /// </summary>
        private async Task<List<MiniCustomer>> getDComboBoxData(string argst)
        {
            try
            {
                if (!isSearching)
                {
                    isSearching = true;
                    var retVal = new List<MiniCustomer>();
                    // With searchT null or unmatched, retVal stays an empty list, so the caller
                    // gets an empty list rather than null.
                    switch (searchT)
                    {
                        // Every case sends the same payload shape and reads a List<MiniCustomer>.
                        // The cases differ only in the endpoint path and in whether the token call
                        // comes before or after the payload is built.
                        case searchType.cust:
                            await httpService.setToken();
                            var args = new searchCustMiniData() { id = -1, MaxResults = 10, searchText = argst };
                            {
                                // ReferenceHandler.Preserve makes the serializer write and expect
                                // $id and $ref metadata, so the server's JSON must follow the same
                                // scheme for the list to read back.
                                retVal = await (await _httpClient.PostAsJsonAsync("/SimpleSiteCustomerSuppliersSearchMini", args, new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                })).Content.ReadFromJsonAsync<List<MiniCustomer>>(new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                                
                            }
                            break;
                       

                        case searchType.supp:
                            await httpService.setToken();
                            var args2 = new searchCustMiniData() { id = -1, MaxResults = 10, searchText = argst };
                            {
                                retVal = await (await _httpClient.PostAsJsonAsync("/SimpleSupplierSearchMini", args2, new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                })).Content.ReadFromJsonAsync<List<MiniCustomer>>(new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                            }   
                            break;
                        case searchType.customer:
                            var args3 = new searchCustMiniData() { id = -1, MaxResults = 10, searchText = argst };
                            {
                                await httpService.setToken();
                                retVal = await (await _httpClient.PostAsJsonAsync("/SimpleCustomerSearchMini", args3, new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                })).Content.ReadFromJsonAsync<List<MiniCustomer>>(new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                            }
                            break;
                        case searchType.site:
                            var args4 = new searchCustMiniData() { id = -1, MaxResults = 10, searchText = argst };
                            {
                                await httpService.setToken();
                                retVal = await (await _httpClient.PostAsJsonAsync("/SimpleSiteSearchMini", args4, new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                })).Content.ReadFromJsonAsync<List<MiniCustomer>>(new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                            }
                            break;
                        case searchType.sitesForCust:

                            var args5 = new searchCustMiniData() { id = -1, MaxResults = 10, searchText = argst };
                            {
                                await httpService.setToken();
                                retVal = await (await _httpClient.PostAsJsonAsync("/SimpleSiteForCustomerSearchMini", args5, new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                })).Content.ReadFromJsonAsync<List<MiniCustomer>>(new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                            }
                            break;
                        case searchType.CustomersForSite:
                            var args6 = new searchCustMiniData() { id = -1, MaxResults = 10, searchText = argst };
                            {
                                await httpService.setToken();
                                retVal = await (await _httpClient.PostAsJsonAsync("/SimpleCustomersForSiteSearchMini", args6, new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                })).Content.ReadFromJsonAsync<List<MiniCustomer>>(new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                            }
                            break;
                    }

                    // Reached only after a search has finished; resetting the flag here is what
                    // lets the next search start.
                    isSearching = false;
                    return retVal;
                }
            }
            catch (Exception ex)
            {
                isSearching = false;
                return null;
            }
            // Reached only when isSearching was already true on entry.
            return null;
        }

        /// <summary>
        /// Passes a link index on to the parent when popupLinkClick is set.
        /// </summary>
        private async void popupLinkClicked(int args)
        {
            if (popupLinkClick != null)
            {
                popupLinkClick(args);
            }
        }

        private async void CCBlur(object args)
        {
        }

        /// <summary>
        /// Handles a selection from the popup. With a named item and a pageData, it looks up the
        /// customer by name to fill the TT fields, then loads the full Customers record into the
        /// Customer property of Customers_Contacts, Activities_Items or JobRequests. With no name,
        /// it clears the customer link that pageData's type, together with assetType or jobType,
        /// points at. It then notifies CValueChanged and CustomCustDropValueChanged and hides the
        /// popup.
        /// </summary>
        private async void onValueSelChange(SelectEventArgs<MiniCustomer> args)
        {
            if (args.ItemData.CustomerName != null)
            {
                if (pageData != null)
                {
                    await httpService.setToken();
                    MiniCustomer x = await _httpClient.GetFromJsonAsync<MiniCustomer>("/GetCustomerByNameMini?id=" + args.ItemData.CustomerName,
                        new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });

                    // When the lookup returns null, the TT fields keep their earlier values and
                    // TTVis is not changed.
                    if (x != null)
                    {
                        TTCustID = x.CustomerID;
                        TTCustName = x.CustomerName;
                        TTPhone = x.Phone;
                        TTEmail = x.BillingEmail;
                        TTZip = x.BillingZipCode;
                        TTAdd1 = x.BillingAddress1;
                        TTVis = true;
                    }

                    // These are separate if statements on exact runtime types, so at most one
                    // matches. The full record comes from GetCustomerByNamesFull, a different
                    // endpoint from the lookup above.
                    if (pageData.GetType() == typeof(Customers_Contacts))
                    {
                        await httpService.setToken();

                        var data1 = pageData as Customers_Contacts;
                        (pageData as Customers_Contacts).Customer = await _httpClient
                            .GetFromJsonAsync<Customers>("/GetCustomerByNamesFull?id=" + args.ItemData.CustomerName,
                                new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                    }

                    if (pageData.GetType() == typeof(Activities_Items))
                    {
                        await httpService.setToken();

                        var data1 = pageData as Activities_Items;
                        (pageData as Activities_Items).Customer = await _httpClient
                            .GetFromJsonAsync<Customers>("/GetCustomerByNamesFull?id=" + args.ItemData.CustomerName,
                                new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                    }

                    // The else below belongs only to this JobRequests check, and its tempTS branch
                    // sets nothing.
                    if (pageData.GetType() == typeof(JobRequests))
                    {
                        await httpService.setToken();


                        var data1 = pageData as JobRequests;
                        (pageData as JobRequests).Customer = await _httpClient
                            .GetFromJsonAsync<Customers>("/GetCustomerByNamesFull?id=" + args.ItemData.CustomerName,
                                new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                    }
                    else if (pageData.GetType() == typeof(tempTS))
                    {
                       
                    }
                }
                else
                {
                    // With no pageData, no lookup runs and the TT details are hidden.
                    TTVis = false;
                }

                // CValueChanged is also called after these branches, so on this path a non-null
                // CustomCustDropValue reaches it twice.
                if (CValueChanged != null)
                {
                    if (CustomCustDropValue != null)
                    {
                        CValueChanged(CustomCustDropValue);
                    }
                }
            }
            else
            {
                // Each type-specific check below sets its own link to null. For Assets, assetType
                // 0, 1 or 2 picks the link; for Activities_Items, jobType does the same on its
                // Activity, which must not be null.
                if (pageData != null)
                {
                    if (pageData.GetType() == typeof(JobRequests))
                    {
                        (pageData as JobRequests).Customer = null;
                    }

                    if (pageData.GetType() == typeof(Orders))
                    {
                        (pageData as Orders).Customer = null;
                    }

                    if (pageData.GetType() == typeof(Customers_Contacts))
                    {
                        (pageData as Customers_Contacts).Customer = null;
                    }

                    // For Customers the link cleared is ParentSite, not a Customer property.
                    if (pageData.GetType() == typeof(Customers))
                    {
                        (pageData as Customers).ParentSite = null;
                    }

                    if (pageData.GetType() == typeof(Assets) && assetType == 0)
                    {
                        (pageData as Assets).CurrentClientCrefNavigation = null;
                    }

                    if (pageData.GetType() == typeof(Assets) && assetType == 1)
                    {
                        (pageData as Assets).BelongsToCrefNavigation = null;
                    }

                    if (pageData.GetType() == typeof(Assets) && assetType == 2)
                    {
                        (pageData as Assets).OriginatorCrefNavigation = null;
                    }


                    if (pageData.GetType() == typeof(Activities_Items) && jobType == 0)
                    {
                        (pageData as Activities_Items).Activity.CustomerCrefNavigation = null;
                    }

                    if (pageData.GetType() == typeof(Activities_Items) && jobType == 1)
                    {
                        (pageData as Activities_Items).Activity.ClientCrefNavigation = null;
                    }

                    // The else pairs with this jobType == 2 check. A tempTS is never an
                    // Activities_Items, so that branch runs whenever pageData is a tempTS.
                    if (pageData.GetType() == typeof(Activities_Items) && jobType == 2)
                    {
                        (pageData as Activities_Items).Activity.OEMCrefNavigation = null;
                    }
                    else if (pageData.GetType() == typeof(tempTS))
                    {
                        (pageData as tempTS).selCust = null;
                    }
                }
            }

            // Passes the current bound value, null included, so the parent sees a clear as well as
            // a selection.
            if (CValueChanged != null)
            {
                if (CustomCustDropValue != null)
                {
                    CValueChanged(CustomCustDropValue);
                }
                else
                {
                    CValueChanged(null);
                }
            }

            await CustomCustDropValueChanged.InvokeAsync(CustomCustDropValue);

            // Hides the popup only after the parent has been told of the change.
            await genericCustomerPicker.HidePopupAsync();
        }

        /// <summary>
        /// Handles the picker's ValueChange event in the same way as onValueSelChange, but is keyed
        /// by the new value string args.Value rather than by the selected item's name.
        /// </summary>
        private async void onValueChange(ChangeEventArgs<String, MiniCustomer> args)
        {
            // A null value means the field was emptied, for example with the clear button, and
            // runs the clearing branch below.
            if (args.Value != null)
            {
                if (pageData != null)
                {
                    await httpService.setToken();
                    // The value string is used as the customer name in the lookup query.
                    MiniCustomer x = await _httpClient.GetFromJsonAsync<MiniCustomer>("/GetCustomerByNameMini?id=" + args.Value,
                        new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });

                    if (x != null)
                    {
                        TTCustID = x.CustomerID;
                        TTCustName = x.CustomerName;
                        TTPhone = x.Phone;
                        TTEmail = x.BillingEmail;
                        TTZip = x.BillingZipCode;
                        TTAdd1 = x.BillingAddress1;
                        TTVis = true;
                    }

                    // Only Customers_Contacts, Activities_Items and JobRequests receive a full
                    // Customers record when a value is set.
                    if (pageData.GetType() == typeof(Customers_Contacts))
                    {
                        await httpService.setToken();

                        var data1 = pageData as Customers_Contacts;
                        (pageData as Customers_Contacts).Customer = await _httpClient
                            .GetFromJsonAsync<Customers>("/GetCustomerByNamesFull?id=" + args.Value,
                                new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                    }

                    if (pageData.GetType() == typeof(Activities_Items))
                    {
                        await httpService.setToken();

                        var data1 = pageData as Activities_Items;
                        (pageData as Activities_Items).Customer = await _httpClient
                            .GetFromJsonAsync<Customers>("/GetCustomerByNamesFull?id=" + args.Value,
                                new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                    }

                    if (pageData.GetType() == typeof(JobRequests))
                    {
                        await httpService.setToken();


                        var data1 = pageData as JobRequests;
                        (pageData as JobRequests).Customer = await _httpClient
                            .GetFromJsonAsync<Customers>("/GetCustomerByNamesFull?id=" + args.Value,
                                new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                    }
                    else if (pageData.GetType() == typeof(tempTS))
                    {
                        
                    }
                }
                else
                {
                    // As in onValueSelChange, without a pageData the TT details are hidden and no
                    // request is made.
                    TTVis = false;
                }

                if (CValueChanged != null)
                {
                    if (CustomCustDropValue != null)
                    {
                        CValueChanged(CustomCustDropValue);
                    }
                }
            }
            else
            {
                // Orders, Customers and Assets are touched only when clearing; setting a value
                // assigns nothing on them.
                if (pageData != null)
                {
                    if (pageData.GetType() == typeof(JobRequests))
                    {
                        (pageData as JobRequests).Customer = null;
                    }

                    if (pageData.GetType() == typeof(Orders))
                    {
                        (pageData as Orders).Customer = null;
                    }

                    if (pageData.GetType() == typeof(Customers_Contacts))
                    {
                        (pageData as Customers_Contacts).Customer = null;
                    }

                    if (pageData.GetType() == typeof(Customers))
                    {
                        (pageData as Customers).ParentSite = null;
                    }

                    if (pageData.GetType() == typeof(Assets) && assetType == 0)
                    {
                        (pageData as Assets).CurrentClientCrefNavigation = null;
                    }

                    if (pageData.GetType() == typeof(Assets) && assetType == 1)
                    {
                        (pageData as Assets).BelongsToCrefNavigation = null;
                    }

                    if (pageData.GetType() == typeof(Assets) && assetType == 2)
                    {
                        (pageData as Assets).OriginatorCrefNavigation = null;
                    }


                    if (pageData.GetType() == typeof(Activities_Items) && jobType == 0)
                    {
                        (pageData as Activities_Items).Activity.CustomerCrefNavigation = null;
                    }

                    if (pageData.GetType() == typeof(Activities_Items) && jobType == 1)
                    {
                        (pageData as Activities_Items).Activity.ClientCrefNavigation = null;
                    }

                    // As in onValueSelChange, the tempTS branch hangs off this jobType == 2 check
                    // and runs for any tempTS.
                    if (pageData.GetType() == typeof(Activities_Items) && jobType == 2)
                    {
                        (pageData as Activities_Items).Activity.OEMCrefNavigation = null;
                    }
                    else if (pageData.GetType() == typeof(tempTS))
                    {
                        (pageData as tempTS).selCust = null;
                    }
                }
            }

            // On a non-null value with pageData present, CValueChanged has already been called
            // above when CustomCustDropValue is non-null, so it runs a second time here.
            if (CValueChanged != null)
            {
                if (CustomCustDropValue != null)
                {
                    CValueChanged(CustomCustDropValue);
                }
                else
                {
                    CValueChanged(null);
                }
            }

            await CustomCustDropValueChanged.InvokeAsync(CustomCustDropValue);

            await genericCustomerPicker.HidePopupAsync();
        }

        public string TTCustName = "";
        public string TTPhone = "";
        public string TTEmail = "";
        public string TTZip = "";
        public string TTAdd1 = "";

        /// <summary>
        /// Waits one second before hiding, so the popup stays on screen briefly after the call.
        /// Because the method is async void, callers cannot await the hide.
        /// </summary>
        public async void closePopup()
        {
           
            await Task.Delay(1000);
            await genericCustomerPicker.HidePopupAsync();
            
        }

        private async void vBluredd()
        {
        }

        /// <summary>
        /// Applies regional vocabulary replacements to value, then strips braces. Example:
        /// "{Brigade}" with a vocab entry mapping "Brigade" to "Team" becomes "{Team}" and then
        /// "Team".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)
        {
            string tempText = value;

            if (tempText != null)
            {
                // The out parameter always overwrites data, so the 500-byte array created here is
                // never read. data holds whatever TryGetValue returns.
                byte[] data = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("ProfileDataID", out data);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("ProfileDataID", out data);
                }


                var sessionInfoX1 = data == null ? null : Convert.ToString(Encoding.UTF8.GetString(data));

                // Replacements run only when profile data was found; the brace stripping below
                // runs either way.
                if (sessionInfoX1 != null)
                {
                    // regionalVocab must be non-null here. Entries are applied in list order, so
                    // an earlier replacement can change what a later MergeName matches.
                    foreach (var vocabData in regionalVocab)
                    {
                        tempText = tempText.Replace(vocabData.MergeName, vocabData.MergeValue);
                    }
                }

                // Braces are removed only when both kinds appear; a lone "{" stays.
                if (tempText.Contains('{') && tempText.Contains('}'))
                {
                    tempText = tempText.Replace("{", "").Replace("}", "");
                }

                return tempText;
            }

            // A null value yields an empty string rather than null.
            return "";
        }

        /// <summary>
        /// Resolves a field's label in two steps: regional vocabulary replacements on rfd.value,
        /// then a custom rename keyed by "type-field", which takes priority when present. Example:
        /// tableName "Customers", no override and fieldName "CustomerName" give the key
        /// "Customers-CustomerName". A RenameField with that ID and FieldName "Client" makes the
        /// result "Client".
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {          
            string retVal = rfd.value;

            string typ = "";
            if (rfd.typeOverride == null)
            {
                typ = rfd.tableName;
            }
            else
            {
                typ = rfd.typeOverride;
            }

            string _ID = typ + "-" + rfd.fieldName;

            //we want to find out regionalText terms - i.e. the word brigade has been changed to team etc
            var regionResult = GetRegionalVocabNA(rfd.value, regionalVocab);

            // GetRegionalVocabNA never returns null, so this branch always replaces retVal, and a
            // null rfd.value becomes "".
            if (regionResult != null)
            {
                retVal = regionResult;
            }
            //we then want to find out if they have renamed custom fields that are stored in a separate table

            var finalResult = renameFields.FirstOrDefault(x => (x.ID == _ID));

            if (finalResult != null)
            {
                retVal = finalResult.FieldName;
            }

            return retVal;
        }

        /// <summary>
        /// Returns a CSS display value: "none" when a matching RenameField has IsVisible false,
        /// otherwise "block", including when no rename exists. The key is built the same way as in
        /// GetRenamedFieldNA.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            #region for hiding the custom fields

            string typ = "";
            if (rfd.typeOverride == null)
            {
                typ = rfd.tableName;
            }
            else
            {
                typ = rfd.typeOverride;
            }

            string _ID = typ + "-" + rfd.fieldName;

            bool retVal = true;

            var finalResult = renameFields.FirstOrDefault(x => (x.ID == _ID));

            if (finalResult != null)
            {
                retVal = finalResult.IsVisible;
            }

            if (retVal == false)
            {
                return ("none");
            }
            else
            {
                return ("block");
            }

            #endregion
        }

        /// <summary>
        /// Computes genericTextBoxVis and genericPickerVal from the rename and vocabulary lists. If
        /// entityType, renameFields or regionalVocab is null, nothing changes: genericTextBoxVis
        /// stays null, so the wrapper's style reads "display:" with no value, and the placeholder
        /// keeps "Customer" or whatever the parent passed. Returns true whether or not anything was
        /// computed.
        /// </summary>
        public async Task<bool> setValues()
        {
            if (entityType != null)
            {
                if ((renameFields != null) && (regionalVocab != null))
                {
                    if (renameFields != null)
                    {
                        //set the visibility status of the GenericPicker component

                        var fA = new renameFieldData
                        {
                            renameFields = renameFields, fieldName = nameOfString,
                            entType = entityType,typeOverride = entityTypeOverride, tableName = entityType.Name
                        };

                        genericTextBoxVis = await GetRenamedFieldDetailVisNA(fA);


                        // defaultNameOfString is the label text passed through the vocabulary and
                        // rename lookups to become the placeholder.
                        var fB = new renameFieldDatas
                        {
                            value = defaultNameOfString
                            ,
                            renameFields = renameFields
                            ,regionalVocab = regionalVocab
                            ,
                            fieldName = nameOfString,
                            typeName = entityType.Name
                            , typeOverride = entityTypeOverride, tableName = entityType.Name, entType = entityType
                        };

                        genericPickerVal = await GetRenamedFieldNA(fB);
                    }
                }
            }

            return true;
        }
        
        
        
        

        protected override async Task OnParametersSetAsync()
        {
            var t = entityType;
        }

        /// <summary>
        /// setValues runs after the first render, once parameters are in place, and StateHasChanged
        /// then re-renders with the computed placeholder and visibility. FirstRender is set last,
        /// so OnParametersSet only starts gating renders for parameter sets that come after this
        /// point.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            #region for contacts

            if (firstRender)
            {               
                
                await setValues();

                ObjectReference = DotNetObjectReference.Create(this);
                StateHasChanged();
                FirstRender = true;
            }

            #endregion
        }

        /// <summary>
        /// Disposes only the object reference and leaves DataSourceObs in place.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds by hand a div wrapping an SfAutoComplete bound to CustomCustDropValue. The picker
        /// gets header and item templates whose columns follow pageData's type, field settings that
        /// map CustomerName, and handlers for filtering, value change, selection, opening and
        /// creation. The sequence numbers are fixed constants, which RenderTreeBuilder's diffing
        /// relies on to match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            // After setValues, genericTextBoxVis is "block" or "none", so a field marked invisible
            // hides the whole control.
            builder.AddAttribute(2, "style", "display:" + genericTextBoxVis);

            builder.OpenComponent<SfAutoComplete<string, MiniCustomer>>(3);
            builder.AddAttribute(4, "EnableVirtualization", false);
            builder.AddAttribute(5, "Width", "calc(100%)");
            builder.AddAttribute(6, "Readonly", readOny);
            builder.AddAttribute(7, "Autofill", false);
            // Disabled is passed as Enabled, so its default of true leaves the picker enabled and
            // false disables it.
            builder.AddAttribute(8, "Enabled", Disabled);
            builder.AddAttribute(9, "CssClass", "e-multi-column");
            builder.AddAttribute(10, "ShowClearButton", true);
            builder.AddAttribute(11, "FilterBarPlaceholder", "Enter search text here");
            builder.AddAttribute(12, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(13, "Placeholder", genericPickerVal);
            builder.AddAttribute(14, "AllowFiltering", false);
            builder.AddAttribute(15, "PopupHeight", "400px");
            // The cast passes the ObservableCollection itself, so the picker receives the same
            // instance that the CustomCustDropValue setter fills.
            builder.AddAttribute(16, "DataSource", (IEnumerable<MiniCustomer>)DataSourceObs);
            builder.AddAttribute(17, "Value", CustomCustDropValue);
            // Writing through the property setter means each value the picker reports starts the
            // setter's lookups and parent callbacks.
            builder.AddAttribute(18, "ValueChanged",
                EventCallback.Factory.Create<string>(this, new Action<string>(newValue => CustomCustDropValue = newValue)));
            // ValueExpression tells the picker which property it is bound to, which form
            // validation uses to identify the field.
            builder.AddAttribute(19, "ValueExpression", (Expression<Func<string>>)(() => CustomCustDropValue));
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<AutoCompleteTemplates<MiniCustomer>>(21);
                childBuilder.AddAttribute(22, "NoRecordsTemplate", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.AddMarkupContent(23, "<span class='norecord'>Enter a customer name</span>");
                }));
                childBuilder.AddAttribute(24, "HeaderTemplate", (RenderFragment)(templateBuilder =>
                {
                    // The header columns must line up with the ItemTemplate branch for the same
                    // pageData type: Customers_Contacts shows name, address and phone; JobRequests
                    // shows name, email and phone; tempTS and every other case show the name only.
                    if (pageData != null && pageData.GetType() == typeof(Customers_Contacts))
                    {
                        templateBuilder.AddMarkupContent(25, "<table><tr><th>Name</th><th>Address</th><th class=\"e-text-right\">Phone</th></tr></table>");
                    }
                    else if (pageData != null && pageData.GetType() == typeof(tempTS))
                    {
                        templateBuilder.AddMarkupContent(26, "<table><tr><th>Name</th></tr></table>");
                    }
                    else if (pageData != null && pageData.GetType() == typeof(JobRequests))
                    {
                        templateBuilder.AddMarkupContent(27, "<table><tr><th>Name</th><th>Email</th><th class=\"e-text-right\">Phone</th></tr></table>");
                    }
                    else
                    {
                        templateBuilder.AddMarkupContent(28, "<table><tr><th>Name</th></tr></table>");
                    }
                }));
                childBuilder.AddAttribute(29, "ItemTemplate", (RenderFragment<MiniCustomer>)(context => itemBuilder =>
                {
                    if (pageData != null && pageData.GetType() == typeof(Customers_Contacts))
                    {
                        itemBuilder.OpenElement(30, "table");
                        itemBuilder.OpenElement(31, "tbody");
                        itemBuilder.OpenElement(32, "tr");
                        itemBuilder.OpenElement(33, "td");
                        itemBuilder.AddContent(34, context.CustomerName);
                        itemBuilder.CloseElement();
                        itemBuilder.OpenElement(35, "td");
                        itemBuilder.AddContent(36, context.BillingAddress1);
                        itemBuilder.CloseElement();
                        itemBuilder.OpenElement(37, "td");
                        itemBuilder.AddAttribute(38, "th", true);
                        itemBuilder.AddAttribute(39, "class", "e-text-right");
                        itemBuilder.OpenElement(40, "a");
                        itemBuilder.AddAttribute(41, "style", "color: #37b8eb;");
                        // Phone becomes a tel: link; a null phone gives the href "tel:".
                        itemBuilder.AddAttribute(42, "href", "tel:" + context.Phone);
                        itemBuilder.AddContent(43, context.Phone);
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                    }
                    else if (pageData != null && pageData.GetType() == typeof(tempTS))
                    {
                        itemBuilder.OpenElement(44, "table");
                        itemBuilder.OpenElement(45, "tbody");
                        itemBuilder.OpenElement(46, "tr");
                        itemBuilder.OpenElement(47, "td");
                        itemBuilder.AddContent(48, context.CustomerName);
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                    }
                    else if (pageData != null && pageData.GetType() == typeof(JobRequests))
                    {
                        itemBuilder.OpenElement(49, "table");
                        itemBuilder.OpenElement(50, "tbody");
                        itemBuilder.OpenElement(51, "tr");
                        itemBuilder.OpenElement(52, "td");
                        itemBuilder.AddContent(53, context.CustomerName);
                        itemBuilder.CloseElement();
                        itemBuilder.OpenElement(54, "td");
                        itemBuilder.AddContent(55, context.BillingEmail);
                        itemBuilder.CloseElement();
                        itemBuilder.OpenElement(56, "td");
                        itemBuilder.AddAttribute(57, "th", true);
                        itemBuilder.AddAttribute(58, "class", "e-text-right");
                        itemBuilder.OpenElement(59, "a");
                        itemBuilder.AddAttribute(60, "style", "color: #37b8eb;");
                        itemBuilder.AddAttribute(61, "href", "tel:" + context.Phone);
                        itemBuilder.AddContent(62, context.Phone);
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                    }
                    else
                    {
                        itemBuilder.OpenElement(63, "table");
                        itemBuilder.OpenElement(64, "tbody");
                        itemBuilder.OpenElement(65, "tr");
                        itemBuilder.OpenElement(66, "td");
                        itemBuilder.AddContent(67, context.CustomerName);
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                    }
                }));
                childBuilder.CloseComponent();

                childBuilder.OpenComponent<AutoCompleteFieldSettings>(68);
                childBuilder.AddAttribute(69, "Text", "CustomerName");
                childBuilder.AddAttribute(70, "Value", "CustomerName");
                childBuilder.CloseComponent();

                // Handlers are bound with this component as receiver, so EventCallback asks for a
                // re-render after each one, subject to ShouldRender.
                childBuilder.OpenComponent<AutoCompleteEvents<string, MiniCustomer>>(71);
                childBuilder.AddAttribute(72, "Blur",
                    EventCallback.Factory.Create<object>(this, new Action(vBluredd)));
                childBuilder.AddAttribute(73, "Filtering",
                    EventCallback.Factory.Create<FilteringEventArgs>(this, new Func<FilteringEventArgs, Task>(CCFilter)));
                childBuilder.AddAttribute(74, "ValueChange",
                    EventCallback.Factory.Create<ChangeEventArgs<string, MiniCustomer>>(this, new Action<ChangeEventArgs<string, MiniCustomer>>(onValueChange)));
                childBuilder.AddAttribute(75, "Opened",
                    EventCallback.Factory.Create<PopupEventArgs>(this, new Func<PopupEventArgs, Task>(CCOpened)));
                childBuilder.AddAttribute(76, "Created",
                    EventCallback.Factory.Create<object>(this, new Func<object, Task>(Created)));
                childBuilder.AddAttribute(77, "OnValueSelect",
                    EventCallback.Factory.Create<SelectEventArgs<MiniCustomer>>(this, new Action<SelectEventArgs<MiniCustomer>>(onValueSelChange)));
                childBuilder.CloseComponent();
            }));
            // Stores the rendered picker in genericCustomerPicker after each render, so the popup
            // and search methods can reach it.
            builder.AddComponentReferenceCapture(78, picker => genericCustomerPicker = (SfAutoComplete<string, MiniCustomer>)picker);
            builder.CloseComponent();

            builder.CloseElement();

            builder.AddMarkupContent(79, "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n\n\n\n    .e-tooltip-css {\n        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));\n        visibility: visible;\n    }\n\n    .e-tooltipblank-css {\n        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));\n        visibility: hidden;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n</style>");
        }


        /// <summary>
        /// Does the same work as Dispose: drops DataSourceObs and disposes the object reference.
        /// Nothing in it is awaited.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            DataSourceObs = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            DataSourceObs = null;
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
