/*
 * A Blazor component, rendered by hand in BuildRenderTree, that shows a text box holding a
 * customer description and, when allowed, a Browse button that opens a CustomerSearchDialog. On
 * the first render it sets the HTTP service token and fetches a customer count from
 * "/GetCustomersCount". The Browse button appears only when that count is above zero, IsBrowse is
 * true and readOn is false. A customer picked in the dialog comes back through pickedItem, which
 * updates BrowseDescription and reports the ID and name through the CValueChanged delegate. Typed
 * text goes out through changeDescription, and create requests go out through createPressed as the
 * codes 0, 1 or 2. Helper methods apply regional vocabulary and rename rules to field labels and
 * their visibility.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor;
using System.Data;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using mibetix.shared.ModelsEx;
using System.Linq.Expressions;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx.MiniEntities;


namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    /// <summary>
    /// Implements both IDisposable and IAsyncDisposable, and both paths release the same
    /// ObjectReference.
    /// </summary>
    public class CustSupDropDownListNewField : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Created only in OnAfterRenderAsync on the first render, so it is null before then;
        /// Dispose, DisposeAsync and DisposeOld each release it.
        /// </summary>
        private DotNetObjectReference<CustSupDropDownListNewField> ObjectReference;

        [Inject]
        private HttpService httpService { get; set; }


        [Inject]
        private HttpClient _httpClient { get; set; }


        SfButton browseBut;
        SfButton newCustBut;
        SfButton newSiteBut;
        SfButton newOEMBut;

        SfDropDownList<int?, MiniCustomer> genericCustomerPicker;
        SfCheckBox<bool> genericCheckBox;

        public ValidationMessageStore ValidationMessageStore;


        [Parameter]
        public bool Disabled { get; set; } = true;

        [Parameter]
        public string BrowseDescription { get; set; } = "";

        [Parameter]
        public bool IsBrowse { get; set; } = true;

        [Parameter]
        public bool canEdit { get; set; } = true;


        [Parameter]
        public searchType? searchT { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it stays null until the component
        /// has rendered once.
        /// </summary>
        CustomerSearchDialog customerSearchDialog;
        public int TTCustID;
        public string TTCustName = "";
        public string TTPhone = "";
        public string TTEmail = "";
        public string TTZip = "";
        public string TTAdd1 = "";
        public bool TTVis;
        [Parameter]
        public Type entityType { get; set; }

        private Type models = typeof(MiniCustomer);

        [Parameter]
        public List<RenameField> renameFields { get; set; }

        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();

        [Parameter]
        public string? entityTypeOverride { get; set; }

        [Parameter]
        public bool readOny { get; set; }


        string _valueB { get; set; }

        [Parameter]
        public bool DescriptionDisabled { get; set; }

        [Parameter]
        public bool readOn { get; set; }

        [Parameter]
        public EventCallback<string> BrowseDescriptionChanged { get; set; }

        [Parameter]
        public string defaultNameOfString { get; set; }

        [Parameter]
        public object pageData { get; set; }

        bool shouldRender = true;

        [Parameter]
        public int jobType { get; set; }

        [Parameter]
        public int assetType { get; set; }

        public bool AutoPopulateSearch { get; set; }
        public object RelatedObject { get; set; }
        public async void browseClosed(bool args)
        {
        }

        [Parameter]
        public Action<int, string>? CValueChanged { get; set; }

        [Parameter]
        public Action<int>? popupLinkClick { get; set; }


        [Parameter]
        public string genericPickerVal { get; set; } = "Enter Client Name";

        [CascadingParameter]
        [Parameter]
        public string? TTContent { get; set; } = "";

        public bool canRenderBrowse { get; set; }
        /// <summary>
        /// The dialog's pickCust callback lands here. A null pick clears BrowseDescription and
        /// reports -1 with a null name. CValueChanged is invoked directly, so the parent must
        /// supply it wherever a pick can happen.
        /// </summary>
        public async void pickedItem(MiniCustomer args)
        {

            {

                BrowseDescription = args?.CustomerName;
                if (args != null)
                {
                    CValueChanged.Invoke(args.CustomerID, args.CustomerName);


                }
                else
                {
                    CValueChanged.Invoke(-1, null);

                }
                // Re-renders so the text box picks up the new BrowseDescription.
                StateHasChanged();
            }

        }


        /// <summary>
        /// Wired to the dialog's newCust callback and forwarded as create code 0, the same code
        /// openCreateCust sends.
        /// </summary>
        public async void newCusts(bool args)
        {
            createPressed.Invoke(0);
        }

        /// <summary>
        /// The event args are not read. It reports the current BrowseDescription, which the text
        /// box's ValueChanged binding keeps updated.
        /// </summary>
        public async void textValChange(ChangeEventArgs args)
        {

            changeDescription.Invoke(BrowseDescription);

        }

        /// <summary>
        /// Sets canRenderBrowse and awaits a render through InvokeAsync before opening the dialog.
        /// The current text is passed as the search seed, together with searchT.
        /// </summary>
        public async void openBrowse(MouseEventArgs args)
        {

            {   

                canRenderBrowse = true;
                ///Force a rerender
                await this.InvokeAsync(StateHasChanged);
                if(OperatingSystem.IsAndroid())
                {

                }
                else if(OperatingSystem.IsIOS())
                {

                }


                {

                    // The dialog reference exists only after a render has captured it, and this
                    // check skips opening until then.
                    if (customerSearchDialog != null)
                    {
                        customerSearchDialog!.openDialog(BrowseDescription, searchT);
                    }
                }



            }
        }

        public string genericTextBoxVis { get; set; }

        [Parameter]
        public bool canCreate { get; set; }

        private int? _value { get; set; }

        int skipSecondOpen = 0;
        private bool FirstRender { get; set; }

        private int? CustomCustDropValuePrev { get; set; }

        protected override void OnParametersSet()
        {
        }



        [Parameter]
        public EventCallback<int?> ValueChanged { get; set; }

        [Parameter]
        public EventCallback<int?> CustomCustDropValueChanged { get; set; }


        public bool cancustsearch;

        protected async override Task OnInitializedAsync()
        {
        }

        [Parameter]
        public Action<string>? createdControl { get; set; }

        [Parameter]
        public Action<int>? createPressed { get; set; }

        [Parameter]
        public Action<string>? changeDescription { get; set; }

        [Parameter]
        public Action<EditContext, string>? blurredPassMS { get; set; }

        [Parameter]
        public FluentValidator? fluentValidator { get; set; }

        [Inject]
        private IJSRuntime jsRuntime { get; set; }

        private string genericTextBoxBindVal { get; set; }

        /// <summary>
        /// The three create handlers differ only in the code they pass to createPressed: 0 here, 1
        /// in openCreateSite and 2 in openCreateOEM. The parent must supply createPressed.
        /// </summary>
        public void openCreateCust(MouseEventArgs args)
        {

            createPressed.Invoke(0);
        }

        public void openCreateSite(MouseEventArgs args)
        {

            createPressed.Invoke(1);
        }

        public void openCreateOEM(MouseEventArgs args)
        {

            createPressed.Invoke(2);
        }

        private readonly Random _random = new Random();

        /// <summary>
        /// Returns size random letters. Random.Next excludes its upper bound, so alpha + 26 covers
        /// exactly A–Z, or a–z when lowerCase is true. Size 0 gives "", and a negative size makes
        /// the StringBuilder constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new StringBuilder(size);
            // 65 is the ASCII code of 'A'.
            var alpha = lowerCase ? 97 : 65;
            for (var i = 0; i < size; ++i)
            {
                // ASCII codes for alphabets lies between:
                //    - 65 to 90 for capital letters
                //    - 97 to 122 for small letters
                // we are calculating ascii code of random alphabet between predefine range
                var @char = (char)_random.Next(alpha, alpha + 26);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }


        /// <summary>
        /// Overwrites the parameter value locally; the value holds until the parent next supplies
        /// searchT on a re-render.
        /// </summary>
        public async void setSearchT(searchType? val)
        {

            searchT = val;
        }

        bool isSearching = false;
        int customerCount = 0;

        /// <summary>
        /// Returns "" for a null value. Otherwise each MergeName is replaced with its MergeValue,
        /// but only when a ProfileDataID is found, read from AppContext3 under Blazor or from the
        /// session otherwise.
        /// </summary>
        public string GetRegionalVocabNA(string? value, List<RegionalVocab> regionalVocab)
        {
            var reg = value;
            if (reg != null)
            {
                // The 500-byte buffer gets replaced by TryGetValue. If the key is missing, it
                // becomes null and the vocabulary step is skipped.
                byte[] profileDataID = new byte[500];
                if (mibetix.shared.Helpers.AppContext3.isBlazor)
                {
                    mibetix.shared.Helpers.AppContext3.Current.TryGetValue("ProfileDataID", out profileDataID);
                }
                else
                {
                    mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue("ProfileDataID", out profileDataID);
                }
                if (profileDataID != null && (Convert.ToString(Encoding.UTF8.GetString(profileDataID))) !=null)
                {
                    foreach (var item in regionalVocab)
                    {
                        reg = reg.Replace(item.MergeName, item.MergeValue);
                    }
                }

                // Runs whether or not the vocabulary step ran, so an unmatched placeholder still
                // loses its braces. For example, "{Client} Name" with no matching entry becomes
                // "Client Name", and with MergeName "{Client}" mapped to "Customer" it becomes
                // "Customer Name". Every brace is removed, not only the outer pair.
                if(reg.Contains('{') && reg.Contains('}'))
                {
                    reg = reg.Replace("{", "").Replace("}", "");
                }

                return reg;
            }

            return "";



        }

        /// <summary>
        /// Builds the lookup key as typeOverride, or tableName when that is null, then "-" and
        /// fieldName, such as "Customer-Phone". A matching rename entry's FieldName wins over the
        /// regional text. GetRegionalVocabNA never returns null, so a null rfd.value yields ""
        /// unless a rename entry matches.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {

            var value = rfd.value;
            var tb = "";
            if (rfd.typeOverride == null)
            {
                tb = rfd.tableName;
            }
            else
            {
                tb = rfd.typeOverride!;
            }
            var _ID = tb + "-" + rfd.fieldName;

            var regValue = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (regValue != null)
            {
                value = regValue;
            }

            // If renameFields holds duplicate IDs, only the first match is used.
            var t = renameFields.FirstOrDefault(x=>x.ID == _ID);
            if(t != null)
            {
                value = t.FieldName;
            }

            return value;
        }

        /// <summary>
        /// Uses the same key rule as GetRenamedFieldNA and returns a CSS display value. The result
        /// is "none" only when a matching entry has IsVisible false, and "block" when there is no
        /// entry or the entry is visible.
        /// </summary>
        public async Task<string> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            var tb = "";
            if (rfd.typeOverride == null)
            {
                tb = rfd.tableName;
            }
            else
            {
                tb = rfd.typeOverride!;
            }
            var _ID = tb + "-" + rfd.fieldName;

            var v = true;
            var t = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (t != null)
            {
                v = t.IsVisible;
            }

            if(!v)
            {
                return "none";
            }

            else
            {
                return "block";
            }

        }

        protected override async Task OnParametersSetAsync()
        {
            var type = entityType;
        }

        /// <summary>
        /// The work runs on the first render only. setToken is awaited before the count request so
        /// that the request goes out after the token step.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();
                var options = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // The count gates the Browse button. If this request throws, the count stays 0
                // and the button never appears, because the call only runs on the first
                // render.
                try
                {
                    customerCount = await _httpClient.GetFromJsonAsync<int>("/GetCustomersCount", options);
                }
                catch (Exception)
                {
                    customerCount = 0;
                }

                ObjectReference = DotNetObjectReference.Create(this);
                   
                // The count arrives after the first render has already drawn without the Browse
                // button, so this re-render is what lets the button appear.
                StateHasChanged();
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
        /// Sequence numbers 0–26 are fixed per source position, which the render diff relies on;
        /// the Browse button's numbers 17–25 are emitted only when its condition holds. The dialog
        /// is emitted first on every render, so its reference is captured before any Browse click.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CustomerSearchDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(browseClosed));
            builder.AddAttribute(2, "pickCust", new Action<MiniCustomer>(pickedItem));
            builder.AddAttribute(3, "newCust", new Action<bool>(newCusts));
            builder.AddComponentReferenceCapture(4, dialogRef => customerSearchDialog = (CustomerSearchDialog)dialogRef);
            builder.CloseComponent();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-md pl-0");

            builder.OpenComponent<SfTextBox>(7);
            builder.AddAttribute(8, "Placeholder", genericPickerVal);
            builder.AddAttribute(9, "Readonly", false);
            // The text box is enabled exactly when DescriptionDisabled is true.
            builder.AddAttribute(10, "Enabled", DescriptionDisabled);
            builder.AddAttribute(11, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, textValChange));
            builder.AddAttribute(12, "Multiline", false);
            builder.AddAttribute(13, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            builder.AddAttribute(14, "Value", BrowseDescription);
            // Typed text is written straight into BrowseDescription; BrowseDescriptionChanged is
            // not raised here, and the parent learns of edits only through textValChange.
            builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => BrowseDescription = newValue));
            builder.AddAttribute(16, "ValueExpression", (Expression<Func<string>>)(() => BrowseDescription));
            builder.CloseComponent();

            // customerCount is 0 until the first-render request succeeds, so the button stays
            // hidden before then and after a failed request.
            if (IsBrowse && !readOn && customerCount > 0)
            {
                builder.OpenComponent<SfButton>(17);
                // readOn is always false inside this block, so the button is never rendered
                // disabled.
                builder.AddAttribute(18, "Disabled", readOn);
                builder.AddAttribute(19, "Content", "Browse");
                builder.AddAttribute(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, openBrowse));
                builder.AddAttribute(21, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
                builder.AddAttribute(22, "type", "button");
                builder.AddAttribute(23, "CssClass", "e-link e-outline e-success");
                builder.AddAttribute(24, "IconCss", "fas fa-search fa-2x");
                builder.AddComponentReferenceCapture(25, buttonRef => browseBut = (SfButton)buttonRef);
                builder.CloseComponent();
            }

            builder.CloseElement();

            // Emitted after the wrapper div closes, so the style block is a sibling of the input
            // row.
            builder.AddMarkupContent(26, "<style>\n    .control_wrapper {\n        margin: 0 auto;\n        width: 400px;\n        margin-top: 40px;\n    }\n\n\n\n\n    .e-tooltip-css {\n        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));\n        visibility: visible;\n    }\n\n    .e-tooltipblank-css {\n        filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));\n        visibility: hidden;\n    }\n\n    @media (max-width: 900px) {\n        .control-wrapper {\n            width: 300px;\n        }\n    }\n</style>");
        }

        /// <summary>
        /// The null check makes this a no-op when the component is disposed before its first
        /// render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        /// <summary>
        /// Performs the same release as DisposeAsync, so the framework can dispose through either
        /// interface.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


    }
}
