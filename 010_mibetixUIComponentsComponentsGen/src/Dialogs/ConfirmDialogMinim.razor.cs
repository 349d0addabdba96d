/*
 * Shows a modal confirmation popup built on a Syncfusion SfDialog and passes the user's choice
 * back to the parent through the dialogClosed callback. The parent calls openDialog with a title
 * and a message. These are stored in titleHeader and contentText, and the header and content
 * render fragments read them when the dialog renders. BuildRenderTree creates the dialog hidden
 * and captures its instance into DialogObjLoad, so openDialog, closeDialog and the button handlers
 * depend on a completed first render. Save calls dialogClosed(true), Continue calls
 * dialogClosed(false), and then the dialog is hidden.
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
    /// The route attribute lets this component be opened by URL as a page, as well as being
    /// embedded in another component.
    /// </summary>
    [Route("/GenericDialogs/ConfirmDialogMinim")]
    public class ConfirmDialogMinim : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Global Variables

        public List<string> toolBarForSpare = new List<string>();
        public SfButton OkBtn = new SfButton() { Content = "Save the quantity?", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Continue" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;


        /// <summary>
        /// This reference is created on the first render and released by Dispose, DisposeAsync or
        /// DisposeOld. The null! initializer only quiets nullable warnings until then.
        /// </summary>
        private DotNetObjectReference<ConfirmDialogMinim> ObjectReference = null!;
        /// <summary>
        /// This is assigned by the reference capture in BuildRenderTree and stays null until the
        /// dialog has been rendered.
        /// </summary>
        private SfDialog DialogObjLoad;
        private SfGrid<SpareDropdownValues> spareDataGrid;
        /// <summary>
        /// This heading shows until openDialog is first called. After that, an empty title falls
        /// back to "Save?", not to this text.
        /// </summary>
        public string titleHeader = "Save the quantity?";
        public string contentText = "";

        /// <summary>
        /// The rules target global selectors such as html, body and td, so they style the whole
        /// page for as long as this component is rendered.
        /// </summary>
        private const string StyleMarkup = "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>";
        #endregion

        #region properties

        /// <summary>
        /// The parent supplies this callback. It receives true for Save and false for Continue, and
        /// it is invoked before the dialog hides.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        public List<SpareDropdownValues> entityData { get; set; }

        public ObservableCollection<SpareDropdownValues> GridData { get; set; }

        public bool CanRender { get; set; }

        private int ddParentID { get; set; }

        #endregion

        #region methods
        /// <summary>
        /// For example, openDialog("", "Keep 3 units?") shows the header "Save?" with the body
        /// "Keep 3 units?". The method is async void, so a caller cannot await the dialog becoming
        /// visible.
        /// </summary>
        public async void openDialog(string _titleHeader,string _contentText)
        {
            if (_titleHeader != "")
            {
                titleHeader = _titleHeader;
            }
            else
            {
                titleHeader = "Save?";
            }
            // Both branches store the passed string, so a message from an earlier call never
            // carries over into the next one.
            if (_contentText != "")
            {
                contentText = _contentText;
            }
            else
            {
                contentText = "";
            }
            // The fields set above are read by RenderHeader and RenderContent when the shown
            // dialog renders its content.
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
            // The choice is reported first and the popup is hidden afterwards.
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
            // Guarding on firstRender ensures only one DotNetObjectReference is created per
            // component instance.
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
        /// Clear empties the list objects themselves, so a list the parent also holds through
        /// entityData or GridData is emptied as well.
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
            // The dialog starts hidden and appears only through ShowAsync in openDialog.
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", "410px");
            builder.AddAttribute(6, "IsModal", true);
            // RenderDialogBody supplies both the header and content templates and the position
            // settings.
            builder.AddAttribute(7, "ChildContent", (RenderFragment)RenderDialogBody);
            // This capture is the only place DialogObjLoad is assigned, and every show and hide
            // call goes through it.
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

            // This checks the operating system running the .NET code. Android and iOS centre the
            // dialog vertically, while every other platform pins it to the top.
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
            // The element is rebuilt on each render, so text changed by openDialog appears the
            // next time the dialog renders.
            builder.AddContent(3, contentText);
            builder.CloseElement();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "ml-2 mt-2");

            builder.OpenComponent<SfButton>(6);
            // The green Save button reports true through CloseAlert.
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action<MouseEventArgs>(CloseAlert)));
            builder.AddAttribute(8, "CssClass", "e-success");
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Save")));
            builder.CloseComponent();

            // The newline markup adds whitespace between the two inline buttons so they do not
            // touch.
            builder.AddMarkupContent(10, "\n");

            builder.OpenComponent<SfButton>(11);
            // The outlined red Continue button reports false through CloseCancelAlert.
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action<MouseEventArgs>(CloseCancelAlert)));
            builder.AddAttribute(13, "CssClass", "e-danger e-outline");
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Continue")));
            builder.CloseComponent();

            builder.CloseElement();

            builder.CloseElement();
        }
        #endregion
    }
}
