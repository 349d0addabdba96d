/*
 * Shows a modal Syncfusion dialog with a progress bar and a Cancel button while files upload,
 * building its markup in code through BuildRenderTree instead of a Razor template. The component
 * must render once so that the reference capture fills DialogObjLoad. After that, a caller uses
 * openDialog to set the header text and show the dialog, and closeDialog to hide it. Progress
 * comes from the pointerValue parameter, which each render copies into the bar's Value. Pressing
 * Cancel only invokes the dialogClosed callback with true and does not hide the dialog itself.
 * Both dispose paths empty the held collections and release the .NET object reference.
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

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/FileLoadingDialog")]
    public class FileLoadingDialog : ComponentBase, IDisposable, IAsyncDisposable

    {
        #region Private Variables
        /// <summary>
        /// Created on the first render in OnAfterRenderAsync and released by DisposeOld, Dispose
        /// and DisposeAsync.
        /// </summary>
        private DotNetObjectReference<FileLoadingDialog>? ObjectReference;

        private int ddParentID { get; set; }

        /// <summary>
        /// Set by the component reference capture in BuildRenderTree, so it stays null until the
        /// first render; openDialog and closeDialog depend on that render having happened.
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
        /// Invoked with true by CloseUpload when the Cancel button is clicked; the parent decides
        /// what to do with that signal.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// A progress percentage on the bar's 0 to 100 scale; for example, 37.5 fills a little over
        /// a third of the track.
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
        #endregion


        /// <summary>
        /// Any non-empty fileName produces a counter header built only from the two numbers:
        /// currentFile 2 and numOfFiles 5 give "2 of 5 Uploading", and the name itself is never
        /// shown. An empty string produces a generic wait message instead.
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
            await DialogObjLoad.ShowAsync();
        }


        /// <summary>
        /// Returns true once HideAsync has completed, so a caller can await the hide before going
        /// on.
        /// </summary>
        public async Task<bool> closeDialog()
        {
            await DialogObjLoad.HideAsync();
            return true;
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
        /// Wired to the Cancel button's onclick in BuildRenderTree; it only notifies the parent.
        /// </summary>
        public async void CloseUpload(MouseEventArgs args)
        {
            dialogClosed.Invoke(true);
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Acts on the first render only: it creates the object reference and sets CanRender, and
        /// later renders change nothing here.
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
        /// Releases only the object reference and leaves the collections as they are, unlike
        /// Dispose and DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Every frame has a fixed sequence number so Blazor's diff can match frames across
        /// renders. The two branches of the platform test use separate ranges, 29–31 and 32–34, so
        /// switching branches is never mistaken for an edit of the same frame.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetLoad");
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
                    // pointerValue is read at render time, so the bar moves only when the
                    // component renders again with a new value.
                    contentBuilder.AddAttribute(17, "Value", pointerValue);
                    contentBuilder.AddAttribute(18, "Minimum", 0d);
                    contentBuilder.AddAttribute(19, "Maximum", 100d);
                    contentBuilder.AddAttribute(20, "TrackThickness", 20d);
                    contentBuilder.AddAttribute(21, "ProgressThickness", 20d);
                    contentBuilder.CloseComponent();
                    contentBuilder.OpenElement(22, "div");
                    contentBuilder.AddAttribute(23, "class", "ml-2 mt-2");
                    contentBuilder.OpenComponent<SfButton>(24);
                    contentBuilder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseUpload));
                    contentBuilder.AddAttribute(26, "CssClass", "e-danger");
                    contentBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(28, "Cancel");
                    }));
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
                // On Android or iOS the dialog is centred both ways; everywhere else it sits at
                // the top centre.
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    dialogBuilder.OpenComponent<DialogPositionData>(29);
                    dialogBuilder.AddAttribute(30, "X", "center");
                    dialogBuilder.AddAttribute(31, "Y", "center");
                    dialogBuilder.CloseComponent();
                }
                else
                {
                    dialogBuilder.OpenComponent<DialogPositionData>(32);
                    dialogBuilder.AddAttribute(33, "X", "center");
                    dialogBuilder.AddAttribute(34, "Y", "top");
                    dialogBuilder.CloseComponent();
                }
            }));
            // Stores the live SfDialog instance so that openDialog and closeDialog can call
            // ShowAsync and HideAsync on it.
            builder.AddComponentReferenceCapture(35, reference => DialogObjLoad = (SfDialog)reference);
            builder.CloseComponent();
            builder.CloseElement();
            // The style block is written after the wrapper div as raw markup, not as escaped text.
            builder.AddMarkupContent(36, DialogStyles);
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
        /// Does the same cleanup as DisposeAsync, so each path frees the same state.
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
