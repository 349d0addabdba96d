/*
 * Shows a modal Syncfusion upload dialog with a progress bar and a one-line status message, built
 * in code through BuildRenderTree. openDialog sets the header text, resets progress to zero and
 * shows the dialog; closeDialog hides it. Between those calls, showPagesSpinner and
 * hidePagesSpinner switch the status line between uploading and processing wording by flipping
 * showPDFPages and asking for a re-render. The dialog can only be shown or hidden after the first
 * render has captured the SfDialog instance. Both dispose paths empty the held collections and
 * release the .NET object reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.ProgressBar;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Spinner;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/FilePlanLoadingDialog")]
    public class FilePlanLoadingDialog : ComponentBase, IDisposable, IAsyncDisposable

    {
        #region Private Variables
        /// <summary>
        /// Created on the first render in OnAfterRenderAsync and released by DisposeOld, Dispose
        /// and DisposeAsync.
        /// </summary>
        private DotNetObjectReference<FilePlanLoadingDialog>? ObjectReference;

        private int ddParentID { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it stays null until the first
        /// render; openDialog and closeDialog both call through it.
        /// </summary>
        private SfDialog? DialogObjLoad { get; set; }
        private SfGrid<SpareDropdownValues>? spareDataGrid { get; set; }

        private const string DialogStyles =
            "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n" +
            "    tempInvis {\n        visibility: hidden;\n    }\n\n" +
            "    .DialogClass {\n        max-width: 450px;\n    }\n\n" +
            "    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n" +
            "    #container {\n        height: 365px;\n    }\n\n" +
            "    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n" +
            "    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n" +
            "    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n" +
            "    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n" +
            "    td {\n        padding: 4px;\n    }\n</style>";
        #endregion

        #region Parameters
        /// <summary>
        /// Invoked with true by CloseUpload.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// A progress percentage on the bar's 0 to 100 scale. openDialog resets it to 0, so each
        /// upload starts from an empty bar.
        /// </summary>
        [Parameter]
        public double pointerValue { get; set; } = 0;

        #endregion


        #region Public Variables


        public List<SpareDropdownValues> entityData { get; set; }


        public ObservableCollection<SpareDropdownValues> GridData { get; set; }

        public List<string> toolBarForSpare = new List<string>();
        public bool Checked { get; set; } = true;
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

        public bool CanRender { get; set; } = false;
        /// <summary>
        /// Header text, rewritten by openDialog and read again on every render.
        /// </summary>
        public string fileNameD = "File";

        public string Xvalue = "center";
        public string Yvalue = "center";

        /// <summary>
        /// Picks the status line in BuildRenderTree: true shows the processing message and false
        /// shows the uploading message.
        /// </summary>
        public bool showPDFPages;
        private SfSpinner? pageSpinner;
        #endregion


        /// <summary>
        /// Any non-empty fileName produces a header built from the counters, such as "3 of 4
        /// Uploading" for currentFile 3 and numOfFiles 4. An empty string produces a generic wait
        /// message.
        /// </summary>
        public async void openDialog(string fileName, int numOfFiles, int currentFile)
        {
            if (fileName != "")
            {
                fileNameD = (currentFile).ToString() + " of " + (numOfFiles).ToString() + " Uploading";
            }
            else
            {
                fileNameD = "Please wait uploading";
            }

            // Resets the bar so it does not keep the previous upload's final value when the dialog
            // reopens.
            pointerValue = 0.0;

            await DialogObjLoad.ShowAsync();
        }

        /// <summary>
        /// Switches the status line to the processing message.
        /// </summary>
        public async Task<bool> showPagesSpinner() {
            showPDFPages = true;

            // Goes through InvokeAsync so the re-render runs on the renderer's context even when
            // the caller is on another thread.
            await InvokeAsync(StateHasChanged);

            return true;
        }

        /// <summary>
        /// Reverses showPagesSpinner and re-renders the same way; it returns true once the render
        /// has been queued through InvokeAsync.
        /// </summary>
        public async Task<bool> hidePagesSpinner()
        {
            showPDFPages = false;
            await InvokeAsync(StateHasChanged);
            return true;
        }
        
        /// <summary>
        /// Hides the dialog without handing back a task, so a caller cannot await the hide.
        /// </summary>
        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }


        /// <summary>
        /// Sets Xvalue and Yvalue from the first and second space-separated words of the argument's
        /// text form, then asks for a re-render.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }


        /// <summary>
        /// Only passes true to the parent's dialogClosed callback.
        /// </summary>
        public async void CloseUpload(MouseEventArgs args)
        {
            dialogClosed.Invoke(true);
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Acts on the first render only: it creates the object reference and sets CanRender.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }

        }

        /// <summary>
        /// Releases only the object reference and leaves the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed per frame so Blazor's diff can match frames across renders.
        /// Each branch of each conditional uses its own numbers: 22 or 23 for the status line, and
        /// 24–26 or 27–29 for the position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // This id differs from the targetLoad id of FileLoadingDialog, so both wrappers can be
            // on one page without an id clash.
            builder.AddAttribute(1, "id", "targetLoadFP");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "ZIndex", 1000d);
            // Starts hidden; only the ShowAsync call in openDialog reveals it.
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", "410px");
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(10, "div");
                    headerBuilder.AddAttribute(11, "style", "text-align: left;font-weight:350;");
                    headerBuilder.AddContent(12, fileNameD);
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(13, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(14, "div");
                    contentBuilder.OpenComponent<SfProgressBar>(15);
                    contentBuilder.AddAttribute(16, "ShowProgressValue", true);
                    // Read at render time, so the bar only moves when the component renders again
                    // with a new value.
                    contentBuilder.AddAttribute(17, "Value", pointerValue);
                    contentBuilder.AddAttribute(18, "Minimum", 0d);
                    contentBuilder.AddAttribute(19, "Maximum", 100d);
                    contentBuilder.AddAttribute(20, "TrackThickness", 20d);
                    contentBuilder.AddAttribute(21, "ProgressThickness", 20d);
                    contentBuilder.CloseComponent();
                    // The status text is chosen from showPDFPages on each render; no button is
                    // rendered in this content area.
                    if (showPDFPages)
                    {
                        contentBuilder.AddMarkupContent(22, "<div class=\"mt-2 mb-2 ml-2\"><i class=\"fas fa-spin fa-spinner mr-2\"></i>Processing your Document, please wait...</div>\n");
                    }
                    else
                    {
                        contentBuilder.AddMarkupContent(23, "<div class=\"mt-2 mb-2 ml-2\"><i class=\"fas fa-spin fa-spinner mr-2\"></i>Uploading Document</div>\n");
                    }
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
                // On Android or iOS the dialog is centred both ways; everywhere else it sits at
                // the top centre.
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    dialogBuilder.OpenComponent<DialogPositionData>(24);
                    dialogBuilder.AddAttribute(25, "X", "center");
                    dialogBuilder.AddAttribute(26, "Y", "center");
                    dialogBuilder.CloseComponent();
                }
                else
                {
                    dialogBuilder.OpenComponent<DialogPositionData>(27);
                    dialogBuilder.AddAttribute(28, "X", "center");
                    dialogBuilder.AddAttribute(29, "Y", "top");
                    dialogBuilder.CloseComponent();
                }
            }));
            // Stores the live SfDialog instance for the ShowAsync and HideAsync calls in
            // openDialog and closeDialog.
            builder.AddComponentReferenceCapture(30, reference => DialogObjLoad = (SfDialog)reference);
            builder.CloseComponent();
            builder.CloseElement();
            // The style block is written after the wrapper div as raw markup, not as escaped text.
            builder.AddMarkupContent(31, DialogStyles);
        }

        /// <summary>
        /// GridData and entityData have no initializer, so they are cleared only when set.
        /// toolBarForSpare is always initialized and is cleared unconditionally.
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
        /// <summary>
        /// Does the same cleanup as DisposeAsync, so either disposal path leaves the component in
        /// the same state.
        /// </summary>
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

    }

}
