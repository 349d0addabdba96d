/*
 * Renders a routable Blazor component that builds an email-style quote or invoice preview out of
 * child section components. It loads order or invoice data over HTTP, works out line totals and
 * percentage markups, and pushes the results to each child. BuildRenderTree lays out a table-based
 * email body and captures a reference to each child. Callers wait for the first-render signal,
 * then call setPageGenData, then setOrder or setInvoice, and after that any of the style and
 * refresh methods. Shared display state lives in tps, which every child receives as a parameter.
 * The category lists _ordercats and _invoicecats hold the loaded line items between the loading
 * step and the line-total pass.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;

using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Microsoft.JSInterop;
using mibetix.PDFQuoteTemplates.Email;
using mibetix.PDFQuoteTemplates.Email.ItemsTable;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using EmailLogoPrisaTo = mibetix.PDFQuoteTemplates.Basic.LogoPrisaTo;

namespace mibetix.PDFQuoteTemplates
{
    /// <summary>
    /// Reachable by URL at this route as well as by being embedded. PDFBase supplies the shared tps
    /// state and the single-argument setPageGenData used below.
    /// </summary>
    [Route("/PDFQuoteTemplates/MasterEmail")]
    public class MasterEmail : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once on the first render, then released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<MasterEmail> ObjectReference;

        /// <summary>
        /// References to the child sections, assigned through AddComponentReferenceCapture in
        /// BuildEmailBody. Each one stays null until the first render has finished, which is why
        /// every forwarding method checks for null before calling into a child.
        /// </summary>
        public EmailLetterPage letterPage;
        public HeaderPage headerPage1;
        public CompanyHeader companyPage1;

        public Email.ItemsTable.EmailSummaryTablePage SummaryTablePage;

        public EmailItemSummaryTotals ItemSummaryTotals;


        public EmailPageBreakPage pageBreakPage6;

        public EmailFooterContactPage FooterContactPage;

        /// <summary>
        /// Not captured by the render tree, so setColorSchemes calls it only if something outside
        /// this class has assigned it.
        /// </summary>
        public EmailLogoPrisaTo LogoPrisaTo;


        public EmailPoweredByPrisaTo PoweredByPrisaTo;
        /// <summary>
        /// Section hover flags, all true by default; cancelGrey sets every one to true and
        /// notcancelGrey sets every one to false.
        /// </summary>
        public bool mouseOverCover = true;
        public bool mouseOverLetter = true;

        public bool mouseOverQuoteItems = true;
        public bool mouseOverAllowances = true;
        public bool mouseOverSummary = true;
        public bool mouseOverTandC = true;
        public bool mouseOverFooter = true;

        /// <summary>
        /// Cleared at the end of each line-total pass (calLineT and calLineTInvoice); nothing in
        /// this class sets it to true.
        /// </summary>
        private bool calcstatus;

        /// <summary>
        /// Each HTTP method awaits httpService.setToken() right before its request, so that call
        /// has to stay in front of each new request added here.
        /// </summary>
        [Inject]
        HttpService httpService { get; set; }

        [Inject]
        HttpClient _httpClient { get; set; }

        [Inject]
        CalcTotals _calcTotals { get; set; }

        [Inject]
        CalcTotalsInvoice _calcTotalsInvoice { get; set; }
        /// <summary>
        /// Section-selection callbacks, each invoked with true by the matching parameterless set*
        /// wrapper below. Leaving one unset makes its wrapper throw a NullReferenceException.
        /// </summary>
        [Parameter]
        public Action<bool> setNoneCB { get; set; }

        [Parameter]
        public Action<bool> setCoverCB { get; set; }

        [Parameter]
        public Action<bool> setIntroductionCB { get; set; }

        [Parameter]
        public Action<bool> setQuoteItemsCB { get; set; }

        [Parameter]
        public Action<bool> setAllowanceCB { get; set; }

        [Parameter]
        public Action<bool> setSummaryCB { get; set; }

        [Parameter]
        public Action<bool> setTermsCB { get; set; }

        [Parameter]
        public Action<bool> setBackCB { get; set; }

        /// <summary>
        /// Invoked with true once the first render has finished, when the child references are in
        /// place; callers can hold back their setX calls until then.
        /// </summary>
        [Parameter]
        public Action<bool> loadedComplete { get; set; }

        [Parameter]
        public string CompanyName { get; set; }

        [Parameter]
        public string oridigalOrderID { get; set; }

        [Parameter]
        public string quoteResID { get; set; }

        [Parameter]
        public string LogoImage { get; set; }

        [Parameter]
        public bool isProd { get; set; }

        [Parameter]
        public string? Total { get; set; }

        
        /// <summary>
        /// Passed straight to the summary table child. Nullable, with false as the default.
        /// </summary>
        [Parameter]
        public bool? inEmailDesign { get; set; } = false;

        /// <summary>
        /// BuildRenderTree tests this with == true, so both null and false pick the scaled
        /// on-screen preview, and only true picks the plain email wrapper.
        /// </summary>
        [Parameter]
        public bool? generateEmail { get; set; } = false;

        [Parameter]
        public EmailerTypes emailType { get; set; }

        /// <summary>
        /// A new TemplateJsInterop replaces this each time a method needs JavaScript; DisposeAsync
        /// disposes whichever instance is current at that point.
        /// </summary>
        private TemplateJsInterop JS { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Head markup with the meta tags email clients read. It is emitted at the start of the
        /// body div in both render modes.
        /// </summary>
        private const string EmailHeadMarkup = "<head><!doctype html>\n  <meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">\n  <meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\">\n  <meta name=\"x-apple-disable-message-reformatting\">\n <meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\">\n  <title></title></head>";

        /// <summary>
        /// Style block emitted after the wrapper div in both modes. The screenscale media queries
        /// shrink the on-screen preview: width 0.6 and height 0.5 at 800px and wider, 0.4 from 401
        /// to 799px, and 0.3 at 400px and narrower. The count-row classes fix the email container
        /// at 910px.
        /// </summary>
        private const string EmailStyleMarkup = "<style type=\"text/css\">\n  /*    table, td { color: #000000; } a { color: #b18c47; text-decoration: underline; } @media (max-width: 480px) { #u_row_9.v-row-padding--vertical { padding-top: 0px !important; padding-bottom: 0px !important; } }*/\n/*@media only screen and (min-width: 920px) {\n  .u-row-container {\n     width:920px;\n    margin: auto;\n  }\n     .u-row-container-cover {\n    max-width: 100% !important;\n    padding-left: 0px !important;\n    padding-right: 0px !important;\n   \n  }\n    \n    .u-row {\n    width: 900px !important;\n  }\n  .u-row .u-col {\n    vertical-align: top;\n  }\n\n  .u-row .u-col-100 {\n    width: 900px !important;\n  }\n\n}*/\n\n/*@media (max-width: 920px) {\n  .u-row-container {\n    max-width: 100% !important;\n    padding-left: 0px !important;\n    padding-right: 0px !important;\n     width:920px;\n    margin: auto;\n  }\n  .u-row-container-cover {\n    max-width: 100% !important;\n    padding-left: 0px !important;\n    padding-right: 0px !important;\n   \n  }\n  .u-row .u-col {\n    min-width: 320px !important;\n    max-width: 100% !important;\n    display: block !important;\n  }\n  .u-row {\n    width: calc(100% - 40px) !important;\n  }\n  .u-col {\n    width: 100% !important;\n  }\n  .u-col > div {\n    margin: 0 auto;\n  }\n}*/   \n.overlay {\n\n display: block;\n    height: 100%;\n    width: 100%;\n    position: absolute;\n    z-index: 1;\n    left: 0;\n    top: 0;\n    background-color: #000;\n    background: url(data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAADIAAAA/CAYAAACioZtvAAAACXBIWXMAABYlAAAWJQFJUiTwAAAFF2lUWHRYTUw6Y29tLmFkb2JlLnhtcAAAAAAAPD94cGFja2V0IGJlZ2luPSLvu78iIGlkPSJXNU0wTXBDZWhpSHpyZVN6TlRjemtjOWQiPz4gPHg6eG1wbWV0YSB4bWxuczp4PSJhZG9iZTpuczptZXRhLyIgeDp4bXB0az0iQWRvYmUgWE1QIENvcmUgNi4wLWMwMDYgNzkuZGFiYWNiYiwgMjAyMS8wNC8xNC0wMDozOTo0NCAgICAgICAgIj4gPHJkZjpSREYgeG1sbnM6cmRmPSJodHRwOi8vd3d3LnczLm9yZy8xOTk5LzAyLzIyLXJkZi1zeW50YXgtbnMjIj4gPHJkZjpEZXNjcmlwdGlvbiByZGY6YWJvdXQ9IiIgeG1sbnM6eG1wPSJodHRwOi8vbnMuYWRvYmUuY29tL3hhcC8xLjAvIiB4bWxuczpkYz0iaHR0cDovL3B1cmwub3JnL2RjL2VsZW1lbnRzLzEuMS8iIHhtbG5zOnBob3Rvc2hvcD0iaHR0cDovL25zLmFkb2JlLmNvbS9waG90b3Nob3AvMS4wLyIgeG1sbnM6eG1wTU09Imh0dHA6Ly9ucy5hZG9iZS5jb20veGFwLzEuMC9tbS8iIHhtbG5zOnN0RXZ0PSJodHRwOi8vbnMuYWRvYmUuY29tL3hhcC8xLjAvc1R5cGUvUmVzb3VyY2VFdmVudCMiIHhtcDpDcmVhdG9yVG9vbD0iQWRvYmUgUGhvdG9zaG9wIDIyLjQgKFdpbmRvd3MpIiB4bXA6Q3JlYXRlRGF0ZT0iMjAyMS0wNy0yMVQxMzoxNTowMSsxMDowMCIgeG1wOk1vZGlmeURhdGU9IjIwMjItMDEtMjFUMTM6MjI6NDMrMTA6MDAiIHhtcDpNZXRhZGF0YURhdGU9IjIwMjItMDEtMjFUMTM6MjI6NDMrMTA6MDAiIGRjOmZvcm1hdD0iaW1hZ2UvcG5nIiBwaG90b3Nob3A6Q29sb3JNb2RlPSIzIiBwaG90b3Nob3A6SUNDUHJvZmlsZT0ic1JHQiBJRUM2MTk2Ni0yLjEiIHhtcE1NOkluc3RhbmNlSUQ9InhtcC5paWQ6NzkwZWNkMmQtNzE5Yy0wNDQ3LWFlMjMtMWQ4ZGMyMjcyMGUyIiB4bXBNTTpEb2N1bWVudElEPSJ4bXAuZGlkOjc5MGVjZDJkLTcxOWMtMDQ0Ny1hZTIzLTFkOGRjMjI3MjBlMiIgeG1wTU06T3JpZ2luYWxEb2N1bWVudElEPSJ4bXAuZGlkOjc5MGVjZDJkLTcxOWMtMDQ0Ny1hZTIzLTFkOGRjMjI3MjBlMiI+IDx4bXBNTTpIaXN0b3J5PiA8cmRmOlNlcT4gPHJkZjpsaSBzdEV2dDphY3Rpb249ImNyZWF0ZWQiIHN0RXZ0Omluc3RhbmNlSUQ9InhtcC5paWQ6NzkwZWNkMmQtNzE5Yy0wNDQ3LWFlMjMtMWQ4ZGMyMjcyMGUyIiBzdEV2dDp3aGVuPSIyMDIxLTA3LTIxVDEzOjE1OjAxKzEwOjAwIiBzdEV2dDpzb2Z0d2FyZUFnZW50PSJBZG9iZSBQaG90b3Nob3AgMjIuNCAoV2luZG93cykiLz4gPC9yZGY6U2VxPiA8L3htcE1NOkhpc3Rvcnk+IDwvcmRmOkRlc2NyaXB0aW9uPiA8L3JkZjpSREY+IDwveDp4bXBtZXRhPiA8P3hwYWNrZXQgZW5kPSJyIj8+O6tRtgAABspJREFUaIHtmtlX20oSh7/ulrxgwGAcHHZC2LOQOfn/H/Jy55yZuWeYhCXGLCGQAGENeJEldfc8kHDjGAzGhvjm8HuzrVLX56rqpSThlf2vQCd/b53KX+1Bs/QA0mp6AGk1/TYgzq924DIJAVIq9g+PebecAwuD/b2MDPXjOg7W2iqblgRRUrG9s8e/5xeRUmKtZTG7ThBoZqfGAKpgWi61lJQcfz3l7VLuwlkhBELA2uYWH7d3cZRCCFFh11IgSkn8MGB+IUu+WEIpdfGblBJtDMu5db4cHqNUpestAyKEwFGK97lNdvcPiUbcqmuUlJS8MovZNc7yRaT8y/2WAgnCEDBE3MsLGs6jdnR8wnJugzDUFyl2abG7jsP2zh4L71cplrwK8kaljaEj0cbruVm6k51orQEwxhBxXQb7MhwcnXB6VgAhEJfeRbC3f8DhcS/9j3sJgrA6ItGIy6fdL/zrv4tNh4Dz9DjNFzjLFxDi++c8h8cn+EFAOtXNxNgI8VgUay6PipAC3w85y5eQ3yJS4aWjFIWSx+qHLbTWTYcACENNOtVFJt2DlJJAh8wvrPDmjz/Z3tkDAYN9GUaHB3CvSDEBaK0p+/7FdxWeSinxywH5Qgmp7gaiLR7j5ewkibYYWhveLa+yf3CEUoql7DoHRye4jmJsZJD+TBopxJX1UuH7jx+EAM/3yRcKqCZHQ2uDchTPZ8ZJdyfRxrD24SPrm9vEYlEcR1EsebxdWuGsUCQejTD5dJRUdxJrbQVMGGpS3Ummxkfxg7Aa5K5krUVKwYvppwz1Zwi1YWfvgMXsOq7z13zjug6Hx19ZzK5R9gOSHQmmxkfpaG+7ALHW4roOz6fHK7Yr125RCsUSc7OTvJydoOwHjUMZy1mxyP8WVwjDEMepdMF1HLY+75FoizMz8YTenhTjT4ZZzm3geT6hDvnHi2ke9/agtbmwu9d1RElJaDTzC1lOz/JVEN8lgNz6R7Y/nxf/cP9jRgf70FozNjLI+MgQxlSm271tGqWUCClYXFpjZ2+fWDRa89ogDFnIrpFItPEo1cXYyBCdne0k29ux1mKMqbS5awA4X7WlFKxvbrO6sVUT4rtcx6FQKPF2KUe+WCIadcmke4jFouifIOCeQKSU7O0fsvB+DeWo6w2+yXUdDg6PWdvYwhhbteOtGKMZjtaSkpJCscj84gp+EFysxDeVsYbOjnYcR9VcT+4UREmJtob5hSwnX88qptqbyPPKjI0MMjSQIQx1zWvvDEQKgZCCpewan3b3iUUjddmX/YDMox5ezkwAVBV31Xi39rSGBCCVZOPjJ3LrH+uGCLWmPRHn1fMpXMepWC+u0p2ASKXYPzhi4f1q3RtPa88nh7nZSbo6Oy6doS4d8zaO1pKSklLJY35xhXI5qBvEDwJmJp4w0Nd7YwhoMoiSEmMt84tZjk5Ocd36i3t0qI+ppyNVK/d1ahqI+Fbcy7l1tj7v1V0Xvh/wKN3N3OwkcH1x/6ymgSgl2dzeIbu2WTeE1oa2thivnk0Ribg3Ku6f1RQQpSQHRye8W87VveABIODlzASpruStIKAJIEpJvLLP/EKWkleuu7jLvs/0+ChDA4+x1hKEIcWSh7X2isbD5WoI5Hsvajm3wf7hMRG3uhdVS165zPBAH9PjoygpyRdLvPnnn7z54z/4QVDRoLtOv6yv5QcBPd1dzD2bRClFySvzbjlHoVBEf9+m1xGShiMShCG+HyDlzUc1xhCPRXn1fIpYNIoxhuXcBrtfDuuKwo9qCEQKQRhqgiCsucX+WcZaXsxMkE51IaVge+cLm9uf64pAlS+3N/0hIkGAFDe7lVf2mXo6wshgH1obpBB83t2nWPQa6tzca414ZZ+h/gwzE2PYOlfu69RYakmB5/kUi961Db0gCEl1dfLq2RRSiLr2UTfypal3u0LGGKJRl1fPJonHY02HgCaAlDyPQqlYM7+NMTyfHudROoXRtU96t1XDII7jXPmAEs7rYmJsmCfDAxhtaF5V/ORHI8ZaG7qTHQz2Zdja2SPZ2U6qK4njKDoTCRKJOB3t7URc59ozd6NqCCTUGqUUr+dmeT03e+V1zZydrlLLPHprVL8NyLWplWiLs/phi9UPW3fqSDwea8i+KiKOkkRc917yuplqudSyFqKue35Aq+O/rAA5PzvHSXUn73y6vEraaNI9XUQjEcxtuyih1iTiMYYHHmOsuff00toQi0R5OjpENOLW1UkRl71l6qjzV4xW1jf5eprHD4K6zhv1ytrzRwap7iTT46Nk0j34QV2P+U4vBfkb6uF12ZbTA0ir6QGk1fTbgPwf2bsDuWUY4wUAAAAASUVORK5CYII=) no-repeat scroll 100% 0;\n    background-color: hsla(0,0%,86%,.6);\n    \n}\n\n @media only screen and (min-width: 800px) {\n\n            .screenscale {\n                transform: scaleY(0.5) scaleX(0.6);\n                max-height:1500px;\n                 transform-origin: top;\n            -webkit-transform-origin: top;\n            }\n         \n        }\n\n\n    @media only screen and (max-width: 799px) and (min-width: 401px) {\n\n        .screenscale {\n            transform: scaleY(1) scaleX(1);\n            transform: scale(0.4);\n            -webkit-transform: scale(0.4);\n            transform-origin: 4%;\n            -webkit-transform-origin: 4%;\n            max-height: 1500px;\n        }\n\n    }\n\n\n    @media only screen and (max-width: 400px) {\n\n             .screenscale {\n                transform: scaleY(1) scaleX(1);\n            transform: scale(0.3);\n            -webkit-transform: scale(0.3);\n            transform-origin: 4%;\n            -webkit-transform-origin: 4%;\n                max-height: 1500px;\n                \n            }\n\n          \n        }\n\n    .pageTextView {\n        -webkit-text-size-adjust: none;\n    }\n\n\n.text{\n  position: absolute;\n  top: 50%;\n  left: 50%;\n  font-size: 50px;\n  color: white;\n  transform: translate(-50%,-50%);\n  -ms-transform: translate(-50%,-50%);\n}\n\n\n\n  .count-row-container-email {\n    max-width: 100% !important;\n    padding-left: 0px !important;\n    padding-right: 0px !important;\n     width:910px;\n    margin: auto;\n  }\n  .count-row-container-email-cover {\n    max-width: 100% !important;\n    padding-left: 0px !important;\n    padding-right: 0px !important;\n   \n  }\n  .count-row .count-col {\n    min-width: 320px !important;\n    max-width: 100% !important;\n    display: block !important;\n  }\n  .count-row {\n    width: calc(100% - 40px) !important;\n  }\n  .count-col {\n    width: 100% !important;\n  }\n  .count-col > div {\n    margin: 0 auto;\n  }\n\n\n\n.divbody {\n  margin: 0;\n  padding: 0;\n}\n\n\n\n\n.ie-container table,\n.mso-container table {\n  table-layout: fixed;\n}\n\n* {\n  line-height: inherit;\n}\n\na[x-apple-data-detectors='true'] {\n  color: inherit !important;\n  text-decoration: none !important;\n}\n\n</style>";

        /// <summary>
        /// Picks one of two wrappers around the same body. Each branch has its own sequence numbers
        /// (0–3 and 4–7), and BuildEmailBody uses 10–63. Because only one branch runs per render,
        /// the diff can still tell the two layouts apart.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Email-generation mode uses a plain wrapper capped at 1000px with no scaling class,
            // so the produced HTML keeps its real size.
            if (generateEmail == true)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "id", "email");
                builder.AddAttribute(2, "class", "pageTextView");
                builder.AddAttribute(3, "style", "max-width: 1000px;");
                BuildEmailBody(builder);
                builder.CloseElement();
            }
            else
            {
                // Preview mode adds the screenscale class and a fixed 860px bordered frame, so the
                // media queries in EmailStyleMarkup can shrink it to the viewport.
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "id", "email");
                builder.AddAttribute(6, "class", "screenscale pageTextView");
                builder.AddAttribute(7, "style", "max-width: 860px; overflow:auto; min-width: 860px;   padding: 20px; margin-top:2px;\n    background: white;border: #837c7c;border-width: 10px;border-style: solid;");
                BuildEmailBody(builder);
                builder.CloseElement();
            }

            // Added after the wrapper closes, so it sits as a sibling of the email div rather than
            // inside it, in both modes.
            builder.AddMarkupContent(8, EmailStyleMarkup);
        }

        /// <summary>
        /// Builds the fixed table skeleton (div, table, tbody, tr, td) and places the child
        /// sections in a set order inside the single cell. Every child gets the same tps object,
        /// and each reference capture stores the instance in the matching field, for use by the
        /// setters below.
        /// </summary>
        private void BuildEmailBody(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(10, EmailHeadMarkup);
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "clean-body u_body divbody");
            builder.AddAttribute(13, "id", "mainDiv");
            builder.AddAttribute(14, "style", "border-collapse: collapse;margin: 0;padding: 0;-webkit-text-size-adjust: 100%;background-color: #ffffff;color: #000000");
            builder.OpenElement(15, "table");
            builder.AddAttribute(16, "style", "border-collapse: collapse;table-layout: fixed;border-spacing: 0;mso-table-lspace: 0pt;mso-table-rspace: 0pt;vertical-align: top;min-width: 320px;Margin: 0 auto;background-color: #FFFFFE;width:100%");
            builder.AddAttribute(17, "cellpadding", "0");
            builder.AddAttribute(18, "cellspacing", "0");
            builder.OpenElement(19, "tbody");
            builder.OpenElement(20, "tr");
            builder.AddAttribute(21, "style", "vertical-align: top; ");
            builder.OpenElement(22, "td");
            builder.AddAttribute(23, "style", "word-break: break-word;border-collapse: collapse !important;vertical-align: top;padding: 0px;");

            // The titText and titleText strings are fixed keys handed to the child. The header and
            // company sections both receive "Introduction" as their titleText.
            builder.OpenComponent<HeaderPage>(24);
            builder.AddAttribute(25, "tps", tps);
            builder.AddAttribute(26, "titText", "headerText1");
            builder.AddAttribute(27, "titleTextCol", "headerTextTitle1");
            builder.AddAttribute(28, "titleText", "Introduction");
            builder.AddComponentReferenceCapture(29, value => headerPage1 = (HeaderPage)value);
            builder.CloseComponent();

            builder.OpenComponent<CompanyHeader>(30);
            builder.AddAttribute(31, "tps", tps);
            builder.AddAttribute(32, "titText", "companyText1");
            builder.AddAttribute(33, "titleTextCol", "companyTextTitle2");
            builder.AddAttribute(34, "titleText", "Introduction");
            builder.AddComponentReferenceCapture(35, value => companyPage1 = (CompanyHeader)value);
            builder.CloseComponent();

            builder.OpenComponent<EmailLetterPage>(36);
            builder.AddAttribute(37, "tps", tps);
            builder.AddAttribute(38, "titleTextCol", "letterEmailTextTitle1");
            builder.AddAttribute(39, "titleTextCol2", "letterEmailTextTitle2");
            builder.AddComponentReferenceCapture(40, value => letterPage = (EmailLetterPage)value);
            builder.CloseComponent();

            builder.OpenComponent<EmailPageBreakPage>(41);
            builder.AddAttribute(42, "tps", tps);
            builder.AddComponentReferenceCapture(43, value => pageBreakPage6 = (EmailPageBreakPage)value);
            builder.CloseComponent();

            // The only child that also receives the two mode flags, so it can tell email
            // generation apart from the designer preview.
            builder.OpenComponent<Email.ItemsTable.EmailSummaryTablePage>(44);
            builder.AddAttribute(45, "generateEmail", generateEmail);
            builder.AddAttribute(46, "inEmailDesign", inEmailDesign);
            builder.AddAttribute(47, "tps", tps);
            builder.AddAttribute(48, "titleTextCol", "itemsTableEmailCol3");
            builder.AddComponentReferenceCapture(49, value => SummaryTablePage = (Email.ItemsTable.EmailSummaryTablePage)value);
            builder.CloseComponent();

            builder.OpenComponent<EmailItemSummaryTotals>(50);
            builder.AddAttribute(51, "tps", tps);
            builder.AddAttribute(52, "titleTextCol", "sumTotalsEmailCol1");
            builder.AddComponentReferenceCapture(53, value => ItemSummaryTotals = (EmailItemSummaryTotals)value);
            builder.CloseComponent();

            builder.OpenComponent<EmailFooterContactPage>(54);
            builder.AddAttribute(55, "tps", tps);
            builder.AddAttribute(56, "titleTextCol", "titleTextEmailFooter1");
            builder.AddAttribute(57, "titText", "textFooterEmailContact1");
            builder.AddComponentReferenceCapture(58, value => FooterContactPage = (EmailFooterContactPage)value);
            builder.CloseComponent();

            builder.OpenComponent<EmailPoweredByPrisaTo>(59);
            builder.AddAttribute(60, "tps", tps);
            builder.AddAttribute(61, "titleTextCol", "titleTextEmailPower1");
            builder.AddAttribute(62, "titText", "textPoweredFooterEmailContact1");
            builder.AddComponentReferenceCapture(63, value => PoweredByPrisaTo = (EmailPoweredByPrisaTo)value);
            builder.CloseComponent();

            // Closes, in order, the td, tr, tbody, table and mainDiv opened above; the count has
            // to match the OpenElement calls.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Child references are set only once a render has finished, so the ready signal is raised
        /// here on the first render and not during initialisation.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                // Throws a NullReferenceException if the parent did not supply loadedComplete.
                loadedComplete.Invoke(true);

            }


        }


        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Parameterless wrappers that forward true to the matching callback parameter, so markup
        /// or JavaScript can trigger a section switch. Being async void, any exception from the
        /// callback is not returned to the caller.
        /// </summary>
        public async void setNone()
        {
            setNoneCB.Invoke(true);
        }


        public async void setCover()
        {
            setCoverCB.Invoke(true);
        }

        public async void setIntroduction()
        {
            setIntroductionCB.Invoke(true);
        }

        public async void setQuoteItems()
        {
            setQuoteItemsCB.Invoke(true);
        }

        public async void setAllowance()
        {
            setAllowanceCB.Invoke(true);
        }

        public async void setSummary()
        {
            setSummaryCB.Invoke(true);
        }

        public async void setTerms()
        {
            setTermsCB.Invoke(true);
        }

        public async void setBack()
        {
            setBackCB.Invoke(true);
        }

        /// <summary>
        /// Sets every hover flag to false; this only changes fields and does not call
        /// StateHasChanged.
        /// </summary>
        public async Task notcancelGrey()
        {
            mouseOverCover = false;
            mouseOverLetter = false;

            mouseOverQuoteItems = false;
            mouseOverAllowances = false;
            mouseOverSummary = false;
            mouseOverTandC = false;
            mouseOverFooter = false;
        }

        /// <summary>
        /// Restores every hover flag to its default of true, again without re-rendering.
        /// </summary>
        public async Task cancelGrey()
        {
            mouseOverCover = true;
            mouseOverLetter = true;

            mouseOverQuoteItems = true;
            mouseOverAllowances = true;
            mouseOverSummary = true;
            mouseOverTandC = true;
            mouseOverFooter = true;

        }

        /// <summary>
        /// The args value is ignored; the method only asks for a re-render.
        /// </summary>
        public async Task setEmailMode(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Any JavaScript failure, including a runtime with no JS available, is caught and
        /// discarded, so this always returns true.
        /// </summary>
        public async Task<bool> setScrollTop()
        {
            try
            {

                JS = new TemplateJsInterop(JsRuntime);
                await JS.scrollTop();
            }
            catch (Exception)
            {

            }
            return true;
        }



        /// <summary>
        /// Asks each captured child to reapply its colour scheme, skipping any that are still null.
        /// The summary table refreshes its sub-rows as a second step. One StateHasChanged at the
        /// end re-renders the whole email after all children have updated.
        /// </summary>
        public async Task<bool> setColorSchemes()
        {

            JS = new TemplateJsInterop(JsRuntime);
            if (headerPage1 != null)
            {
                await headerPage1.setColorScheme();
            }

            if (companyPage1 != null)
            {
                await companyPage1.setColorScheme();
            }

            if (letterPage != null)
            {
                await letterPage.setColorScheme();
            }

            if (SummaryTablePage != null)
            {
                await SummaryTablePage.setColorScheme();
                await SummaryTablePage.setColorSchemeSubs();
            }
            if (ItemSummaryTotals != null)
            {
                await ItemSummaryTotals.setColorScheme();

            }

            if (FooterContactPage != null)
            {
                await FooterContactPage.setColorScheme();
            }

            if (LogoPrisaTo != null)
            {
                await LogoPrisaTo.setColorScheme();
            }

            if (PoweredByPrisaTo != null)
            {
                await PoweredByPrisaTo.setColorScheme();
            }




            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Returns true straight away without touching JavaScript; setScrollTop is the method that
        /// actually calls scrollTop.
        /// </summary>
        public async Task<bool> scrollTop()
        {
            return true;
        }


        /// <summary>
        /// Only the letter section has descriptions; the template id is passed through unchanged
        /// and the component re-renders even when letterPage is null.
        /// </summary>
        public async Task<bool> changeDesc(long tempID)
        {
            if (letterPage != null)
            {
                await letterPage.changeDesc(tempID);
            }
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Same as changeDesc, but routed to the letter page's second description.
        /// </summary>
        public async Task<bool> changeDesc2(long tempID)
        {
            if (letterPage != null)
            {
                await letterPage.changeDesc2(tempID);
            }
            StateHasChanged();
            return true;
        }


        /// <summary>
        /// The header is told first and tps.templateID is written afterwards, so during its own
        /// setTemplateID call the header still sees the old id in tps.
        /// </summary>
        public async Task<bool> setTemplateID(long tempID)
        {
            if (headerPage1 != null)
            {
                await headerPage1.setTemplateID(tempID);
            }
            tps.templateID = tempID;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Unlike setTemplateID, this writes tps first, so the company header already sees the new
        /// name in tps when it is told.
        /// </summary>
        public async Task<bool> setCompanyName(string cn)
        {
            tps.companyName = cn;
            if (companyPage1 != null)
            {
                await companyPage1.setCompanyName(cn);
            }
            StateHasChanged();
            return true;

        }



        /// <summary>
        /// Loads one order category's lines into cats, then derives each line's percentage markup
        /// from price and cost. When oo is null the fetch is skipped, but the markup pass still
        /// runs over whatever lines cats already holds. countCats is the 1-based position of the
        /// category and is sent with the search.
        /// </summary>
        public async Task<bool> setQuoteItems(long OrderCatID, Orders_Items_Cats cats, MiniOrder oo, int countCats)
        {

            // Scale factor that turns the markup ratio into a percentage.
            int dpt = 100;
            if (oo != null)
            {

                // Fetches at most 500 lines for this category; an empty SearchText applies no text
                // filter.
                searchOrderItems args = new searchOrderItems()
                {
                    ParentID = oo.OrderID,
                    MaxResults = 500,
                    SearchText = "",
                    OrderCatID = OrderCatID,
                    countCats = countCats
                };
                await httpService.setToken();

                CancellationToken ct = default(System.Threading.CancellationToken);
                // These settings recur before every request in this class. Preserve writes and
                // reads $id/$ref metadata, so a body sent with reference metadata can be read
                // back. MaxDepth 128 allows twice the serializer's default nesting. Because these
                // options replace the HTTP JSON defaults, property names go out as declared in C#,
                // and case-sensitive matching means response names must match exactly.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var response = await _httpClient.PostAsJsonAsync("/SearchOrderPartsAndChargesMini", args, options, ct);

                var x = await response.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options);



                // Replaces any lines the category already had. A null response body makes the
                // ObservableCollection constructor throw.
                cats.QuoteItemsGridData = new System.Collections.ObjectModel.ObservableCollection<QuickEstimateItemSelection>(x);
                // Only properties of each element are assigned inside this loop and the collection
                // itself is not changed, so iterating it directly is allowed.
                foreach (var bun in cats.QuoteItemsGridData)
                {
                    // Each bundle parent needs one extra request for its child lines, keyed by its
                    // bundle group, so a category with k bundle parents costs k+1 requests.
                    if (bun.BundleParent == true)
                    {
                        searchOrderBundleItems args2 = new searchOrderBundleItems()
                        {
                            ParentID = oo.OrderID,
                            MaxResults = 500,
                            SearchText = "",
                            OrderCatID = OrderCatID,

                            bundleGroup = bun.BundleGroup
                        };

                        await httpService.setToken();

                        CancellationToken ct2 = default(System.Threading.CancellationToken);
                        var options2 = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };

                        var response2 = await _httpClient.PostAsJsonAsync("/SearchOrderPartsAndChargesBundleMini", args2, options2, ct2);

                        var x2 = await response2.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options2);
                        bun.Child = new System.Collections.ObjectModel.ObservableCollection<QuickEstimateItemSelection>(x2);
                    }
                }
            }


            // ToList takes a snapshot so the markup pass iterates a fixed list. Lines with a null
            // price keep whatever Discount they already had.
            if (cats.QuoteItemsGridData != null)
            {
                foreach (var qs in cats.QuoteItemsGridData.ToList())
                {
                    if (qs.Price != null)
                    {

                        qs.OriginalPrice = qs.OriginalPrice; 
                        // Markup on cost, as a percentage: price 120 and cost 100 give
                        // (120-100)/100*100 = 20, and price 80 with cost 100 gives -20.
                        if (qs.Cost != 0)
                        {

                            qs.Discount = (qs.Price - qs.Cost) / qs.Cost * dpt;
                        }
                        else
                        {
                            // With zero cost there is no ratio, so the price itself is scaled by
                            // 100: price 50 gives (50-0)*100 = 5000. discas reverses this, turning
                            // 5000 back into a price of 50.
                            qs.Discount = (qs.Price - qs.Cost) * dpt;
                    }}
                }
            }

            return true;
        }

        /// <summary>
        /// Invoice version of setQuoteItems. It uses the invoice search endpoints, and the bundle
        /// request also carries countCats, then it runs the same markup pass. The loaded lines go
        /// into the same QuoteItemsGridData property, so the line-total and tax helpers serve both
        /// orders and invoices.
        /// </summary>
        public async Task<bool> setInvoiceItems(long InvoiceCatID, Invoices_Items_Cats cats, MiniInvoice oo, int countCats)
        {
            int dpt = 100;
            if (oo != null)
            {
                searchInvoiceItems args = new searchInvoiceItems()
                {
                    ParentID = oo.InvoiceID,
                    MaxResults = 500,
                    SearchText = "",
                    InvoiceCatID = InvoiceCatID,
                    countCats = countCats
                };
                await httpService.setToken();

                CancellationToken ct = default(System.Threading.CancellationToken);
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var response = await _httpClient.PostAsJsonAsync("/SearchInvoicePartsAndChargesMini", args, options, ct);


                var x = await response.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options);

                cats.QuoteItemsGridData = new System.Collections.ObjectModel.ObservableCollection<QuickEstimateItemSelection>(x);
                foreach (var bun in cats.QuoteItemsGridData)
                {
                    if (bun.BundleParent == true)
                    {
                        searchInvoiceBundleItems args2 = new searchInvoiceBundleItems()
                        {
                            ParentID = oo.InvoiceID,
                            MaxResults = 500,
                            SearchText = "",
                            bundleGroup = bun.BundleGroup,
                            InvoiceCatID = InvoiceCatID,
                            countCats = countCats
                        };

                        await httpService.setToken();

                        CancellationToken ct2 = default(System.Threading.CancellationToken);
                        var options2 = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };

                        var response2 = await _httpClient.PostAsJsonAsync("/SearchInvoicePartsAndChargesBundleMini", args2, options2, ct2);

                        var x2 = await response2.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options2);
                        bun.Child = new System.Collections.ObjectModel.ObservableCollection<QuickEstimateItemSelection>(x2);

                    }
                }

            }



            // Same derivation as for orders: price 120 and cost 100 give 20, and zero cost with
            // price 50 gives 5000.
            if (cats.QuoteItemsGridData != null)
            {
                foreach (var qs in cats.QuoteItemsGridData.ToList())
                {
                    if (qs.Price != null)
                    {

                        qs.OriginalPrice = qs.OriginalPrice;
                        if (qs.Cost != 0)
                        {

                            qs.Discount = (qs.Price - qs.Cost) / qs.Cost * dpt;
                        }
                        else
                        {
                            qs.Discount = (qs.Price - qs.Cost) * dpt;
                        }
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Loads every category of the order, fills each one's lines in sequence, and flags what
        /// each category contains. The finished list then replaces _ordercats, which setOrder
        /// passes to totals and the summary table. When oo is null nothing is fetched and
        /// _ordercats is left as it was.
        /// </summary>
        public async Task<bool> setOrderCategories(MiniOrder oo)
        {

            if (oo != null)
            {
                searchordcats args = new searchordcats()
                {
                    ParentID = oo.OrderID,
                    MaxResults = 500,
                    SearchText = ""
                };
                await httpService.setToken();

                CancellationToken ct = default(System.Threading.CancellationToken);
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var response = await _httpClient.PostAsJsonAsync("/SearchOrderPartsCats", args, options, ct);


                var buns = await response.Content.ReadFromJsonAsync<List<Orders_Items_Cats>>(options);

                // Counts from 1, so the first category is sent as 1, the second as 2, and so on.
                int countCats = 0;

                foreach (var cat in buns.ToList())
                {
                    countCats += 1;
                    // Awaited one at a time, so categories load in server order and each one's
                    // lines are in place before its flags are read below.
                    await setQuoteItems(cat.OrderCatID, cat, oo, countCats);
                    // cathasJobs is true if any line has a QuoteItemID, and cathasQR is true if
                    // any line is marked as a quote request; a category with no lines gets false
                    // for both.
                    cat.cathasJobs = (cat.QuoteItemsGridData.Any(x => x.QuoteItemID != null));
                    cat.cathasQR = (cat.QuoteItemsGridData.Any(x => x.IsQuoteRequest == true));
                }


                // The list is copied and then replaces _ordercats in one step, so earlier
                // categories do not linger.
                _ordercats = new List<Orders_Items_Cats>(buns);

                // ItemIndex is 0-based, unlike countCats: three categories get indices 0, 1 and 2.
                int i = 0;
                foreach (var cn in _ordercats)
                {
                    cn.ItemIndex = i;
                    i++;
                }

            }

            return true;
        }

        /// <summary>
        /// Invoice counterpart of setOrderCategories. It fills _invoicecats through setInvoiceItems
        /// and sets the same cathasJobs and cathasQR flags and 0-based ItemIndex.
        /// </summary>
        public async Task<bool> setInvoiceCategories(MiniInvoice oo)
        {

            if (oo != null)
            {
                searchinvcats args = new searchinvcats()
                {
                    ParentID = oo.InvoiceID,
                    MaxResults = 500,
                    SearchText = ""
                };
                await httpService.setToken();

                CancellationToken ct = default(System.Threading.CancellationToken);
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var response = await _httpClient.PostAsJsonAsync("/SearchInvoicePartsCats", args, options, ct);


                var buns = await response.Content.ReadFromJsonAsync<List<Invoices_Items_Cats>>(options);

                int countCats = 0;

                foreach (var cat in buns.ToList())
                {
                    countCats += 1;
                    await setInvoiceItems(cat.InvoiceCatID, cat, oo, countCats);
                    cat.cathasJobs = (cat.QuoteItemsGridData.Any(x => x.QuoteItemID != null));
                    cat.cathasQR = (cat.QuoteItemsGridData.Any(x => x.IsQuoteRequest == true));
                }


                _invoicecats = new List<Invoices_Items_Cats>(buns);

                int i = 0;
                foreach (var cn in _invoicecats)
                {
                    cn.ItemIndex = i;
                    i++;
                }

            }

            return true;
        }


        /// <summary>
        /// Category lists shared between the loaders, the totals services and the child sections.
        /// Both dispose methods clear them.
        /// </summary>
        public List<Invoices_Items_Cats> _invoicecats { get; set; } = new();
        public List<Orders_Items_Cats> _ordercats { get; set; } = new();
          
        /// <summary>
        /// Set by setOrder or setInvoice from the totals service's result.
        /// </summary>
        public string fixedTypeText = "";
        
        /// <summary>
        /// Recomputes line totals for every line of a category, but only when isex is true;
        /// otherwise only calcstatus is reset. Lines with positive quantity and a non-zero,
        /// non-null price get Quantity*Price and Quantity*Cost. Any non-zero Discount then rebuilds
        /// the price from cost and recomputes both totals.
        /// </summary>
        public async Task<bool> calLineT(Orders_Items_Cats cat, bool isex, Orders oo)
        {
            if (isex)
            {

                foreach (var qs in cat.QuoteItemsGridData.ToList())
                {
                    // Lines that fail this test get totalPrice set to 0, while their totalCost is
                    // left as it was.
                    if (qs.Quantity > 0 && qs.Price != 0 && qs.Price != null)
                    {
                        await quanass(qs, oo);
                        if (qs.Discount != null)
                        {
                            if (qs.Discount != 0)
                            {
                                await discas(qs, oo);
                            }
                        }
                    }
                    else
                    {
                        qs.totalPrice = 0;
                    }


                }

            }
            calcstatus = false;
            return true;

        }
        /// <summary>
        /// Same pass as the overload above, for the MiniOrder used by setOrder. The order argument
        /// is only passed through to quanass and discas.
        /// </summary>
        public async Task<bool> calLineT(Orders_Items_Cats cat, bool isex, MiniOrder oo)
        {
            if (isex)
            {

                foreach (var qs in cat.QuoteItemsGridData.ToList())
                {
                    if (qs.Quantity > 0 && qs.Price != 0 && qs.Price != null)
                    {
                        await quanass(qs, oo);
                        if (qs.Discount != null)
                        {
                            if (qs.Discount != 0)
                            {
                                await discas(qs, oo);
                            }
                        }
                    }
                    else
                    {
                        qs.totalPrice = 0;
                    }

                }

            }
            calcstatus = false;
            return true;

        }
        /// <summary>
        /// Plain extension of the line. Quantity 3 at price 10 and cost 6 gives totalPrice 30 and
        /// totalCost 18. The order argument is not read.
        /// </summary>
        public async Task<bool> quanass(QuickEstimateItemSelection s, Orders oo)
        {
            s.totalPrice = s.Quantity * s.Price;
            s.totalCost = s.Quantity * s.Cost;


            return true;

        }

        public async Task<bool> quanass(QuickEstimateItemSelection s, MiniOrder oo)
        {
            s.totalPrice = s.Quantity * s.Price;
            s.totalCost = s.Quantity * s.Cost;


            return true;

        }


        /// <summary>
        /// Rebuilds price from cost and a percentage markup with no zero-cost case: cost 100 and
        /// Discount 20 give 100*0.2+100 = 120. If Cost or Discount is null, lifted arithmetic makes
        /// Price null.
        /// </summary>
        public async void discasmin(QuickEstimateItemSelection s)
        {
            if (s.Discount != null)
            {

                s.Price = (s.Cost * (s.Discount / 100)) + s.Cost;
            }

        }


        /// <summary>
        /// Rebuilds the line price from its percentage markup and then recomputes both totals, so
        /// it has to run after quanass. The order argument is not read. A null Discount leaves the
        /// line untouched.
        /// </summary>
        public async Task<bool> discas(QuickEstimateItemSelection s, Orders oo)
        {
            if (s.Discount != null)
            {

                if (s.Cost == 0)
                {

                    // Zero cost means Discount holds price*100 (see setQuoteItems), so dividing by
                    // 100 gives the price back: Discount 5000 gives a price of 50.
                    s.Price = (1 * (Convert.ToDecimal(s.Discount) / 100)) + 0;
                }
                else
                {

                    // Cost 100 and Discount 20 give dis = 100*0.2 = 20 and a price of 120, which
                    // reverses the markup that setQuoteItems derived.
                    var dis = Convert.ToDecimal(s.Cost) * Convert.ToDecimal(s.Discount / 100);
                    s.Price = dis + s.Cost;
                }
                // Totals are recomputed because the price may have changed: quantity 3 at the
                // rebuilt price of 120 gives 360.
                s.totalPrice = s.Quantity * s.Price;
                s.totalCost = s.Quantity * s.Cost;

            }

            return true;

        }


        public async Task<bool> discas(QuickEstimateItemSelection s, MiniOrder oo)
        {
            if (s.Discount != null)
            {

                if (s.Cost == 0)
                {

                    s.Price = (1 * (Convert.ToDecimal(s.Discount) / 100)) + 0;
                }
                else
                {

                    var dis = Convert.ToDecimal(s.Cost) * Convert.ToDecimal(s.Discount / 100);
                    s.Price = dis + s.Cost;
                }
                s.totalPrice = s.Quantity * s.Price;
                s.totalCost = s.Quantity * s.Cost;

            }

            return true;

        }

        /// <summary>
        /// Invoice version of calLineT with the same rules, delegating to quanassInvoice and
        /// discasInvoice.
        /// </summary>
        public async Task<bool> calLineTInvoice(Invoices_Items_Cats cat, bool isex, Sales_Invoices oo)
        {
            if (isex)
            {

                foreach (var qs in cat.QuoteItemsGridData.ToList())
                {
                    if (qs.Quantity > 0 && qs.Price != 0 && qs.Price != null)
                    {
                        await quanassInvoice(qs, oo);
                        if (qs.Discount != null)
                        {
                            if (qs.Discount != 0)
                            {
                                await discasInvoice(qs, oo);
                            }
                        }
                    }
                    else
                    {
                        qs.totalPrice = 0;
                    }


                }
            }
            calcstatus = false;
            return true;

        }
        public async Task<bool> calLineTInvoice(Invoices_Items_Cats cat, bool isex, MiniInvoice oo)
        {
            if (isex)
            {

                foreach (var qs in cat.QuoteItemsGridData.ToList())
                {
                    if (qs.Quantity > 0 && qs.Price != 0 && qs.Price != null)
                    {
                        await quanassInvoice(qs, oo);
                        if (qs.Discount != null)
                        {
                            if (qs.Discount != 0)
                            {
                                await discasInvoice(qs, oo);
                            }
                        }
                    }
                    else
                    {
                        qs.totalPrice = 0;
                    }


                }
            }
            calcstatus = false;
            return true;

        }
        /// <summary>
        /// Same arithmetic as quanass: quantity 2 at price 15 gives 30. The invoice argument is not
        /// read.
        /// </summary>
        public async Task<bool> quanassInvoice(QuickEstimateItemSelection s, Sales_Invoices oo)
        {
            s.totalPrice = s.Quantity * s.Price;
            s.totalCost = s.Quantity * s.Cost;


            return true;

        }

        public async Task<bool> quanassInvoice(QuickEstimateItemSelection s, MiniInvoice oo)
        {
            s.totalPrice = s.Quantity * s.Price;
            s.totalCost = s.Quantity * s.Cost;


            return true;

        }


        /// <summary>
        /// Invoice twin of discasmin. Cost 50 and Discount 10 give 55, with no special case for
        /// zero cost.
        /// </summary>
        public async void discasminInvoice(QuickEstimateItemSelection s)
        {
            if (s.Discount != null)
            {

                s.Price = (s.Cost * (s.Discount / 100)) + s.Cost;
            }

        }


        /// <summary>
        /// Same rebuild as discas: cost 100 and Discount 20 give 120, zero cost with Discount 5000
        /// gives 50, and both totals are then recomputed.
        /// </summary>
        public async Task<bool> discasInvoice(QuickEstimateItemSelection s, Sales_Invoices oo)
        {
            if (s.Discount != null)
            {

                if (s.Cost == 0)
                {

                    s.Price = (1 * (Convert.ToDecimal(s.Discount) / 100)) + 0;
                }
                else
                {

                    var dis = Convert.ToDecimal(s.Cost) * Convert.ToDecimal(s.Discount / 100);
                    s.Price = dis + s.Cost;
                }
                s.totalPrice = s.Quantity * s.Price;
                s.totalCost = s.Quantity * s.Cost;

            }

            return true;

        }
        public async Task<bool> discasInvoice(QuickEstimateItemSelection s, MiniInvoice oo)
        {
            if (s.Discount != null)
            {

                if (s.Cost == 0)
                {

                    s.Price = (1 * (Convert.ToDecimal(s.Discount) / 100)) + 0;
                }
                else
                {

                    var dis = Convert.ToDecimal(s.Cost) * Convert.ToDecimal(s.Discount / 100);
                    s.Price = dis + s.Cost;
                }
                s.totalPrice = s.Quantity * s.Price;
                s.totalCost = s.Quantity * s.Cost;

            }

            return true;

        }

        /// <summary>
        /// Asks the server for the tax on one invoice line, sent whole as a one-element list. The
        /// reply's fl, bo and intt are returned as a (decimal, bool, int?) tuple.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalsingleInvoice(QuickEstimateItemSelection q, Sales_Invoices oo)
        {
            List<QuickEstimateItemSelection> dd = new List<QuickEstimateItemSelection>();

            dd.Add(q);
            calcJustPartsInvoiceData args = new calcJustPartsInvoiceData()
            {
                invoiceid = oo.InvoiceID,
                q = dd,
            };

            await httpService.setToken();

            CancellationToken ct = default(System.Threading.CancellationToken);
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxInvoice", args, options, ct);

            var ret = await response.Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);

            // Both branches build the same tuple, with bo copied into the middle item. A null
            // reply body throws a NullReferenceException here.
            if (ret.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), true, ret.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), false, ret.intt);
            }
        }

        /// <summary>
        /// Order version of the single-line tax call. It sends only price, quantity, tax code id,
        /// tax code value and the task flag rather than the whole line, and returns the same tuple
        /// shape.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalsingle(QuickEstimateItemSelection q, Orders oo)
        {
            List<calcJustPartsSendData> dd = new List<calcJustPartsSendData>();
            calcJustPartsSendData d = new()
            {
                Price = q.Price,
                Quantity = q.Quantity,
                TaxCodeID = q.TaxCodeID,
                TaxCodeValue = q.TaxCodeValue,
                isTask = q.IsTask
            };
            dd.Add(d);
            calcJustPartsData args = new calcJustPartsData()
            {
                orderid = oo.OrderID,
                q = dd,
            };

            await httpService.setToken();

            CancellationToken ct = default(System.Threading.CancellationToken);
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxOrder", args, options, ct);

            var ret = await response.Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);

            if (ret.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), true, ret.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), false, ret.intt);
            }
        }

       

        /// <summary>
        /// Loads the units of measure into tps._Measures, replacing the previous list. setOrder and
        /// setInvoice call it before building categories.
        /// </summary>
        public async Task setUnits()
        {
            await httpService.setToken();

            CancellationToken ct = default(System.Threading.CancellationToken);
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x = await _httpClient.GetFromJsonAsync<List<MiniUOM>>("/GetUnitsofMeasureMini", options, ct);

            // A null body makes the List constructor throw, so tps._Measures is not touched in
            // that case.
            tps._Measures = new List<MiniUOM>(x);
        }

        public Countries compCountry { get; set; }
        /// <summary>
        /// Main entry point for an order. In order, it stores the order in tps, loads the company
        /// country, the isSub flag, the units and the categories, computes grand totals, runs the
        /// line-total pass, and hands the order to each child. It then tells JavaScript loading is
        /// finished. Every await runs in sequence, so the children only see fully computed
        /// categories.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {

            // Stored first so that any re-render during the awaits below already has the order.
            tps.order = oo;

            await httpService.setToken();

            CancellationToken ct = default(System.Threading.CancellationToken);
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options, ct);

            tps.compCountry = x;

            await httpService.setToken();

            CancellationToken ct2 = default(System.Threading.CancellationToken);
            var options2 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x2 = await _httpClient.GetFromJsonAsync<bool>("/GetisSub", options2, ct2);

            tps.isSub = x2;

            await setUnits();

            // Must run before calctotalsMini, which reads _ordercats.
            await setOrderCategories(oo);

            // The totals service returns strings that are copied into tps unchanged, unlike
            // setInvoice, which formats its own.
            var ret = await _calcTotals.calctotalsMini(oo, _ordercats, false);

            fixedTypeText = ret.fixedTypeText;
            tps.SellingTotal = ret.SellingTotal;
            tps.SellingTotalNoTax = ret.SellingTotalNoTax;
            tps.CostTotal = ret.CostTotal;
            tps.TaxTotal = ret.TaxTotal;
            tps.VarianceTotal = ret.VarianceTotal;
            // Re-renders with grand totals before the slower per-line pass and child updates, so
            // totals show early.
            StateHasChanged();

            // Runs after the categories load because it depends on the Discount values derived
            // there.
            foreach (var cat in _ordercats)
            {
                await calLineT(cat, true, oo);
            }

            if (headerPage1 != null)
            {
                await headerPage1.setOrder(oo);
            }
            if (companyPage1 != null)
            {
                await companyPage1.setOrder(oo);
            }
            if (letterPage != null)
            {
                await letterPage.setOrder(oo);
            }

            if (FooterContactPage != null)
            {
                await FooterContactPage.setOrder(oo);
            }




            
            if (SummaryTablePage != null)
            {
                // ToList hands the summary table a new list of the same category objects, so
                // swapping _ordercats later does not change the table's list.
                await SummaryTablePage.setOrder(oo, _ordercats.ToList());
            }
            if (ItemSummaryTotals != null)
            {
                await ItemSummaryTotals.setOrder(oo);
            }
            

            // The "email" argument matches the id given to the wrapper div in BuildRenderTree.
            // This pairs with loadingDesigner in setPageGenData.
            JS = new TemplateJsInterop(JsRuntime);
            await JS.loadingDesignerFinish("email");
            StateHasChanged();



            return true;
        }



        /// <summary>
        /// Invoice counterpart of setOrder, with the same load order. It also adds change-order
        /// totals on top of the invoice totals and formats every total itself as currency in the
        /// current culture.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo)
        {

            tps.invoice = oo;
            await httpService.setToken();

            CancellationToken ct = default(System.Threading.CancellationToken);
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options, ct);

            tps.compCountry = x;

            await httpService.setToken();

            CancellationToken ct2 = default(System.Threading.CancellationToken);
            var options2 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x2 = await _httpClient.GetFromJsonAsync<bool>("/GetisSub", options2, ct2);

            tps.isSub = x2;
            await setUnits();
            await setInvoiceCategories(oo);

            var ret = await _calcTotalsInvoice.calctotals(oo, _invoicecats, false);

            // Change orders are fetched before any totals are written to tps, so the original
            // figures below can be taken from ret before it is changed.
            var ret2 = await getChangeOrderTotals(oo);
            // Original invoice net and tax are captured before the change orders are added:
            // SellingTotalf 110 and TaxTotalf 10 give 100 and 10, shown as "$100.00" and "$10.00"
            // in an en-US culture.
            tps.SellingTotalOriginalInvoice = (ret.SellingTotalf - ret.TaxTotalf).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            tps.SellingTotalOriginalInvoiceTax = (ret.TaxTotalf).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            // Adds change-order totals to the invoice figures: 110 plus a change-order gross of 55
            // gives 165, and tax 10 plus 5 gives 15.
            ret.SellingTotalf = ret.SellingTotalf + ret2.SellingTotalf;
            ret.Profitf = ret.Profitf + ret2.Profitf;
            ret.CostTotalf = ret.CostTotalf + ret2.CostTotalf;
            ret.TaxTotalf = ret.TaxTotalf + ret2.TaxTotalf;

            fixedTypeText = ret.fixedTypeText;
            tps.SellingTotal = ret.SellingTotalf.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            tps.CostTotal = ret.CostTotalf.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            tps.TaxTotal = ret.TaxTotalf.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            tps.VarianceTotal = ret.VarianceTotal;

            // Net of tax after change orders are included, so the example gives 165-15 = 150,
            // shown as "$150.00".
            tps.SellingTotalNoTax = (ret.SellingTotalf - ret.TaxTotalf).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            StateHasChanged();

            // Per-line pass after the categories load, using the markups derived in
            // setInvoiceItems.
            foreach (var cat in _invoicecats)
            {
                await calLineTInvoice(cat, true, oo);
            }

            if (headerPage1 != null)
            {
                await headerPage1.setInvoice(oo);
            }
            if (companyPage1 != null)
            {
                await companyPage1.setInvoice(oo);
            }
            if (letterPage != null)
            {
                await letterPage.setInvoice(oo);
            }

            if (FooterContactPage != null)
            {
                await FooterContactPage.setInvoice(oo);
            }



            if (SummaryTablePage != null)
            {
                await SummaryTablePage.setInvoice(oo, _invoicecats.ToList());
            }
            if (ItemSummaryTotals != null)
            {
                await ItemSummaryTotals.setInvoice(oo);
            }
          
            JS = new TemplateJsInterop(JsRuntime);
            await JS.loadingDesignerFinish("email");
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Sums the net, VAT and gross of every change order on the invoice, up to 1000, and
        /// returns them as a miniCalcRetData. Only the cost, selling, tax and profit fields are
        /// set.
        /// </summary>
        public async Task<miniCalcRetData> getChangeOrderTotals(MiniInvoice oo)
        {

            salesInvoiceGetData args = new salesInvoiceGetData()
            {
                searchText = "",
                searchMode = 1,
                MaxResults = 1000,
                from = null,
                to = null,
                showTotals = false,
                regions = null,
                parentCustomerID = null,
                pageNumber = null,
                invoiceID = oo.InvoiceID
            };

            await httpService.setToken();

            CancellationToken ct = default(System.Threading.CancellationToken);
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await _httpClient.PostAsJsonAsync("/GetChangeOrdersForInvoice", args, options, ct);
            
            var x = await response.Content.ReadFromJsonAsync<salesChangeOrdersGetDataRet>(options);

            decimal subTotal = 0;
            decimal vatTotal = 0;
            decimal grosstotal = 0;

            // A null reply or a null changeorder list throws here; an empty list leaves all three
            // sums at 0.
            foreach (var cord in x.changeorder)
            {
                subTotal = subTotal + cord.Net;
                vatTotal = vatTotal + cord.VAT;
                grosstotal = grosstotal + cord.Gross;
            }

            // Profit is gross minus net: gross 120 and net 100 give 20.
            var prof = grosstotal - subTotal;


            // Each sum is rounded to 2 places with banker's rounding (2.345 becomes 2.34, 2.355
            // becomes 2.36) and then converted to float. Cost takes the net sum and selling takes
            // the gross sum.
            miniCalcRetData ret = new miniCalcRetData()
            {
                CostTotalf = Convert.ToSingle(Math.Round(subTotal, 2)),
                SellingTotalf = Convert.ToSingle(Math.Round(grosstotal, 2)),
                TaxTotalf = Convert.ToSingle(Math.Round(vatTotal, 2)),
                Profitf = Convert.ToSingle(Math.Round(prof, 2))
            };

            return ret;

        }

        /// <summary>
        /// Stores the job in tps and forwards it to each child that has a job setter. The company
        /// header is included, and the page-break child is not.
        /// </summary>
        public async Task<bool> setJob(Activities_Items job)
        {
            tps.job = job;
            if (headerPage1 != null)
            {
                await headerPage1.setJob(job);
            }
            if (companyPage1 != null)
            {
                await companyPage1.setJob(job);
            }
            if (letterPage != null)
            {
                await letterPage.setJob(job);
            }

            if (FooterContactPage != null)
            {
                await FooterContactPage.setJob(job);
            }

            if (SummaryTablePage != null)
            {
                await SummaryTablePage.setJob(job);
            }

            if (ItemSummaryTotals != null)
            {
                await ItemSummaryTotals.setJob(job);
            }
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// The value is stored as the page's TitleAlign and passed only to the header and company
        /// sections. tps.thePage must already be set, normally by setPageGenData, or this throws a
        /// NullReferenceException.
        /// </summary>
        public async Task<bool> setTitleAlign(int? size)
        {
            tps.thePage.TitleAlign = size;
            if (headerPage1 != null)
            {
                await headerPage1.setAlign(size);
            }
            if (companyPage1 != null)
            {
                await companyPage1.setAlign(size);
            }


            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Style setters change only tps and re-render; the children read the new value from the
        /// tps they were given.
        /// </summary>
        public async Task<bool> setColor(string colorHex)
        {
            tps.colourStyle = colorHex;
            StateHasChanged();
            return true;
        }

        public async Task<bool> setFont(string fontName)
        {
            tps.fontStyle = fontName;
            StateHasChanged();
            return true;
        }

        public async Task<bool> setFontSize(int fontSize)
        {
            tps.fontSize = fontSize;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// First step of a load: shows the JavaScript loading state on the "email" div, ignoring
        /// any JS failure, then stores the page and the invoice flag in tps. It then runs the
        /// single-argument setPageGenData. The loading state is cleared by the
        /// loadingDesignerFinish call at the end of setOrder or setInvoice.
        /// </summary>
        public async Task<bool> setPageGenData(PageGen page, bool isInvoice)
        {
            try
            {
                JS = new TemplateJsInterop(JsRuntime);
                await JS.loadingDesigner("email");
            }
            catch (Exception)
            {

            }


            tps.thePage = page;
            tps.isInvoice = isInvoice;
            // Awaited before StateHasChanged, so the re-render reflects all page data.
            await setPageGenData(page);


            StateHasChanged();
            return true;
        }

        /// <summary>
        /// The refresh methods store a new page and rerun setPageGenData without the loading
        /// indicator and without touching tps.isInvoice.
        /// </summary>
        public async Task<bool> refreshCover(PageGen page)
        {
            tps.thePage = page;
            await setPageGenData(page);

            StateHasChanged();
            return true;
        }
        public async Task<bool> refreshEmailPage(PageGen page)
        {
            tps.thePage = page;
            await setPageGenData(page);
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Also copies the page's letter description into tps.letterDescPr before the common
        /// refresh steps.
        /// </summary>
        public async Task<bool> refreshIntroduction(PageGen page)
        {

            tps.letterDescPr = page.DescriptionLetter;


            tps.thePage = page;
            await setPageGenData(page);

            StateHasChanged();

            return true;
        }

        public async Task<bool> refreshQuoteItems(PageGen page)
        {

            tps.thePage = page;
            await setPageGenData(page);



            StateHasChanged();
            return true;
        }

        public async Task<bool> refreshSummary(PageGen page)
        {

            tps.thePage = page;
            await setPageGenData(page);



            StateHasChanged();
            return true;
        }

        public async Task<bool> refreshTerms(PageGen page)
        {

            tps.thePage = page;
            await setPageGenData(page);


            StateHasChanged();
            return true;
        }
        public async Task<bool> refreshBack(PageGen page)
        {

            tps.thePage = page;
            await setPageGenData(page);


            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Cost total for one line. Quantity 3 at cost 4.5 gives 13.5 through the first branch. A
        /// stocked line at cost 2 and quantity 5 gives 10 through the second. A null cost gives 0.
        /// </summary>
        public async Task<decimal> costtotal(QuickEstimateItemSelection q)
        {
            decimal ret = 0;
            // Non-stock lines with a positive cost are multiplied directly. Every other line goes
            // through costforcalctotal, which reads the same Cost, so only a null cost gives a
            // different result (0).
            if ((q.StockID == null) && (q.Cost > 0))
            {
                return (q.Quantity * (decimal)q.Cost);
            }
            else
            {
                // costforcalctotal is awaited twice, once for the null check and once for the
                // value; both calls return q.Cost.
                if (await costforcalctotal(q) != null)
                {
                    return (q.Quantity * (decimal)(await costforcalctotal(q)));
                }
                else
                {
                    return ret;
                }
            }

        }

        /// <summary>
        /// Returns the line's own Cost as is, null included.
        /// </summary>
        public async Task<decimal?> costforcalctotal(QuickEstimateItemSelection q)
        {
            return q.Cost;
        }

        /// <summary>
        /// Multi-line invoice tax call. It sends the whole list to the same endpoint as
        /// taxtotalsingleInvoice and returns the same tuple shape.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalinvoice(List<QuickEstimateItemSelection> q, Sales_Invoices oo)
        {

            calcJustPartsInvoiceData args = new calcJustPartsInvoiceData()
            {
                invoiceid = oo.InvoiceID,
                q = q,
            };

            await httpService.setToken();

            CancellationToken ct = default(System.Threading.CancellationToken);
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxInvoice", args, options, ct);

            var ret = await response.Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);

            if (ret.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), true, ret.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), false, ret.intt);
            }
        }

        /// <summary>
        /// Multi-line order tax call. Each line is cut down to the five fields the order endpoint
        /// takes, the list is posted in one request, and the reply comes back as the same tuple as
        /// taxtotalsingle.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotal(List<QuickEstimateItemSelection> q, Orders oo)
        {
            List<calcJustPartsSendData> dd = new List<calcJustPartsSendData>();
            foreach (var l in q)
            {
                calcJustPartsSendData d = new()
                {
                    Price = l.Price,
                    Quantity = l.Quantity,
                    TaxCodeID = l.TaxCodeID,
                    TaxCodeValue = l.TaxCodeValue,
                    isTask = l.IsTask
                };
                dd.Add(d);
            }
            calcJustPartsData args = new calcJustPartsData()
            {
                orderid = oo.OrderID,
                q = dd,
            };

            await httpService.setToken();

            CancellationToken ct = default(System.Threading.CancellationToken);
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxOrder", args, options, ct);

            var ret = await response.Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);

            if (ret.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), true, ret.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), false, ret.intt);
            }
        }

        /// <summary>
        /// Asks the server for a job's fixed price. The id is a long, so joining it into the query
        /// string needs no escaping. A JSON null reply comes back as null.
        /// </summary>
        public async Task<float?> fixedtotal(long ActivityItemID)
        {

            await httpService.setToken();

            CancellationToken ct = default(System.Threading.CancellationToken);
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            return await _httpClient.GetFromJsonAsync<float?>("/calculateJobFixedPrice?jobid=" + ActivityItemID, options, ct);

            
        }

        /// <summary>
        /// Releases only the object reference; the category lists and the JS interop are left
        /// alone.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {

                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Clears both category lists, disposes the current JS interop if one exists, then releases
        /// the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _ordercats.Clear();
            _invoicecats.Clear();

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
        /// Synchronous counterpart of DisposeAsync. It clears the lists and releases the object
        /// reference but does not dispose the JS interop.
        /// </summary>
        public async void Dispose()
        {
            _ordercats.Clear();
            _invoicecats.Clear();

            if (ObjectReference != null)
            {

                ObjectReference?.Dispose();
            }

        }

    }

}
