/*
 * Builds the per-row action buttons for QuickStockSelection items as MatButton render fragments,
 * each closing over its row so a click is routed to that row's handler. The info, edit and delete
 * callbacks are passed to listViewItemClicked, listViewItemEditClicked and deleteItem. Enabled
 * state is read at render time from the component's permMethods and isEditingItem fields and the
 * row's isEdit flag, so a new render is needed before a change in those shows.
 */
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

public partial class JobsPartsPage : ComponentBase,IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Shows an icon-only button whose click passes the mouse arguments and this row to
    /// listViewItemClicked.
    /// </summary>
    RenderFragment InfoButton(QuickStockSelection currentData) => builder =>
    {
        // Sequence numbers are fixed literals so Blazor's diff can match frames between renders,
        // and each one in a fragment is distinct.
        builder.OpenComponent<MatButton>(1097);
        builder.AddComponentParameter(1098, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemClicked(args, currentData)));
        // Blocks the browser's default keypress action on the button.
        builder.AddEventPreventDefaultAttribute(1099, "onkeypress", true);
        builder.AddComponentParameter(1100, "type", "button");
        builder.AddAttribute(1101, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(1102, "<i class=\"fa fa-circle-info fa-2x\" aria-hidden=\"true\"></i>");
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Edit button whose text comes from the row's editState.
    /// </summary>
    RenderFragment EditButton(QuickStockSelection currentData) => builder =>
    {
        builder.OpenComponent<MatButton>(1106);
        builder.AddComponentParameter(1107, "Raised", true);
        builder.AddComponentParameter(1108, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, args => listViewItemEditClicked(args, currentData)));
        builder.AddEventPreventDefaultAttribute(1109, "onkeypress", true);
        builder.AddComponentParameter(1110, "type", "button");
        // Enabled only with EditJobs permission and when no item is being edited or this row is
        // the one being edited; e.g. permission on, isEditingItem true, row isEdit false gives
        // !(true && false), so disabled.
        builder.AddComponentParameter(1111, "Disabled", !(permMethods.Permission.EditJobs && (!isEditingItem || currentData.isEdit)));
        builder.AddAttribute(1112, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(1113, currentData.editState);
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Delete button with no Disabled parameter, so it can be clicked even while its row is being
    /// edited.
    /// </summary>
    RenderFragment DeleteButton(QuickStockSelection currentData) => builder =>
    {
        builder.OpenComponent<MatButton>(1118);
        builder.AddComponentParameter(1119, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteItem(currentData)));
        builder.AddEventPreventDefaultAttribute(1120, "onkeypress", true);
        builder.AddComponentParameter(1121, "type", "button");
        builder.AddAttribute(1122, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(1123, "<i class=\"fa fa-trash fa-2x\" aria-hidden=\"true\"></i>");
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Delete button that is disabled while this row is being edited.
    /// </summary>
    RenderFragment GuardedDeleteButton(QuickStockSelection currentData) => builder =>
    {
        builder.OpenComponent<MatButton>(1134);
        builder.AddComponentParameter(1135, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteItem(currentData)));
        builder.AddEventPreventDefaultAttribute(1136, "onkeypress", true);
        builder.AddComponentParameter(1137, "type", "button");
        builder.AddComponentParameter(1138, "Disabled", currentData.isEdit);
        builder.AddAttribute(1139, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(1140, "<i class=\"fa fa-trash fa-2x\" aria-hidden=\"true\"></i>");
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Same click target and isEdit guard as GuardedDeleteButton, under its own range of sequence
    /// numbers.
    /// </summary>
    RenderFragment GuardedDeleteButtonSecondary(QuickStockSelection currentData) => builder =>
    {
        builder.OpenComponent<MatButton>(1151);
        builder.AddComponentParameter(1152, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteItem(currentData)));
        builder.AddEventPreventDefaultAttribute(1153, "onkeypress", true);
        builder.AddComponentParameter(1154, "type", "button");
        builder.AddComponentParameter(1155, "Disabled", currentData.isEdit);
        builder.AddAttribute(1156, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(1157, "<i class=\"fa fa-trash fa-2x\" aria-hidden=\"true\"></i>");
        }));
        builder.CloseComponent();
    };
}
