/*
 * Wraps the company details form in a modal Syncfusion dialog that a parent component opens and is
 * told about when it closes. BuildRenderTree renders a NavigationLock, a hidden SfDialog whose
 * content is CompanyDetails, and a style block, and captures the dialog instance into
 * DialogObjLoad while rendering. A parent calls openDialog to set the header and close icon and
 * show the dialog. CompanyDetails hides the dialog through cdialogClosed, and the dialog's Closed
 * event reaches the parent through closeDialog and the dialogClosed parameter. DialogObjLoad is
 * set only once rendering has happened, so openDialog, cdialogClosed and the Close*Alert handlers
 * need a rendered component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using System;
using Newtonsoft.Json.Linq;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Authorization;
using MatBlazor;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Syncfusion.Blazor.Data;
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Http;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Components.Forms;
using PhoneNumbers;

namespace mibetix.MelbeVik.Pages.Admin
{
    /// <summary>
    /// The component can be reached at this path or used as a child. The NavigationLock below is
    /// active for as long as the component is on the page, whether the dialog is open or not.
    /// </summary>
    [Route("/Admin/WrapperCompanyDialog")]
    public class WrapperCompanyDialog : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// This is created once on the first render and released by Dispose, DisposeAsync or
        /// DisposeOld.
        /// </summary>
        DotNetObjectReference<WrapperCompanyDialog> ObjectReference;
        [Inject]
        NavigationManager Navigation { get; set; }
        // unwanted navigation
        //Unable to navigate away from the current URL because there is an active NavigationLock.
        private async Task OnBeforeInternalNavigation(LocationChangingContext context)
        {
            // Phones never block navigation. On other platforms navigation is cancelled unless the
            // target contains "estimateslist", "invoiceslist" or "blob.core.windows.net", or is
            // exactly the site root "/".
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() &&
                !context.TargetLocation.Contains("estimateslist") && !context.TargetLocation.Contains("invoiceslist") && !context.TargetLocation.Equals(Navigation.ToAbsoluteUri("/").AbsoluteUri) && !context.TargetLocation.Contains("blob.core.windows.net")
                )
            {
                context.PreventNavigation();
            }
        }
        //Confirm dialog open
        SfDialog DialogObjLoad;
        /// <summary>
        /// This is called with true when the dialog closes or CloseAlert runs, and with false from
        /// CloseCancelAlert. It is invoked without a null check, so a parent that uses those paths
        /// must supply it.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        public List<string> toolBarForSpare = new List<string>();
        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        SfGrid<SpareDropdownValues> spareDataGrid;
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        public bool CanRender { get; set; }
        public string titleHeader = "Company Details";
        public string contentText = "";
        public bool showClose = true;
        public bool? accountClosed = false;
        /// <summary>
        /// The method returns to its caller at the first await, so a caller cannot wait for the
        /// dialog to appear. A null _showclose leaves the previous close-icon setting in place.
        /// Example: openDialog("Edit company") shows "Edit company" on desktop but "Company" on
        /// Android or iOS.
        /// </summary>
        public async void openDialog(string _titleHeader = "Company Details", bool? _showclose = true, bool? _accountClosed = false)
        {
            accountClosed = _accountClosed;
            if (_showclose.HasValue)
                showClose = _showclose.Value; // Assign the bool value if it's not null
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
               titleHeader = "Company";
            }
            else
            {
                titleHeader = _titleHeader;
            }
              
            // The header fragment and ShowCloseIcon read titleHeader and showClose when the tree
            // is rendered, not at this point.
            await DialogObjLoad.ShowAsync();
        }

        /// <summary>
        /// CompanyDetails receives this as its dialogClosed action. The bool it passes is ignored
        /// and the dialog is only hidden.
        /// </summary>
        public async void cdialogClosed(bool args)
        {
            await DialogObjLoad.HideAsync();
        }
        /// <summary>
        /// This handles the dialog's Closed event and always reports true to the parent, whichever
        /// way the dialog was closed.
        /// </summary>
        public async void closeDialog()
        {

            dialogClosed(true);
        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        const string DateFormat = "dd/MM/yyyy";
        private int ddParentID { get; set; }
        /// <summary>
        /// The outcome is reported to the parent before the hide is requested, so the parent's
        /// handler runs while the dialog is still showing.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            dialogClosed(true);
            await DialogObjLoad.HideAsync();
        }
        /// <summary>
        /// This follows the same order as CloseAlert but reports false.
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            dialogClosed(false);
            await DialogObjLoad.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Only the first render does this work, so later renders never replace ObjectReference.
        /// CanRender becomes true once the component has rendered.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {


                ObjectReference = DotNetObjectReference.Create(this); CanRender = true;

            }
        }
        /// <summary>
        /// This releases ObjectReference without clearing the collections that Dispose and
        /// DisposeAsync clear.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }

        }

        /// <summary>
        /// The style block is emitted as raw markup after the dialog. Its html, body and #container
        /// rules apply to the whole page while this component is rendered. .CustDDialogClassSSu is
        /// the CssClass given to the dialog below, which gives it full height and removes its
        /// max-height.
        /// </summary>
        private const string DialogStyle = "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n      .CustDDialogClassSSu {\n        margin-left: 1px;\n        margin-right: 2px;\n        /*top: 2px !important;*/\n        /* width: calc(100% - 250px) !important;*/\n        height: 100%;\n        max-height:none !important;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>";

        /// <summary>
        /// Sequence numbers are fixed per source position and must stay the same between renders so
        /// Blazor's diff can match frames. Numbering continues inside the nested fragments.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // ConfirmExternalNavigation makes the browser ask before the user leaves for another
            // site. Internal navigation goes through OnBeforeInternalNavigation.
            builder.OpenComponent<NavigationLock>(0);
            builder.AddAttribute(1, "ConfirmExternalNavigation", true);
            builder.AddAttribute(2, "OnBeforeInternalNavigation", EventCallback.Factory.Create<LocationChangingContext>(this, OnBeforeInternalNavigation));
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "id", "targetConfirm");
            builder.OpenComponent<SfDialog>(5);
            builder.AddAttribute(6, "ZIndex", 3002d);
            // The dialog starts hidden, and openDialog shows it through ShowAsync on the captured
            // reference.
            builder.AddAttribute(7, "Visible", false);
            builder.AddAttribute(8, "CssClass", "CustDDialogClassSSu");
            builder.AddAttribute(9, "ShowCloseIcon", showClose);
            builder.AddAttribute(10, "IsModal", true);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(12);
                dialogBuilder.AddAttribute(13, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, closeDialog));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(14);
                dialogBuilder.AddAttribute(15, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(16, "div");
                    headerBuilder.AddAttribute(17, "style", "text-align: left;font-weight:350;");
                    headerBuilder.AddContent(18, titleHeader);
                    headerBuilder.CloseElement();
                }));
                dialogBuilder.AddAttribute(19, "Content", (RenderFragment)(contentBuilder =>
                {
                    // CompanyDetails gets cdialogClosed so the form can hide this dialog itself.
                    contentBuilder.OpenComponent<CompanyDetails>(20);
                    contentBuilder.AddAttribute(21, "dialogClosed", new Action<bool>(cdialogClosed));
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                // This pins the dialog to the top of the page, centred horizontally.
                dialogBuilder.OpenComponent<DialogPositionData>(22);
                dialogBuilder.AddAttribute(23, "X", "center");
                dialogBuilder.AddAttribute(24, "Y", "top");
                dialogBuilder.CloseComponent();
            }));
            // This stores the SfDialog instance that ShowAsync and HideAsync are called on.
            builder.AddComponentReferenceCapture(25, reference => DialogObjLoad = (SfDialog)reference);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(26, DialogStyle);
        }

        /// <summary>
        /// GridData and entityData are null-checked because nothing in this class assigns them.
        /// toolBarForSpare is created with the object, so it can be cleared directly.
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
        /// This does the same clean-up as DisposeAsync, so either tear-down path leaves the
        /// component in the same state.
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
