/*
 * Renders the delete-users confirmation UI for the UsersDelete component and handles its cleanup.
 * BuildRenderTree emits an AlertDialog and a hidden modal SfDialog. The dialog's Yes and No
 * buttons route to OnOKClick and OnCancelClick, and its Closed event goes to diaClosed. The alert,
 * the dialog and the spinner are each captured into fields of the partial class. After the first
 * render a DotNetObjectReference to the component is created, and both disposal paths clear
 * selectedContacts and release that reference.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Http;
using mibetix.shared.ModelsAuthCore;
using Tewr.Blazor.FileReader;
using mibetix.Global;
using Newtonsoft.Json;
using mibetix.Administration;
using Syncfusion.Blazor.DropDowns;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using static System.Runtime.InteropServices.JavaScript.JSType;
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Http;
using mibetix.shared.ModelsAuthCore;
using Tewr.Blazor.FileReader;
using mibetix.Global;
using Newtonsoft.Json;
using mibetix.Administration;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Microsoft.JSInterop;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    public partial class UsersDelete : ComponentBase, IDisposable, IAsyncDisposable
    {
        public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };

        public bool Checked { get; set; } = true;

        public string Xvalue = "center";
        public string Yvalue = "center";
        private string target { get; set; } = "#UDcontainer";
        /// <summary>
        /// The reference is created only on the first render, so later re-renders do not allocate
        /// new references that would replace an earlier one without disposing it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Wraps this component so JavaScript interop can call .NET methods on this
                // instance; it is kept in ObjectReference until one of the disposal methods
                // releases it.
                ObjectReference = DotNetObjectReference.Create(this);

            }
        }

        /// <summary>
        /// Releases only the interop reference and leaves selectedContacts untouched; its body has
        /// no await, so despite async void it runs to completion before returning.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Clears the contact selection before releasing the interop reference; a null list or
        /// reference is skipped, so disposal before the first render does nothing for that field.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Repeats the DisposeAsync cleanup, so state is released whichever disposal interface the
        /// caller uses; with no await, the async void body finishes synchronously.
        /// </summary>
        public async void Dispose()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Hand-built render tree: each sequence number is a fixed literal tied to its source
        /// position, which lets the diffing algorithm match frames across renders, so a new frame
        /// needs its own unique literal rather than a computed one.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            // The alert reports its result as a bool, which is passed to diagClosedAlert.
            builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            // The capture runs once the AlertDialog instance exists, so AlertDialogs stays null
            // until the first render has built it.
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "id", "targetUsersDelete");

            builder.OpenComponent<SfDialog>(6);
            builder.AddComponentParameter(7, "Width", "250px");
            // The dialog starts hidden, blocks the page behind it while open, and offers a close
            // icon.
            builder.AddComponentParameter(8, "Visible", false);
            builder.AddComponentParameter(9, "IsModal", true);
            builder.AddComponentParameter(10, "ShowCloseIcon", true);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<SfSpinner>(12);
                dialog.AddComponentParameter(13, "ZIndex", "1444");
                dialog.AddComponentParameter(14, "Size", "80");
                // The spinner's look comes from a template whose single child is a CubeLoader
                // element.
                dialog.AddAttribute(15, "ChildContent", (RenderFragment)(spinner =>
                {
                    spinner.OpenComponent<SpinnerTemplates>(16);
                    spinner.AddAttribute(17, "Template", (RenderFragment)(template =>
                    {
                        template.OpenElement(18, "CubeLoader");
                        template.CloseElement();
                    }));
                    spinner.CloseComponent();
                }));
                // SpinnerObj gives the class a handle to the spinner that sits inside the dialog.
                dialog.AddComponentReferenceCapture(19, value => SpinnerObj = (SfSpinner)value);
                dialog.CloseComponent();
                dialog.AddMarkupContent(20, "\n    ");

                dialog.OpenComponent<DialogEvents>(21);
                // Closing the dialog raises Closed, and its Syncfusion close arguments are
                // forwarded to diaClosed.
                dialog.AddComponentParameter(22, "Closed",
                    EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, args => diaClosed(args)));
                dialog.CloseComponent();
                dialog.AddMarkupContent(23, "\n        ");

                dialog.OpenComponent<DialogTemplates>(24);
                dialog.AddAttribute(25, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(26, "<div style=\"text-align: left;font-weight:350;\">Delete Users</div>");
                }));
                dialog.AddAttribute(27, "Content", (RenderFragment)(content =>
                {
                    content.AddContent(28, "Are you sure you want to delete the selected Users? Your subscription will be updated automatically.");
                }));
                dialog.CloseComponent();
                dialog.AddMarkupContent(29, "\n        ");

                dialog.OpenComponent<DialogButtons>(30);
                dialog.AddAttribute(31, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(32);
                    buttons.AddComponentParameter(33, "Content", "Yes");
                    buttons.AddComponentParameter(34, "IsPrimary", true);
                    // Yes is the primary button; its mouse arguments are discarded and OnOKClick
                    // runs with no parameters.
                    buttons.AddComponentParameter(35, "OnClick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => OnOKClick()));
                    buttons.CloseComponent();
                    buttons.AddMarkupContent(36, "\n            ");
                    buttons.OpenComponent<DialogButton>(37);
                    buttons.AddComponentParameter(38, "Content", "No");
                    // No likewise drops the mouse arguments and calls OnCancelClick.
                    buttons.AddComponentParameter(39, "OnClick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => OnCancelClick()));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();
                dialog.AddMarkupContent(40, "\n        ");

                // Places the dialog at the center of its target on both axes, matching the values
                // held in Xvalue and Yvalue.
                dialog.OpenComponent<DialogPositionData>(41);
                dialog.AddComponentParameter(42, "X", "center");
                dialog.AddComponentParameter(43, "Y", "center");
                dialog.CloseComponent();
            }));
            // DialogObj is assigned the SfDialog instance once it is created, giving the rest of
            // the class a handle to show or hide it.
            builder.AddComponentReferenceCapture(44, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.AddMarkupContent(45, "\n\n");
            // This is a plain style element rather than scoped CSS, so its rules reach the whole
            // page while the component is rendered. #container gets height twice, and the later
            // 365px rule wins over the earlier 100% because both selectors have equal specificity.
            builder.AddMarkupContent(46, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassUserDel {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

    }
}
