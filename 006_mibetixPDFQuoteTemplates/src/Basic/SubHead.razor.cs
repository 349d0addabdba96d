/*
 * Renders a grey header band whose title div shows the Title parameter, wrapped in the same nested
 * wrapper divs as the other template parts, and emits its own style block after it. setOrder and
 * setJob store an order or job on tps and then run setColorScheme. setColorScheme derives title
 * colours from tps.colourStyle and applies them, along with the font and size, through JS interop.
 * DisposeAsync releases the interop object and the reference created on first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates.Basic;

[Route("/PDFQuoteTemplates/SubHead")]
public class SubHead : PDFBase, IDisposable, IAsyncDisposable
{
	/// <summary>
	/// Matches the footer's wrapper chain except that the innermost div adds 10px bottom padding.
	/// </summary>
	private static readonly (string Class, string Style)[] RowWrappers =
	{
		("count-row", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;"),
		(null, "border-collapse: collapse;display: table;width: 100%;background-color: transparent;"),
		("count-column count-column-100", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;"),
		(null, "width: 100% !important;"),
		(null, "padding: 0px 0px 10px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;"),
	};

	/// <summary>
	/// Defines the header, pc-ps-header and quote-intro classes used by the markup. It is emitted
	/// as raw markup after the container closes, so it sits beside the header rather than inside
	/// it.
	/// </summary>
	private const string HeaderStyles =
		"<style>\n" +
		"    .header{\n" +
		"        background-color: #f6f7f7;\n" +
		"    }\n\n" +
		"    .pc-ps-header {\n" +
		"            display: grid;\n" +
		"            grid-template-columns: 100%;\n" +
		"            background-color: #525d6c;\n" +
		"            padding: 20px 14px;\n" +
		"            color: #FFFFFF;\n" +
		"        }\n\n" +
		"       .quote-intro {\n" +
		"            color: #525d6c;\n" +
		"            padding: 25px 15px;\n" +
		"        }\n" +
		"</style>";

	//Initialize any variables or flags here
	[Parameter]
	public string Logo { get; set; } = "Dear Alex";

	[Parameter]
	public string Title { get; set; } = "Blank";

	private TemplateJsInterop JS { get; set; }

	[Parameter]
	public string titText { get; set; }

	[Parameter]
	public string titleTextCol { get; set; }

	[Inject]
	private IJSRuntime JsRuntime { get; set; }

	private DotNetObjectReference<SubHead> ObjectReference;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<!doctype html>\n\n\n");
		builder.OpenElement(1, "div");
		builder.AddAttribute(2, "id", "count_rowExtra");
		builder.AddAttribute(3, "class", "count-row-container v-row-padding--vertical");
		builder.AddAttribute(4, "style", "padding-bottom: 0px !important;padding: 0px;background-color: #f6f7f7");

		foreach (var (cssClass, style) in RowWrappers)
		{
			builder.OpenElement(5, "div");
			if (cssClass != null)
			{
				builder.AddAttribute(6, "class", cssClass);
			}
			builder.AddAttribute(7, "style", style);
		}

		// The header div holds an empty intro div and then the title div; the two closes below end
		// the title div and then the header div.
		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "header");
		builder.AddMarkupContent(10, "<div class=\"quote-intro\"></div>\n");
		builder.OpenElement(11, "div");
		builder.AddAttribute(12, "id", titText);
		builder.AddAttribute(13, "class", "pc-ps-header");
		builder.AddContent(14, Title);
		builder.CloseElement();
		builder.CloseElement();

		// Closes one div per wrapper entry, then the outer count_rowExtra div, to keep the tree
		// balanced.
		for (var i = 0; i < RowWrappers.Length; i++)
		{
			builder.CloseElement();
		}
		builder.CloseElement();

		builder.AddMarkupContent(15, "\n\n\n");
		builder.AddMarkupContent(16, HeaderStyles);
	}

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

	public async Task setColorScheme()
	{
		JS = new TemplateJsInterop(JsRuntime);

		// The background of the titText element changes only when a colour is set, using the
		// colour with a fixed suffix appended.
		if (tps.colourStyle != "" && tps.colourStyle !=null)
        {
            await JS.changeBackground(tps.colourStyle + "B2", titText);
        } 


       var incomingBackColour =  System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);

       var change = new mibetix.shared.Helpers.ColorChange();


        // A weighted sum of the channels giving roughly 0 to 255. For example, R=G=B=100 gives
        // 100, which is below 127, so the colour is brightened with factor 0.90; white at 255
        // takes the other branch with -0.65.
        double  luminescence = incomingBackColour.R*0.2126 + incomingBackColour.G*0.7152 + incomingBackColour.B *0.0722;

        // Both colour branches require a non-empty colourStyle, so without one only the font and
        // size below are applied.
        if (!string.IsNullOrEmpty(tps.colourStyle) && luminescence < 127)
        {
		var newCol = await change.ChangeColorBrightness(incomingBackColour, 0.90f);
		var newColHex = await change.ToHtmlHexadecimal(newCol);

        // The text colour is left unchanged if the hex conversion returns null or empty.
        if (newColHex != "" && newColHex !=null)
        {
            await JS.changeColor(newColHex, titleTextCol);
        } 
		}else if (!string.IsNullOrEmpty(tps.colourStyle)){

        var newCol = await change.ChangeColorBrightness(incomingBackColour, -0.65f);
		var newColHex = await change.ToHtmlHexadecimal(newCol);

            if (newColHex != "" && newColHex !=null)
            {
                await JS.changeColor(newColHex, titleTextCol);
            }

        }




		// Applied whether or not a colour was set. The size is four above tps.fontSize, so 12
		// becomes 16.
		await JS.changeFont(tps.fontStyle, titleTextCol);
		await JS.changeFontSize(tps.fontSize + 4, titleTextCol);
	}

	/// <summary>
	/// Stores the order before restyling and returns true once the awaited styling completes.
	/// </summary>
	public async Task<bool> setOrder(MiniOrder oo)
	{
		tps.order = oo;

		await setColorScheme();


		return true;
	}

	public async Task<bool> setJob(Activities_Items jj)
	{
		tps.job = jj;

		await setColorScheme();

		return true;
	}


	public async void DisposeOld()
	{
		if (ObjectReference != null)
		{
			ObjectReference?.Dispose();
		}
	}

    /// <summary>
    /// The interop instance exists only after setColorScheme has run, and the reference only after
    /// the first render, hence both null checks.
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


	public async void Dispose()
	{
		if (ObjectReference != null)
		{
			ObjectReference?.Dispose();
		}
	}
}
