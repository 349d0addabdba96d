/*
 * Shows a modal alert popup with a single Ok button, built on a Syncfusion SfDialog, and notifies
 * the parent through the dialogClosed callback when the popup is dismissed. The parent calls
 * openDialog with a title and a message. These are kept in titleHeader and contentText and read by
 * the header and content fragments at render time. BuildRenderTree renders the dialog hidden and
 * captures its instance into DialogObjLoad, which openDialog, closeDialog and the handlers use, so
 * those calls depend on the first render having happened. Pressing Ok calls dialogClosed(true) and
 * then hides the popup.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.Intrinsics.X86;
using System.Text.Json;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using GridAction = Syncfusion.Blazor.Grids.Action;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The route attribute lets this component be navigated to directly as well as placed inside a
    /// parent.
    /// </summary>
    [Route("/GenericDialogs/ConfirmDialogTakeOff")]
    public class ConfirmDialogTakeOff : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Global Variables

        public List<string> toolBarForSpare = new List<string>();
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;


        /// <summary>
        /// This reference is created once in OnAfterRenderAsync and released by any of the three
        /// dispose methods.
        /// </summary>
        private DotNetObjectReference<ConfirmDialogTakeOff> ObjectReference = null!;
        /// <summary>
        /// This is filled by the reference capture when the dialog renders and is null before that.
        /// </summary>
        private SfDialog DialogObjLoad;
        private SfGrid<SpareDropdownValues> spareDataGrid;
        /// <summary>
        /// An empty title passed to openDialog resets the header back to this same "Alert" text.
        /// </summary>
        public string titleHeader = "Alert";
        public string contentText = "";

        /// <summary>
        /// The style block holds page-wide selectors such as html, body and td, so its rules reach
        /// beyond this dialog while it is mounted.
        /// </summary>
        private const string StyleMarkup = "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>";
        #endregion

        #region properties

        /// <summary>
        /// The callback receives true when Ok is pressed. It must be set by the parent before the
        /// button is used.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        public List<SpareDropdownValues> entityData { get; set; }

        public ObservableCollection<SpareDropdownValues> GridData { get; set; }

        public bool CanRender { get; set; }

        private int ddParentID { get; set; }

        #endregion

        #region methods
        /// <summary>
        /// For example, openDialog("", "Engine 2 check due") shows the header "Alert" with that
        /// message as the body.
        /// </summary>
        public async void openDialog(string _titleHeader,string _contentText)
        {
            if (_titleHeader != "")
            {
                titleHeader = _titleHeader;
            }
            else
            {
                titleHeader = "Alert";
            }
            // Either branch stores the given string, which replaces any message left from a
            // previous call.
            if (_contentText != "")
            {
                contentText = _contentText;
            }
            else
            {
                contentText = "";
            }
            // Showing the captured dialog re-renders its templates with the title and message just
            // stored.
            await DialogObjLoad.ShowAsync();
        }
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
        public async void CloseAlert(MouseEventArgs args)
        {
            // The callback is invoked before the hide is awaited, so the parent handles the result
            // while the popup is still on screen.
            dialogClosed(true);
            await DialogObjLoad.HideAsync();
        }
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            dialogClosed(false);
            await DialogObjLoad.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {
        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Only the first render creates the .NET object reference and sets CanRender.
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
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
        /// Each dispose path clears the shared lists in place, so a caller still holding entityData
        /// or GridData sees them emptied.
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
            {
                ObjectReference?.Dispose();
            }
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
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion

        #region render
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetConfirm");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "ZIndex", 5000d);
            // The popup stays invisible until openDialog calls ShowAsync.
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", "410px");
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)RenderDialogBody);
            // Every later show and hide call goes through the instance captured here.
            builder.AddComponentReferenceCapture(8, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(9, StyleMarkup);
        }

        private void RenderDialogBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(0);
            builder.AddAttribute(1, "Header", (RenderFragment)RenderHeader);
            builder.AddAttribute(2, "Content", (RenderFragment)RenderContent);
            builder.CloseComponent();

            // On Android or iOS the popup is centred vertically; on other platforms it sits at the
            // top of the viewport.
            string positionY = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "center" : "top";
            builder.OpenComponent<DialogPositionData>(3);
            builder.AddAttribute(4, "X", "center");
            builder.AddAttribute(5, "Y", positionY);
            builder.CloseComponent();
        }

        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "text-align: left;font-weight:350;");
            builder.AddContent(2, titleHeader);
            builder.CloseElement();
        }

        private void RenderContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "mb-4 ml-3");
            // This re-reads contentText on each render, so the message from the latest openDialog
            // call appears.
            builder.AddContent(3, contentText);
            builder.CloseElement();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "ml-2 mt-2");

            builder.OpenComponent<SfButton>(6);
            // The single Ok button is wired to CloseAlert and therefore always reports true.
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action<MouseEventArgs>(CloseAlert)));
            builder.AddAttribute(8, "CssClass", "e-success");
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Ok")));
            builder.CloseComponent();

            builder.CloseElement();

            builder.CloseElement();
        }
        #endregion
    }
}
