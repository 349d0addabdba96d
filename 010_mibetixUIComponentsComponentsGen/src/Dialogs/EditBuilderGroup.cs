/*
 * Renders a modal dialog for editing a stock category's name and sends the result to the server.
 * openDialog picks the category to edit, using a fresh one when given null, and shows the dialog.
 * Save posts the category to /AddStockCat when its ID is zero and to /UpdateStockCat otherwise,
 * then hides the dialog and reports the outcome through dialogClosed. The content shows a skeleton
 * until about 1.5 seconds after the first render, then swaps in the name text box. DialogObj is
 * captured while rendering, so openDialog and both button handlers need one completed render
 * first.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The component is also reachable as a routed page at this path, not only as a child dialog.
    /// </summary>
    [Route("/Admin/AdminPages/EditBuilderGroup")]
    public class EditBuilderGroup : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Filled from a cascading value named "selectedConts"; openDialog replaces it, and the
        /// text box and Save handler both read whatever object it holds at that moment.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
        StockCategory selectedContacts { get; set; } = new StockCategory();
        /// <summary>
        /// setToken is awaited before every request sent through _httpClient below.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }


        public DialogButton saveBtn = new DialogButton
        {
            Content = "Save",
            IsPrimary = true
        };

        public DialogButton updateBtn = new DialogButton
        {
            Content = "No",
            IsPrimary = false
        };
        public DialogButton CancelBtn = new DialogButton
        {
            Content = "No"
        };
        /// <summary>
        /// Created on the first render and released by DisposeOld, Dispose and DisposeAsync; the
        /// null check keeps those calls harmless before any render.
        /// </summary>
        private DotNetObjectReference<EditBuilderGroup> ObjectReference;

        /// <summary>
        /// Receives true only when the server answered with a success status and a body that reads
        /// as true; every other outcome passes false.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree, so it stays null until the
        /// component has rendered once.
        /// </summary>
        private SfDialog DialogObj;
        public string Xvalue = "center";
        public string Yvalue = "center";

        private Guid?[] selectVals;

        /// <summary>
        /// A null argument gives a new, empty category whose zero ID later routes Save to the add
        /// endpoint; otherwise the caller's object is edited in place.
        /// </summary>
        public async void openDialog(StockCategory _selectedContacts = null)
        {
            if (_selectedContacts == null)
            {
                selectedContacts = new StockCategory();
            }
            else
            {
                selectedContacts = _selectedContacts;
            }
            await DialogObj.ShowAsync();
        }

        public void setMessageStore(EditContext args, string fieldN)
        {

        }
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Stores the first and second space-separated words of the value's text in Xvalue and
        /// Yvalue, then re-renders.
        /// </summary>
        void OnChangeHandler(ChangeArgs<bool> arg)
        {


            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];

            StateHasChanged();


        }

        private int? days = 0;
        private int? hours = 0;
        private int? seconds = 0;
        private int? minutes = 0;

        private mibetix.UIComponents.Components.GenericControls.TextBox.DurationField durfield;
        private SfColorPicker colorpick;

        private async void OnSaveClick()
        {
            DateTime today = DateTimeProvider.Now;
            // Starts false, so any path that never reaches an assignment reports failure to the
            // caller.
            bool saved = false;
            try
            {
                // The ID selects the endpoint: a category with StockCategoryID 0 is added, while
                // one with ID 7 is sent as an update.
                if (selectedContacts.StockCategoryID == 0)
                {


                    await httpService.setToken();
                    CancellationToken cancellationToken = new CancellationToken();
                    // Preserve writes $id/$ref metadata so shared or cyclic references serialize,
                    // and reading with the same options keeps both sides of the exchange
                    // consistent.
                    var jsonSerializerOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                    var response = await _httpClient.PostAsJsonAsync("/AddStockCat", selectedContacts, jsonSerializerOptions, cancellationToken);
                    // The bool result is read only for a success status, and the dialog reports
                    // whether the server accepted the entry.
                    saved = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);
                }
                else
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken = new CancellationToken();
                    var jsonSerializerOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                    var response = await _httpClient.PostAsJsonAsync("/UpdateStockCat", selectedContacts, jsonSerializerOptions, cancellationToken);
                    saved = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);

                }
            }
            catch (Exception)
            {
                // A request or read that fails leaves the entry unsaved.
                saved = false;
            }

            await DialogObj.HideAsync();
            // The caller is told only after the dialog is hidden, and the value passed says whether
            // the save succeeded.
            dialogClosed?.Invoke(saved);
        }

        private void OnCancelClick()
        {
            // The dialog is hidden without invoking dialogClosed, so the caller hears nothing on
            // cancel.
            DialogObj.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {

        }
        public bool notloaded { get; set; } = true;
        /// <summary>
        /// Runs once on the first render: after a 1.5 second wait it clears notloaded and calls
        /// StateHasChanged so the skeleton is replaced by the text box.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                await Task.Delay(1500);


                notloaded = false;
                StateHasChanged();
                
            }

        }

        public List<MiniForm> FormDefs { get; set; } = new();

        #region Side Bars

        /// <summary>
        /// Releases the object reference only, leaving the shared inventoryCharges list as it is.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Sequence numbers are fixed literals that Blazor's diff uses to match elements between
        /// renders, so changing or reusing them changes how updates are applied.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetEditJobStatusBG");

            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Width", "600px");
            builder.AddAttribute(4, "ZIndex", 1114d);
            // Starts hidden; the dialog appears only when openDialog calls ShowAsync on the
            // captured reference.
            builder.AddAttribute(5, "Visible", false);
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ShowCloseIcon", true);
            // The child content nests the template (header and body), the button row and the
            // position data inside the dialog.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(9);
                dialogBuilder.AddAttribute(10, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(11, "<div style=\"text-align: left;font-weight:350;\">Edit Builder Group</div> ");
                }));
                dialogBuilder.AddAttribute(12, "Content", (RenderFragment)(contentBuilder =>
                {
                    // The skeleton stands in for the form until OnAfterRenderAsync clears
                    // notloaded on the first render.
                    if (notloaded)
                    {
                        contentBuilder.OpenComponent<Skeleton>(13);
                        contentBuilder.CloseComponent();
                    }
                    else
                    {
                        contentBuilder.OpenComponent<SfTextBox>(14);
                        contentBuilder.AddAttribute(15, "Placeholder", "Name");
                        contentBuilder.AddAttribute(16, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        // Value, ValueChanged and ValueExpression together form a two-way binding:
                        // typing writes straight into selectedContacts.Name, and the expression
                        // names that field to form validation.
                        contentBuilder.AddAttribute(17, "Value", selectedContacts.Name);
                        contentBuilder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { selectedContacts.Name = value; }));
                        contentBuilder.AddAttribute(19, "ValueExpression", (Expression<Func<string>>)(() => selectedContacts.Name));
                        contentBuilder.CloseComponent();
                    }
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogButtons>(20);
                dialogBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(22);
                    buttonsBuilder.AddAttribute(23, "Content", "Save");
                    buttonsBuilder.AddAttribute(24, "IsPrimary", true);
                    // The Save button runs OnSaveClick, which chooses add or update from the
                    // category's ID.
                    buttonsBuilder.AddAttribute(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSaveClick));
                    buttonsBuilder.CloseComponent();

                    buttonsBuilder.OpenComponent<DialogButton>(26);
                    buttonsBuilder.AddAttribute(27, "Content", "No");
                    buttonsBuilder.AddAttribute(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(29);
                // The dialog is always placed at the center, regardless of Xvalue and Yvalue.
                dialogBuilder.AddAttribute(30, "X", "center");
                dialogBuilder.AddAttribute(31, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // Captures the rendered dialog instance into DialogObj, which openDialog and the click
            // handlers depend on.
            builder.AddComponentReferenceCapture(32, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();

            // This style block is emitted after the dialog and applies page-wide, for example
            // forcing html and body to full height with hidden overflow while the component is
            // shown.
            builder.AddMarkupContent(33, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassBuildgroup {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }


        /// <summary>
        /// Static, so one list is shared by every instance, and disposing any instance empties it
        /// for all.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new();
        /// <summary>
        /// Both dispose paths clear the shared list and release the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            inventoryCharges.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        public async void Dispose()
        {
            inventoryCharges.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }


}
