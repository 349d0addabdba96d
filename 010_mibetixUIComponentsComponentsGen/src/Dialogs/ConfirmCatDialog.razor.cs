/*
 * Shows a modal Syncfusion SfDialog that carries a QuickEstimateItemSelection collection and an
 * Orders_Items_Cats record through to the parent's dialogClosed callback. BuildRenderTree creates
 * the dialog hidden and captures it into DialogObjLoad, so the component must have rendered before
 * openDialog is called. openDialog stores the payload, sets the header and body text, and shows
 * the dialog. Ok hands back true with the stored payload, Cancel hands back false with nulls, and
 * both then hide the dialog. Dispose and DisposeAsync empty the held lists and release the object
 * reference made on first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{

    /// <summary>
    /// The Route attribute makes the component routable at this path, in addition to being placed
    /// inside a parent as a child component.
    /// </summary>
    [Route("/GenericDialogs/ConfirmCatDialog")]
    public class ConfirmCatDialog:ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and released by Dispose, DisposeAsync and DisposeOld.
        /// </summary>
        DotNetObjectReference<ConfirmCatDialog>? ObjectReference { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree and null until the first render, so
        /// openDialog, closeDialog and both close handlers depend on that render having happened.
        /// </summary>
        SfDialog? DialogObjLoad = default!;
        SfGrid<SpareDropdownValues> spareDataGrid = default!;
        /// <summary>
        /// Set by the parent; it receives true plus the stored items and category record on Ok, or
        /// false and two nulls on Cancel, and it runs before the dialog hides.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public Action<bool, ObservableCollection<QuickEstimateItemSelection>,Orders_Items_Cats>? dialogClosed { get; set; }

        /// <summary>
        /// Starts out null despite the default! marker, which is why both dispose methods check it
        /// before clearing.
        /// </summary>
        public List<SpareDropdownValues> entityData { get; set; } = default!;
        public List<string> toolBarForSpare = new List<string>() { };
        public ObservableCollection<SpareDropdownValues>? GridData { get; set; }        

        public SfButton OkBtn = new SfButton
        {
            Content = "Save",
            IsPrimary = true,
        };

        public SfButton CancelBtn = new SfButton
        {
            Content = "Cancel",
        };

        /// <summary>
        /// Only OnAfterRenderAsync sets this, switching it to true once the first render has
        /// finished.
        /// </summary>
        public bool CanRender { get; set; } = false;

        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";


        private int ddParentID { get; set; }
        public string titleHeader = "Alert";
        public string contentText = "";
        /// <summary>
        /// Holds the collection given to openDialog until Ok passes the same instance back to the
        /// parent.
        /// </summary>
        private ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData { get; set; }

        private Orders_Items_Cats ordercats { get; set; }
        /// <summary>
        /// Stores the payload before showing, so a later Ok returns exactly what this call
        /// supplied. An empty title falls back to "Alert": openDialog("", "Move items?", items,
        /// cat) shows the header Alert over the body Move items?. A null title or text is not equal
        /// to "", so it is stored as given. Because the method is async void, the caller cannot
        /// await the show.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText,ObservableCollection<QuickEstimateItemSelection> _QuoteItemsGridData,Orders_Items_Cats _ordercats)
        {
            QuoteItemsGridData= _QuoteItemsGridData;
            ordercats = _ordercats;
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
            // Visible is fixed to false in the render tree, so this call is what makes the dialog
            // appear.
            await DialogObjLoad.ShowAsync();
        }

        /// <summary>
        /// Hides the dialog without invoking dialogClosed, so the parent gets no result when the
        /// dialog closes this way.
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
        /// Bound to the Ok button in BuildDialogContent.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            // The callback runs first, so the parent receives the payload while the dialog is
            // still on screen.
            dialogClosed.Invoke(true, QuoteItemsGridData,ordercats);            
            await DialogObjLoad.HideAsync();
        }


        /// <summary>
        /// Bound to Cancel; because the collection and record arrive as null, the parent must not
        /// read them when the flag is false.
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            dialogClosed.Invoke(false, null,null);            
            await DialogObjLoad.HideAsync();
        }

        protected async override Task OnInitializedAsync()
        {                    
        }

        /// <summary>
        /// Runs after every render but acts only on the first, by which point the reference capture
        /// has already set DialogObjLoad.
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
        /// Releases only the object reference and leaves the lists untouched, unlike Dispose and
        /// DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Sequence numbers are literal constants so the renderer's diff can match frames across
        /// renders; new frames need their own unique numbers in source order. The wrapper div gives
        /// the dialog a fixed id, and the style markup follows it as a sibling.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetConfirmCatD");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "ZIndex", 1200d);
            builder.AddAttribute(4, "Visible", (object)false);
            builder.AddAttribute(5, "Width", (object)"410px");
            builder.AddAttribute(6, "IsModal", (object)true);
            // BuildDialogContent reads titleHeader and contentText each time it runs, so a
            // re-render shows the latest values set by openDialog.
            builder.AddAttribute(7, "ChildContent", (RenderFragment)BuildDialogContent);
            builder.AddComponentReferenceCapture(8, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(9, DialogStyle);
        }

        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(10);
            builder.AddAttribute(11, "Header", (RenderFragment)(header =>
            {
                header.OpenElement(12, "div");
                header.AddAttribute(13, "style", "text-align: left;font-weight:350;");
                header.AddContent(14, titleHeader);
                header.CloseElement();
            }));
            builder.AddAttribute(15, "Content", (RenderFragment)(content =>
            {
                content.OpenElement(16, "div");
                content.OpenElement(17, "div");
                content.AddAttribute(18, "class", "mb-4 ml-3");
                content.AddContent(19, contentText);
                content.CloseElement();
                content.OpenElement(20, "div");
                content.AddAttribute(21, "class", "ml-2 mt-2");
                content.OpenComponent<SfButton>(22);
                // The EventCallback takes this component as its receiver, so the component
                // re-renders after the click handler runs.
                content.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                content.AddAttribute(24, "CssClass", (object)"e-success");
                content.AddAttribute(25, "ChildContent", (RenderFragment)(button => button.AddContent(26, "Ok")));
                content.CloseComponent();
                content.OpenComponent<SfButton>(27);
                content.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseCancelAlert));
                content.AddAttribute(29, "CssClass", (object)"e-danger e-outline");
                content.AddAttribute(30, "ChildContent", (RenderFragment)(button => button.AddContent(31, "Cancel")));
                content.CloseComponent();
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DialogPositionData>(32);
            builder.AddAttribute(33, "X", (object)"center");
            // The vertical position depends on the platform: centered on Android and iOS, top
            // everywhere else; each branch has its own sequence number.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                builder.AddAttribute(34, "Y", (object)"center");
            }
            else
            {
                builder.AddAttribute(35, "Y", (object)"top");
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// This raw CSS is emitted as markup beside the dialog on every render; selectors such as
        /// html and body make its rules global to the page.
        /// </summary>
        private const string DialogStyle = "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>";

        /// <summary>
        /// Checks GridData and entityData for null before clearing them because neither may have
        /// been assigned; toolBarForSpare is initialized at construction, so it is cleared
        /// directly.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if(GridData != null)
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
        /// Performs the same clean-up as DisposeAsync. Because the lists are public properties,
        /// clearing them also empties them for any other holder of the same instances.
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
