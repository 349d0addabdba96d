/*
 * Shows a modal Ok/Cancel confirmation and returns data it has held since opening to the parent.
 * openDialog stores a collection of quote item selections and a Change_Orders_Cats value along
 * with the title and message, then shows the dialog; BuildRenderTree reads the title and message
 * when it renders. Ok passes true with the stored collection and value to dialogClosed, while
 * Cancel passes false with two nulls; each then hides the dialog. Disposal clears the list fields
 * and releases the object reference created after the first render.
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
    [Microsoft.AspNetCore.Components.Route("/GenericDialogs/ConfirmCatChangeOrderDialog")]
    public class ConfirmCatChangeOrderDialog : ComponentBase, IDisposable, IAsyncDisposable{
      
        /// <summary>
        /// Created on the first render and released by either dispose method.
        /// </summary>
        private DotNetObjectReference<ConfirmCatChangeOrderDialog> ObjectReference;
    
        /// <summary>
        /// Null until the reference capture in BuildRenderTree runs after the first render;
        /// openDialog and the close handlers use it without checking.
        /// </summary>
        private SfDialog DialogObjLoad;
        private SfGrid<SpareDropdownValues> spareDataGrid;

        /// <summary>
        /// Receives (confirmed, items, category). On Cancel the last two arguments are null, so a
        /// handler must check the flag before using them.
        /// </summary>
        [Parameter] public Action<bool, ObservableCollection<QuickEstimateItemSelection>, Change_Orders_Cats> dialogClosed { get; set; }
    
        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
    
        public List<string> toolBarForSpare = new List<string>();
        /// <summary>
        /// Holds the same collection instance that was passed to openDialog, so any changes the
        /// caller makes to it after opening are what Ok passes back.
        /// </summary>
        private ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData {get; set;}
        /// <summary>
        /// Holds the category given to openDialog until the next open; no close path resets it.
        /// </summary>
        private Change_Orders_Cats ordercats {get; set;}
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
        public async void openDialog(string _titleHeader, string  _contentText, ObservableCollection<QuickEstimateItemSelection> _QuoteItemsGridData, Change_Orders_Cats _ordercats) {
            
            // The payload is stored before the text fields and before ShowAsync, so it is in place
            // before any button can be clicked. An empty title falls back to "Alert"; a null title
            // or message is not equal to "" and is stored as null.
            QuoteItemsGridData = _QuoteItemsGridData;
            ordercats = _ordercats;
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

            // ShowAsync is always called, and there is no separate re-render path for a dialog
            // that is already visible.
            await DialogObjLoad.ShowAsync();
        }

        /// <summary>
        /// Hides the dialog without invoking dialogClosed, leaving the stored items and category in
        /// their fields.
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
        /// Ok reports true with the stored collection and category; if openDialog never ran, both
        /// arguments are null. The callback runs before the hide, and if dialogClosed is unset,
        /// Invoke throws and the dialog stays open.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args) {
            dialogClosed.Invoke(true, QuoteItemsGridData, ordercats);
            await (DialogObjLoad.HideAsync());
        }

        /// <summary>
        /// Cancel passes nulls whatever was stored, and the stored fields are left as they were.
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args) {
            dialogClosed.Invoke(false, null, null);
            await (DialogObjLoad.HideAsync());
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Runs only on the first render, so one object reference exists for the component's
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
        /// between renders; reusing a number within the same fragment breaks that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetConfirmCatCh");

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
                    // titleHeader and contentText are read when the fragment renders, so values
                    // set by openDialog appear on the next render.
                    headerBuilder.AddContent(12, titleHeader);
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(13, "Content", (RenderFragment)(contentBuilder => {
                    contentBuilder.OpenElement(14, "div");

                    contentBuilder.OpenElement(15, "div");
                    contentBuilder.AddAttribute(16, "class", "mb-4");
                    contentBuilder.AddContent(17, contentText);
                    contentBuilder.CloseElement();

                    contentBuilder.OpenElement(18, "div");
                    contentBuilder.AddAttribute(19, "class", "ml-2 mt-2");

                    contentBuilder.OpenComponent<SfButton>(20);
                    // Ok goes to CloseAlert and Cancel goes to CloseCancelAlert; both buttons
                    // always render, whatever was passed to openDialog.
                    contentBuilder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                    contentBuilder.AddAttribute(22, "CssClass", "e-success");
                    contentBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(b => b.AddContent(24, "Ok")));
                    contentBuilder.CloseComponent();

                    contentBuilder.OpenComponent<SfButton>(25);
                    contentBuilder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseCancelAlert));
                    contentBuilder.AddAttribute(27, "CssClass", "e-danger e-outline");
                    contentBuilder.AddAttribute(28, "ChildContent", (RenderFragment)(b => b.AddContent(29, "Cancel")));
                    contentBuilder.CloseComponent();

                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(30);
                // X is "center" on every platform; Y is "center" on Android and iOS and "top"
                // elsewhere.
                dialogBuilder.AddAttribute(31, "X", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "center" : "center");
                dialogBuilder.AddAttribute(32, "Y", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "center" : "top");
                dialogBuilder.CloseComponent();
            }));
            // Stores the created SfDialog in DialogObjLoad; the show and hide calls depend on this
            // capture.
            builder.AddComponentReferenceCapture(33, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();

            // Emits a style block whose rules include page-wide selectors such as html, body and
            // td, so they affect the whole document while this component is rendered.
            builder.AddMarkupContent(34, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }
        
        public async void DisposeOld()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Clears entityData and GridData only when set, and always clears toolBarForSpare.
        /// QuoteItemsGridData and ordercats are not touched, so disposal never empties the
        /// collection the caller passed in.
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
        /// Mirrors DisposeAsync step for step, so either disposal path clears the same collections
        /// and releases the reference.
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
