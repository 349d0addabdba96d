/*
 * Builds the user-creation screen by hand with RenderTreeBuilder instead of Razor markup: an alert
 * dialog, a spinner overlay, a modal side dialog and a style block. The dialog's content is split
 * across nested builders (BuildRenderTree, BuildDialogContent, BuildDialogBody, BuildFormFields,
 * AddTextboxField), each handed over as a RenderFragment so it runs whenever the owning component
 * renders it. While notloaded is true the dialog body is only a skeleton; afterwards it is an
 * EditForm bound to PageData, with a user-type dropdown and a password pair that write into iS
 * instead. The captured component references and the handlers the builders wire up are fields and
 * methods of this class. Both dispose paths release ObjectReference and then raise
 * dialogDisposed(true).
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParMain.ComplexTypes;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;



namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    public partial class UsersCreate : ComponentBase, IDisposable, IAsyncDisposable
    {
        //===============================section 1=========================================
#nullable disable
        [Microsoft.AspNetCore.Components.Parameter] public double zindex { get; set; } = 998;

        /// <summary>
        /// Matches the id of the 10px "UCcontainer" div rendered at the top of BuildRenderTree.
        /// </summary>
        private string target { get; set; } = "#UCcontainer";
        //===============================section 3=========================================
        public ObservableCollection<PermissionsTemplates> _permissionsTemplatesMethods { get; set; } = new();
        //===============================section 4=========================================
        private infoSelected iS = new infoSelected();
        /// <summary>
        /// Model of the EditForm; the three text fields write Firstname, Surname and UserName
        /// straight into it through their change callbacks.
        /// </summary>
        public ProfileData PageData { get; set; } = new ProfileData();

        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        /// <summary>
        /// The style block picks the eye glyph from the .password or .text class, so this value has
        /// to stay in step with TextBoxType for the icon to match the input's state.
        /// </summary>
        public string CssClass { get; set; } = "password";
        private InputType TextBoxType = InputType.Password;
        public string CssClass2 { get; set; } = "password";
        private InputType TextBoxType2 = InputType.Password;
        /// <summary>
        /// While true, BuildDialogBody renders only a Skeleton and returns early, so mainForm,
        /// UserTypesDD and both password text box references stay unassigned until a render with
        /// this set to false.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Sequence numbers are literals fixed per call site, which Blazor's diffing relies on;
        /// changing the order of these calls must keep each number tied to the same element.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            // Reference captures are assigned during rendering, so AlertDialogs (like SpinnerObj
            // and DialogObj) is null before the first render completes.
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddMarkupContent(4, "<div id=\"UCcontainer\" style=\"height: 10px;\"></div>");
            // ZIndex 2500 is above the dialog's default zindex of 998, so the overlay covers the
            // open dialog.
            builder.OpenComponent<SfSpinner>(5);
            builder.AddAttribute(6, "Size", "80");
            builder.AddAttribute(7, "ZIndex", "2500");
            builder.AddAttribute(8, "CssClass", "e-spin-overlay  overlaybg");
            // Each nested RenderFragment gets its own builder and its own sequence space, which is
            // why numbering restarts at 0 inside it.
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddAttribute(1, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(0);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(10, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "id", "targetUsersCreate");
            // Visible is passed as a constant false on each render, so this attribute by itself
            // never opens the dialog.
            builder.OpenComponent<SfDialog>(13);
            builder.AddAttribute(14, "ZIndex", zindex);
            builder.AddAttribute(15, "Height", "98%");
            builder.AddAttribute(16, "Width", "450px");
            builder.AddAttribute(17, "Visible", false);
            builder.AddAttribute(18, "IsModal", true);
            builder.AddAttribute(19, "ShowCloseIcon", true);
            // The method group is converted to a RenderFragment, so BuildDialogContent runs when
            // the dialog renders its child content, not here.
            builder.AddAttribute(20, "ChildContent", (RenderFragment)BuildDialogContent);
            builder.AddComponentReferenceCapture(21, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(22, @"<style>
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

    .DialogClassUserCre {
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

    .text .e-input-group-icon.fa-eye-slash:before {
        content: ""\f06e"";
        width: 40px;
    }



    .password .e-input-group-icon.fa-eye-slash:before {
        content: ""\f070"";
        width: 40px;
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

    .overlaybg {
        background-color: #42424255 !important;
        height: 110%;
    }


    .e-radio + label .e-label {
        line-height: 18px;
    }

    td {
        padding: 4px;
    }
</style>");
        }

        /// <summary>
        /// Adds the dialog's sub-settings in turn: the close event, the slide animation, the header
        /// and body templates, then the top-right position.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder dialog)
        {
            dialog.OpenComponent<DialogEvents>(0);
            // Closing the dialog routes to diaClosed through an EventCallback bound to this
            // component, so the component re-renders after the handler.
            dialog.AddAttribute(1, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, new Action<Syncfusion.Blazor.Popups.CloseEventArgs>(diaClosed)));
            dialog.CloseComponent();

            dialog.OpenComponent<DialogAnimationSettings>(2);
            dialog.AddAttribute(3, "Effect", DialogEffect.SlideRight);
            // Written as a double literal because the value is stored as object and has to match
            // the parameter's double type when it is assigned.
            dialog.AddAttribute(4, "Duration", 400d);
            dialog.CloseComponent();

            dialog.OpenComponent<DialogTemplates>(5);
            dialog.AddAttribute(6, "Header", (RenderFragment)(header =>
            {
                header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Create User</div>");
            }));
            dialog.AddAttribute(7, "Content", (RenderFragment)BuildDialogBody);
            dialog.CloseComponent();

            dialog.OpenComponent<DialogPositionData>(8);
            // Pinned to the top-right, which fits the SlideRight entrance effect above.
            dialog.AddAttribute(9, "X", "right");
            dialog.AddAttribute(10, "Y", "top");
            dialog.CloseComponent();
        }

        private void BuildDialogBody(RenderTreeBuilder body)
        {
            if (notloaded)
            {
                body.OpenComponent<Skeleton>(0);
                body.CloseComponent();
                return;
            }

            body.OpenComponent<EditForm>(1);
            body.AddAttribute(2, "Model", PageData);
            // Both submit callbacks wrap parameterless Actions, so the EditContext argument is
            // dropped and the handlers work from PageData and component state.
            body.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
            body.AddAttribute(4, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
            // The EditContext passed by the form is ignored; the fragment always yields
            // BuildFormFields.
            body.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormFields));
            body.AddComponentReferenceCapture(6, value => mainForm = (EditForm)value);
            body.CloseComponent();
        }

        /// <summary>
        /// FluentValidator comes first inside the form so it attaches to the form's EditContext
        /// before the fields and the ValidationSummary render.
        /// </summary>
        private void BuildFormFields(RenderTreeBuilder form)
        {
            form.OpenComponent<FluentValidator>(0);
            form.CloseComponent();

            // Each field uses its own region (sequences 1 to 3), so the helper's inner numbering
            // can repeat without clashing.
            AddTextboxField(form, 1, "FirstName", "First Name", PageData.Firstname, value => PageData.Firstname = value);
            AddTextboxField(form, 2, "Surname", "Last Name", PageData.Surname, value => PageData.Surname = value);
            AddTextboxField(form, 3, "UserName", "Email", PageData.UserName, value => PageData.UserName = value);

            // Value type is int? so that no selection stays null, and the items come from
            // _permissionsTemplatesMethods.
            form.OpenComponent<SfDropDownList<int?, PermissionsTemplates>>(4);
            form.AddAttribute(5, "EnableVirtualization", false);
            form.AddAttribute(6, "Width", "calc(100%)");
            form.AddAttribute(7, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            form.AddAttribute(8, "Placeholder", "User Type");
            form.AddAttribute(9, "DataSource", _permissionsTemplatesMethods);
            // Value, ValueChanged and ValueExpression together are the triple that @bind-Value
            // would produce; ValueExpression tells the form which field to validate.
            form.AddAttribute(10, "Value", selectUsertype);
            form.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => selectUsertype = value));
            form.AddAttribute(12, "ValueExpression", (Expression<Func<int?>>)(() => selectUsertype));
            form.AddAttribute(13, "ChildContent", (RenderFragment)(dropDown =>
            {
                dropDown.OpenComponent<DropDownListEvents<int?, PermissionsTemplates>>(0);
                // The ValueChange event also calls usertypechange, on top of ValueChanged updating
                // selectUsertype.
                dropDown.AddAttribute(1, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, PermissionsTemplates>>(this, new Action<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, PermissionsTemplates>>(usertypechange)));
                dropDown.CloseComponent();
                dropDown.OpenComponent<DropDownListFieldSettings>(2);
                // Maps the item's ID property to the selected int? value and its Text property to
                // the shown label.
                dropDown.AddAttribute(3, "Value", "ID");
                dropDown.AddAttribute(4, "Text", "Text");
                dropDown.CloseComponent();
            }));
            form.AddComponentReferenceCapture(14, value => UserTypesDD = (SfDropDownList<int?, PermissionsTemplates>)value);
            form.CloseComponent();

            // Type and CssClass are read on every render, so changing TextBoxType or CssClass
            // takes effect on the next re-render of the form.
            form.OpenComponent<SfTextBox>(15);
            form.AddAttribute(16, "Type", TextBoxType);
            form.AddAttribute(17, "Autocomplete", Syncfusion.Blazor.Inputs.AutoComplete.Off);
            form.AddAttribute(18, "CssClass", CssClass);
            form.AddAttribute(19, "Created", EventCallback.Factory.Create<object>(this, new Func<Task>(onCreateIcon)));
            form.AddAttribute(20, "Placeholder", "Password");
            // Bound to iS.Password rather than to PageData, so the value lives outside the
            // EditForm's model.
            form.AddAttribute(21, "Value", iS.Password);
            form.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => iS.Password = value));
            form.AddAttribute(23, "ValueExpression", (Expression<Func<string>>)(() => iS.Password));
            form.AddComponentReferenceCapture(24, value => TextBoxObj = (SfTextBox)value);
            form.CloseComponent();

            // Same pattern as the first password box, using the second set of type, class, icon
            // handler and reference fields.
            form.OpenComponent<SfTextBox>(25);
            form.AddAttribute(26, "Type", TextBoxType2);
            form.AddAttribute(27, "Autocomplete", Syncfusion.Blazor.Inputs.AutoComplete.Off);
            form.AddAttribute(28, "CssClass", CssClass2);
            form.AddAttribute(29, "Created", EventCallback.Factory.Create<object>(this, new Func<Task>(onCreateIcon2)));
            form.AddAttribute(30, "Placeholder", "Confirm Password");
            form.AddAttribute(31, "Value", iS.ConfPassword);
            form.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => iS.ConfPassword = value));
            form.AddAttribute(33, "ValueExpression", (Expression<Func<string>>)(() => iS.ConfPassword));
            form.AddComponentReferenceCapture(34, value => TextBoxObj2 = (SfTextBox)value);
            form.CloseComponent();

            form.OpenComponent<ValidationSummary>(35);
            form.CloseComponent();
            // A plain submit button: the EditForm validates on submit and calls HandleValidSubmit
            // or HandleInValidSubmit.
            form.AddMarkupContent(36, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
        }

        /// <summary>
        /// OpenRegion starts a new sequence space under the caller's number, so the inner numbers 0
        /// to 8 can repeat across calls; for example, FirstName sits under region 1 and Surname
        /// under region 2.
        /// </summary>
        private void AddTextboxField(RenderTreeBuilder form, int sequence, string nameOfString, string defaultNameOfString, string value, Action<string> valueChanged)
        {
            form.OpenRegion(sequence);
            form.OpenComponent<TextboxField>(0);
            // Passes the runtime type of PageData, which is ProfileData while PageData holds the
            // default instance.
            form.AddAttribute(1, "entityType", PageData.GetType());
            form.AddAttribute(2, "regionalVocab", regionalVocab);
            form.AddAttribute(3, "renameFields", renameFields);
            form.AddAttribute(4, "nameOfString", nameOfString);
            form.AddAttribute(5, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            form.AddAttribute(6, "defaultNameOfString", defaultNameOfString);
            form.AddAttribute(7, "CustomTextValue", value);
            // Wraps the caller's setter lambda in an EventCallback tied to this component, so each
            // edit also triggers a re-render.
            form.AddAttribute(8, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            form.CloseComponent();
            form.CloseRegion();
        }

        /// <summary>
        /// Contains no awaits, so it completes synchronously with the same steps as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            if (dialogDisposed != null)
            {
                // Signals the disposal to whoever set dialogDisposed, passing true.
                dialogDisposed(true);
            }
        }

        /// <summary>
        /// Performs the same two steps as DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            if (dialogDisposed != null)
            {
                dialogDisposed(true);
            }
        }

        /// <summary>
        /// Holds the password pair typed into the two password boxes, plus plan-related values with
        /// defaults: Length "Monthly", Type "0" and Users 1.
        /// </summary>
        public class infoSelected
        {
            public string partnerCode { get; set; }
            public string Length { get; set; } = "Monthly";
            public string Type { get; set; } = "0";
            public int Users { get; set; } = 1;
            public string Password { get; set; }
            public string ConfPassword { get; set; }
            /// <summary>
            /// Starts as an empty list, so it is not null on a new instance.
            /// </summary>
            public List<MYSPlan> ResultPlansList { get; set; } = new();
        }
    }
}
