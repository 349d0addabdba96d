/*
 * A modal delete-confirmation dialog built in a hand-written render tree around a Syncfusion
 * SfDialog. The caller shows it with openDialog, passing a title, a message and the Documents
 * item, and the item is kept in a field while the dialog is open. Pressing Ok invokes dialogClosed
 * with true and the stored item, and pressing Cancel invokes it with false and null. Both buttons
 * then hide the dialog. The SfDialog instance used by openDialog, closeDialog and the button
 * handlers is captured during rendering, so the component must have rendered once before any of
 * them is called.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/ConfirmDocDelete")]
    public class ConfirmDocDelete : ComponentBase, IDisposable, IAsyncDisposable
    {
       
        public List<string> toolBarForSpare = new List<string>();

        /// <summary>
        /// Created once on the first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<ConfirmDocDelete> ObjectReference { get; set; }

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree, so it stays null until the first
        /// render has completed.
        /// </summary>
        private SfDialog DialogObjLoad;

        private SfGrid<SpareDropdownValues> spareDataGrid { get; set; }

        /// <summary>
        /// Called by both button handlers before the dialog hides: (true, stored document) for Ok
        /// and (false, null) for Cancel. It is invoked without a null check, so the parent must
        /// supply it before the user can press a button.
        /// </summary>
        [Parameter]
        public Action<bool, Documents> dialogClosed { get; set; }
         public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        public bool CanRender { get; set; } = false;

        public bool Checked { get; set; } = true;

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };

        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

        public string Xvalue = "center";

        public string Yvalue = "center";

        public string titleHeader = "Alert";

        public string contentText = "";
        private int ddParentID { get; set; }
        /// <summary>
        /// Set only when openDialog receives a non-null document. A null argument keeps the value
        /// from an earlier opening, so Ok would then report that earlier document.
        /// </summary>
        private Documents doc { get; set; }

        /// <summary>
        /// An empty title falls back to "Alert", for example openDialog("", "Delete file?", d)
        /// shows the header "Alert". An empty message stays empty. Only "" is tested, so a null
        /// title or message is assigned unchanged. The fields are set before ShowAsync is awaited,
        /// so the dialog that opens renders the new header and text.
        /// </summary>
        public async void openDialog(string _titleHeader,string _contentText,Documents _doc)
        {
            if (_titleHeader != "")
            {
                titleHeader = _titleHeader;
            }
            else
            {
                titleHeader = "Alert";
            }

            if (_contentText != "")
            {
                contentText = _contentText;

            }
            else
            {
                contentText = "";
            }

            if (_doc!= null)
            {
                doc = _doc;
            }
           

            await DialogObjLoad.ShowAsync();

        }
        /// <summary>
        /// Hides the dialog without calling dialogClosed, so the parent gets no result when it is
        /// closed this way.
        /// </summary>
        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// The callback runs before HideAsync is awaited, so the parent receives the confirmation
        /// and the document even while the dialog is still closing.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            dialogClosed(true, doc);
            await DialogObjLoad.HideAsync();

        }

        /// <summary>
        /// Cancel reports null rather than the stored document, so the parent cannot tell which
        /// item was declined.
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            dialogClosed(false, null);
            await DialogObjLoad.HideAsync();
        }



        protected override async Task OnInitializedAsync()
        {

        }
        /// <summary>
        /// The firstRender guard creates the object reference only once, so later renders do not
        /// replace a reference that was never disposed.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            #region JS Interop

            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }

            #endregion JS Interop

        }
        /// <summary>
        /// Releases only the object reference. Unlike Dispose and DisposeAsync, it leaves the
        /// collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
           
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Each call site has a fixed sequence number so Blazor's diff can match frames between
        /// renders. The dialog starts with Visible false and appears only through ShowAsync. The
        /// header fragment renders titleHeader, and the content fragment renders contentText above
        /// the Ok and Cancel buttons, which are wired to CloseAlert and CloseCancelAlert.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetConfirm");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "ZIndex", 1200d);
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", "410px");
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddContent(10, " ");
                    headerBuilder.OpenElement(11, "div");
                    headerBuilder.AddAttribute(12, "style", "text-align: left;font-weight:350;");
                    headerBuilder.AddContent(13, titleHeader);
                    headerBuilder.CloseElement();
                    headerBuilder.AddContent(14, " ");
                }));
                dialogBuilder.AddAttribute(15, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(16, "div");
                    contentBuilder.OpenElement(17, "div");
                    contentBuilder.AddAttribute(18, "class", "mb-4 ml-3");
                    contentBuilder.AddContent(19, contentText);
                    contentBuilder.CloseElement();
                    contentBuilder.OpenElement(20, "div");
                    contentBuilder.AddAttribute(21, "class", "ml-2 mt-2");
                    contentBuilder.OpenComponent<SfButton>(22);
                    contentBuilder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                    contentBuilder.AddAttribute(24, "CssClass", "e-success");
                    contentBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(okBuilder => okBuilder.AddContent(26, "Ok")));
                    contentBuilder.CloseComponent();
                    contentBuilder.OpenComponent<SfButton>(27);
                    contentBuilder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseCancelAlert));
                    contentBuilder.AddAttribute(29, "CssClass", "e-danger e-outline");
                    contentBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(cancelBuilder => cancelBuilder.AddContent(31, "Cancel")));
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
                // The branch is chosen on every render. On Android or iOS the dialog is centred
                // both ways; on other platforms it is centred horizontally and pinned to the top.
                // Each branch uses its own sequence numbers (32–34 and 35–37) so the diff treats
                // the two positions as different frames.
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    dialogBuilder.OpenComponent<DialogPositionData>(32);
                    dialogBuilder.AddAttribute(33, "X", "center");
                    dialogBuilder.AddAttribute(34, "Y", "center");
                    dialogBuilder.CloseComponent();
                }
                else
                {
                    dialogBuilder.OpenComponent<DialogPositionData>(35);
                    dialogBuilder.AddAttribute(36, "X", "center");
                    dialogBuilder.AddAttribute(37, "Y", "top");
                    dialogBuilder.CloseComponent();
                }
            }));
            // The reference capture must come after the component's attributes and before
            // CloseComponent for the SfDialog instance to be handed to DialogObjLoad.
            builder.AddComponentReferenceCapture(38, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            // The style block is emitted as raw markup after the wrapper div, and it is sent again
            // on every render.
            builder.AddMarkupContent(39, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Does the same work as Dispose: it clears whichever lists exist and releases the object
        /// reference. GridData and entityData may be null and are checked first. toolBarForSpare is
        /// created with the instance, so it is cleared without a check.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();

            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();

            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

    }
}
