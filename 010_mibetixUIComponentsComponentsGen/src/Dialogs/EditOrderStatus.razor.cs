/*
 * Modal dialog component for adding or editing an order status record. openDialog takes an
 * Orders_Status, or creates a new one when given null, and shows the SfDialog whose reference
 * BuildRenderTree captures. The text box edits the record's Name in place. Save sends the record
 * with POST when OrderItemStatusID is 0 and with PUT otherwise, each time after awaiting
 * httpService.setToken. Only a successful response hides the dialog and calls dialogClosed with
 * true, while the No button just hides it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using System.Security;
using System.Reflection.Emit;
using System.Security.Claims;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Lists;
using MatBlazor;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/Admin/AdminPages/EditOrderStatus")]
    public class EditOrderStatus : ComponentBase, IAsyncDisposable, IDisposable
    {
        private DotNetObjectReference<EditOrderStatus>? ObjectReference;
        /// <summary>
        /// Its setToken is awaited before each add or update request that is sent through
        /// _httpClient.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }

        #region temp 

        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();

        #endregion
        #region helpers
        #region dialog

        /// <summary>
        /// Stays true until OnAfterRenderAsync's 1.5 second delay ends; while it is true the
        /// content shows a Skeleton instead of the text box.
        /// </summary>
        public bool notloaded { get; set; } = true;
        private mibetix.UIComponents.Components.GenericControls.TextBox.DurationField durfield;

        /// <summary>
        /// Static, so one list is shared by every instance, and disposing any instance clears it
        /// for all of them.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();
        /// <summary>
        /// Received as the cascading value named "selectedConts" and then replaced by openDialog.
        /// The text box binds to its Name, and its OrderItemStatusID decides between add and update
        /// on Save.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
        private Orders_Status selectedContacts { get; set; } = new Orders_Status();
        [Inject] private HttpClient _httpClient { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        #endregion

        public DialogButton saveBtn = new DialogButton
        {
            Content = "Save", IsPrimary = true
        };

        public DialogButton updateBtn = new DialogButton
        {
            Content = "No", IsPrimary = false
        };

        public DialogButton CancelBtn = new DialogButton
        {
            Content = "No"
        };

        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        int? days = 0;
        int? hours = 0;
        int? seconds = 0;
        int? minutes = 0;
        #endregion

        private SfColorPicker colorpick;
        private Guid?[] selectVals;

        /// <summary>
        /// A null argument, which is the default, starts a fresh Orders_Status to add. A non-null
        /// one is edited in place, so the caller's object keeps typed changes even if the dialog is
        /// cancelled.
        /// </summary>
        public async void openDialog(Orders_Status _selectedContacts = null)
        {
            if (_selectedContacts == null)
            {
                selectedContacts = new Orders_Status();
            }
            else
            {
                selectedContacts = _selectedContacts;
            }
            // Queues a render for the new record, and the 200 ms wait lets it run before ShowAsync
            // shows the dialog.
            StateHasChanged();
            await Task.Delay(200);
            await DialogObj.ShowAsync();
        }

        public void setMessageStore(EditContext args, string fieldN)
        {

        }

        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// A record with OrderItemStatusID 0 is POSTed to /AddOrderStatusToGCM. Any other id, for
        /// example 7, is PUT to /UpdateOrderStatusToGCM.
        /// </summary>
        private async void OnSaveClick()
        {
            var newD = DateTimeProvider.Now;
            if (selectedContacts.OrderItemStatusID == 0)
            {
                await httpService.setToken();
                // ReferenceHandler.Preserve writes $id and $ref metadata, so shared or cyclic
                // references in the object graph serialize instead of failing. MaxDepth 128 raises
                // the nesting limit above the default of 64, and the receiving side has to read
                // that metadata.
                var res = await _httpClient.PostAsJsonAsync("/AddOrderStatusToGCM", selectedContacts,new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
        },
                    default(CancellationToken)
);
                // On a failed status code the method returns with the dialog still open and
                // dialogClosed not called, so the user can press Save again.
                if (!res.IsSuccessStatusCode) return;
            }
            else
            {
                await httpService.setToken();
                // Uses the same options as the add request, so both endpoints receive the same
                // JSON shape.
                var res = await _httpClient.PutAsJsonAsync("/UpdateOrderStatusToGCM", selectedContacts, new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128,
                },
            default(CancellationToken)
);
                if (!res.IsSuccessStatusCode) return;
            }
            // true is reported only after the add or update request has succeeded, so the caller
            // can reload the list.
            await DialogObj.HideAsync();
            dialogClosed.Invoke(true);
        }
        /// <summary>
        /// Only hides the dialog. dialogClosed is not called, and edits already made to Name stay
        /// on the object.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }
        private SfDialog DialogObj;

        protected override async Task OnInitializedAsync()
        {
        }



 /// <summary>
 /// Runs only on the first render: it creates the object reference, waits 1.5 seconds, then clears
 /// notloaded and re-renders so the text box replaces the Skeleton.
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

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds the dialog by hand with sequence numbers fixed per call site, which Blazor's
        /// diffing relies on, so any new node needs a new number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetEditJobStatus");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Width", "600px");
            builder.AddAttribute(4, "ZIndex", 1111d);
            builder.AddAttribute(5, "Visible", false);
            builder.AddAttribute(6, "IsModal", true);
            // With the close icon shown, the dialog can also be closed from its header, and that
            // path does not run OnCancelClick or dialogClosed.
            builder.AddAttribute(7, "ShowCloseIcon", true);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(9);
                dialog.AddAttribute(10, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(11, "<div style=\"text-align: left;font-weight:350;\">Edit Estimate Status</div>");
                }));
                dialog.AddAttribute(12, "Content", (RenderFragment)(content =>
                {
                    if (notloaded)
                    {
                        content.OpenComponent<Skeleton>(13);
                        content.CloseComponent();
                    }
                    else
                    {
                        content.OpenComponent<SfTextBox>(14);
                        content.AddAttribute(15, "Placeholder", "Name");
                        content.AddAttribute(16, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                        // Value, ValueChanged and ValueExpression bind two-way to
                        // selectedContacts.Name, so typing changes the record that Save sends.
                        content.AddAttribute(17, "Value", selectedContacts.Name);
                        content.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => selectedContacts.Name = value));
                        content.AddAttribute(19, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => selectedContacts.Name));
                        content.CloseComponent();
                    }
                }));
                dialog.CloseComponent();
                dialog.OpenComponent<DialogButtons>(20);
                dialog.AddAttribute(21, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(22);
                    buttons.AddAttribute(23, "Content", "Save");
                    buttons.AddAttribute(24, "IsPrimary", true);
                    buttons.AddAttribute(25, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnSaveClick));
                    buttons.CloseComponent();
                    buttons.OpenComponent<DialogButton>(26);
                    buttons.AddAttribute(27, "Content", "No");
                    buttons.AddAttribute(28, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnCancelClick));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
                dialog.OpenComponent<DialogPositionData>(29);
                dialog.AddAttribute(30, "X", "center");
                dialog.AddAttribute(31, "Y", "center");
                dialog.CloseComponent();
            }));
            // Stores the SfDialog instance in DialogObj, which openDialog, Save and No all need,
            // so they depend on the first render having happened.
            builder.AddComponentReferenceCapture(32, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            // The style markup sits outside the wrapper div, so its html, body and td rules reach
            // the whole page and not only this dialog.
            builder.AddMarkupContent(33, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassOrdStat {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        #region job

        #region modules
        #endregion
        #endregion
        #region forms
        #endregion

        #region helpers
        #endregion

        /// <summary>
        /// Both disposal methods clear the shared static inventoryCharges and release the object
        /// reference if the first render created one.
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
