/*
 * Builds the payment details dialog in code rather than markup. It holds an error toast, two
 * list-editor dialogs, an alert dialog, a shared spinner and a modal SfDialog that contains the
 * EditForm. Every field binds to PageData through a value parameter plus a Changed callback that
 * writes straight back into it, and _isEditing swaps each input for a rename control. The body
 * shows a skeleton until notloaded is cleared, and only then builds the form over PageData.
 * Captured component references are the handles the event handlers use to drive these parts.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using DropDownMenuItem = Syncfusion.Blazor.SplitButtons.DropDownMenuItem;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages
{
    public partial class CustomersPaymentDetailsPage
    {
        /// <summary>
        /// Starts as an empty Customers, so the form can render before a customer is loaded through
        /// openDialog.
        /// </summary>
        public Customers PageData { get; set; } = new Customers();

        /// <summary>
        /// Cleared on dispose.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool Checked { get; set; } = true;

        /// <summary>
        /// Selector for the div with id containerSpin that BuildRenderTree adds just before the
        /// spinner.
        /// </summary>
        private string target { get; set; } = "#containerSpin";

        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// Pairs a nullable hierarchy definition id with its display name.
        /// </summary>
        public class HierarchySelectTemp()
        {
            public int? HierarchyDefinitionID { get; set; }

            public string Name { get; set; }
        }

        /// <summary>
        /// Starts true, so the first render shows the skeleton rather than a form over the empty
        /// PageData.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Inline CSS rendered last in the tree. The dialog width rule and the toast colours
        /// (ToastTopE) depend on these class names.
        /// </summary>
        private const string PageStyle =
            "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassCustPayD {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>";

        /// <summary>
        /// Hand-built render tree. The sequence numbers must stay constant for each call site and
        /// unique inside each fragment, or Blazor's diffing pairs up the wrong nodes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Innermost fragment, passed into toastContent below: the toast fades in when shown
            // and fades out when hidden.
            RenderFragment animationContent = animationBuilder =>
            {
                animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                animationBuilder.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                animationBuilder.CloseComponent();
                animationBuilder.OpenComponent<ToastHideAnimationSettings>(14);
                animationBuilder.AddComponentParameter(15, "Effect", ToastEffect.FadeOut);
                animationBuilder.CloseComponent();
            };

            // Child content of the toast: the animation settings plus a right-hand horizontal
            // position. Its sequence numbers only need to be unique within this fragment.
            RenderFragment toastContent = toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                // Nests the show and hide settings from animationContent under
                // ToastAnimationSettings.
                toastBuilder.AddAttribute(10, "ChildContent", animationContent);
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(17);
                toastBuilder.AddComponentParameter(18, "X", "Right");
                toastBuilder.CloseComponent();
            };

            // Replaces the spinner's default graphic with a CubeLoader.
            RenderFragment spinnerTemplate = templateBuilder =>
            {
                templateBuilder.OpenComponent<CubeLoader>(39);
                templateBuilder.CloseComponent();
            };

            // Wraps spinnerTemplate in SpinnerTemplates so the SfSpinner below can take it as its
            // ChildContent.
            RenderFragment spinnerContent = spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(37);
                spinnerBuilder.AddAttribute(38, "Template", spinnerTemplate);
                spinnerBuilder.CloseComponent();
            };

            // The fieldset wraps every field, so disabling it through DisableFormFunction disables
            // them all together.
            RenderFragment<EditContext> formContent = context => formBuilder =>
            {
                formBuilder.OpenElement(67, "fieldset");
                // Whatever attribute pairs DisableFormFunction returns are added to the fieldset,
                // and are re-evaluated on every render.
                formBuilder.AddMultipleAttributes(68, DisableFormFunction());
                // Takes no parameters. It sits inside the EditForm and so works from the form's
                // cascaded EditContext.
                formBuilder.OpenComponent<FluentValidator>(69);
                formBuilder.CloseComponent();

                // The layout is a container with two Bootstrap rows: payment type and term in the
                // first, On Hold and its status in the second.
                formBuilder.OpenElement(71, "div");
                formBuilder.AddAttribute(72, "class", "container-fluid");

                formBuilder.OpenElement(73, "div");
                formBuilder.AddAttribute(74, "class", "row mt-3");

                // Each field has three states. In normal mode the input is shown. In label-edit
                // mode (_isEditing) admins see a rename control instead. Everyone else sees
                // nothing in that slot.
                if (!_isEditing)
                {
                    // The generic argument Payment_Types fixes the row type of _paymentTypes and
                    // of the captured typesDD; changing it means changing the cast below too.
                    formBuilder.OpenComponent<DropDownListFieldLong<Payment_Types>>(75);
                    formBuilder.AddComponentParameter(76, "entityType", PageData.GetType());
                    // Passes EditCustomers as it stands, as the checkbox below does: these field
                    // components hand Disabled on as Enabled.
                    formBuilder.AddComponentParameter(77, "Disabled", permMethods.Permission.EditCustomers);
                    formBuilder.AddComponentParameter(78, "regionalVocab", regionalVocab);
                    // With a clear button the choice can be emptied, which sends null through the
                    // long? callbacks.
                    formBuilder.AddComponentParameter(79, "showClear", true);
                    formBuilder.AddComponentParameter(80, "renameFields", renameFields);
                    formBuilder.AddComponentParameter(81, "editCalled", new Action<string>(editType));
                    // nameOfString must match the Customers property name: validation and the
                    // rename lookup both key on it.
                    formBuilder.AddComponentParameter(82, "nameOfString", "PaymentTypeID");
                    // PTypeVChange receives the new id through ValueChanged, separately from the
                    // CustomDropDownValueChanged binding further down.
                    formBuilder.AddComponentParameter(83, "ValueChanged", EventCallback.Factory.Create<long?>(this, PTypeVChange));
                    formBuilder.AddComponentParameter(84, "DataSource", _paymentTypes);
                    formBuilder.AddComponentParameter(85, "itemText", "Name");
                    formBuilder.AddComponentParameter(86, "itemValue", "PaymentTypeID");
                    // setFocusedStockCat is told about focus, and setMessageStore gets the
                    // EditContext and field name on blur. Every field in this form reports blur to
                    // that same handler.
                    formBuilder.AddComponentParameter(87, "focussedPassMS", new Action<bool>(setFocusedStockCat));
                    formBuilder.AddComponentParameter(88, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    formBuilder.AddComponentParameter(89, "defaultNameOfString", "Payment Type");
                    // CustomDropDownValue and its Changed callback form a manual two-way binding
                    // to PageData.PaymentTypeID.
                    formBuilder.AddComponentParameter(90, "CustomDropDownValue", PageData.PaymentTypeID);
                    // The lambda writes into PageData only. The new value reaches the dropdown
                    // again through CustomDropDownValue on the next render.
                    formBuilder.AddComponentParameter(91, "CustomDropDownValueChanged", EventCallback.Factory.Create<long?>(this, value => { PageData.PaymentTypeID = value; }));
                    // Captures the dropdown so paymentTypesDialogClosed can rebind it. The
                    // reference is null in label-edit mode, when the dropdown is not rendered.
                    formBuilder.AddComponentReferenceCapture(92, value => typesDD = (DropDownListFieldLong<Payment_Types>)value);
                    formBuilder.CloseComponent();
                }
                else if (permMethods.isAdmin())
                {
                    formBuilder.OpenElement(93, "div");
                    formBuilder.AddAttribute(94, "class", "col-md");
                    formBuilder.OpenComponent<RenameFieldGen>(95);
                    // Label changes made through this control are reported to fieldUpdated.
                    formBuilder.AddComponentParameter(96, "updatedField", new Action<bool>(fieldUpdated));
                    formBuilder.AddComponentParameter(97, "entityType", PageData.GetType());
                    formBuilder.AddComponentParameter(98, "regionalVocab", regionalVocab);
                    formBuilder.AddComponentParameter(99, "renameFields", renameFields);
                    // Keep defaultValue equal to defaultNameOfString on the matching input,
                    // Payment Type here, so both modes use the same fallback label.
                    formBuilder.AddComponentParameter(100, "defaultValue", "Payment Type");
                    formBuilder.AddComponentParameter(101, "nameOfString", "PaymentTypeID");
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                }

                if (!_isEditing)
                {
                    // Same pattern as the payment type dropdown, with editTerm, PTermVChange,
                    // _paymentTerms and termsDD in place of the type members, and sequence numbers
                    // 102 to 119.
                    formBuilder.OpenComponent<DropDownListFieldLong<Payment_Terms>>(102);
                    formBuilder.AddComponentParameter(103, "entityType", PageData.GetType());
                    formBuilder.AddComponentParameter(104, "Disabled", permMethods.Permission.EditCustomers);
                    formBuilder.AddComponentParameter(105, "regionalVocab", regionalVocab);
                    formBuilder.AddComponentParameter(106, "showClear", true);
                    formBuilder.AddComponentParameter(107, "renameFields", renameFields);
                    formBuilder.AddComponentParameter(108, "editCalled", new Action<string>(editTerm));
                    formBuilder.AddComponentParameter(109, "nameOfString", "PaymentTermID");
                    formBuilder.AddComponentParameter(110, "ValueChanged", EventCallback.Factory.Create<long?>(this, PTermVChange));
                    formBuilder.AddComponentParameter(111, "DataSource", _paymentTerms);
                    // Terms show TextValue and bind to TermID, while types use Name and
                    // PaymentTypeID.
                    formBuilder.AddComponentParameter(112, "itemText", "TextValue");
                    formBuilder.AddComponentParameter(113, "itemValue", "TermID");
                    formBuilder.AddComponentParameter(114, "focussedPassMS", new Action<bool>(setFocusedStockCat));
                    formBuilder.AddComponentParameter(115, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    formBuilder.AddComponentParameter(116, "defaultNameOfString", "Payment Term");
                    // The field is bound to PaymentTermID while itemValue reads TermID from each
                    // row, so picking a term stores its TermID into PageData.PaymentTermID.
                    formBuilder.AddComponentParameter(117, "CustomDropDownValue", PageData.PaymentTermID);
                    formBuilder.AddComponentParameter(118, "CustomDropDownValueChanged", EventCallback.Factory.Create<long?>(this, value => { PageData.PaymentTermID = value; }));
                    formBuilder.AddComponentReferenceCapture(119, value => termsDD = (DropDownListFieldLong<Payment_Terms>)value);
                    formBuilder.CloseComponent();
                }
                else if (permMethods.isAdmin())
                {
                    formBuilder.OpenElement(120, "div");
                    formBuilder.AddAttribute(121, "class", "col-md");
                    formBuilder.OpenComponent<RenameFieldGen>(122);
                    formBuilder.AddComponentParameter(123, "updatedField", new Action<bool>(fieldUpdated));
                    formBuilder.AddComponentParameter(124, "entityType", PageData.GetType());
                    formBuilder.AddComponentParameter(125, "regionalVocab", regionalVocab);
                    formBuilder.AddComponentParameter(126, "renameFields", renameFields);
                    formBuilder.AddComponentParameter(127, "defaultValue", "Payment Term");
                    formBuilder.AddComponentParameter(128, "nameOfString", "PaymentTermID");
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                }

                // Ends the first row; the On Hold fields go in a new row below.
                formBuilder.CloseElement();

                formBuilder.OpenElement(130, "div");
                formBuilder.AddAttribute(131, "class", "row mt-3");

                if (!_isEditing)
                {
                    // Uses a bool? value, so OnHold can stay unset as well as true or false.
                    formBuilder.OpenComponent<CheckBoxField>(132);
                    formBuilder.AddComponentParameter(133, "entityType", PageData.GetType());
                    formBuilder.AddComponentParameter(134, "Disabled", permMethods.Permission.EditCustomers);
                    formBuilder.AddComponentParameter(135, "regionalVocab", regionalVocab);
                    formBuilder.AddComponentParameter(136, "renameFields", renameFields);
                    formBuilder.AddComponentParameter(137, "nameOfString", "OnHold");
                    // Only blur is reported here; unlike the dropdowns, there is no focus handler.
                    formBuilder.AddComponentParameter(138, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    formBuilder.AddComponentParameter(139, "defaultNameOfString", "On Hold");
                    formBuilder.AddComponentParameter(140, "CustomCheckBoxValue", PageData.OnHold);
                    formBuilder.AddComponentParameter(141, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, value => { PageData.OnHold = value; }));
                    formBuilder.CloseComponent();
                }
                else if (permMethods.isAdmin())
                {
                    formBuilder.OpenElement(142, "div");
                    formBuilder.AddAttribute(143, "class", "col-md");
                    formBuilder.OpenComponent<RenameFieldGen>(144);
                    formBuilder.AddComponentParameter(145, "updatedField", new Action<bool>(fieldUpdated));
                    formBuilder.AddComponentParameter(146, "entityType", PageData.GetType());
                    formBuilder.AddComponentParameter(147, "regionalVocab", regionalVocab);
                    formBuilder.AddComponentParameter(148, "renameFields", renameFields);
                    formBuilder.AddComponentParameter(149, "defaultValue", "On Hold");
                    formBuilder.AddComponentParameter(150, "nameOfString", "OnHold");
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                }

                if (!_isEditing)
                {
                    formBuilder.OpenComponent<TextboxField>(151);
                    formBuilder.AddComponentParameter(152, "entityType", PageData.GetType());
                    formBuilder.AddComponentParameter(153, "Disabled", permMethods.Permission.EditCustomers);
                    // isReadOnly is fixed to false, so only Disabled decides whether the text can
                    // change.
                    formBuilder.AddComponentParameter(154, "isReadOnly", false);
                    formBuilder.AddComponentParameter(155, "regionalVocab", regionalVocab);
                    formBuilder.AddComponentParameter(156, "renameFields", renameFields);
                    formBuilder.AddComponentParameter(157, "nameOfString", "OnHoldStatus");
                    formBuilder.AddComponentParameter(158, "defaultNameOfString", "On Hold Status");
                    formBuilder.AddComponentParameter(159, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    formBuilder.AddComponentParameter(160, "CustomTextValue", PageData.OnHoldStatus);
                    formBuilder.AddComponentParameter(161, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => { PageData.OnHoldStatus = value; }));
                    formBuilder.CloseComponent();
                }
                else if (permMethods.isAdmin())
                {
                    formBuilder.OpenElement(162, "div");
                    formBuilder.AddAttribute(163, "class", "col-md");
                    formBuilder.OpenComponent<RenameFieldGen>(164);
                    formBuilder.AddComponentParameter(165, "updatedField", new Action<bool>(fieldUpdated));
                    formBuilder.AddComponentParameter(166, "entityType", PageData.GetType());
                    formBuilder.AddComponentParameter(167, "regionalVocab", regionalVocab);
                    formBuilder.AddComponentParameter(168, "renameFields", renameFields);
                    formBuilder.AddComponentParameter(169, "defaultValue", "On Hold Status");
                    formBuilder.AddComponentParameter(170, "nameOfString", "OnHoldStatus");
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                }

                // Closes the second row, then the container-fluid div.
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                // The submit button and validation summary are hidden in label-edit mode, so the
                // form cannot be saved while labels are being renamed.
                if (!_isEditing)
                {
                    // Lists every message held in the form's EditContext, above the Save button.
                    formBuilder.OpenComponent<ValidationSummary>(171);
                    formBuilder.CloseComponent();
                    // A plain submit button: clicking it makes the EditForm validate, then call
                    // HandleValidSubmit or HandleInValidSubmit.
                    formBuilder.AddMarkupContent(172, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                }

                // Ends the fieldset. It also encloses the summary and button, so disabling it
                // disables the Save button as well.
                formBuilder.CloseElement();
            };

            RenderFragment dialogHeader = headerBuilder =>
            {
                headerBuilder.AddMarkupContent(58, "<div style=\"text-align: left;font-weight:350;\">Payment Details</div>");
            };

            RenderFragment dialogBody = bodyBuilder =>
            {
                // A skeleton is shown until OnAfterRenderAsync clears notloaded, and the EditForm
                // is not built before then.
                if (notloaded)
                {
                    bodyBuilder.OpenComponent<Skeleton>(60);
                    bodyBuilder.CloseComponent();
                    // Returning early keeps EditForm out of the tree, so mainForm is not captured
                    // while loading.
                    return;
                }

                // EditForm creates a new EditContext when its Model instance changes, so assigning
                // a new object to PageData gives the form fresh validation state.
                bodyBuilder.OpenComponent<EditForm>(61);
                bodyBuilder.AddComponentParameter(62, "Model", PageData);
                // HandleValidSubmit runs only after validation passes; failures go to
                // HandleInValidSubmit instead.
                bodyBuilder.AddComponentParameter(63, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                bodyBuilder.AddComponentParameter(64, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                // Lets keypressH see Enter keys so that avoidSaveOnEnter can be set.
                bodyBuilder.AddComponentParameter(65, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                bodyBuilder.AddAttribute(66, "ChildContent", formContent);
                // Captured as mainForm; it stays null until the form first renders.
                bodyBuilder.AddComponentReferenceCapture(173, value => mainForm = (EditForm)value);
                bodyBuilder.CloseComponent();
            };

            RenderFragment dialogContent = dialogBuilder =>
            {
                // Closing the dialog by any means, the close icon included, goes to diaClose.
                dialogBuilder.OpenComponent<DialogEvents>(53);
                dialogBuilder.AddComponentParameter(54, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogTemplates>(56);
                // Header and Content take the fragments built above; the skeleton-or-form switch
                // happens inside dialogBody.
                dialogBuilder.AddAttribute(57, "Header", dialogHeader);
                dialogBuilder.AddAttribute(59, "Content", dialogBody);
                dialogBuilder.CloseComponent();
                // Centres the dialog on both axes.
                dialogBuilder.OpenComponent<DialogPositionData>(175);
                dialogBuilder.AddComponentParameter(176, "X", "center");
                dialogBuilder.AddComponentParameter(177, "Y", "center");
                dialogBuilder.CloseComponent();
            };

            // The error toast, shown by HandleValidSubmit when the save fails. Its text is
            // ToastContentE.
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            // Timeout is in milliseconds, so the toast hides itself after 1.5 seconds unless it is
            // closed earlier.
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            // The progress bar counts down that timeout.
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            // ToastContentE is read at render time, so new text appears only after the component
            // renders again.
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddAttribute(8, "ChildContent", toastContent);
            // ToastObjE is the handle used to show this toast.
            builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // The list editor dialogs are rendered outside the main dialog. They are opened
            // through the captured references by editType and editTerm.
            builder.OpenComponent<PaymentTypesDDDialog<Payment_Types>>(21);
            // Each editor reports back through its own callback when it closes.
            builder.AddComponentParameter(22, "dialogClosed", new Action<bool>(paymentTypesDialogClosed));
            builder.AddComponentReferenceCapture(23, value => paymentTypesDDDialog = (PaymentTypesDDDialog<Payment_Types>)value);
            builder.CloseComponent();

            builder.OpenComponent<PaymentTermsDDDialog<Payment_Terms>>(25);
            builder.AddComponentParameter(26, "dialogClosed", new Action<bool>(paymentTermsDialogClosed));
            builder.AddComponentReferenceCapture(27, value => paymentTermsDDDialog = (PaymentTermsDDDialog<Payment_Terms>)value);
            builder.CloseComponent();

            // The alert reports its close through diagClosedAlert and is driven through
            // AlertDialogs.
            builder.OpenComponent<AlertDialog>(29);
            builder.AddComponentParameter(30, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(31, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(32, "<div id=\"containerSpin\"></div>");

            // Shared spinner, shown during save and hierarchy lookups. Its ZIndex of 1000 sits
            // above the dialog's 999, so it stays visible over the modal.
            builder.OpenComponent<SfSpinner>(33);
            builder.AddComponentParameter(34, "Size", "80");
            builder.AddComponentParameter(35, "ZIndex", "1000");
            builder.AddAttribute(36, "ChildContent", spinnerContent);
            builder.AddComponentReferenceCapture(40, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "id", "targetCustomersPaymentDetailsPage");
            builder.OpenComponent<SfDialog>(44);
            // ZIndex goes in as a double here but as the string 1000 for the spinner. Each must
            // match its own component's parameter type; a mismatch fails only at run time, when
            // parameters are set.
            builder.AddComponentParameter(45, "ZIndex", 999d);
            // Width is fixed at 600px, and the height fills the containing element.
            builder.AddComponentParameter(46, "Width", "600px");
            builder.AddComponentParameter(47, "Height", "100%");
            // Starts hidden and is shown only through openDialog, once the data has loaded.
            builder.AddComponentParameter(48, "Visible", false);
            // IsModal puts an overlay behind the dialog, so the page beneath cannot be used while
            // the dialog is open.
            builder.AddComponentParameter(49, "IsModal", true);
            builder.AddComponentParameter(50, "AllowDragging", false);
            builder.AddComponentParameter(51, "ShowCloseIcon", true);
            // One fragment carries the dialog's events, templates and position.
            builder.AddAttribute(52, "ChildContent", dialogContent);
            // DialogObj stays null until this component has rendered once, so the dialog cannot be
            // shown before then.
            builder.AddComponentReferenceCapture(178, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Added last, after every component. Its html, body, #container and td rules are not
            // scoped, so they apply to the whole page while this component is rendered.
            builder.AddMarkupContent(180, PageStyle);
        }
    }
}
