/*
 * Renders a Syncfusion rich text editor whose label text and visibility come from per-entity
 * rename rules and regional vocabulary. After the first render, setValues builds two request
 * objects from entityType, entityTypeOverride, nameOfString and defaultNameOfString. From them,
 * GetRenamedFieldDetailVisNA yields a display value of "block" or "none", and GetRenamedFieldNA
 * yields the label after vocabulary substitution and rename lookup. The edited text lives in
 * _value behind CustomTextValue, and editor changes are forwarded to CValueChanged and
 * CustomTextValueChanged. Once the first render is done, a parameter update re-renders only when
 * CustomTextValue has changed.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.SplitButtons;
using System.Linq.Expressions;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using System.Net.Http;
using Microsoft.Extensions.Configuration;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using Microsoft.AspNetCore.Components.Forms;
namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    
    public partial class RichTextboxInventoryField : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Initialization
        #region Dispose
        /// <summary>
        /// Created on the first render; Dispose, DisposeAsync and DisposeOld each release it when
        /// it is set.
        /// </summary>
        private DotNetObjectReference<RichTextboxInventoryField> ObjectReference;
        #endregion Dispose
        #region Declarations
        SfRichTextEditor genericTextBox;
        SfCheckBox<bool> genericCheckBox;
        #endregion Declarations
        #region Injections
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
      
        #endregion Injections
      
        #region Parameters
        [Parameter]
        public Boolean Disabled { get; set; } = true;

        [Parameter]
        public string ids { get; set; } = "_richinvtemp";
        [Parameter]
        public FloatLabelType floatType { get; set; } = FloatLabelType.Auto;
        /// <summary>
        /// Its Name is the table part of rename IDs unless entityTypeOverride is given; setValues
        /// does nothing while it is null.
        /// </summary>
        [Parameter]
        public System.Type entityType { get; set; }
        [Parameter]
        public List<RenameField> renameFields { get; set; }
        [Parameter]
        public List<RegionalVocab> regionalVocab { get; set; }
        
        /// <summary>
        /// When set, it replaces entityType.Name in the rename ID, e.g. override "Item" with
        /// nameOfString "Notes" gives the ID "Item-Notes".
        /// </summary>
        [Parameter]
        public string entityTypeOverride { get; set; }
      

        [Parameter]
        public string TTContent { get; set; } = "";
        

        [Parameter]
        public bool isReadOnly { get; set; }


        [Parameter]
        public string nameOfString { get; set; }


        /// <summary>
        /// Starting label text, passed through the vocabulary substitution; it shows when no rename
        /// entry matches.
        /// </summary>
        [Parameter]
        public string defaultNameOfString { get; set; }
      

     
        public ValidationMessageStore ValidationMessageStore;
        #endregion Parameters
        #region Variables

        /// <summary>
        /// Label text computed by setValues; it stays null if setValues skipped its work.
        /// </summary>
        public string genericTextBoxVal { get; set; }
        /// <summary>
        /// Holds "block" or "none" from GetRenamedFieldDetailVisNA.
        /// </summary>
        public string genericTextBoxVis { get; set; }

        private string _value { get; set; }
       
    


        #region Child Parameter
        /// <summary>
        /// Setter ignores a value equal to the current one, so CustomTextValueChanged fires only on
        /// a real change; the InvokeAsync task is not awaited, so the setter returns before the
        /// parent's handler finishes.
        /// </summary>
        [Parameter]
        public string CustomTextValue
        {
            get
            {
                return _value;
            }
            set
            {
                if (EqualityComparer<string>.Default.Equals(value, _value))
                    return;
                _value = value;
                CustomTextValueChanged.InvokeAsync(value);
            }

        }
        /// <summary>
        /// Stays false until OnAfterRenderAsync has finished its first-render work; until then
        /// OnParametersSet leaves shouldRender at its initial true.
        /// </summary>
        bool FirstRender { get; set; } = false;
        private string CustomCustDropValuePrev { get; set; }

        /// <summary>
        /// Example: previous "abc" and new "abc" give false, so the render is skipped; a new null
        /// against previous "" gives true, and the stored previous value becomes "".
        /// </summary>
        protected override void OnParametersSet()
        {
            if (FirstRender)
            {

                shouldRender = (CustomTextValue != CustomCustDropValuePrev);
                CustomCustDropValuePrev = CustomTextValue ?? "";
            }

        }

        protected override bool ShouldRender() => shouldRender;


        [Parameter]
        public EventCallback<string> CustomTextValueChanged { get; set; }
        #endregion Child Parameter


        #region Actions
        [Parameter]
        public Action<string> CValueChanged { get; set; }
        #endregion Actions

        #endregion Variables



        #region Validator Injection
        [Parameter] public FluentValidator fluentValidator { get; set; }

        protected override async Task OnInitializedAsync()
        {
           

        }
        #endregion Validator Injection
        #region Actions
        [Parameter]
        public Action<EditContext, string> blurredPassMS { get; set; }
        #endregion Actions
        #endregion Initialization

        #region Variables

         string genericTextBoxBindVal { get; set; }

        #endregion Variables

        #region Checkbox

        private async void vBluredd()
        {

        }

        #endregion Checkbox

        #region seters



        /// <summary>
        /// Returns "" for null input; otherwise the result is never null. Vocabulary replacements
        /// run only when a ProfileDataID entry is found, and each entry's replacement applies to
        /// the output of the one before. Example: "{Item} name" with MergeName "{Item}" and
        /// MergeValue "Product" gives "Product name"; with no profile entry it gives "Item name".
        /// </summary>
        public string GetRegionalVocabNA(string value, List<RegionalVocab> regionalVocab)

        {
            String _value = value;
            if (value != null ) {
                // The out arguments below overwrite this array, so its initial contents are never
                // read.
                var cell = new byte[500];
                // A Blazor host reads the profile bytes from AppContext3.Current; any other host
                // reads them from the AppContext2 session.
                if (mibetix.shared.Helpers.AppContext3.isBlazor)
                {
                    mibetix.shared.Helpers.AppContext3.Current.TryGetValue("ProfileDataID", out cell);
                  
                }
                else
                { 
                    mibetix.shared.Helpers.AppContext2.Current.Session.TryGetValue("ProfileDataID", out cell);
                }

                // GetString never returns null, so the vocabulary loop runs whenever the bytes are
                // present. A null regionalVocab list throws here.
                var profileID = cell == null ? null : Convert.ToString(System.Text.Encoding.UTF8.GetString(cell));
                if (profileID != null)
                {
                    foreach (var rename in regionalVocab)
                    {
                        _value = _value.Replace(rename.MergeName, rename.MergeValue);
                    }
                }
                // Braces are removed only when both kinds occur; a string with only "{" keeps it.
                if (_value.Contains('{') && _value.Contains('}'))
                {
                    _value = _value.Replace("{", "").Replace("}", "");
                }
                return _value;
            }
            return "";

        }

        /// <summary>
        /// Has no awaits, so it completes synchronously. It uses the component's own renameFields
        /// and regionalVocab, not the lists in rfd. A matching rename entry's FieldName overrides
        /// the vocabulary result.
        /// </summary>
        public async Task<string> GetRenamedFieldNA(renameFieldDatas rfd)
        {
            string _newName = rfd.value;
            String tableNameL = "";
            if (rfd.typeOverride == null)
            {
                tableNameL = rfd.tableName;

            }
            else
            {

                tableNameL = rfd.typeOverride;
            }
            string _ID = tableNameL + "-" + rfd.fieldName;
            // GetRegionalVocabNA never returns null, so this result always replaces rfd.value; a
            // null rfd.value becomes "".
            var _newName2 = GetRegionalVocabNA(rfd.value, regionalVocab);
            if (_newName2 != null)
            {
                _newName = _newName2;
            }

            var sRenamedField = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (sRenamedField != null)
            {
                
                _newName = sRenamedField.FieldName;

            }
            return _newName;

           
        }


        /// <summary>
        /// A missing rename entry yields "block"; only an entry with IsVisible false yields "none".
        /// </summary>
        public async Task<String> GetRenamedFieldDetailVisNA(renameFieldData rfd)
        {
            String Vis = "";
            String tableNameL = "";
            if ( rfd.typeOverride == null)
            {
                tableNameL = rfd.tableName;
                
            }
            else
            {

               tableNameL = rfd.typeOverride;
            }
            string _ID = tableNameL + "-" + rfd.fieldName;


            var sTrue = true;
            var sRenamedField = renameFields.FirstOrDefault(x => x.ID == _ID);
            if (sRenamedField != null)
            {
                sTrue = sRenamedField.IsVisible;

            }
            if (!sTrue)
            {
                return "none";
            }
            return "block";
        }
        #endregion

        #region renderer
        /// <summary>
        /// Runs only when entityType, renameFields and regionalVocab are all set, and returns true
        /// either way. Both request objects share the table, override and field name, so both
        /// lookups resolve the same rename ID.
        /// </summary>
        public async Task<bool> setValues()

        {
            if (entityType != null && renameFields != null && regionalVocab != null && renameFields != null)
            {
                var v = new renameFieldData
                {
                    renameFields = renameFields,
                    fieldName = nameOfString,
                    entType = entityType,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name

                };
                genericTextBoxVis = await GetRenamedFieldDetailVisNA(v);

                var c = new renameFieldDatas
                {
                    value = defaultNameOfString,
                    renameFields = renameFields,
                    regionalVocab = regionalVocab,
                    fieldName = nameOfString,
                    typeName = entityType.Name,
                    typeOverride = entityTypeOverride,
                    tableName = entityType.Name,
                    entType = entityType
                };
                genericTextBoxVal = await GetRenamedFieldNA(c);
            }
           
            return true;
        }
      
        #endregion renderer

        #region Overriders
        protected override async Task OnParametersSetAsync()
        {
            var sgg = entityType;
        }
        #endregion Overriders
        #region InvokeMethods
        #region InvokeMethods Actions
        #region InvokeMethods Events

        /// <summary>
        /// Acts only when the editor reports a non-null value. It forwards the bound
        /// CustomTextValue, not args.Value, to the plain Action first and then to the
        /// EventCallback.
        /// </summary>
        private async void onValueChange(Syncfusion.Blazor.RichTextEditor.ChangeEventArgs  args)
        {
            if (args.Value != null)
            {
                if (CustomTextValue == null) { if (CValueChanged != null) { CValueChanged(null); } } else { if (CValueChanged != null) { CValueChanged(CustomTextValue); } }

                await CustomTextValueChanged.InvokeAsync(CustomTextValue);
            }

        }

        #endregion InvokeMethods Events
        private readonly Random _random = new Random();
        /// <summary>
        /// Example: size 3 with lowerCase false gives three characters, each between 'A' and 'Z'.
        /// </summary>
        public string RandomString(int size, bool lowerCase = false)
        {
            var builder = new System.Text.StringBuilder(size);

            // Unicode/ASCII Letters are divided into two blocks
            // (Letters 65–90 / 97–122):
            // The first group containing the uppercase letters and
            // the second group containing the lowercase.

            // char is a single Unicode character  
            char offset = lowerCase ? 'a' : 'A';
            const int lettersOffset = 26; // A...Z or a..z: length=26  

            for (var i = 0; i < size; i++)
            {
                // Next excludes its upper bound, so offset + 26 stops at 'Z' or 'z'.
                var @char = (char)_random.Next(offset, offset + lettersOffset);
                builder.Append(@char);
            }

            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }

        #endregion InvokeMethods Actions
        #endregion InvokeMethods
        #region Loaders
        /// <summary>
        /// On the first render it computes the label and visibility, then calls StateHasChanged
        /// while shouldRender is still true so the new values appear. FirstRender is set last, so
        /// parameter-driven gating begins only after those values exist.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                var loaded = await setValues();

                ObjectReference = DotNetObjectReference.Create(this);
                   
                StateHasChanged();

                FirstRender = true;
            }

        }
        #endregion Loaders

        #region Disposing
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion Disposing

        /// <summary>
        /// Editor toolbar; the Separator entries split it into groups: text style, lists, indent,
        /// link and letter case.
        /// </summary>
        public List<ToolbarItemModel> Toolsb = new List<ToolbarItemModel>() {new ToolbarItemModel() { Command = ToolbarCommand.Bold }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.Italic }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.Underline }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.Separator }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.OrderedList }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.UnorderedList }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.Separator }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.Indent }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.Separator }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.CreateLink }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.Separator }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.LowerCase }
                                                                                            , new ToolbarItemModel() { Command = ToolbarCommand.UpperCase }
                                                                                            };
        /// <summary>
        /// The image toolbar offers only Replace.
        /// </summary>
        public List<ImageToolbarItemModel> Image = new List<ImageToolbarItemModel>()
                                    {
                                    new ImageToolbarItemModel() { Command = ImageToolbarCommand.Replace },

                                    };
        #region Disposing Functions
        /// <summary>
        /// Same body as Dispose and DisposeOld; ObjectReference is not reset to null afterwards.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion Disposing Functions

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();
        /// <summary>
        /// Starts true so renders pass until OnParametersSet begins comparing values after the
        /// first render.
        /// </summary>
        private bool shouldRender = true;

    }
}
