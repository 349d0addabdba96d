/*
 * Builds the buttons, tooltip and icon fragments for one change-order item by hand with
 * RenderTreeBuilder, mixing MatBlazor and Syncfusion components. Every render method reads the
 * same two pieces of component state: quoteitemdataValue (the current item) and ordercat (its
 * category). Click handlers receive those two values. Most action buttons get their enabled state
 * from IsActionDisabled, which combines a permission flag with the item's edit and category state.
 * The Measure and Info buttons check only the item's isEdit flag.
 */
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MatBlazor;
using Newtonsoft.Json;
using mibetix.shared.ModelsEx;


namespace mibetix.UIComponents.Components.GenericControls.TextBox;

public partial class PartEditChangeOrder
{

    /// <summary>
    /// The fragment captures no instance state, so one static delegate serves every component
    /// instance. It nests a CubeLoader inside the Template parameter of SpinnerTemplates.
    /// </summary>
    private static readonly RenderFragment SpinnerTemplate = builder =>
    {
        builder.OpenComponent<SpinnerTemplates>(0);
        // The cast turns the lambda into a RenderFragment delegate, which the component can then
        // accept as a template parameter.
        builder.AddAttribute(1, "Template", (RenderFragment)(template =>
        {
            template.OpenComponent<CubeLoader>(2);
            template.CloseComponent();
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// The icon fragments write raw markup through AddMarkupContent, so the HTML is inserted
    /// without escaping. The single-angle icons use the solid style and the double-angle icons use
    /// the regular style.
    /// </summary>
    private static readonly RenderFragment AngleUpIcon = builder =>
        builder.AddMarkupContent(0, "<i class=\"fa-solid fa-angle-up\"></i>");

    private static readonly RenderFragment AnglesUpIcon = builder =>
        builder.AddMarkupContent(0, "<i class=\"fa-regular fa-angles-up\"></i>");

    private static readonly RenderFragment AngleDownIcon = builder =>
        builder.AddMarkupContent(0, "<i class=\"fa-solid fa-angle-down\"></i>");

    private static readonly RenderFragment AnglesDownIcon = builder =>
        builder.AddMarkupContent(0, "<i class=\"fa-regular fa-angles-down\"></i>");


    /// <summary>
    /// This predicate matches a unit-of-measure entry against the current item's UnitofMeasureID by
    /// MeasureID alone.
    /// </summary>
    private bool IsItemUnit(MiniUOM x)
    {
        return x.MeasureID == quoteitemdataValue.UnitofMeasureID;
    }

    /// <summary>
    /// Returns true, meaning disabled, when any one condition holds. The permission is missing.
    /// Another item is being edited and this one is not in edit mode. The category has jobs. The
    /// item is a quote request. For example, allowed=true, isEditingItem=true and isEdit=false
    /// gives disabled. The "== true" comparison means only an explicit true for IsQuoteRequest
    /// disables the action.
    /// </summary>
    private bool IsActionDisabled(bool allowed)
    {
        return !allowed
            || (isEditingItem && !quoteitemdataValue.isEdit)
            || ordercat.cathasJobs
            || quoteitemdataValue.IsQuoteRequest == true;
    }

    private void SetItemSelected(bool value)
    {
        quoteitemdataValue.isSelected = value;
    }

    /// <summary>
    /// Passes the item, the category's grid data and its ChangeCatID to deleteItem, with false as
    /// the last argument.
    /// </summary>
    private void DeleteCurrentItem()
    {
        deleteItem(quoteitemdataValue, ordercat.QuoteItemsGridData, ordercat.ChangeCatID, false);
    }


    /// <summary>
    /// The delete button is gated by the DeleteJobs permission through IsActionDisabled.
    /// </summary>
    private void RenderDeleteButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MatButton>(0);
        builder.AddAttribute(1, "Class", "mr-2");
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteCurrentItem));
        // Suppresses the default keypress action on the button. The type attribute set next keeps
        // the button from acting as a form submit, which is the HTML default.
        builder.AddEventPreventDefaultAttribute(3, "onkeypress", true);
        builder.AddAttribute(4, "type", "button");
        // Disabled is evaluated only when this method runs, so the button's state changes only on
        // a re-render of the component.
        builder.AddAttribute(5, "Disabled", IsActionDisabled(permMethods.Permission.DeleteJobs));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(7, "<i class=\"fa fa-trash fa ml-1\" style=\"font-size: x-large; color:#e4c50d !important;\" aria-hidden=\"true\"></i>")));
        builder.CloseComponent();
    }

    private void RenderMeasureButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MatButton>(0);
        builder.AddAttribute(1, "Class", "mr-2");
        builder.AddAttribute(2, "Raised", true);
        // The lambda reads quoteitemdataValue and ordercat when the click happens, not when the
        // button is rendered.
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewTakeOffClicked(args, quoteitemdataValue, ordercat)));
        // The Measure and Info buttons depend only on isEdit and skip the permission and category
        // checks.
        builder.AddAttribute(4, "Disabled", !quoteitemdataValue.isEdit);
        builder.AddEventPreventDefaultAttribute(5, "onkeypress", true);
        builder.AddAttribute(6, "type", "button");
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(content => content.AddContent(8, "Measure")));
        builder.CloseComponent();
    }

    private void RenderInfoButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MatButton>(0);
        builder.AddAttribute(1, "Class", "mr-2 ml-2");
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemClicked(args, quoteitemdataValue, ordercat)));
        builder.AddAttribute(3, "Disabled", !quoteitemdataValue.isEdit);
        builder.AddEventPreventDefaultAttribute(4, "onkeypress", true);
        builder.AddAttribute(5, "type", "button");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(7, "<i class=\"fa fa-circle-info fa-2x\" aria-hidden=\"true\"></i>")));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the tooltip content, then a themed "QR: id" button as a sibling. The content has
    /// four branches. When hasQRanysubmit is 0, it shows an Open Request button plus submitted and
    /// accepted counts. Otherwise, when hasQRanywon is above 0, it shows the accepted message.
    /// Otherwise, when hasQRanylost is above 0, it shows the declined message. Otherwise it shows
    /// only the counts. For example, submit=2 and won=1 gives the accepted message.
    /// </summary>
    private void RenderQuoteRequestTooltip(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TooltipTemplates>(0);
        builder.AddAttribute(1, "Content", (RenderFragment)(content =>
        {
            content.OpenElement(2, "div");
            content.AddAttribute(3, "id", "democontent");
            content.AddAttribute(4, "class", "democontent");
            content.OpenElement(5, "div");
            content.AddAttribute(6, "class", "info");
            if (quoteitemdataValue.hasQRanysubmit == 0)
            {
                content.OpenComponent<SfButton>(7);
                content.AddAttribute(8, "CssClass", "mb-4");
                // This overload takes a parameterless lambda, so the mouse event arguments are
                // dropped. Only the request ID and category reach the handler.
                content.AddAttribute(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => qrpopupLinkClicked(quoteitemdataValue.qrID, ordercat)));
                content.AddAttribute(10, "Content", "Open Request");
                content.CloseComponent();
                content.OpenElement(11, "div");
                content.OpenElement(12, "p");
                content.AddAttribute(13, "style", "margin-top:-11px");
                content.AddContent(14, "  ");
                content.AddContent(15, quoteitemdataValue.hasQRanysubmit.ToString());
                content.AddContent(16, "  submitted quotes");
                content.CloseElement();
                content.CloseElement();
                content.OpenElement(17, "div");
                content.OpenElement(18, "p");
                content.AddAttribute(19, "style", "margin-top:-11px");
                content.AddContent(20, "  ");
                content.AddContent(21, quoteitemdataValue.hasQRanyaccept.ToString());
                content.AddContent(22, "  accepted quotes");
                content.CloseElement();
                content.CloseElement();
            }
            else if (quoteitemdataValue.hasQRanywon > 0)
            {
                content.AddMarkupContent(23, "<div><p style='margin-top:0px'>Unable to edit as a quote has already been accepted</p></div>");
            }
            else if (quoteitemdataValue.hasQRanylost > 0)
            {
                content.AddMarkupContent(24, "<div><p style='margin-top:0px'>Unable to edit as a quote has already been declined</p></div>");
            }
            else
            {
                content.OpenElement(25, "div");
                content.OpenElement(26, "p");
                content.AddAttribute(27, "style", "margin-top:0px");
                content.AddContent(28, "  ");
                content.AddContent(29, quoteitemdataValue.hasQRanysubmit.ToString());
                content.AddContent(30, "  submitted quotes");
                content.CloseElement();
                content.CloseElement();
                content.OpenElement(31, "div");
                content.OpenElement(32, "p");
                content.AddAttribute(33, "style", "margin-top:-11px");
                content.AddContent(34, "  ");
                content.AddContent(35, quoteitemdataValue.hasQRanyaccept.ToString());
                content.AddContent(36, "  accepted quotes");
                content.CloseElement();
                content.CloseElement();
            }
            content.CloseElement();
            content.CloseElement();
        }));
        builder.CloseComponent();

        // The "QR: id" button is wrapped in MatThemeProvider so the component's theme field
        // applies to it. The button has no click handler of its own.
        builder.OpenComponent<MatThemeProvider>(37);
        builder.AddAttribute(38, "Theme", theme);
        builder.AddAttribute(39, "ChildContent", (RenderFragment)(provider =>
        {
            provider.OpenComponent<MatButton>(40);
            provider.AddEventPreventDefaultAttribute(41, "onkeypress", true);
            provider.AddAttribute(42, "type", "button");
            provider.AddAttribute(43, "ChildContent", (RenderFragment)(label =>
            {
                label.AddContent(44, "QR: ");
                label.AddContent(45, quoteitemdataValue.qrID.ToString());
            }));
            provider.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The bundle button reuses the DeleteJobs permission, the same gate as the delete button,
    /// rather than EditJobs.
    /// </summary>
    private void RenderBundleItemsButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MatButton>(0);
        builder.AddAttribute(1, "Dense", false);
        builder.AddAttribute(2, "Raised", true);
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => listViewBundleItemClicked(quoteitemdataValue, ordercat)));
        builder.AddAttribute(4, "Class", "mr-2 mb-1 ");
        builder.AddAttribute(5, "Disabled", IsActionDisabled(permMethods.Permission.DeleteJobs));
        builder.AddEventPreventDefaultAttribute(6, "onkeypress", true);
        builder.AddAttribute(7, "type", "button");
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(content => content.AddContent(9, "Edit Items")));
        builder.CloseComponent();
    }

    /// <summary>
    /// The button's label is the item's editState text, and it is gated by the EditJobs permission.
    /// </summary>
    private void RenderEditStateButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MatButton>(0);
        builder.AddAttribute(1, "ID", "CloseItem");
        builder.AddAttribute(2, "Raised", false);
        builder.AddAttribute(3, "Dense", true);
        builder.AddAttribute(4, "Outlined", true);
        // The handler is bound to mouseup instead of click.
        builder.AddAttribute(5, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemEditClicked(args, quoteitemdataValue, ordercat)));
        // Stops the click from bubbling to enclosing elements, so a click on this button does not
        // also trigger a parent's click handler.
        builder.AddEventStopPropagationAttribute(6, "onclick", true);
        builder.AddEventPreventDefaultAttribute(7, "onkeypress", true);
        builder.AddAttribute(8, "type", "button");
        builder.AddAttribute(9, "Disabled", IsActionDisabled(permMethods.Permission.EditJobs));
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(content => content.AddContent(11, quoteitemdataValue.editState)));
        builder.CloseComponent();
    }


}
