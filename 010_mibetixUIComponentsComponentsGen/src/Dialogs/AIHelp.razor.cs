/*
 * Renders a modal Syncfusion dialog headed "Parts Help" that embeds a video player frame and a
 * Close button, and makes it smaller when the runtime reports Android or iOS. BuildRenderTree
 * builds the dialog by hand and captures the SfDialog instance into DialogObjLoad. openDialog,
 * closeDialog and CloseAlert all show or hide the dialog through that captured reference, so they
 * only work after the first render. Pressing Close reports true through dialogClosed and then
 * hides the dialog. Dispose and DisposeAsync clear the lists and release the .NET object reference
 * made on first render; DisposeOld releases only the reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsCore;
using mibetix.Global;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/AIHelp")]
    public class AIHelp : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The parent must supply this callback: CloseAlert invokes it without a null check, so
        /// leaving it unset throws when Close is pressed.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; } = null!; // for param callBacks  

        public List<string> toolBarForSpare = new List<string>();
        public List<SpareDropdownValues> entityData { get; set; } = new List<SpareDropdownValues>();
        public ObservableCollection<SpareDropdownValues> GridData { get; set; } = new ObservableCollection<SpareDropdownValues>();

        DotNetObjectReference<AIHelp> ObjectReference;
        /// <summary>
        /// Assigned only by the component reference capture in BuildRenderTree, so it stays null
        /// until the component has rendered.
        /// </summary>
        private SfDialog DialogObjLoad;
        SfGrid<SpareDropdownValues> spareDataGrid = null!;
        public bool CanRender { get; set; }

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

        public bool Checked { get; set; } = true;


        private int ddParentID { get; set; }

        public string Xvalue = "center";
        public string Yvalue = "center";

        public string titleHeader = "Alert";
        public string contentText = "";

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
        /// An empty title falls back to "Alert" and an empty content gives an empty string, so
        /// openDialog("", "x") leaves titleHeader "Alert" and contentText "x". A null argument is
        /// not equal to "", so null is stored as given. Because the method is async void, the
        /// caller cannot await the dialog's ShowAsync.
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
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // Takes the first and second space-separated words of the value's text as the
            // horizontal and vertical position, then requests a re-render.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        public async void CloseAlert(MouseEventArgs args)
        {
            // The parent is notified before the hide starts, so it sees true even if hiding later
            // fails.
            dialogClosed.Invoke(true);
            await DialogObjLoad.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs only once, so a single object reference exists for the component's lifetime
            // until it is disposed.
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

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Checks the operating system the .NET runtime itself reports, not the browser's user
            // agent.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
            // Mobile gives a 390px dialog holding a 350 by 220 frame; otherwise the dialog is
            // 840px wide with an 800 by 540 frame, leaving about 40px of margin in each case.
            string dialogWidth = isMobile ? "390px" : "840px";
            string frameWidth = isMobile ? "350" : "800";
            string frameHeight = isMobile ? "220" : "540";

            // The sequence numbers are fixed literals so Blazor's diffing can match each node
            // across renders; renumbering them changes how updates are applied.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetAlert");
            builder.OpenComponent<SfDialog>(2);
            // A very high z-index keeps the modal above other page layers.
            builder.AddAttribute(3, "ZIndex", 100000d);
            // The dialog starts hidden and appears only when ShowAsync is called through
            // DialogObjLoad.
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", dialogWidth);
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(10, "<div style=\"text-align: left;font-weight:350;\">Parts Help</div>");
                }));
                dialogBuilder.AddAttribute(11, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(12, "div");
                    // The frame size comes from the mobile check above, so the video scales with
                    // the dialog width.
                    contentBuilder.AddMarkupContent(13,
                        "<div class=\"mb-4 ml-3\">Click bottom right of video to make fullscreen.</div>\n" +
                        $"<iframe class=\"ml-1\" width=\"{frameWidth}\" height=\"{frameHeight}\" " +
                        "src=\"https://www.videoindexer.ai/embed/player/ACCOUNT_ID/VIDEO_ID/?&locale=en&location=trial\" " +
                        "frameborder=\"0\" allowfullscreen></iframe>");
                    contentBuilder.OpenElement(14, "div");
                    contentBuilder.AddAttribute(15, "class", "ml-2 mt-2");
                    contentBuilder.OpenComponent<SfButton>(16);
                    // The Close button runs CloseAlert, which notifies the parent and then hides
                    // the dialog.
                    contentBuilder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                    contentBuilder.AddAttribute(18, "CssClass", "e-danger mb-2");
                    contentBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddContent(20, "Close");
                    }));
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
                // Places the dialog at the horizontal center and the top of its target,
                // independent of Xvalue and Yvalue.
                dialogBuilder.OpenComponent<DialogPositionData>(21);
                dialogBuilder.AddAttribute(22, "X", "center");
                dialogBuilder.AddAttribute(23, "Y", "top");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(24, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            // The style block is emitted after the wrapper div on every render, so its rules apply
            // alongside the dialog.
            builder.AddMarkupContent(25, DialogStyles);
        }

        /// <summary>
        /// Clears both data collections and the toolbar list, then releases the object reference;
        /// the null checks let it run even if the lists were replaced with null.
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
        /// Does the same cleanup as DisposeAsync, so whichever disposal path the framework uses,
        /// the lists are emptied and the reference is released.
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
