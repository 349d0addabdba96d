/*
 * A routable Blazor component that shows a modal dialog for editing a plan's name, built entirely
 * through render tree builder calls. A caller opens it with openDialog, passing the current name
 * and a page number. The text box binds two-way to planName, and Save hides the dialog and then
 * hands the edited name and the same page number back through dialogClosed. For a moment after the
 * first render, the content shows a skeleton in place of the text box, switched by the notloaded
 * flag. Disposal clears the shared static inventoryCharges list and disposes the object reference
 * created on first render.
 */
using System;
using System.Collections.Generic;

using MatBlazor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.RichTextEditor;
using mibetix.shared;
using Microsoft.JSInterop;
using System.Threading.Tasks;
using Syncfusion.Blazor.InPlaceEditor;

using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/Admin/AdminPages/EditPlanName")]
    public class EditPlanName : ComponentBase ,IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Raw CSS that BuildRenderTree adds as markup after the dialog's wrapper div, so it is
        /// emitted on every render of this component.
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

    DialogClassEditPlanName {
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
        /// Created in the first-render branch of OnAfterRenderAsync and null before that, which is
        /// why each dispose method checks it first.
        /// </summary>
        private DotNetObjectReference<EditPlanName>? ObjectReference;

        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();
        // default variable assignment
        public DialogButton saveBtn = new DialogButton() { Content = "Save", IsPrimary = true };
        public DialogButton updateBtn = new DialogButton() { Content = "No", IsPrimary = false };
        public DialogButton CancelBtn = new DialogButton() { Content = "No"};
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
       
         /// <summary>
         /// Static, so a single list is shared by every instance in the process, and any instance's
         /// Dispose or DisposeAsync empties it for all of them.
         /// </summary>
         public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();

        private DurationField durfield;
        private Guid?[] selectVals;

        /// <summary>
        /// Written as a parameter, by openDialog and by the text box's ValueChanged callback;
        /// whatever it holds when Save is clicked is what dialogClosed receives.
        /// </summary>
        [Parameter]
        public string planName { get; set; }
        /// <summary>
        /// Passed through unchanged from openDialog to dialogClosed.
        /// </summary>
        public int pageN { get; set; } = 0;
        /// <summary>
        /// Starts true and is cleared 1500 ms after the first render; BuildNameContent shows a
        /// skeleton while it is true.
        /// </summary>
        public bool notloaded { get; set; } = true;
        private int? days = 0;
        private int? hours = 0;
        private int? seconds = 0;
        private int? minutes = 0;
        /// <summary>
        /// Invoked only from OnSaveClick, with the current planName and pageN; cancelling reports
        /// nothing. Save calls it directly, so it must be set before the user can save.
        /// </summary>
        [Parameter]
        public Action<string, int> dialogClosed { get; set; }

        /// <summary>
        /// Stores the name and page, then re-renders so the text box picks up the new name. It
        /// waits 200 ms and then shows the dialog through the DialogObj reference, which a prior
        /// render must have captured. For example, openDialog("Gold", 3) followed by Save reports
        /// ("Gold", 3), or the edited name with 3.
        /// </summary>
        public async void openDialog(string _selectedContacts, int _page)
        {
            pageN = _page;
            planName = _selectedContacts;
            StateHasChanged();
            await Task.Delay(200);
            await DialogObj.ShowAsync();

        }
        public void setMessageStore(EditContext args, string fieldN)
        {
        }

        SfColorPicker colorpick;

        
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        
        /// <summary>
        /// Hides the dialog before reporting, so the caller's handler runs after the dialog has
        /// closed.
        /// </summary>
        private async void OnSaveClick()
        {
            await DialogObj.HideAsync();   
            dialogClosed.Invoke(planName,pageN);
        }

        private SfDialog DialogObj;

        // Diolog close button click event.
        private void OnCancelClick()
        {
            // Only hides the dialog; with no callback, the caller keeps whatever name it already
            // had.
            DialogObj.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {
           

        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs once: it creates the object reference and waits 1.5 s. It then clears notloaded
            // and re-renders so the text box replaces the skeleton.
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
               
                await Task.Delay(1500);
                notloaded = false;
                
                StateHasChanged();
                

            }
        }

        /// <summary>
        /// Renders a wrapper div holding a 600px modal SfDialog that starts hidden and takes its
        /// content from BuildDialogContent. The reference capture stores the dialog instance in
        /// DialogObj, which openDialog, OnSaveClick and OnCancelClick use to show and hide it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetEditPlanName");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Width", "600px");
            builder.AddAttribute(4, "ZIndex", 1111d);
            builder.AddAttribute(5, "Visible", false);
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ShowCloseIcon", true);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)BuildDialogContent);
            builder.AddComponentReferenceCapture(9, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(10, DialogStyles);
        }

        /// <summary>
        /// Supplies the dialog's header text, its body from BuildNameContent, the footer buttons
        /// from BuildButtons and a centred position.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(0);
            builder.AddAttribute(1, "Header", (RenderFragment)(header =>
                header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Edit Plan Name</div>")));
            builder.AddAttribute(2, "Content", (RenderFragment)BuildNameContent);
            builder.CloseComponent();

            builder.OpenComponent<DialogButtons>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildButtons);
            builder.CloseComponent();

            builder.OpenComponent<DialogPositionData>(5);
            builder.AddAttribute(6, "X", "center");
            builder.AddAttribute(7, "Y", "center");
            builder.CloseComponent();
        }

        private void BuildNameContent(RenderTreeBuilder builder)
        {
            // notloaded decides between the skeleton and the text box. ValueChanged writes edits
            // back into planName and ValueExpression names that field for the binding, so the
            // typed name is what OnSaveClick reports.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(0);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfTextBox>(1);
                builder.AddAttribute(2, "Placeholder", "Name");
                builder.AddAttribute(3, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(4, "Value", planName);
                builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => planName = value));
                builder.AddAttribute(6, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => planName));
                builder.CloseComponent();
            }
        }

        private void BuildButtons(RenderTreeBuilder builder)
        {
            // Save is wired to OnSaveClick and "No" to OnCancelClick, both as EventCallbacks on
            // this component, so the component re-renders after either click.
            builder.OpenComponent<DialogButton>(0);
            builder.AddAttribute(1, "Content", "Save");
            builder.AddAttribute(2, "IsPrimary", true);
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnSaveClick));
            builder.CloseComponent();

            builder.OpenComponent<DialogButton>(4);
            builder.AddAttribute(5, "Content", "No");
            builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnCancelClick));
            builder.CloseComponent();
        }

        /// <summary>
        /// Disposes only the object reference and, unlike Dispose and DisposeAsync, leaves
        /// inventoryCharges untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {

                ObjectReference?.Dispose();
            }
        }
       
        public async ValueTask DisposeAsync()
        {
            // Empties the shared static list before disposing the reference; Dispose below does
            // the same for synchronous disposal.
            inventoryCharges.Clear();
            if (ObjectReference != null)
            {

                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            inventoryCharges.Clear();
            if (ObjectReference != null)
            {

                ObjectReference?.Dispose();
            }
        }
    }
}
