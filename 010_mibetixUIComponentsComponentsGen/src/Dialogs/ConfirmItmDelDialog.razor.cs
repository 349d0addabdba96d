/*
 * A Blazor component, built in C# instead of Razor markup, that shows a modal Syncfusion
 * confirmation dialog with a title, a message and Ok/Cancel buttons. A caller holds a reference to
 * it and calls one of the openDialog overloads. The overload stores the title, the message and any
 * item context, then shows the dialog. The Ok and Cancel handlers report true or false through
 * dialogClosed, or through dialogClosedMulti when bulk mode is on, and then hide the dialog. The
 * dialog instance is captured while rendering, so the open and close methods need the component to
 * have rendered once. Disposal clears the lists the component holds and releases the .NET object
 * reference made after the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using System.Collections.Generic;
using Syncfusion.Blazor.Grids;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Web;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The route lets the dialog be opened as a page at this path as well as placed inside other
    /// components.
    /// </summary>
    [Route("/GenericDialogs/ConfirmItmDelDialog")]
    public class ConfirmItmDelDialog :
    ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// BuildRenderTree emits this block as raw markup after the dialog's wrapper div, so its
        /// rules apply to the whole document while the component is on the page, including the html
        /// and body overflow rule.
        /// </summary>
        private const string DialogStyles = @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


    tempInvis {
        visibility: hidden;
    }

    .DialogClass {
        max-width: 450px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }

    #container {
        height: 365px;
    }

    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
    }

    #target {
        min-height: 450px;
        height: 100%;
    }

    .e-dialog .e-dlgcontent {
        padding: 10px 16px 10px;
    }

    .e-radio + label .e-label {
        line-height: 18px;
    }

    td {
        padding: 4px;
    }
</style>";

        /// <summary>
        /// Created in OnAfterRenderAsync on the first render and released by DisposeOld,
        /// DisposeAsync and Dispose.
        /// </summary>
        private DotNetObjectReference<ConfirmItmDelDialog>? ObjectReference;
        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree and null until the first render has
        /// run.
        /// </summary>
        SfDialog DialogObjLoad;
        public List<string> toolBarForSpare = new List<string>();
        private SfGrid<SpareDropdownValues>? spareDataGrid;

        /// <summary>
        /// Receives true from Ok and false from Cancel when isMulti is false.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// Receives the Ok/Cancel result instead of dialogClosed when isMulti is true.
        /// </summary>
        [Parameter] public Action<bool> dialogClosedMulti { get; set; }

        public QuickEstimateItemSelection selectedConts { get; set; }
        public QuickStockSelection selectedContsStock { get; set; }
        public ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData { get; set; }
        /// <summary>
        /// Only the first openDialog overload sets this, so the other overloads keep whatever mode
        /// the last call to that overload chose.
        /// </summary>
        public bool isMulti = false;
        public long? catid { get; set; }
        public bool? catdel { get; set; }
        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton { Content = "Cancel" };
        public List<SpareDropdownValues> entityData { get; set; }
        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        /// <summary>
        /// Stores the list, the selected item and the category values for the caller to read back,
        /// picks the callback mode, and then shows the dialog. Only an exact empty title becomes
        /// "Alert": a null title is stored as null.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText, ObservableCollection<QuickEstimateItemSelection> _QuoteItemsGridData, QuickEstimateItemSelection _selectedConts, long? _catid, bool? _catdel, bool _isMulti = false)
        {
            isMulti = _isMulti;
            QuoteItemsGridData = _QuoteItemsGridData;
            selectedConts = _selectedConts;
            catid = _catid;
            catdel = _catdel;
            if (_titleHeader != "")
            {
                titleHeader = _titleHeader;
            }
            else
            {
                titleHeader = "Alert";
            }
            // An empty message stays empty, so the content block renders with no text above the
            // buttons.
            if (_contentText != "")
            {
                contentText = _contentText;
            }
            else
            {
                contentText = "";
            }

            // The header and content fragments read titleHeader and contentText when they render,
            // so both must be set before the dialog is shown.
            await DialogObjLoad.ShowAsync();
        }
        /// <summary>
        /// Opens the dialog with a title and message only; the item context of an earlier call stays as it
        /// was. An empty title falls back to "Alert".
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText)
        {
            titleHeader = _titleHeader != "" ? _titleHeader : "Alert";
            contentText = _contentText ?? "";
            await DialogObjLoad.ShowAsync();
        }
        /// <summary>
        /// Stores only the stock selection. isMulti and the item context from earlier calls stay as
        /// they were.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText, QuickStockSelection _selectedConts)
        {
            selectedContsStock = _selectedConts;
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
        /// Hides the dialog without calling either callback, so the caller gets no result.
        /// </summary>
        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }
        private int ddParentID { get; set; }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// The callback runs before the hide, so the caller's handler sees the dialog still open.
        /// For example, with isMulti false a click calls dialogClosed(true).
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            if (isMulti)
            {
                dialogClosedMulti.Invoke(true);
            }
            else
            {
                dialogClosed.Invoke(true);
            }

            await DialogObjLoad.HideAsync();
        }
        /// <summary>
        /// Cancel reports false through dialogClosedMulti in bulk mode and through dialogClosed
        /// otherwise, matching the Ok button.
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            if (isMulti)
            {
                dialogClosedMulti.Invoke(false);
            }
            else
            {
                dialogClosed.Invoke(false);
            }

            await DialogObjLoad.HideAsync();
        }

        /// <summary>
        /// Becomes true once the first render has finished.
        /// </summary>
        public bool CanRender { get; set; } = false;
        protected override async Task OnInitializedAsync()
        {
        }
        public string titleHeader = "Alert";
        public string contentText = "";
        /// <summary>
        /// Work is limited to the first render so that only one object reference is created per
        /// instance.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        /// <summary>
        /// Frame sequence numbers are fixed literals in source order within each fragment. New
        /// frames need unique, increasing numbers so Blazor's diff can match them across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetConfirmItmDe");
            builder.OpenComponent<SfDialog>(2);
            // Visible false keeps the dialog hidden until ShowAsync is called. IsModal blocks the
            // page behind it, and ZIndex 1200 stacks it above content with lower z-index values.
            builder.AddAttribute(3, "ZIndex", 1200d);
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", "410px");
            builder.AddAttribute(6, "IsModal", true);
            // DialogTemplates supplies the header and body, and DialogPositionData places the
            // dialog.
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(8);
                dialog.AddAttribute(9, "Header", (RenderFragment)(header =>
                {
                    header.OpenElement(10, "div");
                    header.AddAttribute(11, "style", "text-align: left;font-weight:350;");
                    // Rendered as text content, so markup in titleHeader is shown literally rather
                    // than interpreted.
                    header.AddContent(12, titleHeader);
                    header.CloseElement();
                }));
                dialog.AddAttribute(13, "Content", (RenderFragment)(content =>
                {
                    content.OpenElement(14, "div");

                    content.OpenElement(15, "div");
                    content.AddAttribute(16, "class", "mb-4 ml-3");
                    content.AddContent(17, contentText);
                    content.CloseElement();

                    content.OpenElement(18, "div");
                    content.AddAttribute(19, "class", "ml-2 mt-3 mb-2");

                    content.OpenComponent<SfButton>(20);
                    // Creating the callback with this as receiver makes Blazor re-render this
                    // component after the click handler returns.
                    content.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                    content.AddAttribute(22, "CssClass", "e-success");
                    content.AddAttribute(23, "ChildContent", (RenderFragment)(button => button.AddContent(24, "Ok")));
                    content.CloseComponent();

                    content.OpenComponent<SfButton>(25);
                    content.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseCancelAlert));
                    content.AddAttribute(27, "CssClass", "e-warning e-outline");
                    content.AddAttribute(28, "ChildContent", (RenderFragment)(button => button.AddContent(29, "Cancel")));
                    content.CloseComponent();

                    content.CloseElement();

                    content.CloseElement();
                }));
                dialog.CloseComponent();

                // The position is fixed at center horizontally and top vertically on every
                // platform.
                dialog.OpenComponent<DialogPositionData>(30);
                dialog.AddAttribute(31, "X", "center");
                dialog.AddAttribute(32, "Y", "top");
                dialog.CloseComponent();
            }));
            // The capture must come inside the SfDialog frame, after its attributes, for
            // DialogObjLoad to receive that dialog instance.
            builder.AddComponentReferenceCapture(33, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            // Sequence 34 follows the wrapper div's numbers, keeping the order increasing.
            builder.AddMarkupContent(34, DialogStyles);
        }

        /// <summary>
        /// Releases only the object reference and leaves the lists untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Works the same as Dispose: it clears GridData and entityData when they are set, empties
        /// toolBarForSpare and releases the object reference. Nothing in it is awaited.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
                GridData.Clear();
            if (entityData != null)
                entityData.Clear();
            toolBarForSpare.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same cleanup as DisposeAsync, for callers that dispose synchronously.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
                GridData.Clear();
            if (entityData != null)
                entityData.Clear();
            toolBarForSpare.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
    }
}
