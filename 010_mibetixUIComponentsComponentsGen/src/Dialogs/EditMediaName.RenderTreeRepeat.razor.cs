/*
 * Dialog component that lets a user rename a media file while keeping its extension. openDialog
 * splits the incoming file name into an editable base name and a fixed extension, then shows the
 * modal SfDialog whose reference BuildRenderTree captures. The text box edits nameOnly; Save
 * reattaches ext and passes the full name with the document id to dialogClosed, while Cancel
 * passes two nulls. For about 1.5 seconds after the first render the content is a Skeleton, until
 * OnAfterRenderAsync flips notloaded and re-renders.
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
    [Route("/Admin/AdminPages/EditMediaName")]
    public partial class EditMediaName : ComponentBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Created on the first render and stays null until then; Dispose, DisposeAsync and
        /// DisposeOld release it.
        /// </summary>
        private DotNetObjectReference<EditMediaName>? ObjectReference;
        #region temp 

        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();

        #endregion
        #region helpers
        #region dialog

        /// <summary>
        /// Stays true until OnAfterRenderAsync's delay has passed; while it is true the dialog
        /// content renders a Skeleton instead of the name text box.
        /// </summary>
        public bool notloaded { get; set; } = true;
        private mibetix.UIComponents.Components.GenericControls.TextBox.DurationField durfield;

        /// <summary>
        /// Static, so a single list is shared by every instance of the component, and disposing any
        /// instance clears it for all of them.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();
        [Parameter]
        public string mediaName { get; set; }
        [Parameter]
        public Action<string, long?> dialogClosed { get; set; }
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
        /// Needs a non-null name, because GetExtension returns null for null input and ToString
        /// would then throw. For example, "clip.final.mp4" gives ext ".mp4" and nameOnly
        /// "clip.final", and a name without a dot gives ext "" with nameOnly as the whole name.
        /// </summary>
        public async void openDialog(string _selectedContacts, long _docID)
        {
            docID = _docID;   
            ext = System.IO.Path.GetExtension(_selectedContacts).ToString();
            nameOnly = _selectedContacts.Substring(0, _selectedContacts.Length - ext.Length);
            mediaName = _selectedContacts;

            // StateHasChanged queues a render with the new nameOnly, and the 200 ms wait lets it
            // run before ShowAsync opens the dialog.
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
        public bool isVideo = false;

        public long docID = 0;
        /// <summary>
        /// Only the base name can be edited, so the extension kept by openDialog is appended here:
        /// nameOnly "report" with ext ".pdf" sends "report.pdf". The dialog is hidden before the
        /// callback runs.
        /// </summary>
        private async void OnSaveClick()
        {
            await DialogObj.HideAsync();
            var n = nameOnly + ext;
            dialogClosed.Invoke(n,docID);
        }

        public string ext = "";
        public string nameOnly = "";
        /// <summary>
        /// Passing null for both values lets the caller tell a cancel from a save.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
            dialogClosed.Invoke(null,null);
        }
        private Syncfusion.Blazor.Popups.SfDialog DialogObj;

        protected override async Task OnInitializedAsync()
        {
        }



 /// <summary>
 /// Runs only on the first render: it creates the object reference, then after 1.5 seconds clears
 /// notloaded and re-renders, so the Skeleton is replaced by the text box.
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
        /// Builds the markup by hand. The sequence numbers are fixed per call site, as Blazor's
        /// diffing expects, so any added node needs a new number instead of a reused one.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetEditPlanName");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Width", "600px");
            builder.AddAttribute(4, "ZIndex", 1111d);
            builder.AddAttribute(5, "Visible", false);
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ShowCloseIcon", false);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(9);
                dialog.AddAttribute(10, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(11, "<div style=\"text-align: left;font-weight:350;\">Name File</div>");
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
                        content.AddAttribute(17, "Value", nameOnly);
                        // ValueChanged and ValueExpression form a two-way binding, so each edit is
                        // written straight into nameOnly, which OnSaveClick reads.
                        content.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => nameOnly = value));
                        content.AddAttribute(19, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => nameOnly));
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
                    buttons.AddAttribute(27, "Content", "Cancel");
                    buttons.AddAttribute(28, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnCancelClick));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
                dialog.OpenComponent<DialogPositionData>(29);
                dialog.AddAttribute(30, "X", "center");
                dialog.AddAttribute(31, "Y", "center");
                dialog.CloseComponent();
            }));
            // Stores the SfDialog instance in DialogObj. openDialog and both click handlers use
            // it, so none of them can work before the first render.
            builder.AddComponentReferenceCapture(32, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            // The style block is emitted after the wrapper div as plain markup, so its rules for
            // html, body and td reach the whole page, not only this dialog.
            builder.AddMarkupContent(33, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    DialogClassEditPlanName {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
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
        /// Both disposal methods do the same work: they clear the shared static inventoryCharges
        /// and release the object reference if the first render created one.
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
