/*
 * Shows a modal help alert containing a title, a line of text, a fixed help image and a red Close
 * button. The dialog is declared in a hand-built render tree, which captures the SfDialog into
 * DialogObjLoad. openDialog stores the texts and shows the dialog through that reference. When the
 * Close button is clicked, it calls CloseAlert, which tells the parent through dialogClosed and
 * then hides the dialog. Disposal clears the lists and releases the .NET object reference that is
 * created after the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using mibetix.Global;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The component can also be opened directly at this path, not only inside another component.
    /// </summary>
    [Route("/GenericDialogs/TakeOffHelp")]
    public class TakeOffHelp : ComponentBase, IDisposable, IAsyncDisposable
    {
        public List<string> toolBarForSpare = new List<string>();

        private DotNetObjectReference<TakeOffHelp>? ObjectReference;
         
        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree and null until the first render, so
        /// openDialog, closeDialog and CloseAlert depend on the component having rendered once.
        /// </summary>
        private SfDialog DialogObjLoad;
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";

        /// <summary>
        /// Rendered in the header; openDialog resets it on each call, falling back to "Alert" when
        /// the given title is empty.
        /// </summary>
        public string titleHeader = "Alert";
        public string contentText = "";
         
        private SfGrid<SpareDropdownValues> spareDataGrid;

        /// <summary>
        /// CloseAlert invokes it with true before the dialog is hidden.
        /// </summary>
        [Parameter]
        public Action<bool>? dialogClosed { get; set; }

        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
         
        #region show hide

        public bool Checked { get; set; } = true;
        #endregion

        #region helper

        

        /// <summary>
        /// Splits the value's text on spaces, takes the first two words as X and Y, and re-renders.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {

            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        #endregion

        public bool CanRender { get; set; }
        private int ddParentID { get; set; }

        /// <summary>
        /// Stores the title and body text, then shows the dialog. It returns void, so the caller
        /// carries on before the dialog appears and cannot catch a failure of ShowAsync. An empty
        /// body stays empty, and a null argument passes the != "" test and is stored as null.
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

        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }

        #region close
        /// <summary>
        /// The parent is notified first and the hide is awaited afterwards, so the parent's handler
        /// runs while the dialog is still visible.
        /// </summary>
        public async void CloseAlert(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            dialogClosed(true);
            await DialogObjLoad.HideAsync();
        }
        #endregion

        #region Main

        protected override async Task OnInitializedAsync()
        {
             
        }

        /// <summary>
        /// The object reference and the CanRender flag are set only once, on the first render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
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
        #endregion

        #region Layout

        /// <summary>
        /// Injected after the dialog markup as a style element, which applies to the whole page,
        /// including its html and body rules.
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
        /// Sequence numbers are fixed literals in rising order, which Blazor uses to match frames
        /// between renders; new frames need unique numbers that keep that order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetAlert");

            builder.OpenComponent<SfDialog>(2);
            // Kept below the progress dialog's 100001 so that dialog stacks on top; hidden until
            // ShowAsync, and 350 pixels wide, which leaves room for the 330-pixel image.
            builder.AddAttribute(3, "ZIndex", 100000d);
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", "350px");
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(10, "div");
                    headerBuilder.AddAttribute(11, "style", "text-align: left;font-weight:350;");
                    headerBuilder.AddContent(12, titleHeader);
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(13, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(14, "div");

                    contentBuilder.OpenElement(15, "div");
                    contentBuilder.AddAttribute(16, "class", "mb-4 ml-3");
                    contentBuilder.AddContent(17, contentText);
                    contentBuilder.CloseElement();

                    // The browser resolves the relative image path against the current page
                    // address, so the image loads only where ../images/heltop.png exists relative
                    // to that page.
                    contentBuilder.AddMarkupContent(18, "<div class=\"mb-4 ml-3\"> <img src=\"../images/heltop.png\" style=\"height:100%; width:330px\"></div>");

                    contentBuilder.OpenElement(19, "div");
                    contentBuilder.AddAttribute(20, "class", "ml-2 mt-2");
                    contentBuilder.OpenComponent<SfButton>(21);
                    // Using this as the receiver makes Blazor re-render this component after the
                    // click handler is invoked.
                    contentBuilder.AddAttribute(22, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CloseAlert));
                    contentBuilder.AddAttribute(23, "CssClass", "e-danger mb-2");
                    contentBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(25, "Close");
                    }));
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();

                // Literal position: horizontally centred, top of the target area.
                dialogBuilder.OpenComponent<DialogPositionData>(26);
                dialogBuilder.AddAttribute(27, "X", "center");
                dialogBuilder.AddAttribute(28, "Y", "top");
                dialogBuilder.CloseComponent();
            }));
            // Hands the created SfDialog to DialogObjLoad.
            builder.AddComponentReferenceCapture(29, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();

            builder.AddMarkupContent(30, DialogStyles);
        }

        #endregion

        #region Dispose
        /// <summary>
        /// GridData and entityData are cleared only when set, as nothing in this class assigns
        /// them; toolBarForSpare always exists from its initializer.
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
        /// Same cleanup as DisposeAsync, so either disposal path leaves the component in the same
        /// state.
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



        #endregion
    }
}
