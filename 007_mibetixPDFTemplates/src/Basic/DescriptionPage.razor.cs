/*
 * Renders one description block of a PDF page as a fixed nest of styled divs and a table, and
 * fills it with one HTML fragment from tps.thePage chosen by titleTextCol. setOrder and setJob
 * store their argument on tps and then call setColorScheme. setColorScheme builds a
 * TemplateJsInterop and passes it tps.fontStyle and tps.fontSize together with titleTextCol, which
 * is also the id of the rendered paragraph. The dispose methods release JS and ObjectReference,
 * and each checks for null because either may never have been set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Net.Http;
using System;
using mibetix;
using mibetix.shared;
using mibetix.shared.ModelsEx;
using System.Threading.Tasks;
using System.IO;
using mibetix.shared.Helpers;


namespace mibetix.PDFTemplates.Basic
{
	[Route("/PDFTemplates/DescriptionPage")]
	public class DescriptionPage : PDFBase, IDisposable, IAsyncDisposable
	{
		/// <summary>
		/// Added as a bare attribute to every element and to the style tag, so the markup and its
		/// style block carry the same marker.
		/// </summary>
		private const string ScopeId = "b-d1f8ytd1kg";

		[Parameter]
		public string Logo { get; set; } = "Dear Jack";
		[Parameter]
		public string Description { get; set; } = "Description text";


		/// <summary>
		/// Chooses which description section renders, and also becomes the id of the rendered
		/// paragraph and the target value passed to the JS calls in setColorScheme.
		/// </summary>
		[Parameter]
		public string titleTextCol { get; set; }

		/// <summary>
		/// Set only by setColorScheme and null until that first runs, which is why DisposeAsync
		/// checks it.
		/// </summary>
		TemplateJsInterop JS { get; set; }
		private DotNetObjectReference<DescriptionPage>? ObjectReference;

		[Inject]
		private IJSRuntime JsRuntime { get; set; }

		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				// Created on the first render only; later renders keep the same reference.
				ObjectReference = DotNetObjectReference.Create<DescriptionPage>(this);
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

			await JS.changeFont(tps.fontStyle, titleTextCol);
			// Size is two above tps.fontSize, so a fontSize of 12 gives 14.
			await JS.changeFontSize(tps.fontSize + 2, titleTextCol);
		}

		/// <summary>
		/// Stores the order on tps before restyling and always returns true once setColorScheme
		/// completes.
		/// </summary>
		public async Task<bool> setOrder(mibetix.shared.ModelsEx.MiniOrder oo)
		{

			tps.order = oo;
			await setColorScheme();
			return true;
		}

		public async Task<bool> setJob(mibetix.shared.ModelsCore.Activities_Items jj)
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
		/// Disposes the interop first, then the object reference; either may still be null if
		/// setColorScheme or the first render never happened.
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

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<!doctype html>\n");

			builder.OpenElement(1, "div");
			builder.AddAttribute(2, "class", "count-row-container v-row-padding--vertical");
			builder.AddAttribute(3, "style", "padding: 0px;background-color: #f6f7f7;");
			builder.AddAttribute(4, ScopeId);

			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "count-row");
			builder.AddAttribute(7, "style", "padding-top: 5px;Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
			builder.AddAttribute(8, ScopeId);

			builder.OpenElement(9, "div");
			builder.AddAttribute(10, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
			builder.AddAttribute(11, ScopeId);

			builder.OpenElement(12, "div");
			builder.AddAttribute(13, "class", "count-column count-column-100");
			builder.AddAttribute(14, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
			builder.AddAttribute(15, ScopeId);

			builder.OpenElement(16, "div");
			builder.AddAttribute(17, "style", "width: 100% !important;");
			builder.AddAttribute(18, ScopeId);

			builder.OpenElement(19, "div");
			builder.AddAttribute(20, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
			builder.AddAttribute(21, ScopeId);

			builder.OpenElement(22, "table");
			builder.AddAttribute(23, "role", "presentation");
			builder.AddAttribute(24, "cellpadding", "0");
			builder.AddAttribute(25, "cellspacing", "0");
			builder.AddAttribute(26, "width", "100%");
			builder.AddAttribute(27, "border", "0");
			builder.AddAttribute(28, ScopeId);

			builder.OpenElement(29, "tbody");
			builder.AddAttribute(30, ScopeId);

			builder.OpenElement(31, "tr");
			builder.AddAttribute(32, ScopeId);

			builder.OpenElement(33, "td");
			builder.AddAttribute(34, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px 10px;");
			builder.AddAttribute(35, "align", "left");
			builder.AddAttribute(36, ScopeId);

			builder.OpenElement(37, "div");
			builder.AddAttribute(38, ScopeId);

			builder.OpenElement(39, "div");
			builder.AddAttribute(40, ScopeId);

			builder.OpenElement(41, "div");
			builder.AddAttribute(42, "class", "quote-intro");
			builder.AddAttribute(43, ScopeId);

			// At most one of these three branches can run, because each compares titleTextCol with
			// a different value; any other titleTextCol, a null thePage or a false flag leaves the
			// quote-intro div empty.
			if (tps.thePage != null && titleTextCol == "descTextTitle1" && tps.thePage.ShowDescriptionItems == true)
				AddDescription(builder, 44, tps.thePage.DescriptionItems);

			if (tps.thePage != null && titleTextCol == "descTextTitle3" && tps.thePage.ShowDescriptionSummary == true)
				AddDescription(builder, 49, tps.thePage.DescriptionSummary);

			if (tps.thePage != null && titleTextCol == "descTextTitle4" && tps.thePage.ShowDescriptionTerms == true)
				AddDescription(builder, 54, tps.thePage.DescriptionTerms);

			// Closes the thirteen elements opened above, from the quote-intro div out to the outer
			// container; AddDescription closes its own paragraph, so the count holds whichever
			// branch ran.
			for (int open = 0; open < 13; open++)
			{
				builder.CloseElement();
			}

			// Sequence numbers resume at 59 because each AddDescription call takes five numbers:
			// 44–48, 49–53 and 54–58.
			builder.AddMarkupContent(59, "\n\n\n");
			builder.AddMarkupContent(60, "<style " + ScopeId + ">\n        .quote-intro {\n        \n            color: #525d6c;\n            padding: 25px 15px;\n               /* width: 925px;\n    margin: auto;*/\n        }\n    </style>");
		}

		/// <summary>
		/// Writes one paragraph using sequence numbers from sequence through sequence + 4; wrapping
		/// html in MarkupString inserts it as raw markup rather than encoded text.
		/// </summary>
		private void AddDescription(RenderTreeBuilder builder, int sequence, string html)
		{
			builder.OpenElement(sequence, "p");
			builder.AddAttribute(sequence + 1, "id", titleTextCol);
			builder.AddAttribute(sequence + 2, "style", "margin:0px");
			builder.AddAttribute(sequence + 3, ScopeId);
			builder.AddContent(sequence + 4, new MarkupString(html));
			builder.CloseElement();
		}

	}
}
