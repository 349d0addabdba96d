/*
 * Shows a modal dialog for creating or renaming a unit of measure and saving it to the server.
 * openDialog takes an existing UnitOfMeasure, or null for a new one, stores it in
 * selectedContacts, renders, and then shows the SfDialog captured in BuildRenderTree. The text box
 * binds both ways to selectedContacts.Name. OnSaveClick sends a POST or PUT depending on
 * MeasureID, and it counts any success status as saved, in which case it hides the dialog and
 * calls dialogClosed(true).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using MFC = System.Windows.Input;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/Admin/AdminPages/EditUnit")]
    public class EditUnit : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render and released by whichever of DisposeOld, Dispose or DisposeAsync
        /// runs.
        /// </summary>
        private DotNetObjectReference<EditUnit> ObjectReference;
        public DialogButton saveBtn = new DialogButton() { Content = "Save", IsPrimary = true };
        public DialogButton updateBtn = new DialogButton() { Content = "No", IsPrimary = false };
        public DialogButton CancelBtn = new DialogButton() { Content = "No" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        [Inject] private HttpService httpService { get; set; }
        [Inject] private System.Net.Http.HttpClient _httpClient  { get; set; }
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();
        private mibetix.UIComponents.Components.GenericControls.TextBox.DurationField durfield;
        private SfColorPicker colorpick;
        private int? days = 0, hours = 0, seconds = 0, minutes = 0;
        private SfDialog DialogObj;
        private Nullable<Guid>[] selectVals;
        /// <summary>
        /// Starts as an empty UnitOfMeasure so the first render's binding to Name has an object. A
        /// cascaded value named selectedConts or openDialog replaces it.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
        private UnitOfMeasure selectedContacts { get; set; } = new UnitOfMeasure();
        /// <summary>
        /// Called with true only after a successful save has hidden the dialog; the cancel button
        /// never calls it.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();
        /// <summary>
        /// Stays true until 1500 ms after the first render; while it is true, the dialog shows a
        /// Skeleton instead of the name field.
        /// </summary>
        public bool notloaded { get; set; } = true;
        /// <summary>
        /// A passed-in UnitOfMeasure is used directly, not copied, so typing in the dialog changes
        /// the caller's object even if the user cancels later.
        /// </summary>
        public async void openDialog(UnitOfMeasure _selectedContacts = null)
        {
            if (_selectedContacts == null)
            {
                var x = new UnitOfMeasure();
                this.selectedContacts = x;
            }
            else
            {
                this.selectedContacts = _selectedContacts;
            }
            // This render must bind the text box to the new object before ShowAsync, and the 200
            // ms wait gives it time to run.
            StateHasChanged();
            await Task.Delay(200);
            // DialogObj comes only from the reference capture in BuildRenderTree, so this needs a
            // completed render.
            await DialogObj.ShowAsync();
        }
        public void setMessageStore(EditContext args, string fieldN)
        {
        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        private async void OnSaveClick()
        {
            System.Net.Http.HttpResponseMessage response;
            // A MeasureID of 0 marks a unit not yet stored. For example, MeasureID 0 goes as a
            // POST to /AddUnitToGCM, while MeasureID 12 goes as a PUT to /UpdateUnitToGCM.
            if (selectedContacts.MeasureID == 0)
            {
                await httpService.setToken();
                // Preserve writes $id/$ref reference metadata into the request body. Property
                // names are case-sensitive, and nesting is capped at 128 levels.
                var options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // A non-success status leaves the dialog open and does not report to the caller.
                response = await _httpClient.PostAsJsonAsync<UnitOfMeasure>("/AddUnitToGCM", selectedContacts, options, CancellationToken.None);
            }
            else
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                response = await _httpClient.PutAsJsonAsync<UnitOfMeasure>("/UpdateUnitToGCM", selectedContacts, options, CancellationToken.None);
            }
            // Only the status code decides the outcome; the response body is never read, so any
            // 2xx answer counts as saved.
            if (!response.IsSuccessStatusCode)
            {
                return;
            }
            // The dialog is hidden before dialogClosed(true), so the caller reacts after it has
            // closed.
            await this.DialogObj.HideAsync();
            dialogClosed(true);
        }
        /// <summary>
        /// Closes without a request. Changes already written into selectedContacts through the
        /// binding are kept on that object.
        /// </summary>
        private void OnCancelClick()
        {
            this.DialogObj.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Guarded by firstRender, so the 1500 ms delay and the switch from Skeleton to text box
        /// happen once per instance.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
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
        /// Fixed sequence numbers per call site let Blazor's diff match frames across renders. The
        /// dialog starts hidden and is shown only through DialogObj.ShowAsync.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetEditUnit");
            builder.AddMarkupContent(2, "\n    ");
            builder.OpenComponent<SfDialog>(3);
            builder.AddAttribute(4, "Width", "600px");
            builder.AddAttribute(5, "ZIndex", 1111d);
            builder.AddAttribute(6, "Visible", false);
            builder.AddAttribute(7, "IsModal", true);
            builder.AddAttribute(8, "ShowCloseIcon", true);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.AddMarkupContent(10, "\n        ");
                dialog.OpenComponent<DialogTemplates>(11);
                dialog.AddAttribute(12, "Header", (RenderFragment)(header =>
                {
                    header.AddContent(13, " ");
                    header.AddMarkupContent(14, "<div style=\"text-align: left;font-weight:350;\">Edit Units of Measure</div> ");
                }));
                dialog.AddAttribute(15, "Content", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(16, "\n\n\n                \n");
                    // This check runs again on the render that follows notloaded turning false,
                    // which is what replaces the Skeleton with the text box.
                    if (notloaded)
                    {
                        content.AddContent(17, "     ");
                        content.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.Skeleton>(18);
                        content.CloseComponent();
                        content.AddMarkupContent(19, "\n");
                    }
                    else
                    {
                        content.AddContent(20, "                ");
                        content.OpenComponent<SfTextBox>(21);
                        content.AddAttribute(22, "Placeholder", "Name");
                        content.AddAttribute(23, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        content.AddAttribute(24, "Value", selectedContacts.Name);
                        // Writes each committed value straight into selectedContacts.Name.
                        // ValueExpression points validation at the same property.
                        content.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => selectedContacts.Name = value));
                        content.AddAttribute(26, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => selectedContacts.Name));
                        content.CloseComponent();
                        content.AddMarkupContent(27, "\n");
                    }
                    content.AddMarkupContent(28, "\n\n\n\n            ");
                }));
                dialog.CloseComponent();
                dialog.AddMarkupContent(29, "\n        ");
                dialog.OpenComponent<DialogButtons>(30);
                dialog.AddAttribute(31, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.AddMarkupContent(32, "\n            ");
                    buttons.OpenComponent<DialogButton>(33);
                    buttons.AddAttribute(34, "Content", "Save");
                    buttons.AddAttribute(35, "IsPrimary", true);
                    // OnSaveClick has no parameters, so the factory's parameterless overload is
                    // used and the mouse event data is not passed on.
                    buttons.AddAttribute(36, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSaveClick));
                    buttons.CloseComponent();
                    buttons.AddMarkupContent(37, "\n            ");
                    buttons.OpenComponent<DialogButton>(38);
                    buttons.AddAttribute(39, "Content", "No");
                    buttons.AddAttribute(40, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttons.CloseComponent();
                    buttons.AddMarkupContent(41, "\n        ");
                }));
                dialog.CloseComponent();
                dialog.AddMarkupContent(42, "\n        ");
                dialog.OpenComponent<DialogPositionData>(43);
                dialog.AddAttribute(44, "X", "center");
                dialog.AddAttribute(45, "Y", "center");
                dialog.CloseComponent();
                dialog.AddMarkupContent(46, "\n    ");
            }));
            // The only assignment of DialogObj, made when the SfDialog instance attaches.
            builder.AddComponentReferenceCapture(47, component => DialogObj = (SfDialog)component);
            builder.CloseComponent();
            builder.AddMarkupContent(48, "\n");
            builder.CloseElement();
            builder.AddMarkupContent(49, "\n\n");
            // The style element is not scoped to the dialog, so rules such as the hidden overflow
            // on html and body apply page-wide while this component is rendered.
            builder.AddMarkupContent(50, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassEditUnit {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }
        /// <summary>
        /// Both dispose paths do the same work. inventoryCharges is static, so this Clear empties
        /// the list for every EditUnit instance.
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
