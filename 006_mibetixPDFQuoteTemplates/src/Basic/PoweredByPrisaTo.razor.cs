/*
 * Renders the "Generated using" footer line, followed by the injected global domain, inside a
 * stack of nested wrapper divs and a one-cell table. setOrder and setJob store an order or job on
 * tps and then call setColorScheme. setColorScheme uses JS interop to restyle the text span,
 * addressing it by the titleTextCol parameter. The interop object is created lazily there, and
 * DisposeAsync releases it together with the .NET object reference made on first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates.Basic;

[Route("/PDFQuoteTemplates/PoweredByPrisaTo")]
public class PoweredByPrisaTo : PDFBase, IDisposable, IAsyncDisposable
{
	/// <summary>
	/// Each entry becomes one nested div, outermost first, with the class attribute left out when
	/// Class is null; the render code opens and closes exactly this many wrappers.
	/// </summary>
	private static readonly (string Class, string Style)[] RowWrappers =
	{
		("count-row", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;"),
		(null, "border-collapse: collapse;display: table;width: 100%;background-color: transparent;"),
		("count-column count-column-100", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;"),
		(null, "width: 100% !important;"),
		(null, "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;"),
	};

	[Inject]
	GlobalVariable glob { get; set; }
	//Initialize any variables or flags here
	[Parameter]
	public string Title { get; set; } = "test title";

    [Parameter]
    public string QR { get; set; } = "1234";
	[Parameter]
	public string Date { get; set; } = "30/12/1981";

	private TemplateJsInterop JS { get; set; }

	[Parameter]
	public string titText { get; set; }

	[Parameter]
	public string titleTextCol { get; set; }

	[Inject]
	private IJSRuntime JsRuntime { get; set; }

	private DotNetObjectReference<PoweredByPrisaTo> ObjectReference;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<!doctype html>\n");
		builder.OpenElement(1, "div");
		builder.AddAttribute(2, "id", titText);
		builder.AddAttribute(3, "class", "count-row-container v-row-padding--vertical");
		builder.AddAttribute(4, "style", "padding: 20px;height:76px;background-color: white");

		// Opens every wrapper div and leaves it open, so each is nested in the previous one; the
		// closing loop near the end uses the array length, so adding an entry needs no other
		// change.
		foreach (var (cssClass, style) in RowWrappers)
		{
			builder.OpenElement(5, "div");
			if (cssClass != null)
			{
				builder.AddAttribute(6, "class", cssClass);
			}
			builder.AddAttribute(7, "style", style);
		}

		builder.OpenElement(8, "table");
		builder.AddAttribute(9, "role", "presentation");
		builder.AddAttribute(10, "cellpadding", "0");
		builder.AddAttribute(11, "cellspacing", "0");
		builder.AddAttribute(12, "width", "100%");
		builder.AddAttribute(13, "border", "0");
		builder.OpenElement(14, "tbody");
		builder.OpenElement(15, "tr");
		builder.OpenElement(16, "td");
		builder.AddAttribute(17, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px 10px 0px;");
		builder.AddAttribute(18, "align", "left");
		builder.OpenElement(19, "div");
		builder.AddAttribute(20, "style", "line-height: 140%; text-align: center; word-wrap: break-word;overflow-wrap:break-word;");
		builder.OpenElement(21, "p");
		builder.AddAttribute(22, "style", "line-height: 140%; margin:0px");
		builder.OpenElement(23, "span");
		builder.AddAttribute(24, "style", " line-height: 19.6px;");
		builder.OpenElement(25, "span");
		// The JS font calls in setColorScheme find this span through the same titleTextCol value,
		// so styling only reaches it when the parameter is set.
		builder.AddAttribute(26, "id", titleTextCol);
		builder.AddAttribute(27, "style", "color: black; line-height: 19.6px;");
		builder.AddContent(28, "Generated using ");
		builder.AddContent(29, glob.Domain);
		builder.CloseElement();
		builder.AddMarkupContent(30, "<br>");

		// span, p, div, td, tr, tbody, table
		for (var i = 0; i < 7; i++)
		{
			builder.CloseElement();
		}
		for (var i = 0; i < RowWrappers.Length; i++)
		{
			builder.CloseElement();
		}
		// Closes the outermost div opened with the titText id, which balances the render tree.
		builder.CloseElement();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			// Created once on the first render only; Dispose and DisposeAsync both release it.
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
	/// Replaces any earlier interop instance on every call. The font size is set two below
	/// tps.fontSize, so 12 becomes 10.
	/// </summary>
	public async Task setColorScheme()
	{
		JS = new TemplateJsInterop(JsRuntime);


		await JS.changeFont(tps.fontStyle, titleTextCol);
		await JS.changeFontSize(tps.fontSize - 2, titleTextCol);
	}

	/// <summary>
	/// Stores the order first so that tps is updated before restyling, and returns true once the
	/// awaited styling finishes.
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
    /// Disposes the interop instance only if setColorScheme has run, then the object reference if
    /// the first render created it.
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
