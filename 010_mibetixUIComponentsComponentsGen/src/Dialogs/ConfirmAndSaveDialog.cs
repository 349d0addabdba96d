/*
 * Shows a modal confirmation dialog and reports the user's choice to the parent through the
 * dialogClosed callback. The component must render once so the SfDialog reference is captured;
 * after that a caller passes a title, a message and an AIWorking flag to openDialog.
 * BuildRenderTree reads those fields and draws either a single Wait button or a Save & Proceed /
 * Don't Save pair. Each button handler invokes dialogClosed with a bool and the current AIWorking
 * value, then hides the dialog. Both dispose methods clear the list fields and release the object
 * reference created after the first render.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The Route attribute makes the component reachable as a page at this path, as well as usable
    /// as a child component.
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/GenericDialogs/ConfirmAndSaveDialog")]
    public class ConfirmAndSaveDialog : ComponentBase, IDisposable, IAsyncDisposable{
        /// <summary>
        /// Created once in OnAfterRenderAsync on the first render and released by either dispose
        /// method; it stays null before that.
        /// </summary>
        private DotNetObjectReference<ConfirmAndSaveDialog> ObjectReference;
    
        /// <summary>
        /// Set by the reference capture in BuildRenderTree and null until the first render
        /// completes, so openDialog, closeDialog and the button handlers throw a
        /// NullReferenceException if called earlier.
        /// </summary>
        private SfDialog DialogObjLoad;
        private SfGrid<SpareDropdownValues> spareDataGrid;
         /// <summary>
         /// Set by openDialog on each open; it chooses which buttons render and is passed back as
         /// the second argument of dialogClosed.
         /// </summary>
         public bool AIWorking = false;
        /// <summary>
        /// Receives (choice, AIWorking). With no callback set, Invoke throws before HideAsync runs,
        /// so the dialog stays open.
        /// </summary>
        [Parameter] public Action<bool, bool> dialogClosed { get; set; }
    
        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
    
        /// <summary>
        /// Initialised here, which is why the unconditional Clear calls in both dispose methods
        /// never see null.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();
       
        /// <summary>
        /// Becomes true on the first render, at the same point ObjectReference is created.
        /// </summary>
        public bool CanRender { get; set; }
        private int ddParentID { get; set; }
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        public string titleHeader = "Alert";
        public string contentText = "";
        //Open Dialog
        public async void openDialog(string _titleHeader, string _contentText, bool _AIWorking = false) {
            AIWorking = _AIWorking;
            if(_titleHeader != "") {
                titleHeader = _titleHeader;
            } else {
                titleHeader = "Alert";
            }

            if(_contentText != "") {
                contentText = _contentText;
            } else {
                contentText = "";
            }

            // When the dialog is already open, ShowAsync is skipped and StateHasChanged re-renders
            // it so the new text and buttons appear in place. For example, calling
            // openDialog("Saving", "...", true) while it is open swaps the two choice buttons for
            // the Wait button.
            if(!DialogObjLoad.Visible) {
                await DialogObjLoad.ShowAsync();
            } else {
                StateHasChanged();
            }
        }

        /// <summary>
        /// Hides the dialog without invoking dialogClosed, so the parent receives no result.
        /// </summary>
        public async void closeDialog() {
            await (DialogObjLoad.HideAsync());
        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        /// <summary>
        /// Wired to the "Don't Save" button: it reports true and the stored AIWorking, then hides.
        /// The callback runs before the hide, so the parent gets the result while the dialog is
        /// still shown.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args) {
            dialogClosed.Invoke(true, AIWorking);
            await (DialogObjLoad.HideAsync());
        }

        /// <summary>
        /// Wired to the "Save &amp; Proceed" button: it reports false with the stored AIWorking,
        /// which is always false here, giving (false, false).
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args) {
            dialogClosed.Invoke(false, AIWorking);
            await (DialogObjLoad.HideAsync());
        }

        /// <summary>
        /// Wired to the Wait button, which renders only when AIWorking is true, so it reports
        /// (false, true). The parent tells it apart from Save &amp; Proceed only by that second
        /// argument.
        /// </summary>
        public async void WaitA(MouseEventArgs args) {
            dialogClosed.Invoke(false, AIWorking);
            await (DialogObjLoad.HideAsync());
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Creating the reference only on the first render keeps one instance for the component's
        /// lifetime.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender) {
            if (firstRender) {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        /// <summary>
        /// Each call site uses a fixed literal sequence number so Blazor's diff can match elements
        /// between renders. Reusing a number within the same fragment, or making one vary, breaks
        /// that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetConfirmAndSave");

            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "ZIndex", 1200d);
            // The dialog starts hidden and is shown only through ShowAsync in openDialog.
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", "410px");
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder => {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder => {
                    headerBuilder.OpenElement(10, "div");
                    headerBuilder.AddAttribute(11, "style", "text-align: left;font-weight:350;");
                    headerBuilder.AddContent(12, titleHeader);
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(13, "Content", (RenderFragment)(contentBuilder => {
                    contentBuilder.OpenElement(14, "div");

                    contentBuilder.OpenElement(15, "div");
                    contentBuilder.AddAttribute(16, "class", "mb-4 ml-3");
                    contentBuilder.AddContent(17, contentText);
                    contentBuilder.CloseElement();

                    contentBuilder.OpenElement(18, "div");
                    contentBuilder.AddAttribute(19, "class", "ml-2 mt-2");
                    // The content fragment reads AIWorking, contentText and titleHeader at render
                    // time, which is why openDialog sets them before showing or re-rendering.
                    if(AIWorking) {
                        contentBuilder.OpenComponent<SfButton>(20);
                        contentBuilder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, WaitA));
                        contentBuilder.AddAttribute(22, "CssClass", "e-success");
                        contentBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(b => b.AddContent(24, "Wait")));
                        contentBuilder.CloseComponent();
                    } else {
                        contentBuilder.OpenComponent<SfButton>(25);
                        contentBuilder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseCancelAlert));
                        contentBuilder.AddAttribute(27, "CssClass", "e-success");
                        contentBuilder.AddAttribute(28, "ChildContent", (RenderFragment)(b => b.AddContent(29, "Save & Proceed")));
                        contentBuilder.CloseComponent();

                        contentBuilder.OpenComponent<SfButton>(30);
                        contentBuilder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                        contentBuilder.AddAttribute(32, "CssClass", "e-warning e-outline");
                        contentBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(b => b.AddContent(34, "Don't Save")));
                        contentBuilder.CloseComponent();
                    }
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(35);
                // X is "center" on every platform; Y is "center" on Android and iOS and "top"
                // elsewhere.
                dialogBuilder.AddAttribute(36, "X", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "center" : "center");
                dialogBuilder.AddAttribute(37, "Y", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "center" : "top");
                dialogBuilder.CloseComponent();
            }));
            // Stores the created SfDialog in DialogObjLoad; every show and hide call depends on
            // this capture.
            builder.AddComponentReferenceCapture(38, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();

            // Emits a style block after the dialog container. Its rules include page-wide
            // selectors such as html, body and td, so they affect the whole document while this
            // component is rendered.
            builder.AddMarkupContent(39, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }
        
        public async void DisposeOld()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Performs the same steps as Dispose: it clears the collections only when they are set and
        /// then releases the reference, so either disposal path leaves the component in the same
        /// state.
        /// </summary>
        public async ValueTask DisposeAsync() {
            if (GridData is not null) {
                GridData.Clear(); 
            }
    
            if (entityData is not null) {
                entityData.Clear();
            }
    
            toolBarForSpare.Clear(); 
            
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Mirrors DisposeAsync step for step; the null checks let disposal run even when
        /// entityData and GridData were never assigned.
        /// </summary>
        public async void Dispose()
        {
            if (GridData is not null)
            {
                GridData.Clear(); 
    
            }
            if (entityData is not null)
            {
                entityData.Clear();
            }
    
            toolBarForSpare.Clear(); 
            
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
