/*
 * A modal invoice-confirmation dialog that uses the same render-tree layout as the delete dialog
 * but reports two booleans instead of a document. openDialog sets the title and message and then
 * shows the SfDialog. Ok calls dialogClosed with (true, oneLItem) and Cancel with (false,
 * oneLItem), and each then hides the dialog. oneLItem is public state that the parent may set; the
 * allChange and catChange handlers reset it to false and request a re-render. The SfDialog is
 * captured while rendering, so the open and close calls depend on a completed first render.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Buttons;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/ConfirmInvoiceDialog")]
    public class ConfirmInvoiceDialog : ComponentBase, IDisposable, IAsyncDisposable
    {

        public List<string> toolBarForSpare = new List<string>();

        /// <summary>
        /// Created on the first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<ConfirmInvoiceDialog> ObjectReference { get; set; }

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree and null before the first render
        /// finishes.
        /// </summary>
        private SfDialog DialogObjLoad;

        private SfGrid<SpareDropdownValues> spareDataGrid { get; set; }

        /// <summary>
        /// Receives (pressedOk, oneLItem) from the button handlers before the dialog hides. It is
        /// not null-checked, so the parent must set it.
        /// </summary>
        [Parameter]
        public Action<bool,bool> dialogClosed { get; set; }
		/// <summary>
		/// Starts false and is passed as the second argument on both Ok and Cancel.
		/// </summary>
		public bool oneLItem { get; set; } = false;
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
        /// Mirrors the delete dialog: an empty title becomes "Alert", for example ("", "Post
        /// invoice?") shows "Alert" as the header, and an empty message stays empty. A null
        /// argument is assigned unchanged because only "" is tested. No item is stored, so the
        /// result carries only the two flags. Both fields are set before ShowAsync is awaited.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText)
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
            await DialogObjLoad.ShowAsync();

        }

        /// <summary>
        /// Clears oneLItem and re-renders, so any markup bound to it shows the reset value.
        /// </summary>
        public async void allChange(ChangeEventArgs<bool> args)
        {
            
            oneLItem = false;
            StateHasChanged();
        }
        /// <summary>
        /// Leaves oneLItem unchanged and only asks for a re-render.
        /// </summary>
        public async void oneChange(ChangeEventArgs<bool> args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Behaves like allChange: oneLItem goes back to false, followed by a re-render.
        /// </summary>
        public async void catChange(ChangeEventArgs<bool> args)
        {
            oneLItem = false;
            StateHasChanged();
        }
        /// <summary>
        /// Hides the dialog without calling dialogClosed.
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
        /// The callback fires before HideAsync, so the parent gets (true, oneLItem) while the
        /// dialog is still closing.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
             dialogClosed(true,oneLItem);
            await DialogObjLoad.HideAsync();

        }

        /// <summary>
        /// Cancel also sends the current oneLItem, so the parent must check the first argument
        /// before acting on the second.
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args)
        {

            dialogClosed(false, oneLItem);
            await DialogObjLoad.HideAsync();
        }



        protected override async Task OnInitializedAsync()
        {

        }
        /// <summary>
        /// The firstRender guard means the object reference is created only once per component
        /// instance.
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
        /// Releases only the object reference and leaves the collections as they are.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// The tree is a wrapper div holding a hidden modal SfDialog that is 410px wide at z-index
        /// 1200. Its header shows titleHeader, and its content shows contentText above the Ok and
        /// Cancel buttons, which call CloseAlert and CloseCancelAlert. Fixed sequence numbers let
        /// Blazor match the frames when it re-renders.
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
                    contentBuilder.AddAttribute(18, "class", "mb-1 mt-1 ml-2");
                    contentBuilder.AddContent(19, contentText);
                    contentBuilder.CloseElement();
                    contentBuilder.OpenElement(20, "div");
                    contentBuilder.AddAttribute(21, "class", "ml-2 mt-4");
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
                // On Android or iOS the dialog is centred vertically, and elsewhere it sits at the
                // top. Separate sequence-number ranges (32–34 and 35–37) keep the two branches
                // distinct for the diff.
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
            // Placed between the attributes and CloseComponent, which is where a component
            // reference capture has to go to receive the SfDialog instance.
            builder.AddComponentReferenceCapture(38, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            // Raw style markup rendered after the wrapper div and re-sent on every render.
            builder.AddMarkupContent(39, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Does the same work as Dispose. GridData and entityData are null-checked because they can
        /// be unset, while toolBarForSpare is always created with the instance.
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
