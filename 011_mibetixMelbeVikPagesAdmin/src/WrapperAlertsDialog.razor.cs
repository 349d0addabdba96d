/*
 * A routable Blazor component that renders a navigation lock, then a modal Syncfusion dialog
 * hosting a CompanyAlerts component, then a block of page styles. The dialog starts hidden and
 * appears when a parent calls openDialog, which uses the SfDialog reference captured during
 * rendering, so the call has to come after the first render. Close outcomes go to the parent
 * through the dialogClosed parameter: true from the Closed event and CloseAlert, false from
 * CloseCancelAlert. CompanyAlerts receives no callback, so the dialog is hidden from this
 * component or by its close icon. The DotNetObjectReference made on first render is released in
 * both disposal paths.
 */
using System.Collections.ObjectModel;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Microsoft.AspNetCore.Components.Routing;
using mibetix.shared.ModelsCore;
using mibetix.MelbeVik.Pages.Importer;
using mibetix.shared.Helpers;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Newtonsoft.Json;
using Syncfusion.Blazor.Spinner;

namespace mibetix.MelbeVik.Pages.Admin
{
    [Route("/Admin/WrapperAlertsDialog")]
    public class WrapperAlertsDialog : ComponentBase, IAsyncDisposable, IDisposable
    {
        private DotNetObjectReference<WrapperAlertsDialog> ObjectReference;
        [Inject] private NavigationManager Navigation { get; set; }
        /// <summary>
        /// Prevents internal navigation on non-mobile platforms unless the target contains
        /// "estimateslist", "invoiceslist" or "blob.core.windows.net", or matches the absolute root
        /// URI string exactly. For example, the root with a trailing query string counts as a
        /// different string and is cancelled. On Android or iOS nothing is prevented.
        /// </summary>
        private async Task OnBeforeInternalNavigation(LocationChangingContext context)
        {
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && !context.TargetLocation.Contains("estimateslist") && !context.TargetLocation.Contains("invoiceslist") && context.TargetLocation != Navigation.ToAbsoluteUri("/").AbsoluteUri && !context.TargetLocation.Contains("blob.core.windows.net"))
            {

                context.PreventNavigation();
            }
        }
        #region "Dialog"
        public List<string> toolBarForSpare = new List<string>();
         /// <summary>
         /// Filled by the reference capture in BuildRenderTree. It is null until the first render
         /// completes, and the show and hide calls depend on it.
         /// </summary>
         SfDialog DialogObjLoad;
        /// <summary>
        /// The close-icon flag changes only for a non-null argument. Android and iOS always get the
        /// title "Alerts", and other platforms use the given title, which defaults to "Alerts
        /// Workflow". The dialog is then shown.
        /// </summary>
        public async void openDialog(string _titleHeader = "Alerts Workflow", bool? _showclose = true,
        bool? _accountClosed = false)
        {
            accountClosed = _accountClosed;
            if (_showclose != null)
            {
                showClose = _showclose.Value;
            }

            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                titleHeader = "Alerts";
            }
            else
            {
                titleHeader = _titleHeader;
            }

            await DialogObjLoad.ShowAsync();
        }

        /// <summary>
        /// Triggered by the dialog's Closed event and reports true. It needs dialogClosed to be set
        /// by the parent, or the call throws on a null delegate.
        /// </summary>
        public async void closeDialog()
        {
            dialogClosed(true);
        }

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// Reports true to the parent first, then hides the dialog.
        /// </summary>
        public async void CloseAlert(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            dialogClosed(true);
            await DialogObjLoad.HideAsync();
        }
        /// <summary>
        /// Reports false before hiding the dialog, which marks the close as a cancel.
        /// </summary>
        public async void CloseCancelAlert(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            dialogClosed(false);
            await DialogObjLoad.HideAsync();
        }
        #endregion
        /// <summary>
        /// Called with true on a confirmed or plain close, and with false on cancel.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// The title before any openDialog call. openDialog replaces it on every call.
        /// </summary>
        public string titleHeader = "Alerts Workflow";
        public string contentText = "";
        public bool showClose = true;
        public bool? accountClosed = false;
        public List<mibetix.shared.ModelsCore.SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<mibetix.shared.ModelsCore.SpareDropdownValues> GridData { get; set; }
        protected override async Task OnInitializedAsync()
        {



        }
        public bool CanRender { get; set; }
        private int ddParentID { get; set; }
        /// <summary>
        /// The first render alone creates the object reference and sets CanRender, so at most one
        /// reference is created per instance.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }
        SfGrid<mibetix.shared.ModelsCore.SpareDropdownValues> spareDataGrid;

        #region Layout
        /// <summary>
        /// Added to the output as raw markup. .CustDDialogClassSSu matches the dialog's CssClass
        /// and removes its max-height limit. Of the two #container rules, the later height of 365px
        /// wins over the earlier 100% because both have the same specificity.
        /// </summary>
        private const string DialogStyles = "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n      .CustDDialogClassSSu {\n        margin-left: 1px;\n        margin-right: 2px;\n        /*top: 2px !important;*/\n        /* width: calc(100% - 250px) !important;*/\n        height: 100%;\n        max-height:none !important;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>";

        /// <summary>
        /// The literal sequence numbers let the renderer diff frames between renders, so each must
        /// stay unique and keep its relative order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavigationLock>(0);
            builder.AddComponentParameter(1, "ConfirmExternalNavigation", true);
            builder.AddComponentParameter(2, "OnBeforeInternalNavigation", EventCallback.Factory.Create<LocationChangingContext>(this, OnBeforeInternalNavigation));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");
            builder.OpenElement(4, "div");
            // The wrapper id differs from the settings dialog, so both components can be on one
            // page without duplicate element ids.
            builder.AddAttribute(5, "id", "targetConfirm");
            builder.OpenComponent<SfDialog>(6);
            builder.AddComponentParameter(7, "ZIndex", 3002d);
            // Kept hidden until openDialog calls ShowAsync.
            builder.AddComponentParameter(8, "Visible", false);
            builder.AddComponentParameter(9, "CssClass", "CustDDialogClassSSu");
            builder.AddComponentParameter(10, "ShowCloseIcon", showClose);
            builder.AddComponentParameter(11, "IsModal", true);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(13);
                // Every close of the dialog goes through closeDialog and reports true to the
                // parent.
                dialogBuilder.AddComponentParameter(14, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, () => closeDialog()));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(15, "\n        ");
                dialogBuilder.OpenComponent<DialogTemplates>(16);
                dialogBuilder.AddAttribute(17, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(18, "div");
                    headerBuilder.AddAttribute(19, "style", "text-align: left;font-weight:350;");
                    headerBuilder.AddContent(20, titleHeader);
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(21, "Content", (RenderFragment)(contentBuilder =>
                {
                    // Rendered without parameters, so the alerts content has no way to close the
                    // dialog itself.
                    contentBuilder.OpenComponent<CompanyAlerts>(22);
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(23, "\n        ");
                dialogBuilder.OpenComponent<DialogPositionData>(24);
                dialogBuilder.AddComponentParameter(25, "X", "center");
                dialogBuilder.AddComponentParameter(26, "Y", "top");
                dialogBuilder.CloseComponent();
            }));
            // Runs after the render, so DialogObjLoad exists only once the first render is done.
            builder.AddComponentReferenceCapture(27, reference => DialogObjLoad = (SfDialog)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(28, "\n\n");
            builder.AddMarkupContent(29, DialogStyles);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases only the object reference, without clearing the lists.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Clears GridData and entityData when they are set, empties the toolbar list, and releases
        /// the object reference last.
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
        /// Repeats the DisposeAsync steps so the synchronous path leaves the same state.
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
