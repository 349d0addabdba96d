/*
 * Renders a fixed logo row for a PDF quote template: nested table-style containers that centre one
 * placeholder image served from Azure Blob Storage, with the account name taken from the injected
 * GlobalVariable. No data is fetched. setOrder and setJob only store the order and job in the
 * shared tps state. The object reference is created after the first render and released on
 * disposal.
 */
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using mibetix.shared.Helpers;
using Microsoft.AspNetCore.Components.Web;

using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Net.Http;
using static System.Runtime.InteropServices.JavaScript.JSType;
using System.Net.Http.Json;
using System.Drawing;
using System.Text.Json;
using System.Net.Http.Headers;

namespace mibetix.PDFQuoteTemplates.Basic
{
    [Route("/PDFQuoteTemplates/LogoPage")]
    public class LogoPage : PDFBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Null until the first render completes. Each dispose method releases it if set.
        /// </summary>
        DotNetObjectReference<LogoPage> ObjectReference;
        TemplateJsInterop JS { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public string Logo { get; set; } = "test title";


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created on the first render only. No re-render is requested here.
                ObjectReference = DotNetObjectReference.Create(this);

            }
        }



        protected override async Task OnInitializedAsync()
        {
           
        }

        
        /// <summary>
        /// setOrder and setJob each write into tps and return true without triggering a render.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            return true;
        }
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            return true;
        }






        /// <summary>
        /// Performs the same release as Dispose.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds fixed markup: a row capped at 900px wide whose table cell holds the image inside
        /// a 180px-high centring flex box. The sequence numbers are constant literals used for
        /// render diffing and must stay unique.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(3, "style", "padding: 0px;background-color: #ffffff");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "count-row");
            builder.AddAttribute(6, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "count-column count-column-100");
            // When min-width exceeds max-width, CSS applies min-width, so this cell is at least
            // 900px wide.
            builder.AddAttribute(11, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "style", "width: 100% !important;");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.OpenElement(16, "table");
            builder.AddAttribute(17, "role", "presentation");
            builder.AddAttribute(18, "cellpadding", "0");
            builder.AddAttribute(19, "cellspacing", "0");
            builder.AddAttribute(20, "width", "100%");
            builder.AddAttribute(21, "border", "0");
            builder.OpenElement(22, "tbody");
            builder.OpenElement(23, "tr");
            builder.OpenElement(24, "td");
            builder.AddAttribute(25, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
            builder.AddAttribute(26, "align", "left");
            builder.OpenElement(27, "div");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "style", "display: flex; justify-content: center; padding: 10px 10px 0px 10px; height: 180px; align-items: center");
            builder.OpenElement(30, "img");
            builder.AddAttribute(31, "align", "center");
            builder.AddAttribute(32, "border", "0");
            // The host is built from glob.StorageName as the Azure blob account, while the
            // container and file name are fixed, so every render shows the same image.
            builder.AddAttribute(33, "src", "https://" + glob.StorageName + ".blob.core.windows.net/imgrrla/tid1logoholder.jpg");
            builder.AddAttribute(34, "alt", "Image");
            builder.AddAttribute(35, "title", "Image");
            // A max-height of 160px keeps the image inside the 180px box with its 10px top
            // padding.
            builder.AddAttribute(36, "style", "outline: none;text-decoration: none;-ms-interpolation-mode: bicubic;clear: both;display: inline-block !important;border: none;max-height: 160px;float: none;");
            builder.CloseElement(); // img
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // td
            builder.CloseElement(); // tr
            builder.CloseElement(); // tbody
            builder.CloseElement(); // table
            // Inserts a conditional-comment marker as raw markup after the table closes. The
            // CloseElement calls after it must still match the six divs opened above.
            builder.AddMarkupContent(37, "\n\n  <!--[if (!mso)&(!IE)]><!-->");
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
        }

        /// <summary>
        /// Disposes the interop wrapper if assigned, then the object reference.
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
        /// <summary>
        /// Supplies StorageName for the image URL in BuildRenderTree.
        /// </summary>
        [Inject]
        private GlobalVariable glob { get; set; }
    }
}
