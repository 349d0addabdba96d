/*
 * A Blazor component, built in C#, that shows a modal Syncfusion dialog asking the user to confirm
 * a type change. Ok and Cancel report the decision through one three-argument callback, together
 * with the bringCats and bringItems flags, and then hide the dialog. The flags also shape the
 * dialog: when both are false, the header becomes a fixed "Confirm" and the message is left out.
 * The dialog sits vertically centered when the .NET runtime reports Android or iOS and at the top
 * otherwise. The dialog instance is captured during rendering, so openDialog and closeDialog need
 * one completed render first.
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
    /// The route makes the dialog reachable as a page at this path as well as usable as a child
    /// component.
    /// </summary>
    [Route("/GenericDialogs/ConfirmTypeChangDialog")]
    public class ConfirmTypeChangDialog :
    ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Written after the wrapper div as raw markup, so these rules apply to the whole document
        /// while the dialog is present.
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
        /// Created on first render and released by DisposeOld, DisposeAsync and Dispose.
        /// </summary>
        private DotNetObjectReference<ConfirmTypeChangDialog>? ObjectReference;
        /// <summary>
        /// Filled by the reference capture at sequence 36; null before the first render.
        /// </summary>
        SfDialog DialogObjLoad;
        public List<string> toolBarForSpare = new List<string>();
        private SfGrid<SpareDropdownValues>? spareDataGrid;

        /// <summary>
        /// Arguments in order: whether Ok was pressed, then the current bringCats and bringItems
        /// values.
        /// </summary>
        [Parameter] public Action<bool, bool, bool> dialogClosed { get; set; }

        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton { Content = "Cancel" };
        public List<SpareDropdownValues> entityData { get; set; }
        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        /// <summary>
        /// With the defaults (true and false) the custom title and message are shown. Setting both
        /// to false switches to the bare "Confirm" layout.
        /// </summary>
        public bool bringCats { get; set; } = true;
        public bool bringItems { get; set; } = false;
        /// <summary>
        /// An empty title falls back to "Alert" and an empty message stays empty. The fields are
        /// set before ShowAsync so the fragments render the new text.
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
        /// <summary>
        /// Hides without calling dialogClosed, so the caller receives no decision.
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
        /// Passes the flags as they are at click time. For example, the defaults give
        /// dialogClosed(true, true, false).
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            dialogClosed.Invoke(true, bringCats, bringItems);

            await DialogObjLoad.HideAsync();
        }
        /// <summary>
        /// Reports false with the same flags, so the caller still learns which options were set
        /// when the user declined.
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            dialogClosed.Invoke(false, bringCats, bringItems);

            await DialogObjLoad.HideAsync();
        }

        /// <summary>
        /// Set to true after the first render.
        /// </summary>
        public bool CanRender { get; set; } = false;
        protected override async Task OnInitializedAsync()
        {
        }
        public string titleHeader = "Alert";
        public string contentText = "";
        /// <summary>
        /// Limited to the first render so only one object reference is created per instance.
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
        /// Sequence numbers are literals in source order, and each branch of a condition uses its
        /// own numbers. New frames need unique, increasing numbers for Blazor's diff.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetConfirm");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "ZIndex", 1200d);
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "Width", "410px");
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(8);
                dialog.AddAttribute(9, "Header", (RenderFragment)(header =>
                {
                    // Example: bringCats false and bringItems false render the fixed "Confirm"
                    // header and ignore titleHeader. Either flag true renders titleHeader.
                    if (bringCats || bringItems)
                    {
                        header.OpenElement(10, "div");
                        header.AddContent(11, titleHeader);
                        header.CloseElement();
                    }
                    else
                    {
                        header.AddMarkupContent(12, "<div>Confirm</div>");
                    }
                }));
                dialog.AddAttribute(13, "Content", (RenderFragment)(content =>
                {
                    content.OpenElement(14, "div");

                    // When both flags are false the message block is skipped, and the body holds
                    // only the two buttons.
                    if (bringCats || bringItems)
                    {
                        content.OpenElement(15, "div");
                        content.AddAttribute(16, "class", "mb-4 ml-2");
                        content.AddContent(17, contentText);
                        content.CloseElement();
                    }

                    content.OpenElement(18, "div");
                    content.AddAttribute(19, "class", "ml-2 mt-2");

                    content.OpenComponent<SfButton>(20);
                    // Creating the callback with this as receiver re-renders this component after
                    // the handler returns.
                    content.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                    content.AddAttribute(22, "CssClass", "e-success");
                    content.AddAttribute(23, "ChildContent", (RenderFragment)(button => button.AddContent(24, "Ok")));
                    content.CloseComponent();

                    content.OpenComponent<SfButton>(25);
                    content.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseCancelAlert));
                    content.AddAttribute(27, "CssClass", "e-danger e-outline");
                    content.AddAttribute(28, "ChildContent", (RenderFragment)(button => button.AddContent(29, "Cancel")));
                    content.CloseComponent();

                    content.CloseElement();

                    content.CloseElement();
                }));
                dialog.CloseComponent();

                // These checks report the operating system the .NET runtime itself runs on, not
                // the device a remote browser reports.
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    // The two branches use different sequence numbers (30–32 and 33–35) so the
                    // diff treats them as distinct frames.
                    dialog.OpenComponent<DialogPositionData>(30);
                    dialog.AddAttribute(31, "X", "center");
                    dialog.AddAttribute(32, "Y", "center");
                    dialog.CloseComponent();
                }
                else
                {
                    dialog.OpenComponent<DialogPositionData>(33);
                    dialog.AddAttribute(34, "X", "center");
                    dialog.AddAttribute(35, "Y", "top");
                    dialog.CloseComponent();
                }
            }));
            // Placed inside the SfDialog frame so DialogObjLoad receives this dialog instance.
            builder.AddComponentReferenceCapture(36, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(37, DialogStyles);
        }

        /// <summary>
        /// Releases only the object reference; the lists are left as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Clears GridData and entityData when set, empties toolBarForSpare and releases the object
        /// reference, without awaiting anything.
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
        /// Same cleanup as DisposeAsync, for synchronous disposal.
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
