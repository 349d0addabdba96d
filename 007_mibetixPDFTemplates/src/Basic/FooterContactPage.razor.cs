/*
 * Renders a PDF footer band made of a right-floated address paragraph and a left contact block,
 * nested inside fixed divs and a table. Each line comes from tps.thePage and appears only when its
 * Show flag is set. setOrder and setJob store their argument on tps and call setColorScheme. That
 * method tints the band background from tps.colourStyle, picks a text colour from that colour's
 * brightness, and applies colour, font and size to three paragraphs. Their ids come from
 * titleTextCol, but the second and third are derived during rendering, so setColorScheme depends
 * on BuildRenderTree having run first.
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
using System.Drawing;
using mibetix.shared.Helpers;

namespace mibetix.PDFTemplates.Basic
{
	[Route("/PDFTemplates/FooterContactPage")]
	public class FooterContactPage : PDFBase, IDisposable, IAsyncDisposable
	{
		private const string ScopeId = "b-oot22l4pr5";

		[Parameter]
		public string companyName { get; set; } = "Bricks Builders";

		[Parameter]
		public string phone { get; set; } = "123456789";

		[Parameter]
		public string state { get; set; } = "Florida";

		[Parameter]
		public string country { get; set; } = "United State";


		/// <summary>
		/// Becomes the id of the outer band and is the target passed with the background change in
		/// setColorScheme.
		/// </summary>
		[Parameter]
		public string titText { get; set; }
		[Parameter]
		public string titleTextCol { get; set; }

		/// <summary>
		/// Filled in by BuildRenderTree as titleTextCol plus "2" and "3"; null until the first
		/// render.
		/// </summary>
		public string titleTextCol2 { get; set; }
		public string titleTextCol3 { get; set; }

		TemplateJsInterop JS { get; set; }
		private DotNetObjectReference<FooterContactPage>? ObjectReference;

		[Inject]
		private IJSRuntime JsRuntime { get; set; }

		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				// Created on the first render only; later renders keep the same reference.
				ObjectReference = DotNetObjectReference.Create<FooterContactPage>(this);
			}
		}

		protected override Task OnParametersSetAsync()
		{
			return base.OnParametersSetAsync();
		}

		/// <summary>
		/// Only stores the name, which the address block reads as tps.companyName when it renders;
		/// no restyle or render is triggered here.
		/// </summary>
		public async Task<bool> setCompanyName(string cn)
		{


			tps.companyName = cn;
			return true;
		}


		protected override async Task OnInitializedAsync()
		{



		}

		public async Task setColorScheme()
		{

			JS = new TemplateJsInterop(JsRuntime);

			// The background is set only for a non-empty colourStyle. Appending two hex digits to
			// a #rrggbb value gives an eight-digit CSS colour whose last pair sets the alpha.
			if (tps.colourStyle != "" && tps.colourStyle != null)
				await JS.changeBackground(tps.colourStyle + "99", titText);

			System.Drawing.Color col = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);

			// Brightness uses the Rec. 709 luma weights. For example, #336699 gives 51*0.2126 +
			// 102*0.7152 + 153*0.0722 ≈ 94.8, which is below 127, so the dark branch runs.
			double brightness = col.R * .2126 + col.G * .7152 + col.B * .0722;
			ColorChange ch = new ColorChange();

			// Dark colours pass a factor of 0.90 to ChangeColorBrightness and light ones pass
			// -0.65; an empty colourStyle skips both branches and leaves the text colour
			// unchanged.
			if (!string.IsNullOrEmpty(tps.colourStyle) && brightness < 127) // Dark colors
			{
				System.Drawing.Color newCol = await ch.ChangeColorBrightness(col, (float)0.90);
				string newColHex = await ch.ToHtmlHexadecimal(newCol);

				// A null or empty hex result skips the colour change for all three paragraphs.
				if (newColHex != "" && newColHex != null)
				{
					await JS.changeColor(newColHex, titleTextCol);
					await JS.changeColor(newColHex, titleTextCol2);
					await JS.changeColor(newColHex, titleTextCol3);
				}

			}
			else if (!string.IsNullOrEmpty(tps.colourStyle)) // Light colors
			{
				System.Drawing.Color newCol = await ch.ChangeColorBrightness(col, (float)-0.65);
				string newColHex = await ch.ToHtmlHexadecimal(newCol);

				if (newColHex != "" && newColHex != null)
				{
					await JS.changeColor(newColHex, titleTextCol);
					await JS.changeColor(newColHex, titleTextCol2);
					await JS.changeColor(newColHex, titleTextCol3);
				}
			}





			// Font and size are applied in every case, even when no colour was set.
			await JS.changeFont(tps.fontStyle, titleTextCol);
			await JS.changeFont(tps.fontStyle, titleTextCol2);
			await JS.changeFont(tps.fontStyle, titleTextCol3);

			// The middle heading gets four more than the other two, so a fontSize of 12 gives 14,
			// 18 and 14.
			await JS.changeFontSize(tps.fontSize + 2, titleTextCol);
			await JS.changeFontSize(tps.fontSize + 6, titleTextCol2);
			await JS.changeFontSize(tps.fontSize + 2, titleTextCol3);
		}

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
		/// Disposes the interop first, then the object reference; either may be null if
		/// setColorScheme or the first render never ran.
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
			builder.AddAttribute(2, "id", titText);
			builder.AddAttribute(3, "class", "count-row-container v-row-padding--vertical");
			builder.AddAttribute(4, "style", "padding: 0px;background-color: #525d6c");
			builder.AddAttribute(5, ScopeId);

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "count-row");
			builder.AddAttribute(8, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
			builder.AddAttribute(9, ScopeId);

			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
			builder.AddAttribute(12, ScopeId);

			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "count-column count-column-100");
			builder.AddAttribute(15, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
			builder.AddAttribute(16, ScopeId);

			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "style", "width: 100% !important;");
			builder.AddAttribute(19, ScopeId);

			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
			builder.AddAttribute(22, ScopeId);

			builder.OpenElement(23, "table");
			builder.AddAttribute(24, "role", "presentation");
			builder.AddAttribute(25, "cellpadding", "0");
			builder.AddAttribute(26, "cellspacing", "0");
			builder.AddAttribute(27, "width", "100%");
			builder.AddAttribute(28, "border", "0");
			builder.AddAttribute(29, ScopeId);

			builder.OpenElement(30, "tbody");
			builder.AddAttribute(31, ScopeId);

			builder.OpenElement(32, "tr");
			builder.AddAttribute(33, ScopeId);

			builder.OpenElement(34, "td");
			builder.AddAttribute(35, "style", "overflow-wrap:break-word;word-break:break-word;padding:24px 10px;");
			builder.AddAttribute(36, "align", "left");
			builder.AddAttribute(37, ScopeId);

			builder.OpenElement(38, "div");
			builder.AddAttribute(39, ScopeId);

			builder.OpenElement(40, "div");
			builder.AddAttribute(41, ScopeId);

			// Address block
			builder.OpenElement(42, "div");
			builder.AddAttribute(43, "style", "color: #ecf0f1;outline: none;text-decoration: none;-ms-interpolation-mode: bicubic;clear: both;display: inline-block !important;border: none;max-height: 160px;float: right; margin-right: 15px; margin-top: 3.3% ;border-radius: 5px");
			builder.AddAttribute(44, ScopeId);

			builder.OpenElement(45, "p");
			builder.AddAttribute(46, "id", titleTextCol);
			builder.AddAttribute(47, "style", " text-align: right; margin:0px");
			builder.AddAttribute(48, ScopeId);

			// The company name and the four address lines appear only when thePage exists and
			// ShowAddress is true, and otherwise the paragraph stays empty. Each AddLine takes
			// four sequence numbers, so the calls start at 49, 53, 57, 61 and 65, and the next
			// free number is 69.
			if (tps.thePage != null && tps.thePage.ShowAddress == true)
			{
				AddLine(builder, 49, tps.companyName);
				AddLine(builder, 53, tps.thePage.AddressText);
				AddLine(builder, 57, tps.thePage.AddressCityText);
				AddLine(builder, 61, tps.thePage.AddressStateText);
				AddLine(builder, 65, tps.thePage.AddressZipText);
			}

			// Closes the address paragraph and its float div, leaving the twelve outer elements
			// open for the contact block.
			builder.CloseElement();
			builder.CloseElement();

			builder.AddMarkupContent(69, "\n\n    ");

			// Contact block
			builder.OpenElement(70, "div");
			builder.AddAttribute(71, "style", "color: #ecf0f1; text-align: left; padding: 24px 10px");
			builder.AddAttribute(72, ScopeId);

			// Derived here during rendering, so setColorScheme can target these ids only after a
			// render has assigned them.
			titleTextCol2 = titleTextCol + "2";
			builder.OpenElement(73, "p");
			builder.AddAttribute(74, "id", titleTextCol2);
			builder.AddAttribute(75, "style", " margin-bottom: 10px; margin:0px");
			builder.AddAttribute(76, ScopeId);
			builder.AddContent(77, "Contact");
			builder.CloseElement();

			builder.AddMarkupContent(78, "\n        ");

			titleTextCol3 = titleTextCol + "3";
			builder.OpenElement(79, "p");
			builder.AddAttribute(80, "id", titleTextCol3);
			builder.AddAttribute(81, "style", " margin:0px");
			builder.AddAttribute(82, ScopeId);

			// Each contact line depends on its own flag; the calls start four sequence numbers
			// apart at 83, 87 and 91, ending before 95.
			if (tps.thePage != null && tps.thePage.ShowTel == true)
				AddLine(builder, 83, tps.thePage.TelText);

			if (tps.thePage != null && tps.thePage.showEmail == true)
				AddLine(builder, 87, tps.thePage.EmailText);

			if (tps.thePage != null && tps.thePage.ShowWebsite == true)
				AddLine(builder, 91, tps.thePage.WebsiteText);

			// Closes the contact paragraph, the contact div and the twelve outer elements,
			// fourteen in all.
			for (int open = 0; open < 14; open++)
			{
				builder.CloseElement();
			}

			builder.AddMarkupContent(95, "\n\n ");
			builder.AddMarkupContent(96, "<style " + ScopeId + ">\n        .count-row-container {\n            background-size: cover;\n        }\n\n        @page {\n            size: a4;\n            margin: 35px;\n        }\n    </style>");
		}

		/// <summary>
		/// Writes the text in a span followed by a br, using sequence numbers from sequence through
		/// sequence + 3; AddContent inserts text as encoded text, not markup.
		/// </summary>
		private void AddLine(RenderTreeBuilder builder, int sequence, object text)
		{
			builder.OpenElement(sequence, "span");
			builder.AddAttribute(sequence + 1, ScopeId);
			builder.AddContent(sequence + 2, text);
			builder.CloseElement();
			builder.AddMarkupContent(sequence + 3, " <br " + ScopeId + ">");
		}

	}
}
