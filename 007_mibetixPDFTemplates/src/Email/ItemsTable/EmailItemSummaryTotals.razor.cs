/*
 * Renders the subtotal, tax and tax-inclusive total rows of an email or PDF summary, and restyles
 * those rows through JavaScript interop. The amounts come from the shared tps object inherited
 * from PDFBase, and the block appears only when tps.thePage exists and its EmailFull is true.
 * setOrder and setJob store new data in tps and then call setColorScheme. setColorScheme looks up
 * elements by the ids the render assigned, so it only reaches the Tax and Incl. Tax rows after a
 * full render has run.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Email.ItemsTable;

[Route("/PDFTemplates/EmailItemSummaryTotals")]
public class EmailItemSummaryTotals : PDFBase, IAsyncDisposable, IDisposable
{ 
    /// <summary>
    /// Created anew by each setColorScheme call, so it stays null until the first styling pass;
    /// DisposeAsync checks for that.
    /// </summary>
    private TemplateJsInterop JS { get; set; } = null!;

    /// <summary>
    /// Base element id: the Sub Total row uses it as is, and the Tax and Incl. Tax row ids are
    /// built from it.
    /// </summary>
    [Parameter] public string titleTextCol { get; set; } = null!;
     /// <summary>
     /// titleTextCol2, 5 and 6 get no value in the shown code, so setColorScheme passes whatever a
     /// caller set, or null.
     /// </summary>
     public string titleTextCol2 { get; set; } = null!;
     /// <summary>
     /// titleTextCol3 and 4 are overwritten on every full render, for example a base of "tot" gives
     /// "tot3" and "tot4".
     /// </summary>
     public string titleTextCol3 { get; set; } = null!;  
    public string titleTextCol4 { get; set; } = null!;
    public string titleTextCol5 { get; set; } = null!;
    public string titleTextCol6 { get; set; } = null!;
    public decimal markupvalue { get; set; } 
    [Parameter] public string subTotal { get; set; } = "$0"; 
    [Parameter] public string paidTotal { get; set; } = "Needs Imp";
    [Parameter] public string Markup { get; set; } = "$0";
    [Parameter] public string Discount { get; set; } = "$0";
    [Parameter] public string Tax { get; set; } = "$0";
    [Parameter] public string totalinc { get; set; } = "$0"; 
    //------------ injects
    [Inject] private IJSRuntime JsRuntime { get; set; } = null!;

    /// <summary>
    /// Created once on the first render; the disposal methods are its only users here.
    /// </summary>
    DotNetObjectReference<EmailItemSummaryTotals> ObjectReference = null!;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Guarded so that later renders do not replace an existing reference without disposing it.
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
    /// Applies tps.fontStyle to all six ids first, then tps.fontSize, awaiting each call in turn.
    /// Ids 3 and 4 are still null until a render with EmailFull true has assigned them.
    /// </summary>
    public async Task setColorScheme()
    {
        JS = new TemplateJsInterop(JsRuntime);
       await JS.changeFont(tps.fontStyle, titleTextCol);
       await JS.changeFont(tps.fontStyle, titleTextCol2);
       await JS.changeFont(tps.fontStyle, titleTextCol3);
       await JS.changeFont(tps.fontStyle, titleTextCol4);
       
       await JS.changeFont(tps.fontStyle, titleTextCol5);
       await JS.changeFont(tps.fontStyle, titleTextCol6);
       await JS.changeFontSize(tps.fontSize, titleTextCol);
       await JS.changeFontSize(tps.fontSize, titleTextCol2);
       await JS.changeFontSize(tps.fontSize, titleTextCol3);
       await JS.changeFontSize(tps.fontSize, titleTextCol4);
       await JS.changeFontSize(tps.fontSize, titleTextCol5);
       await JS.changeFontSize(tps.fontSize, titleTextCol6);


    }

    /// <summary>
    /// Stores the order in the shared tps and restyles, always returning true. It does not call
    /// StateHasChanged, so the totals shown change only on the next render.
    /// </summary>
    public async Task<bool> setOrder(MiniOrder oo)
    {
        tps.order = oo;
        await setColorScheme();
        return true;
    }
    /// <summary>
    /// Same flow as setOrder, but it stores the job instead of the order.
    /// </summary>
    public async Task<bool> setJob(Activities_Items jj)
    {
        tps.job = jj;
        await setColorScheme();
        return true;
    }
    /// <summary>
    /// Has no awaits despite being async void; it only releases the object reference if the first
    /// render created one.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// The sequence numbers are fixed literals because Blazor compares them between renders to
    /// match nodes. Every OpenElement needs a CloseElement on both sides of the EmailFull guard, or
    /// the tree becomes unbalanced.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<!doctype html>\n");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "count-row-container v-row-padding--vertical");
        builder.AddAttribute(3, "style", "padding: 0px;background-color: #f6f7f7");
        builder.AddAttribute(4, "b-lq3dkd259g");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "count-row");
        builder.AddAttribute(7, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
        builder.AddAttribute(8, "b-lq3dkd259g");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
        builder.AddAttribute(11, "b-lq3dkd259g");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "count-column count-column-100");
        builder.AddAttribute(14, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
        builder.AddAttribute(15, "b-lq3dkd259g");
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "style", "width: 100% !important;");
        builder.AddAttribute(18, "b-lq3dkd259g");
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "style", "padding: 0px 0px 36px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
        builder.AddAttribute(21, "b-lq3dkd259g");
        // When thePage is null or EmailFull is anything but true, only the empty wrapper divs and
        // the style block are emitted.
        if (tps.thePage != null && tps.thePage.EmailFull == true)
        {
            builder.OpenElement(22, "table");
            builder.AddAttribute(23, "role", "presentation");
            builder.AddAttribute(24, "cellpadding", "0");
            builder.AddAttribute(25, "cellspacing", "0");
            builder.AddAttribute(26, "width", "100%");
            builder.AddAttribute(27, "border", "0");
            builder.AddAttribute(28, "b-lq3dkd259g");
            builder.OpenElement(29, "tbody");
            builder.AddAttribute(30, "b-lq3dkd259g");
            builder.OpenElement(31, "tr");
            builder.AddAttribute(32, "b-lq3dkd259g");
            builder.OpenElement(33, "td");
            builder.AddAttribute(34, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
            builder.AddAttribute(35, "align", "left");
            builder.AddAttribute(36, "b-lq3dkd259g");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "b-lq3dkd259g");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "b-lq3dkd259g");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "quote-summary-email quote-summary-email-body");
            builder.AddAttribute(43, "b-lq3dkd259g");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "quote-summary-email-rows");
            builder.AddAttribute(46, "b-lq3dkd259g");

            // This id is what setColorScheme passes to the font and size calls, which tie the
            // interop to this row.
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "id", titleTextCol);
            builder.AddAttribute(49, "class", "quote-summary-email-row");
            builder.AddAttribute(50, "b-lq3dkd259g");
            builder.AddMarkupContent(51, "<span class=\"bold\" b-lq3dkd259g>Sub Total:</span>\n                                                                ");
            builder.OpenElement(52, "span");
            builder.AddAttribute(53, "style", "text-align: right;");
            builder.AddAttribute(54, "b-lq3dkd259g");
            builder.AddContent(55, tps.SellingTotalNoTax);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(56, "\n\n                                                            ");

            builder.OpenElement(57, "div");
            // The assignment inside the argument stores the derived id in the property and writes
            // it as the attribute in one step, so a later setColorScheme targets the same element.
            builder.AddAttribute(58, "id", titleTextCol3 = titleTextCol + "3");
            builder.AddAttribute(59, "class", "quote-summary-email-row");
            builder.AddAttribute(60, "b-lq3dkd259g");
            builder.AddMarkupContent(61, "<span class=\"bold\" b-lq3dkd259g> Tax: </span>\n                                                                ");
            builder.OpenElement(62, "span");
            builder.AddAttribute(63, "style", "text-align: right;");
            builder.AddAttribute(64, "b-lq3dkd259g");
            builder.AddContent(65, tps.TaxTotal);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(66, "\n                                                            ");

            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "id", titleTextCol4 = titleTextCol + "4");
            builder.AddAttribute(69, "class", "quote-summary-email-row");
            builder.AddAttribute(70, "b-lq3dkd259g");
            builder.AddMarkupContent(71, "<span class=\"bold\" b-lq3dkd259g> Incl. Tax: </span>\n                                                                ");
            builder.OpenElement(72, "span");
            builder.AddAttribute(73, "class", "bold");
            builder.AddAttribute(74, "style", "text-align: right;");
            builder.AddAttribute(75, "b-lq3dkd259g");
            builder.AddContent(76, tps.SellingTotal);
            builder.CloseElement();
            builder.CloseElement();

            // These eight closes match the table, tbody, tr, td and the four divs opened inside
            // the guard.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        // These six closes match the wrapper divs opened before the guard and run whether or not
        // the totals were rendered.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(77, "\n\n\n ");
        // margin-left 65% pushes the totals block to the right. The odd and even rules alternate
        // the row backgrounds. The 40% grid column holds the label, and @page sets A4 size with a
        // 35px margin for printing.
        builder.AddMarkupContent(78, "<style b-lq3dkd259g>\n        .quote-summary-email-body {\n            margin-left: 65%;\n        }\n\n        .quote-summary-email {\n            color: #525d6c;\n        }\n\n        .quote-summary-email-rows div:nth-child(odd) {\n            background-color: #F6F7F7;\n        }\n\n        .quote-summary-email-rows div:nth-child(even) {\n            background-color: #EDEEF0;\n        }\n\n        .quote-summary-email-row {\n            display: grid;\n            grid-template-columns: 40% auto;\n           \n        }\n\n        .bold {\n            font-weight: 500;\n        }\n\n        @page {\n            size: a4;\n            margin: 35px;\n        }\n    </style>");
    }

    /// <summary>
    /// Disposes the interop only if setColorScheme ran, then the object reference if a first render
    /// created it.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (JS != null)
        {
            await JS.DisposeAsync();
        }
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Releases only the object reference; the interop instance is handled solely by DisposeAsync.
    /// </summary>
    public async void Dispose()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }
}
