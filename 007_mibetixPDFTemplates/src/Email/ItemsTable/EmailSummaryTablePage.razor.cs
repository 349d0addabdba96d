/*
 * Lays out the items summary section of an email or PDF. It renders a header child and then either
 * one sample summary item or one summary item per order category, all sharing the tps state.
 * References to the children are captured during rendering: the header and sample item go into
 * fields, and the per-category items go into a dictionary keyed by OrderCatID. setOrder, setJob
 * and setColorSchemeSubs then push data and styling into whichever children those captures have
 * filled. The whole body is emitted only when tps.thePage exists and its EmailFull is true.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Email.ItemsTable;

[Route("/PDFTemplates/EmailSummaryTablePage")]
public class EmailSummaryTablePage : PDFBase, IAsyncDisposable, IDisposable
{
    /// <summary>
    /// Created by setColorScheme and stays null until then; DisposeAsync checks for that before
    /// disposing it.
    /// </summary>
    private TemplateJsInterop JS { get; set; } = null!;

    [Parameter] public string titleTextCol { get; set; } = null!;
    [Parameter] public string Logo { get; set; } = "Dear Alex";
    [Parameter] public string Description { get; set; } = "Description text";
    /// <summary>
    /// Nullable flags: a null generateEmail sends the render into the per-category branch, even in
    /// design mode.
    /// </summary>
    [Parameter] public bool? generateEmail { get; set; } = false;
    [Parameter] public bool? inEmailDesign { get; set; } = false;
    //------------ injects
    [Inject] private IJSRuntime JsRuntime { get; set; } = null!;

    /// <summary>
    /// Filled by reference capture when the header renders, and null before that or when EmailFull
    /// is not true.
    /// </summary>
    public EmailItemSummaryHeader itemSummaryHeader = null!;
    /// <summary>
    /// Set only in the design-mode branch; per-category items go into the dictionary instead.
    /// </summary>
    public EmailItemEstimateSummaryItem itemEstimateSummaryItem = null!;
    DotNetObjectReference<EmailSummaryTablePage> ObjectReference = null!;
    /// <summary>
    /// Keyed by OrderCatID and written through the indexer during rendering, so categories with the
    /// same id leave only the last component. Only the Clear calls in the disposal methods remove
    /// entries.
    /// </summary>
    private Dictionary<long,EmailItemEstimateSummaryItem> myItemEstimateSummaryItemComponents = new();
    public List<Orders_Items_Cats> _ordercats { get; set; } = new();

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }
    protected override async Task OnInitializedAsync()
    {

    }
    protected override Task OnParametersSetAsync()
    {
        return base.OnParametersSetAsync();
    }

    /// <summary>
    /// Styles only this component's own titleTextCol; the children are restyled through
    /// setColorSchemeSubs.
    /// </summary>
    public async Task setColorScheme()
    {
        JS = new TemplateJsInterop(JsRuntime);
        await JS.changeFont(tps.fontStyle, titleTextCol);
        await JS.changeFontSize(tps.fontSize, titleTextCol);


    }

    /// <summary>
    /// Reaches the header and the design-mode item, but not the per-category items in the
    /// dictionary.
    /// </summary>
    public async Task setColorSchemeSubs()
    {
        if(itemSummaryHeader != null)
        { await itemSummaryHeader.setColorScheme(); }
        if (itemEstimateSummaryItem != null)
        { await itemEstimateSummaryItem.setColorScheme(); }
    }
    /// <summary>
    /// Stores the order and the categories, requests a re-render, and then passes the order to
    /// every component already captured in the dictionary, then to the header and the design-mode
    /// item. Always returns true.
    /// </summary>
    public async Task<bool> setOrder(MiniOrder oo,List<Orders_Items_Cats> cats)
    {
        tps.order = oo;
        _ordercats = cats;
        this.StateHasChanged();
        if (myItemEstimateSummaryItemComponents is not null)
        {
            foreach (var component in myItemEstimateSummaryItemComponents)
            {
                await component.Value.setOrder(tps.order);
            }
        }
        if(itemSummaryHeader != null)
        { await itemSummaryHeader.setOrder(tps.order); }
        if (itemEstimateSummaryItem != null)
        { await itemEstimateSummaryItem.setOrder(tps.order); }
        return true;
    }
    /// <summary>
    /// Unlike setOrder, passes the job only to the header and the design-mode item, not to the
    /// per-category components.
    /// </summary>
    public async Task<bool> setJob(Activities_Items jj)
    {
        tps.job = jj;
        if (itemSummaryHeader != null)
        { await itemSummaryHeader.setJob(tps.job); }
        if (itemEstimateSummaryItem != null)
        { await itemEstimateSummaryItem.setJob(tps.job); }
        return true;
    }

    /// <summary>
    /// Has no awaits despite being async void; it only releases the reference if the first render
    /// created it.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// The sequence numbers are fixed literals for Blazor's diffing, and the opens and closes must
    /// balance on every branch.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<!doctype html>\n");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "id", "count_rowExtra");
        builder.AddAttribute(3, "class", "count-row-container v-row-padding--vertical");
        builder.AddAttribute(4, "style", "padding-bottom: 0px !important;padding: 0px;background-color: #f6f7f7");
        builder.AddAttribute(5, "b-2e3q1lxkwc");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "count-row");
        builder.AddAttribute(8, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
        builder.AddAttribute(9, "b-2e3q1lxkwc");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
        builder.AddAttribute(12, "b-2e3q1lxkwc");
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "count-column count-column-100");
        builder.AddAttribute(15, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
        builder.AddAttribute(16, "b-2e3q1lxkwc");
        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "style", "width: 100% !important;");
        builder.AddAttribute(19, "b-2e3q1lxkwc");
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "style", "padding: 0px 0px 16px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
        builder.AddAttribute(22, "b-2e3q1lxkwc");
        // When thePage is null or EmailFull is anything but true, only the wrapper divs and the
        // style block are rendered.
        if (tps.thePage != null && tps.thePage.EmailFull == true)
        {
            builder.OpenElement(23, "table");
            builder.AddAttribute(24, "role", "presentation");
            builder.AddAttribute(25, "cellpadding", "0");
            builder.AddAttribute(26, "cellspacing", "0");
            builder.AddAttribute(27, "width", "100%");
            builder.AddAttribute(28, "border", "0");
            builder.AddAttribute(29, "b-2e3q1lxkwc");
            builder.OpenElement(30, "tbody");
            builder.AddAttribute(31, "b-2e3q1lxkwc");
            builder.OpenElement(32, "tr");
            builder.AddAttribute(33, "b-2e3q1lxkwc");
            builder.OpenElement(34, "td");
            builder.AddAttribute(35, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
            builder.AddAttribute(36, "align", "left");
            builder.AddAttribute(37, "b-2e3q1lxkwc");
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "b-2e3q1lxkwc");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "b-2e3q1lxkwc");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "quote-summary-email");
            builder.AddAttribute(44, "b-2e3q1lxkwc");

            // The header gets fixed title ids instead of ones derived from this component's
            // titleTextCol.
            builder.OpenComponent<EmailItemSummaryHeader>(45);
            builder.AddComponentParameter(46, "tps", tps);
            builder.AddComponentParameter(47, "titText", "summaryEmailHeader1");
            builder.AddComponentParameter(48, "titleTextCol", "summaryEmailTextitemsHeader1");
            builder.AddComponentReferenceCapture(49, value => itemSummaryHeader = (EmailItemSummaryHeader)value);
            builder.CloseComponent();

            // Design mode applies only when inEmailDesign is true and generateEmail is false. It
            // then shows a single item with no cat parameter.
            if (inEmailDesign != null && inEmailDesign == true && generateEmail != null && generateEmail != true)
            {
                builder.OpenElement(50, "div");
                builder.AddAttribute(51, "class", "quote-summary-email-rows");
                builder.AddAttribute(52, "b-2e3q1lxkwc");
                builder.OpenComponent<EmailItemEstimateSummaryItem>(53);
                builder.AddComponentParameter(54, "tps", tps);
                builder.AddComponentParameter(55, "titleTextCol", "summarysubEmailTextitemsHeader1");
                builder.AddComponentReferenceCapture(56, value => itemEstimateSummaryItem = (EmailItemEstimateSummaryItem)value);
                builder.CloseComponent();
                builder.CloseElement();
            }
            else
            {
                // Iterates a copy of the list, so replacing or changing _ordercats during the loop
                // does not break the enumeration. Every pass reuses the same sequence numbers, so
                // Blazor matches the per-category children by position.
                foreach (var itemCat in _ordercats.ToList())
                {
                    builder.OpenElement(57, "div");
                    builder.AddAttribute(58, "class", "quote-summary-email-rows");
                    builder.AddAttribute(59, "b-2e3q1lxkwc");
                    builder.OpenComponent<EmailItemEstimateSummaryItem>(60);
                    builder.AddComponentParameter(61, "cat", itemCat);
                    builder.AddComponentParameter(62, "tps", tps);
                    // An OrderCatID of 12 gives "-12summarysubEmailTextitemsHeader1", which keeps
                    // each category's element ids distinct.
                    builder.AddComponentParameter(63, "titleTextCol", "-" + itemCat.OrderCatID.ToString() + "summarysubEmailTextitemsHeader1");
                    // The capture runs after the child renders, so setOrder can reach a new
                    // category's item only once that render has finished.
                    builder.AddComponentReferenceCapture(64, value => myItemEstimateSummaryItemComponents[itemCat.OrderCatID] = (EmailItemEstimateSummaryItem)value);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }

            // These seven closes match the table, tbody, tr, td and the three divs opened inside
            // the guard; the children close their own row divs.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(65, "\n\n\n ");
        // The odd and even rules alternate the backgrounds inside each rows container, and
        // page-break-inside: avoid keeps a summary row from splitting across printed pages.
        builder.AddMarkupContent(66, "<style b-2e3q1lxkwc>\n        .quote-summary-email {\n            color: #525d6c;\n        }\n\n        .quote-summary-email-header {\n            display: flex;\n           /* grid-template-columns: 70% auto;*/\n\n            margin-right: 0px; \n    margin-left: 0px;\n            background-color: #DCDFE2;\n            font-weight: 400;\n            padding: 40px;\n        }\n\n        .quote-summary-email-rows div:nth-child(odd) {\n            background-color: #F6F7F7;\n        }\n\n        .quote-summary-email-rows div:nth-child(even) {\n            background-color: #EDEEF0;\n        }\n\n        .quote-summary-email-row {\n            display: grid;\n            grid-template-columns: 80% auto;\n      \n            padding: 14px;\n            page-break-inside: avoid;\n        }\n\n        .font-heading {\n          \n        }\n\n        .font-subheading {\n          \n        }\n\n        .font-row {\n           \n        }\n    </style>");
    }

    /// <summary>
    /// Disposes the interop if it was created, empties the captured-component dictionary, then
    /// releases the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (JS != null)
        {
            await JS.DisposeAsync();
        }
        myItemEstimateSummaryItemComponents.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Empties the dictionary and releases the object reference, but leaves the interop to
    /// DisposeAsync.
    /// </summary>
    public async void Dispose()
    {
        myItemEstimateSummaryItemComponents.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }
}
