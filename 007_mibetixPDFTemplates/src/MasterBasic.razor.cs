/*
 * Renders a multi-section quote document as a Blazor component, either as an editable designer
 * whose sections can carry a grey overlay or as a paged preview, and loads the order data its
 * child page components show. A host first calls setPageGenData to set the page layout and the
 * quote or invoice mode, then setOrder. setOrder fetches categories, items, units and payment
 * stages over HTTP, works out line and stage figures, and hands the order to each rendered child
 * at once. BuildRenderTree captures a reference to every child it renders into the page fields.
 * The set*, change* and refresh* methods reach the children only through those fields and skip any
 * that are still null. The mouseOver flags are shared by the click handlers and the renderer and
 * decide which sections are covered in content mode.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.PDFTemplates.Basic;
using mibetix.PDFTemplates.Basic.ItemsTable;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using CoverPage = mibetix.PDFQuoteTemplates.Basic.CoverPage;

namespace mibetix.PDFTemplates
{
    /// <summary>
    /// Routable component. The shared tps state and the one-argument setPageGenData overload are
    /// not declared here, so they come from PDFBase. It implements both IDisposable and
    /// IAsyncDisposable.
    /// </summary>
    [Route("/PDFTemplates/MasterBasic")]
    public class MasterBasic : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once, on the first render, so the same reference lasts across re-renders;
        /// Dispose, DisposeAsync and DisposeOld each release it.
        /// </summary>
        private DotNetObjectReference<MasterBasic> ObjectReference;

        /// <summary>
        /// Bare attribute written onto every element this component builds. The markup constants
        /// below carry the same literal typed into their tags, so the two must be changed together
        /// to keep all output marked alike.
        /// </summary>
        private const string CssScope = "b-ix7c3mqu43";

        /// <summary>
        /// Head tags injected inside a div in both render branches. AddMarkupContent passes raw
        /// HTML through unchanged, so the marker attribute is written into each tag by hand here.
        /// </summary>
        private const string HeadMetaMarkup = "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\" b-ix7c3mqu43>\n  <meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\" b-ix7c3mqu43>\n  <meta name=\"x-apple-disable-message-reformatting\" b-ix7c3mqu43>\n <meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" b-ix7c3mqu43>\n  <title b-ix7c3mqu43></title>";

        /// <summary>
        /// Inline style for the body wrapper div; both render branches use it, so the designer and
        /// the preview lay out text the same way.
        /// </summary>
        private const string BodyStyle = "border-collapse: collapse;margin: 0;padding: 0;-webkit-text-size-adjust: 100%;background-color: #ffffff;color: #000000";

        /// <summary>
        /// Style for the full-width outer table; the fixed table layout and zero spacing keep
        /// column widths from following cell content.
        /// </summary>
        private const string TableStyle = "border-collapse: collapse;table-layout: fixed;border-spacing: 0;mso-table-lspace: 0pt;mso-table-rspace: 0pt;vertical-align: top;min-width: 320px;Margin: 0 auto;background-color: #fbfbfb;width:100%";

        /// <summary>
        /// break-word lets long unbroken strings wrap inside the fixed-layout table instead of
        /// widening it past the page.
        /// </summary>
        private const string CellStyle = "word-break: break-word;border-collapse: collapse !important;vertical-align: top;padding: 0px;";

        /// <summary>
        /// Rule placed above each designer section title. html2canvas skips elements marked
        /// data-html2canvas-ignore, so the rule shows in the designer but stays out of a canvas
        /// capture of the page.
        /// </summary>
        private const string DividerMarkup = "<div data-html2canvas-ignore=\"true\" style=\"height:20px\" b-ix7c3mqu43><hr b-ix7c3mqu43></div>";

        /// <summary>
        /// Badge that OpenSection adds when a section's visibility flag is false, so a hidden
        /// section still appears, and can still be clicked, in the designer but is plainly marked.
        /// </summary>
        private const string SectionNotVisibleMarkup = "<span class=\"ml-3 mt-3\" style=\"font-size: xx-large; margin-top: 10px; height: 50px; text-align: right; color: #ffffff; font-weight: 400; position: absolute; background-color: #ff664c; padding: 5px; border-radius: 5px;\" b-ix7c3mqu43>Section not visible</span>";

        /// <summary>
        /// Appended once after either render branch. The screenscale classes shrink the designer
        /// view by viewport width (scale 0.4 between 401px and 799px, 0.3 below), and
        /// screenscalePreview zooms the preview to 70% at 720px and wider. The overlay class covers
        /// its positioned parent with a translucent layer, so every designer section div sets
        /// position: relative to hold the overlay inside it.
        /// </summary>
        private const string StyleMarkup = """
<style type="text/css" b-ix7c3mqu43>
  @media only screen and (min-width: 800px) {

            .screenscale {
                transform: scaleY(0.5) scaleX(0.6);
                max-height:1500px;
            transform-origin: top;
            -webkit-transform-origin: top;
            }

            .screenscaleIOS {
                transform: scaleY(0.5) scaleX(0.6);
                max-height:1500px;
            }

        }

    @media only screen and (max-width: 799px) and (min-width: 401px) {

        .screenscale {
            transform: scaleY(1) scaleX(1);
            transform: scale(0.4);
            -webkit-transform: scale(0.4);
            transform-origin: 4%;
            -webkit-transform-origin: 4%;
            max-height: 1500px;
        }

        .screenscaleIOS {
            transform: scaleY(1) scaleX(1);
            max-height: 450px;
            margin-top: -50px !important;
        }
    }

    @media only screen and (max-width: 401px) {

             .screenscale {
                transform: scaleY(1) scaleX(1);
            transform: scale(0.3);
            -webkit-transform: scale(0.3);
            transform-origin: 4%;
            -webkit-transform-origin: 4%;
                max-height: 1500px;
            }

            .screenscaleIOS {
            transform: scaleY(1) scaleX(1);
            max-height: 450px;
            margin-top: -50px !important;
            }
        }

         @media only screen and (min-width:720px) {

          .screenscalePreview{
                    zoom: 70%;
                       transform-origin: top;
            -webkit-transform-origin: top;
            visibility: inherit !important;
            }
        }

        @media only screen and (max-width: 719px) {

            .screenscalePreview{
                 transform: scaleY(1) scaleX(1);
            transform: scale(0.3);
               -webkit-transform: scale(0.3);
            transform-origin: 0% 0%;
            -webkit-transform-origin: 0% 0%;
            visibility: inherit !important;
            }
        }

       .pageTextView {
        -webkit-text-size-adjust: 30% !important visibility: inherit !important;
    }

.overlay {

 display: block;
    height: 100%;
    width: 100%;
    position: absolute;
    z-index: 1;
    left: 0;
    top: 0;
    background-color: #000;
    background: url(data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAADIAAAA/CAYAAACioZtvAAAACXBIWXMAABYlAAAWJQFJUiTwAAAFF2lUWHRYTUw6Y29tLmFkb2JlLnhtcAAAAAAAPD94cGFja2V0IGJlZ2luPSLvu78iIGlkPSJXNU0wTXBDZWhpSHpyZVN6TlRjemtjOWQiPz4gPHg6eG1wbWV0YSB4bWxuczp4PSJhZG9iZTpuczptZXRhLyIgeDp4bXB0az0iQWRvYmUgWE1QIENvcmUgNi4wLWMwMDYgNzkuZGFiYWNiYiwgMjAyMS8wNC8xNC0wMDozOTo0NCAgICAgICAgIj4gPHJkZjpSREYgeG1sbnM6cmRmPSJodHRwOi8vd3d3LnczLm9yZy8xOTk5LzAyLzIyLXJkZi1zeW50YXgtbnMjIj4gPHJkZjpEZXNjcmlwdGlvbiByZGY6YWJvdXQ9IiIgeG1sbnM6eG1wPSJodHRwOi8vbnMuYWRvYmUuY29tL3hhcC8xLjAvIiB4bWxuczpkYz0iaHR0cDovL3B1cmwub3JnL2RjL2VsZW1lbnRzLzEuMS8iIHhtbG5zOnBob3Rvc2hvcD0iaHR0cDovL25zLmFkb2JlLmNvbS9waG90b3Nob3AvMS4wLyIgeG1sbnM6eG1wTU09Imh0dHA6Ly9ucy5hZG9iZS5jb20veGFwLzEuMC9tbS8iIHhtbG5zOnN0RXZ0PSJodHRwOi8vbnMuYWRvYmUuY29tL3hhcC8xLjAvc1R5cGUvUmVzb3VyY2VFdmVudCMiIHhtcDpDcmVhdG9yVG9vbD0iQWRvYmUgUGhvdG9zaG9wIDIyLjQgKFdpbmRvd3MpIiB4bXA6Q3JlYXRlRGF0ZT0iMjAyMS0wNy0yMVQxMzoxNTowMSsxMDowMCIgeG1wOk1vZGlmeURhdGU9IjIwMjItMDEtMjFUMTM6MjI6NDMrMTA6MDAiIHhtcDpNZXRhZGF0YURhdGU9IjIwMjItMDEtMjFUMTM6MjI6NDMrMTA6MDAiIGRjOmZvcm1hdD0iaW1hZ2UvcG5nIiBwaG90b3Nob3A6Q29sb3JNb2RlPSIzIiBwaG90b3Nob3A6SUNDUHJvZmlsZT0ic1JHQiBJRUM2MTk2Ni0yLjEiIHhtcE1NOkluc3RhbmNlSUQ9InhtcC5paWQ6NzkwZWNkMmQtNzE5Yy0wNDQ3LWFlMjMtMWQ4ZGMyMjcyMGUyIiB4bXBNTTpEb2N1bWVudElEPSJ4bXAuZGlkOjc5MGVjZDJkLTcxOWMtMDQ0Ny1hZTIzLTFkOGRjMjI3MjBlMiIgeG1wTU06T3JpZ2luYWxEb2N1bWVudElEPSJ4bXAuZGlkOjc5MGVjZDJkLTcxOWMtMDQ0Ny1hZTIzLTFkOGRjMjI3MjBlMiI+IDx4bXBNTTpIaXN0b3J5PiA8cmRmOlNlcT4gPHJkZjpsaSBzdEV2dDphY3Rpb249ImNyZWF0ZWQiIHN0RXZ0Omluc3RhbmNlSUQ9InhtcC5paWQ6NzkwZWNkMmQtNzE5Yy0wNDQ3LWFlMjMtMWQ4ZGMyMjcyMGUyIiBzdEV2dDp3aGVuPSIyMDIxLTA3LTIxVDEzOjE1OjAxKzEwOjAwIiBzdEV2dDpzb2Z0d2FyZUFnZW50PSJBZG9iZSBQaG90b3Nob3AgMjIuNCAoV2luZG93cykiLz4gPC9yZGY6U2VxPiA8L3htcE1NOkhpc3Rvcnk+IDwvcmRmOkRlc2NyaXB0aW9uPiA8L3JkZjpSREY+IDwveDp4bXBtZXRhPiA8P3hwYWNrZXQgZW5kPSJyIj8+O6tRtgAABspJREFUaIHtmtlX20oSh7/ulrxgwGAcHHZC2LOQOfn/H/Jy55yZuWeYhCXGLCGQAGENeJEldfc8kHDjGAzGhvjm8HuzrVLX56rqpSThlf2vQCd/b53KX+1Bs/QA0mp6AGk1/TYgzq924DIJAVIq9g+PebecAwuD/b2MDPXjOg7W2iqblgRRUrG9s8e/5xeRUmKtZTG7ThBoZqfGAKpgWi61lJQcfz3l7VLuwlkhBELA2uYWH7d3cZRCCFFh11IgSkn8MGB+IUu+WEIpdfGblBJtDMu5db4cHqNUpestAyKEwFGK97lNdvcPiUbcqmuUlJS8MovZNc7yRaT8y/2WAgnCEDBE3MsLGs6jdnR8wnJugzDUFyl2abG7jsP2zh4L71cplrwK8kaljaEj0cbruVm6k51orQEwxhBxXQb7MhwcnXB6VgAhEJfeRbC3f8DhcS/9j3sJgrA6ItGIy6fdL/zrv4tNh4Dz9DjNFzjLFxDi++c8h8cn+EFAOtXNxNgI8VgUay6PipAC3w85y5eQ3yJS4aWjFIWSx+qHLbTWTYcACENNOtVFJt2DlJJAh8wvrPDmjz/Z3tkDAYN9GUaHB3CvSDEBaK0p+/7FdxWeSinxywH5Qgmp7gaiLR7j5ewkibYYWhveLa+yf3CEUoql7DoHRye4jmJsZJD+TBopxJX1UuH7jx+EAM/3yRcKqCZHQ2uDchTPZ8ZJdyfRxrD24SPrm9vEYlEcR1EsebxdWuGsUCQejTD5dJRUdxJrbQVMGGpS3Ummxkfxg7Aa5K5krUVKwYvppwz1Zwi1YWfvgMXsOq7z13zjug6Hx19ZzK5R9gOSHQmmxkfpaG+7ALHW4roOz6fHK7Yr125RCsUSc7OTvJydoOwHjUMZy1mxyP8WVwjDEMepdMF1HLY+75FoizMz8YTenhTjT4ZZzm3geT6hDvnHi2ke9/agtbmwu9d1RElJaDTzC1lOz/JVEN8lgNz6R7Y/nxf/cP9jRgf70FozNjLI+MgQxlSm271tGqWUCClYXFpjZ2+fWDRa89ogDFnIrpFItPEo1cXYyBCdne0k29ux1mKMqbS5awA4X7WlFKxvbrO6sVUT4rtcx6FQKPF2KUe+WCIadcmke4jFouifIOCeQKSU7O0fsvB+DeWo6w2+yXUdDg6PWdvYwhhbteOtGKMZjtaSkpJCscj84gp+EFysxDeVsYbOjnYcR9VcT+4UREmJtob5hSwnX88qptqbyPPKjI0MMjSQIQx1zWvvDEQKgZCCpewan3b3iUUjddmX/YDMox5ezkwAVBV31Xi39rSGBCCVZOPjJ3LrH+uGCLWmPRHn1fMpXMepWC+u0p2ASKXYPzhi4f1q3RtPa88nh7nZSbo6Oy6doS4d8zaO1pKSklLJY35xhXI5qBvEDwJmJp4w0Nd7YwhoMoiSEmMt84tZjk5Ocd36i3t0qI+ppyNVK/d1ahqI+Fbcy7l1tj7v1V0Xvh/wKN3N3OwkcH1x/6ymgSgl2dzeIbu2WTeE1oa2thivnk0Ribg3Ku6f1RQQpSQHRye8W87VveABIODlzASpruStIKAJIEpJvLLP/EKWkleuu7jLvs/0+ChDA4+x1hKEIcWSh7X2isbD5WoI5Hsvajm3wf7hMRG3uhdVS165zPBAH9PjoygpyRdLvPnnn7z54z/4QVDRoLtOv6yv5QcBPd1dzD2bRClFySvzbjlHoVBEf9+m1xGShiMShCG+HyDlzUc1xhCPRXn1fIpYNIoxhuXcBrtfDuuKwo9qCEQKQRhqgiCsucX+WcZaXsxMkE51IaVge+cLm9uf64pAlS+3N/0hIkGAFDe7lVf2mXo6wshgH1obpBB83t2nWPQa6tzca414ZZ+h/gwzE2PYOlfu69RYakmB5/kUi961Db0gCEl1dfLq2RRSiLr2UTfypal3u0LGGKJRl1fPJonHY02HgCaAlDyPQqlYM7+NMTyfHudROoXRtU96t1XDII7jXPmAEs7rYmJsmCfDAxhtaF5V/ORHI8ZaG7qTHQz2Zdja2SPZ2U6qK4njKDoTCRKJOB3t7URc59ozd6NqCCTUGqUUr+dmeT03e+V1zZydrlLLPHprVL8NyLWplWiLs/phi9UPW3fqSDwea8i+KiKOkkRc917yuplqudSyFqKue35Aq+O/rAA5PzvHSXUn73y6vEraaNI9XUQjEcxtuyih1iTiMYYHHmOsuff00toQi0R5OjpENOLW1UkRl71l6qjzV4xW1jf5eprHD4K6zhv1ytrzRwap7iTT46Nk0j34QV2P+U4vBfkb6uF12ZbTA0ir6QGk1fTbgPwf2bsDuWUY4wUAAAAASUVORK5CYII=) no-repeat scroll 100% 0;
    background-color: hsla(0,0%,86%,.6);

}

.overlayload {

 display: block;
    height: 100%;
    width: 100%;
    position: absolute;
    z-index: 1;
    left: 0;
    top: 0;
    background-color: #000;
    background-color: hsla(0,0%,100%,.6);

}

.text{
  position: absolute;
  top: 50%;
  left: 50%;
  font-size: 50px;
  color: white;
  transform: translate(-50%,-50%);
  -ms-transform: translate(-50%,-50%);
}

  .count-row-container {
    max-width: 100% !important;
    padding-left: 0px !important;
    padding-right: 0px !important;
     width:910px;
    margin: auto;
  }
  .count-row-container-cover {
    max-width: 100% !important;
    padding-left: 0px !important;
    padding-right: 0px !important;
  }
  .count-row .count-col {
    min-width: 320px !important;
    max-width: 100% !important;
    display: block !important;
  }
  .count-row {
    width: calc(100% - 40px) !important;
  }
  .count-col {
    width: 100% !important;
  }
  .count-col > div {
    margin: 0 auto;
  }

.divbody {
  margin: 0;
  padding: 0;
}

.ie-container table,
.mso-container table {
  table-layout: fixed;
}

* {
  line-height: inherit;
}

a[x-apple-data-detectors='true'] {
  color: inherit !important;
  text-decoration: none !important;
}

</style>
""";


        /// <summary>
        /// Preview-only switch. When it is exactly false the quote div gets a minimum width of
        /// 860px and the screenscalePreview class; true or null drops both.
        /// </summary>
        [Parameter] public bool? invisible { get; set; } = false;

        /// <summary>
        /// Together with inContent this picks the render branch: either one true gives the
        /// designer, both false give the preview, and any other mix, such as a null with no true,
        /// renders only the style block.
        /// </summary>
        [Parameter] public bool? inDesign { get; set; } = false;

        /// <summary>
        /// Content mode: the first render starts with every section covered, and clicking a section
        /// uncovers it and covers the rest.
        /// </summary>
        [Parameter] public bool? inContent { get; set; } = false;

        /// <summary>
        /// Categories in the order the server returned them, each holding its item rows.
        /// setOrderCategories replaces the whole list, and disposal clears it.
        /// </summary>
        public List<Orders_Items_Cats> _ordercats { get; set; } = [];

        /// <summary>
        /// One overlay flag per designer section: true makes OpenSection draw the grey clickable
        /// overlay over that section. In content mode a click sets all flags and then clears only
        /// the clicked section's flag, so after any click exactly one section is uncovered.
        /// </summary>
        public bool mouseOverCover = true;
        public bool mouseOverLetter = true;
        public bool mouseOverQuoteItems = true;
        public bool mouseOverAllowances = true;
        public bool mouseOverSummary = true;
        public bool mouseOverTandC = true;
        public bool mouseOverFooter = true;

        private bool calcstatus;

        // References to pages
        public CoverPage coverPage;
        /// <summary>
        /// Filled by AddComponentReferenceCapture when BuildRenderTree renders the matching child.
        /// Each field stays null until then, which is why every forwarding method checks for null
        /// before calling in. In preview mode only visible sections are rendered, so hidden ones
        /// are never captured there.
        /// </summary>
        public FooterPage footerPage;
        public LetterPage letterPage;
        public PageBreakPage pageBreakPage1;
        public TitlePage titlePage1;
        public PageBreakPage pageBreakPage2;
        public TitlePage titlePage2;
        public DescriptionPage pageDesc1;
        public ItemsTablePage ItemsTablePage;
        public PageMiniBreakPage PageMiniBreakPage1;
        public PageBreakPage pageBreakPage3;
        public TitlePage titlePage3;
        public SubHead SubHead1;
        public DescriptionPage pageDesc2;
        public AllowancesTablePage AllowancesTablePage;
        public PageMiniBreakPage PageMiniBreakPage2;
        public PageBreakPage pageBreakPage4;
        public TitlePage titlePage4;
        public DescriptionPage pageDesc3;
        public DescriptionFooterPage pageDescFoot;
        public PaymentSummaryPage pagePaySummary;
        public SummaryTablePage SummaryTablePage;
        public ItemSummaryTotals ItemSummaryTotals;
        public PageMiniBreakPage PageMiniBreakPage3;
        public PageBreakPage pageBreakPage5;
        public TitlePage titlePage5;
        public SubHead SubHead2;
        public DescriptionPage pageDesc4;
        public ValidForPage validForPage;
        public PageBreakPage pageBreakPage6;
        public FooterContactPage FooterContactPage;
        public LogoPrisaTo LogoPrisaTo;
        public PoweredByPrisaTo PoweredByPrisaTo;
        /// <summary>
        /// Copied from the totals result in setOrder; it stays empty until an order has been
        /// loaded.
        /// </summary>
        public string fixedTypeText = "";
        /// <summary>
        /// Parent callbacks raised with true by the matching set* method. They are invoked without
        /// a null check, so the parent must bind every callback whose trigger can fire.
        /// </summary>
        [Parameter] public Action<bool> setNoneCB { get; set; }

        [Parameter] public Action<bool> setCoverCB { get; set; }

        [Parameter] public Action<bool> setIntroductionCB { get; set; }

        [Parameter] public Action<bool> setQuoteItemsCB { get; set; }

        [Parameter] public Action<bool> setAllowanceCB { get; set; }

        [Parameter] public Action<bool> setSummaryCB { get; set; }

        [Parameter] public Action<bool> setTermsCB { get; set; }

        [Parameter] public Action<bool> setBackCB { get; set; }
        /// <summary>
        /// Each request in this class is preceded by an awaited setToken call on this service, and
        /// a new request should follow the same order.
        /// </summary>
        [Inject] HttpService httpService { get; set; }

        [Inject] System.Net.Http.HttpClient _httpClient { get; set; }
        /// <summary>
        /// Supplies calctotalsMini, which setOrder and calcremamount use to get order totals with
        /// or without tax, as the page's IncludeTaxOnTotals setting says.
        /// </summary>
        [Inject] mibetix.shared.ModelsEx.CalcTotals _calcTotals { get; set; }
        [Inject] mibetix.shared.ModelsEx.CalcTotalsInvoice _calcTotalsInvoice { get; set; }

        /// <summary>
        /// Raised once with true after the first render; it is called unguarded, so it must be
        /// bound.
        /// </summary>
        [Parameter] public Action<bool> loadedComplete { get; set; }

        [Parameter] public string CompanyName { get; set; }

        [Parameter] public string oridigalOrderID { get; set; }

        [Parameter] public string quoteResID { get; set; }

        [Parameter] public string LogoImage { get; set; }

        [Parameter] public bool isProd { get; set; }

        [Parameter] public string Total { get; set; }
        [Parameter] public EmailerTypes emailType { get; set; }


        /// <summary>
        /// Each script call replaces this with a new TemplateJsInterop, and DisposeAsync disposes
        /// only the instance held at that time.
        /// </summary>
        private TemplateJsInterop JS { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Runs its work on the first render only. It creates the object reference, sets every
        /// overlay flag to match content mode and then tells the parent loading is complete. No
        /// re-render is requested here, so the new flags show at the next render, such as the one
        /// setPageGenData or setOrder triggers through StateHasChanged.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                // inContent is nullable, so only an explicit true starts with all sections
                // covered; false or null leaves them all uncovered.
                if (inContent == true)
                {
                    mouseOverCover = true;
                    mouseOverLetter = true;
                    mouseOverQuoteItems = true;
                    mouseOverAllowances = true;
                    mouseOverSummary = true;
                    mouseOverTandC = true;
                    mouseOverFooter = true;
                }
                else
                {
                    mouseOverCover = false;
                    mouseOverLetter = false;
                    mouseOverQuoteItems = false;
                    mouseOverAllowances = false;
                    mouseOverSummary = false;
                    mouseOverTandC = false;
                    mouseOverFooter = false;
                }

                // Called after the flags are set, so a parent reacting to it sees the starting
                // overlay state already in place.
                loadedComplete(true);
            }
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// These forward a section choice to the parent through its callback, always with true.
        /// OpenSection wires setCover, setIntroduction, setQuoteItems, setSummary, setTerms and
        /// setBack to the overlay clicks. None of them changes local state.
        /// </summary>
        public async void setNone()
        {
            setNoneCB(true);
        }

        public async void setCover()
        {
            setCoverCB(true);
        }
        public async void setIntroduction()
        {
            setIntroductionCB(true);
        }

        public async void setQuoteItems()
        {
            setQuoteItemsCB(true);
        }
        public async void setAllowance()
        {
            setAllowanceCB(true);
        }

        public async void setSummary()
        {
            setSummaryCB(true);
        }


        public async void setTerms()
        {
            setTermsCB(true);
        }
        public async void setBack()
        {
            setBackCB(true);
        }

        /// <summary>
        /// Clears every overlay flag, uncovering the whole document; setContentMode(false) uses it.
        /// It only changes fields, so the caller must trigger the re-render.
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
        /// Sets every overlay flag, covering all sections. The section click handlers call it first
        /// and then clear their own flag. It has no awaits and finishes synchronously, so the flags
        /// are final before the handler goes on.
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
        /// Bound to the cover section's onclick through OpenSection. The EventCallback is created
        /// with this component as receiver, so Blazor re-renders it after the handler and the
        /// overlay change appears without an explicit StateHasChanged. A click on the overlay
        /// bubbles up to this div, so in content mode one click both tells the parent about the
        /// selection and uncovers the section. Outside content mode the click changes nothing here.
        /// </summary>
        public async void mouseCover(MouseEventArgs args)
        {
            if (inContent == true)
            {
                await cancelGrey();
                mouseOverCover = false;
            }
        }

        /// <summary>
        /// Same pattern as mouseCover for the introduction section: cover all sections, then
        /// uncover this one.
        /// </summary>
        public async void mouseLetter(MouseEventArgs args)
        {
            if (inContent == true)
            {
                await cancelGrey();
                mouseOverLetter = false;
            }
        }

        /// <summary>
        /// Covers every section for true and uncovers every section for false, then re-renders at
        /// once, because the change does not come through an event callback.
        /// </summary>
        public async Task setContentMode(bool args)
        {
            if (args == true)
            {
                await cancelGrey();
            }
            else
            {
                await notcancelGrey();
            }
            StateHasChanged();
        }

        /// <summary>
        /// Same pattern as mouseCover for the quote items section.
        /// </summary>
        public async void mouseQuoteItems(MouseEventArgs args)
        {
            if (inContent == true)
            {
                await cancelGrey();
                mouseOverQuoteItems = false;
            }
        }
        public async void mouseAllowances(MouseEventArgs args)
        {
            if (inContent == true)
            {
                await cancelGrey();
                mouseOverAllowances = false;
            }
        }
        /// <summary>
        /// Same pattern as mouseCover for the summary section.
        /// </summary>
        public async void mouseSummary(MouseEventArgs args)
        {
            if (inContent == true)
            {
                await cancelGrey();
                mouseOverSummary = false;
            }
        }
        /// <summary>
        /// Same pattern as mouseCover for the terms and conditions section.
        /// </summary>
        public async void mouseTandC(MouseEventArgs args)
        {
            if (inContent == true)
            {
                await cancelGrey();
                mouseOverTandC = false;
            }
        }
        /// <summary>
        /// Same pattern as mouseCover for the back page section.
        /// </summary>
        public async void mouseFooter(MouseEventArgs args)
        {
            if (inContent == true)
            {
                await cancelGrey();
                mouseOverFooter = false;
            }
        }




        /// <summary>
        /// Replaces JS with a new wrapper and asks it to scroll. Any script failure is swallowed,
        /// and true comes back either way, so the result says nothing about success.
        /// </summary>
        public async Task<bool> setScrollTop()
        {
            try
            {
                JS = new TemplateJsInterop(JsRuntime);
                await JS.scrollTop();
            }
            catch (Exception ex)
            {

            }

            return true;
        }

        /// <summary>
        /// Asks each rendered child in turn to reapply its colour scheme, then sends the
        /// loading-finished signal for the "quote" element and re-renders. Children are awaited one
        /// after another, so a child that throws stops the rest and the finish signal is not sent.
        /// The two table pages also run setColorSchemeSubs for their inner rows.
        /// </summary>
        public async Task<bool> setColorSchemes()
        {



            // Created up front so the finish call at the end has a wrapper even if no earlier
            // script call in this component set one.
            JS = new TemplateJsInterop(JsRuntime);

            if (coverPage != null)
            {
                await coverPage.setColorScheme();
            }

            if (footerPage != null)
            {
                await footerPage.setColorScheme();
            }

            if (letterPage != null)
            {
                await letterPage.setColorScheme();
            }

            if (titlePage1 != null)
            {
                await titlePage1.setColorScheme();
            }

            if (titlePage2 != null)
            {
                await titlePage2.setColorScheme();
            }

            if (pageDesc1 != null)
            {
                await pageDesc1.setColorScheme();
            }

            // The items table needs two calls: setColorScheme for the table and setColorSchemeSubs
            // for its sub-rows, in that order.
            if (ItemsTablePage != null)
            {
                await ItemsTablePage.setColorScheme();

                await ItemsTablePage.setColorSchemeSubs();
            }

            if (titlePage4 != null)
            {
                await titlePage4.setColorScheme();
            }

            if (pageDesc3 != null)
            {
                await pageDesc3.setColorScheme();
            }

            if (pageDescFoot != null)
            {
                await pageDescFoot.setColorScheme();
            }

            if (pagePaySummary != null)
            {
                await pagePaySummary.setColorScheme();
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

            if (titlePage5 != null)
            {
                await titlePage5.setColorScheme();
            }

            if (SubHead2 != null)
            {
                await SubHead2.setColorScheme();
            }

            if (pageDesc4 != null)
            {
                await pageDesc4.setColorScheme();
            }

            if (validForPage != null)
            {
                await validForPage.setColorScheme();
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

            // Script failures are ignored so that the re-render and the true result still happen.
            try
            {
                await JS.loadingDesignerFinish("quote");
            }
            catch (Exception ex)
            {

            }

            StateHasChanged();
            return true;
        }

        public async Task<bool> scrollTop()
        {

            return true;
        }



        /// <summary>
        /// Updates the logo on the cover and back pages together. If either page has not been
        /// rendered, neither one is changed, but the component still re-renders and returns true.
        /// </summary>
        public async Task<bool> changeLogo(long tempID)
        {
            if (coverPage != null && footerPage != null)
            {

                await coverPage.changeLogo(tempID);
                await footerPage.changeLogo(tempID);
            }

            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Forwards the chosen template ID to the cover page. Without a cover the only effect is
        /// the re-render.
        /// </summary>
        public async Task<bool> changeCover(long tempID)
        {
            if (coverPage != null)
            {

                await coverPage.changeCover(tempID);
            }

            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Forwards the back image choice to the footer page, which exists in preview mode only
        /// when FooterVisible is true.
        /// </summary>
        public async Task<bool> changeBack(long tempID)
        {
            if (footerPage != null)
            {
                await footerPage.changeBack(tempID);
            }

            StateHasChanged();

            return true;
        }


        /// <summary>
        /// The description and signature methods below all target the letter page. In preview mode
        /// that page is rendered only when LetterVisible is true, so otherwise they only re-render.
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
        /// Passes the template ID, version text and order ID straight to the letter page; nothing
        /// here checks them.
        /// </summary>
        public async Task<bool> changeSignature(long tempID, string versionNo, long orderID)
        {
            if (letterPage != null)
            {
                await letterPage.changeSignature(tempID, versionNo, orderID);
            }

            StateHasChanged();

            return true;
        }

        public async Task<bool> changeSignature2(long tempID, string versionNo, long orderID)
        {
            if (letterPage != null)
            {
                await letterPage.changeSignature2(tempID, versionNo, orderID);
            }

            StateHasChanged();

            return true;
        }

        /// <summary>
        /// The cover is updated first and the shared tps.templateID afterwards, so the cover's
        /// handler runs while the shared value is still the old one.
        /// </summary>
        public async Task<bool> setTemplateID(long tempID)
        {
            if (coverPage != null)
            {
                await coverPage.setTemplateID(tempID);
            }

            tps.templateID = tempID;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Writes tps.companyName before telling the cover, the reverse of setTemplateID, so the
        /// cover sees the new name in shared state as well.
        /// </summary>
        public async Task<bool> setCompanyName(string cn)
        {
            tps.companyName = cn;
            if (coverPage != null)
            {
                await coverPage.setCompanyName(cn);
            }

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Unlike its neighbours it does not call StateHasChanged, so the new name shows only when
        /// the cover or a later call re-renders.
        /// </summary>
        public async Task<bool> setSalesPerson(string cn)
        {
            tps.SalesPerson = cn;
            if (coverPage != null)
            {
                await coverPage.setSalesPerson(cn);
            }

            return true;
        }

        /// <summary>
        /// Loads one category's item rows when an order is given, then sets each priced row's
        /// Discount to its percentage markup over cost. Items come from one POST, and each bundle
        /// parent triggers another POST for its children, all awaited in turn, so a category with
        /// five bundles costs six requests. ReferenceHandler.Preserve puts $id metadata in the
        /// request body and accepts $id/$ref in responses, so shared objects in the reply are
        /// rebuilt as shared instances.
        /// </summary>
        public async Task<bool> setQuoteItems(long OrderCatID, Orders_Items_Cats cats, MiniOrder oo, int countCats)
        {
            // Multiplier that turns the price-to-cost ratio into a percentage.
            int roundings = 100;
            if (oo != null)
            {
                searchOrderItems args = new searchOrderItems()
                {
                    ParentID = oo.OrderID,
                    MaxResults = 500,
                    SearchText = "",
                    OrderCatID = OrderCatID,
                    countCats = countCats
                };

                // The token is set again before every request, the child fetches below included.
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // MaxResults limits each call to 500 rows. countCats carries this category's
                // 1-based position from setOrderCategories.
                var result = await _httpClient.PostAsJsonAsync<searchOrderItems>("/SearchOrderPartsAndChargesMini", args, options);

                // A JSON null body gives a null x, and the ObservableCollection constructor then
                // throws ArgumentNullException.
                var x = await result.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options);

                // The category's rows are replaced, not merged, so a reload drops any rows changed
                // only on this side.
                cats.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(x);

                foreach (var bun in cats.QuoteItemsGridData)
                {
                    // Only bundle parents get a child fetch; bundleGroup ties the child query to
                    // this parent, and the result becomes its Child collection.
                    if (bun.BundleParent == true)
                    {
                        var args2 = new searchOrderBundleItems()
                        {
                            ParentID = oo.OrderID,
                            MaxResults = 500,
                            SearchText = "",
                            OrderCatID = OrderCatID,
                            bundleGroup = bun.BundleGroup
                        };

                        await httpService.setToken();
                        var options2 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                        var result2 = await _httpClient.PostAsJsonAsync<searchOrderBundleItems>("/SearchOrderPartsAndChargesBundleMini", args2, options2);


                        var jj = await result2.Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options2);
                        bun.Child = new ObservableCollection<QuickEstimateItemSelection>(jj);
                    }
                }
            }

            // This step also runs when no order is given, and then it works out discounts for the
            // rows already on the category.
            if (cats.QuoteItemsGridData != null)
            {
                foreach (QuickEstimateItemSelection s in cats.QuoteItemsGridData.ToList())
                {
                    if (s.Price != null)
                    {
                        s.OriginalPrice = s.OriginalPrice;
                        // Non-zero cost gives markup over cost. Example: Price 150 and Cost 100
                        // give (150 - 100) / 100 * 100 = 50. A null Cost also takes this branch,
                        // and lifted arithmetic then makes Discount null.
                        if (s.Cost != 0)
                        {
                            s.Discount = (((s.Price - s.Cost) / (s.Cost)) * (roundings));
                        }
                        else
                        {
                            // Zero cost has no ratio, so the price itself is scaled by 100: Price
                            // 12 gives 1200. discas reverses this with Discount / 100 and gets
                            // back 12.
                            s.Discount = ((s.Price - s.Cost) * (roundings));
                        }

                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Fetches the order's categories, then loads each one's items in turn and flags whether
        /// any row is linked to a job (QuoteItemID set) or is a quote request. _ordercats is
        /// replaced only after every category has loaded, and ItemIndex is then renumbered from 0
        /// in list order. For a null order nothing is fetched and _ordercats keeps its old
        /// contents.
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
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var result = await _httpClient.PostAsJsonAsync<searchordcats>("/SearchOrderPartsCats", args, options);



                List<Orders_Items_Cats> buns = await result.Content.ReadFromJsonAsync<List<Orders_Items_Cats>>(options);
                // Raised before each call, so the first category is sent as 1 and the server sees
                // 1-based positions.
                int countCats = 0;
                foreach (Orders_Items_Cats cat in buns.ToList())
                {
                    countCats = countCats + 1;
                    await setQuoteItems(cat.OrderCatID, cat, oo, countCats);
                    // An order is passed, so setQuoteItems has just replaced QuoteItemsGridData,
                    // and these Any checks see the freshly loaded rows.
                    cat.cathasJobs = cat.QuoteItemsGridData.Any(x => x.QuoteItemID.HasValue);
                    cat.cathasQR = cat.QuoteItemsGridData.Any(x => x.IsQuoteRequest == true);
                }


                // The list is copied, so later changes to buns do not reach _ordercats, though
                // both hold the same category objects.
                _ordercats = new List<Orders_Items_Cats>(buns);
                int temp = 0;
                foreach (Orders_Items_Cats buns1 in _ordercats)
                {
                    // ItemIndex is 0-based while countCats above is 1-based: the third category is
                    // sent as countCats 3 and stored with ItemIndex 2.
                    buns1.ItemIndex = temp;
                    temp = temp + 1;
                }

            }


            return true;
        }


        /// <summary>
        /// Recalculates a category's line totals when isex is true. Rows with positive quantity and
        /// non-zero price get quantity times price and cost. If Discount is set and non-zero,
        /// discas then rebuilds the price from cost and discount and repeats the totals. Example:
        /// Quantity 3, Cost 100, Discount 50 gives Price 150, totalPrice 450 and totalCost 300.
        /// With isex false only calcstatus is reset.
        /// </summary>
        public async Task<bool> calLineT(Orders_Items_Cats cat, bool isex, Orders oo)
        {
            if (isex)
            {
                foreach (QuickEstimateItemSelection qs in cat.QuoteItemsGridData.ToList())
                {
                    // Price > 0 || Price < 0 excludes zero and null price alike, since lifted
                    // comparisons with null are false.
                    if (qs.Quantity > 0 && (qs.Price > 0 || qs.Price < 0))
                    {
                        await quanass(qs, oo);
                        if (qs.Discount != null)
                        {
                            if (qs.Discount.Value != 0)
                            {
                                await discas(qs, oo);
                            }
                        }
                    }
                    else
                    {
                        // Skipped rows lose their totalPrice, but totalCost keeps whatever value
                        // it had.
                        qs.totalPrice = 0;
                    }
                }
            }
            calcstatus = false;
            return true;
        }

        /// <summary>
        /// Same calculation as calLineT, taking a MiniOrder; setOrder runs it over every category
        /// once the totals are worked out.
        /// </summary>
        public async Task<bool> calLineTMini(Orders_Items_Cats cat, bool isex, MiniOrder oo)
        {
            if (isex)
            {
                foreach (QuickEstimateItemSelection qs in cat.QuoteItemsGridData.ToList())
                {
                    if (qs.Quantity > 0 && (qs.Price > 0 || qs.Price < 0))
                    {
                        await quanass(qs, oo);
                        if (qs.Discount != null)
                        {
                            if (qs.Discount.Value != 0)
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
        /// Plain products; a null Price or Cost makes the matching total null through lifted
        /// multiplication.
        /// </summary>
        public async Task<bool> quanass(QuickEstimateItemSelection s, Orders oo)
        {


            s.totalPrice = (s.Quantity * s.Price);
            s.totalCost = (s.Quantity * s.Cost);
            return true;
        }

        public async Task<bool> quanass(QuickEstimateItemSelection s, MiniOrder oo)
        {


            s.totalPrice = (s.Quantity * s.Price);
            s.totalCost = (s.Quantity * s.Cost);
            return true;
        }

        /// <summary>
        /// Sets Price to cost plus Discount percent of cost, without the zero-cost case and the
        /// totals that discas adds: Cost 80 and Discount 25 give 100.
        /// </summary>
        public async void discasmin(QuickEstimateItemSelection s)
        {
            if (s.Discount != null)
            {
                s.Price = ((s.Cost * (s.Discount.Value / 100)) + s.Cost);
            }

        }

        /// <summary>
        /// Inverse of the Discount derivation in setQuoteItems, followed by new totals. With zero
        /// cost the price becomes Discount / 100, so Discount 1200 gives 12. Otherwise the price is
        /// Cost + Cost × Discount / 100, so Cost 100 and Discount 50 give 150. A null Discount
        /// leaves price and totals unchanged.
        /// </summary>
        public async Task<bool> discas(QuickEstimateItemSelection s, Orders oo)
        {
            if (s.Discount != null)
            {
                if (s.Cost == 0)
                {
                    s.Price = ((1 * ((s.Discount.Value) / 100)) + 0);
                }
                else
                {
                    s.Price = (((s.Cost) * ((s.Discount.Value) / 100)) + (s.Cost));
                }


                s.totalPrice = (s.Quantity * s.Price);

                s.totalCost = (s.Quantity * s.Cost);
            }

            return true;
        }

        /// <summary>
        /// MiniOrder overload with the same steps as the Orders one.
        /// </summary>
        public async Task<bool> discas(QuickEstimateItemSelection s, MiniOrder oo)
        {
            if (s.Discount != null)
            {
                if (s.Cost == 0)
                {
                    s.Price = ((1 * ((s.Discount.Value) / 100)) + 0);
                }
                else
                {
                    s.Price = (((s.Cost) * ((s.Discount.Value) / 100)) + (s.Cost));
                }


                s.totalPrice = (s.Quantity * s.Price);

                s.totalCost = (s.Quantity * s.Cost);
            }

            return true;
        }



        /// <summary>
        /// Sends one row's price, quantity, tax code and task flag to the server's tax calculation
        /// for the order. It returns the computed figure as Item1, the server's bo flag as Item2
        /// and its intt value as Item3.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalsingle(QuickEstimateItemSelection q, Orders oo)
        {
            List<calcJustPartsSendData> calc = new List<calcJustPartsSendData>();

            calcJustPartsSendData cp = new calcJustPartsSendData()
            {
                Price = q.Price,
                Quantity = q.Quantity,
                TaxCodeID = q.TaxCodeID,
                TaxCodeValue = q.TaxCodeValue,
                isTask = q.IsTask
            };

            calc.Add(cp);
            var args = new calcJustPartsData()
            {
                orderid = oo.OrderID,
                q = calc
            };
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var result = await _httpClient.PostAsJsonAsync<calcJustPartsData>("/calculateJustPartsTotalTaxOrder", args, options);

            var x = await result.Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);

            // Both branches build the same tuple except for the flag, so Item2 is simply x.bo.
            if (x.bo)
            {
                decimal tl = Convert.ToDecimal(x.fl);
                return new Tuple<decimal, bool, int?>(tl, true, x.intt);
            }
            else
            {
                decimal tl = Convert.ToDecimal(x.fl);
                return new Tuple<decimal, bool, int?>(tl, false, x.intt);
            }
        }

        /// <summary>
        /// Loads units of measure into a new tps._Measures list. If the call throws or returns
        /// null, the assignment does not happen and the old list stays.
        /// </summary>
        public async Task setUnits()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var result = await _httpClient.GetFromJsonAsync<List<MiniUOM>>("/GetUnitsofMeasureMini", options);

            tps._Measures = new List<MiniUOM>(result);
        }

        public Countries compCountry { get; set; }

        /// <summary>
        /// Rebuilds tps.invStages for a quote: fills in each payment stage's amount and percentage
        /// against the order's gross total and stores what is still unallocated. For an invoice it
        /// returns false right after the Clear. tps.invStages, tps.order and tps.thePage must
        /// already be set; setPageGenData and the start of setOrder set them.
        /// </summary>
        public async Task<bool> calcremamount()
        {


            // Cleared before the mode check, so the list is rebuilt only from the stages fetched
            // below.
            tps.invStages.Clear();
            ObservableCollection<MiniInvoiceEstimateStages>? invStages = null;
            decimal gross;
            if (!tps.isInvoice)
            {
                // A null IncludeTaxOnTotals counts as false. SellingTotalf from the result becomes
                // the gross that every stage is measured against.
                var cc = await _calcTotals.calctotalsMini(tps.order, _ordercats, tps.thePage.IncludeTaxOnTotals == null ? false : tps.thePage.IncludeTaxOnTotals.Value);
                gross = Convert.ToDecimal(cc.SellingTotalf);
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // The order ID goes into the query string as is; a null response body makes the
                // ObservableCollection constructor throw.
                invStages = new ObservableCollection<MiniInvoiceEstimateStages>(await _httpClient.GetFromJsonAsync<List<MiniInvoiceEstimateStages>>("/GetInvoiceEstimateStagesForOrderMini?orderID=" + tps.order.OrderID.ToString(), options));

            }
            else
            {
                return false;
            }
            decimal percenttotal = 0;
            decimal amounttotal = 0;

            // ToList takes a snapshot. Each stage object is then changed in place and added to
            // tps.invStages in fetch order.
            foreach (MiniInvoiceEstimateStages st in invStages.ToList())
            {
                if (st.Percentage != null)
                {
                    // A percentage takes priority: Amount is worked out from it and rounded to two
                    // places with Math.Round's default to-even rule. Example: 30% of 1234.56 is
                    // 370.368, stored as 370.37.
                    st.Amount = Math.Round(new decimal(st.Percentage.Value) * gross / 100, 2);
                }

                if (st.Amount != null)
                {
                    if (gross > 0)
                    {
                        // Percentage is then worked back from Amount and truncated by the int
                        // cast: 370.37 of 1234.56 is 30.0002, stored as 30, and an amount of
                        // 333.33 on 1000 gives 33. A gross of zero or less stores 0, so there is
                        // no division by zero.
                        st.Percentage = (int)(100 * (decimal)st.Amount / gross);
                    }
                    else
                    {
                        st.Percentage = 0;
                    }
                }

                // A stage with neither value set adds nothing to either running total.
                if (st.Percentage != null)
                {
                    percenttotal = percenttotal + new decimal(st.Percentage.Value);
                }

                if (st.Amount != null)
                {
                    amounttotal = amounttotal + (decimal)st.Amount;
                }


                tps.invStages.Add(st);
            }

            // Example: stages of 30% and 25% on a gross of 1000, with amounts 300 and 250, leave
            // 45% and 450. Stages that add up to more than the whole give negative remainders.
            tps.percetageeRemaining = Convert.ToInt32(Math.Round(100 - percenttotal, 2));
            tps.amountRemaining = Convert.ToDecimal(Math.Round(gross - amounttotal, 2));
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Loads everything the document needs for one order and passes it to the children. Steps
        /// in order: store the order, fetch the company country and the isSub flag, fetch payment
        /// stages for the order or the invoice, load units, load categories and items, rebuild
        /// stages and remainders, work out totals, recalculate every line, then update all rendered
        /// children at once. tps.thePage must already be set, because both totals calls read
        /// IncludeTaxOnTotals from it, and in invoice mode tps.invoice must be set as well.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;

            await httpService.setToken();
            var countryOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // Stored in tps.compCountry, where the children can reach it through the shared state
            // passed to them.
            tps.compCountry = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", countryOptions);



            await httpService.setToken();
            var subOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // The server's isSub answer is kept in shared state for the children.
            bool isSub = await _httpClient.GetFromJsonAsync<bool>("/GetisSub", subOptions);
            tps.isSub = isSub;
            // In quote mode calcremamount later fetches these stages again and rebuilds
            // tps.invStages from them.
            if (!tps.isInvoice)
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var tr = await _httpClient.GetFromJsonAsync<List<MiniInvoiceEstimateStages>>("/GetInvoiceEstimateStagesForOrderMini?orderID=" + tps.order.OrderID.ToString(), options);

                tps.invStages = new List<MiniInvoiceEstimateStages>(tr);
            }
            else
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var tr = await _httpClient.GetFromJsonAsync<List<MiniInvoiceEstimateStages>>("/GetInvoiceEstimateStagesForInvoiceMini?invoiceID=" + tps.invoice.InvoiceID.ToString(), options);

                tps.invStages = new List<MiniInvoiceEstimateStages>(tr);
            }



            // Units come before the categories, and the categories must be loaded before
            // calcremamount and the totals, which both read _ordercats.
            await setUnits();
            await setOrderCategories(oo);
            await calcremamount();
            // Totals come from the freshly loaded categories before calLineTMini runs.
            // fixedTypeText and the five totals go into shared state, and the StateHasChanged call
            // that follows shows them straight away.
            var cc = await _calcTotals.calctotalsMini(oo, _ordercats, tps.thePage.IncludeTaxOnTotals == null ? false : tps.thePage.IncludeTaxOnTotals.Value);
            fixedTypeText = cc.fixedTypeText;
            tps.SellingTotal = cc.SellingTotal;
            tps.SellingTotalNoTax = cc.SellingTotalNoTax;
            tps.CostTotal = cc.CostTotal;
            tps.TaxTotal = cc.TaxTotal;
            tps.VarianceTotal = cc.VarianceTotal;
            StateHasChanged();

            // This loop finishes before any child setOrder starts, so the children see rows that
            // already carry totalPrice and totalCost.
            foreach (Orders_Items_Cats args in _ordercats)
            {
                await calLineTMini(args, true, oo);
            }


            // The children's setOrder calls are started together. The two table pages get a ToList
            // copy of the category list, so a later reassignment or Clear of _ordercats does not
            // reach them, though the category objects are shared.
            List<Task> allTasks = new List<Task>();

            if (coverPage != null)
            {
                allTasks.Add(coverPage.setOrder(oo));
            }
            if (letterPage != null)
            {
                allTasks.Add(letterPage.setOrder(oo));
            }

            if (pageDescFoot != null)
            {
                allTasks.Add(pageDescFoot.setOrder(oo));
            }

            if (footerPage != null)
            {
                allTasks.Add(footerPage.setOrder(oo));
            }
            if (FooterContactPage != null)
            {
                allTasks.Add(FooterContactPage.setOrder(oo));
            }
            if (pagePaySummary != null)
            {
                allTasks.Add(pagePaySummary.setOrder(oo));
            }
            if (validForPage != null)
            {
                allTasks.Add(validForPage.setOrder(oo));
            }

            if (SummaryTablePage != null)
            {
                allTasks.Add(SummaryTablePage.setOrder(oo, _ordercats.ToList()));
            }

            if (ItemSummaryTotals != null)
            {
                allTasks.Add(ItemSummaryTotals.setOrder(oo));
            }


            if (ItemsTablePage != null)
            {
                allTasks.Add(ItemsTablePage.setOrder(oo, _ordercats.ToList()));
            }



            // If any child throws, WhenAll rethrows once all have finished, and the finish signal
            // and final render below are skipped.
            await Task.WhenAll(allTasks.ToArray());


            // Script failures are ignored so that the final render still happens.
            try
            {
                JS = new TemplateJsInterop(JsRuntime);
                await JS.loadingDesignerFinish("quote");
            }
            catch (Exception ex)
            {

            }

            StateHasChanged();
            return true;
        }


        /// <summary>
        /// Sends the current categories again to the items table only; totals, stages and the other
        /// children are not recalculated.
        /// </summary>
        public async Task<bool> refreshCosts(MiniOrder oo)
        {

            if (ItemsTablePage != null)
            {
                await ItemsTablePage.setOrder(oo, _ordercats.ToList());
            }

            return true;

        }



        /// <summary>
        /// Stores the job in shared state, passes it to each rendered child one after another and
        /// then re-renders; a child that throws stops the rest.
        /// </summary>
        public async Task<bool> setJob(Activities_Items job)
        {
            tps.job = job;
            if (coverPage != null)
            {
                await coverPage.setJob(job);
            }

            if (letterPage != null)
            {
                await letterPage.setJob(job);
            }

            if (footerPage != null)
            {
                await footerPage.setJob(job);
            }

            if (FooterContactPage != null)
            {
                await FooterContactPage.setJob(job);
            }

            if (pagePaySummary != null)
            {
                await pagePaySummary.setJob(job);
            }

            if (validForPage != null)
            {
                await validForPage.setJob(job);
            }

            if (SummaryTablePage != null)
            {
                await SummaryTablePage.setJob(job);
            }

            if (ItemSummaryTotals != null)
            {
                await ItemSummaryTotals.setJob(job);
            }

            if (ItemsTablePage != null)
            {
                await ItemsTablePage.setJob(job);
            }

            StateHasChanged();
            return true;
        }







        /// <summary>
        /// Only the exact lower-case values "letter" and "a4" produce preview pages; any other
        /// value leaves the preview cell empty. The cover and back pages are also told directly.
        /// </summary>
        public async Task<bool> setPaperSize(string size)
        {
            tps.paperSize = size;
            if (coverPage != null)
            {
                await coverPage.setPaperSize(size);
            }

            if (footerPage != null)
            {
                await footerPage.setPaperSize(size);
            }

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Stores the nullable choice as given and passes the same value to the cover and back
        /// pages.
        /// </summary>
        public async Task<bool> setDefaultLogo(bool? logo)
        {
            tps.useDefaultLogo = logo;
            if (coverPage != null)
            {
                await coverPage.setDefaultLogo(logo);
            }

            if (footerPage != null)
            {
                await footerPage.setDefaultLogo(logo);
            }

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Only the cover takes the main logo size; the footer has its own setter below.
        /// </summary>
        public async Task<bool> setLogoSize(int? size)
        {
            tps.logoSize = size;
            if (coverPage != null)
            {
                await coverPage.setLogoSize(size);
            }

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Writes the alignment into tps.thePage, so thePage must be set, then passes it to each
        /// title page that exists.
        /// </summary>
        public async Task<bool> setTitleAlign(int? size)
        {
            tps.thePage.TitleAlign = size;
            if (titlePage1 != null)
            {
                await titlePage1.setAlign(size);
            }

            if (titlePage2 != null)
            {
                await titlePage2.setAlign(size);
            }

            if (titlePage3 != null)
            {
                await titlePage3.setAlign(size);
            }

            if (titlePage4 != null)
            {
                await titlePage4.setAlign(size);
            }

            if (titlePage5 != null)
            {
                await titlePage5.setAlign(size);
            }

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Footer logo size, kept apart from the cover size above.
        /// </summary>
        public async Task<bool> setLogoSizeFooter(int? size)
        {
            tps.logoSizeFooter = size;
            if (footerPage != null)
            {
                await footerPage.setLogoSizeFooter(size);
            }

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// setColor, setFont and setFontSize only update shared state and re-render; they do not
        /// call into the children, so child-side work such as setColorSchemes must be asked for
        /// separately.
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
        /// Entry point for a new layout: sends the designer loading signal, stores the page and the
        /// quote or invoice mode, then runs the base one-argument overload. It must come before
        /// setOrder and calcremamount, which read tps.thePage and tps.isInvoice.
        /// </summary>
        public async Task<bool> setPageGenData(PageGen page, bool isInvoice)
        {
            try
            {
                JS = new TemplateJsInterop(JsRuntime);
                await JS.loadingDesigner("quote");
            }
            catch (Exception ex)
            {

            }

            // Page and mode are stored before the base overload runs, so that code sees the new
            // values.
            tps.thePage = page;
            tps.isInvoice = isInvoice;
            await setPageGenData(page);

            StateHasChanged();
            return true;
        }


        /// <summary>
        /// The refresh* methods replace tps.thePage and run the base setup again without the
        /// loading signal, then re-render so the visibility flags in the new page take effect.
        /// </summary>
        public async Task<bool> refreshCover(PageGen page)
        {
            tps.thePage = page;
            await setPageGenData(page);

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// DescriptionLetter is copied into tps.letterDescPr before the page is stored, so the
        /// introduction text and the page change together.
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
        /// Rows with no StockID and a positive cost use quantity × cost directly. Every other row
        /// falls back to costforcalctotal, which returns the same Cost, so a stocked row with
        /// Quantity 3 and Cost 20 also gives 60. A negative cost reaches the fallback and yields a
        /// negative total, and a null cost returns 0.
        /// </summary>
        public async Task<decimal> costtotal(QuickEstimateItemSelection q)
        {

            if (q.StockID == null)
            {
                if (q.Cost > 0)
                {

                    return q.Quantity * q.Cost.Value;

                }
            }
            // costforcalctotal is awaited twice, once for the null check and once for the value;
            // both calls return the same Cost.
            if (await costforcalctotal(q) != null)
            {
                return q.Quantity * (await costforcalctotal(q)).Value;
            }

            return 0;
        }







        /// <summary>
        /// The one place that decides which cost counts in totals; costtotal reads it.
        /// </summary>
        public async Task<decimal?> costforcalctotal(QuickEstimateItemSelection q)
        {
            return q.Cost;
        }






        /// <summary>
        /// List form of taxtotalsingle: one entry per row in list order, all sent in one POST for
        /// the order, with the same tuple layout in the result.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotal(List<QuickEstimateItemSelection> q, Orders oo)
        {

            List<calcJustPartsSendData> calc = new List<calcJustPartsSendData>();

            foreach (QuickEstimateItemSelection qq in q)
            {
                calcJustPartsSendData cp = new calcJustPartsSendData()
                {
                    Price = qq.Price,
                    Quantity = qq.Quantity,
                    TaxCodeID = qq.TaxCodeID,
                    TaxCodeValue = qq.TaxCodeValue,
                    isTask = qq.IsTask
                };
                calc.Add(cp);
            }
            var args = new calcJustPartsData()
            {
                orderid = oo.OrderID,
                q = calc
            };
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var result = await _httpClient.PostAsJsonAsync<calcJustPartsData>("/calculateJustPartsTotalTaxOrder", args, options);

            var x = await result.Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);

            if (x.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(x.fl), true, x.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(x.fl), false, x.intt);
            }
        }

        /// <summary>
        /// Returns the server's fixed price for a job, or null when the response body is JSON null.
        /// </summary>
        public async Task<float?> fixedtotal(long ActivityItemID)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var result = await _httpClient.GetFromJsonAsync<float?>("/calculateJobFixedPrice?jobid=" + ActivityItemID.ToString(), options);

            return result;
        }

        /// <summary>
        /// Releases only the object reference; _ordercats and the interop wrapper stay as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// When a component implements both disposal interfaces, Blazor calls only this one, so
        /// this is the path that also disposes the interop wrapper. The categories are cleared
        /// first.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _ordercats.Clear();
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
        /// Synchronous version: clears the categories and releases the object reference but leaves
        /// the interop wrapper alone.
        /// </summary>
        public async void Dispose()
        {
            _ordercats.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds one of two layouts. When inDesign or inContent is true, every section is rendered
        /// in a div from OpenSection whatever its visibility flag, and hidden ones get a badge.
        /// When both are false, AddPreviewPages renders only the visible sections at paper height.
        /// Each sequence number is fixed to its place in the code, as Blazor's diffing needs: the
        /// designer uses 0–239, the preview frame 240–266, letter pages 267–417, a4 pages 418–568
        /// and the style block 569.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (inDesign == true || inContent == true)
            {
                // Six elements are opened here: the quote div, the body div, the table, tbody, tr
                // and td. The six CloseElement calls at the end of this branch close them.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "id", "quote");
                builder.AddAttribute(2, "class", "screenscale pageTextView");
                builder.AddAttribute(3, "style", "max-width: 860px; min-width: 860px; overflow:auto; padding: 20px; margin-top:2px; background: white;border: #837c7c;border-width: 10px;border-style: solid;");
                builder.AddAttribute(4, CssScope);
                builder.AddMarkupContent(5, "<head b-ix7c3mqu43><!doctype html>\n  " + HeadMetaMarkup + "</head>");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "clean-body u_body divbody");
                builder.AddAttribute(8, "id", "mainDiv");
                builder.AddAttribute(9, "style", BodyStyle);
                builder.AddAttribute(10, CssScope);
                builder.OpenElement(11, "table");
                builder.AddAttribute(12, "style", TableStyle);
                builder.AddAttribute(13, "cellpadding", "0");
                builder.AddAttribute(14, "cellspacing", "0");
                builder.AddAttribute(15, CssScope);
                builder.OpenElement(16, "tbody");
                builder.AddAttribute(17, CssScope);
                builder.OpenElement(18, "tr");
                builder.AddAttribute(19, "style", "vertical-align: top; ");
                builder.AddAttribute(20, CssScope);
                builder.OpenElement(21, "td");
                builder.AddAttribute(22, "style", CellStyle);
                builder.AddAttribute(23, CssScope);

                // Cover
                OpenSection(builder, 24, mouseCover, "min-height:500px; background:#e5e2e2; position: relative;", mouseOverCover, setCover, "overlayCover", tps.thePage?.CoverVisible);
                // OpenSection used 24–34 and left its div open; the CloseElement after the cover
                // component closes it. Each section repeats this with its own block of eleven
                // numbers.
                builder.OpenComponent<CoverPage>(35);
                builder.AddComponentParameter(36, "tps", tps);
                builder.AddComponentParameter(37, "titleTextCol", "coverTextTitle1");
                builder.AddComponentReferenceCapture(38, value => coverPage = (CoverPage)value);
                builder.CloseComponent();
                builder.CloseElement();

                // Page breaks sit between the section divs, outside them, so overlays never cover
                // them.
                builder.OpenComponent<PageBreakPage>(40);
                builder.AddComponentReferenceCapture(41, value => pageBreakPage1 = (PageBreakPage)value);
                builder.CloseComponent();

                // Introduction
                OpenSection(builder, 43, mouseLetter, "min-height:500px; position: relative;", mouseOverLetter, setIntroduction, "overlayLetter", tps.thePage?.LetterVisible);
                builder.AddMarkupContent(54, DividerMarkup);
                builder.OpenComponent<TitlePage>(55);
                builder.AddComponentParameter(56, "tps", tps);
                builder.AddComponentParameter(57, "titText", "titleText1");
                builder.AddComponentParameter(58, "titleTextCol", "titleTextTitle1");
                builder.AddComponentParameter(59, "titleText", "Introduction");
                builder.AddComponentReferenceCapture(60, value => titlePage1 = (TitlePage)value);
                builder.CloseComponent();
                builder.OpenComponent<LetterPage>(62);
                builder.AddComponentParameter(63, "tps", tps);
                builder.AddComponentParameter(64, "titleTextCol", "letterTextTitle1");
                builder.AddComponentParameter(65, "sigTextCol", "sigTextTitle1");
                builder.AddComponentParameter(66, "sigTextCol2", "sigTextTitle2");
                builder.AddComponentReferenceCapture(67, value => letterPage = (LetterPage)value);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenComponent<PageBreakPage>(69);
                builder.AddComponentParameter(70, "tps", tps);
                builder.AddComponentReferenceCapture(71, value => pageBreakPage2 = (PageBreakPage)value);
                builder.CloseComponent();

                // Quote items
                OpenSection(builder, 73, mouseQuoteItems, "min-height:500px; position: relative;", mouseOverQuoteItems, setQuoteItems, "overlayQuoteItems", tps.thePage?.QuoteItemsVisible);
                builder.AddMarkupContent(84, DividerMarkup);
                builder.OpenComponent<TitlePage>(85);
                builder.AddComponentParameter(86, "tps", tps);
                builder.AddComponentParameter(87, "titText", "titleText2");
                builder.AddComponentParameter(88, "titleTextCol", "titleTextTitle2");
                builder.AddComponentParameter(89, "titleText", "Quote Items");
                builder.AddComponentReferenceCapture(90, value => titlePage2 = (TitlePage)value);
                builder.CloseComponent();
                builder.OpenComponent<DescriptionPage>(92);
                builder.AddComponentParameter(93, "tps", tps);
                builder.AddComponentParameter(94, "titleTextCol", "descTextTitle1");
                builder.AddComponentReferenceCapture(95, value => pageDesc1 = (DescriptionPage)value);
                builder.CloseComponent();
                builder.OpenComponent<ItemsTablePage>(97);
                // The items and summary tables get the mode flags only in this branch;
                // AddPreviewPages passes them tps and the column key alone.
                builder.AddComponentParameter(98, "inDesign", inDesign);
                builder.AddComponentParameter(99, "inContent", inContent);
                builder.AddComponentParameter(100, "tps", tps);
                builder.AddComponentParameter(101, "titleTextCol", "itemsTableCol1");
                builder.AddComponentReferenceCapture(102, value => ItemsTablePage = (ItemsTablePage)value);
                builder.CloseComponent();
                builder.OpenComponent<PageMiniBreakPage>(104);
                builder.AddComponentParameter(105, "tps", tps);
                builder.AddComponentReferenceCapture(106, value => PageMiniBreakPage1 = (PageMiniBreakPage)value);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenComponent<PageBreakPage>(108);
                builder.AddComponentParameter(109, "tps", tps);
                builder.AddComponentReferenceCapture(110, value => pageBreakPage3 = (PageBreakPage)value);
                builder.CloseComponent();

                // Summary
                OpenSection(builder, 112, mouseSummary, "min-height:500px; position: relative;", mouseOverSummary, setSummary, "overlaySummaryOver", tps.thePage?.SummaryVisible);
                builder.AddMarkupContent(123, DividerMarkup);
                builder.OpenComponent<TitlePage>(124);
                builder.AddComponentParameter(125, "tps", tps);
                builder.AddComponentParameter(126, "titText", "titleText4");
                builder.AddComponentParameter(127, "titleTextCol", "titleTextTitle4");
                builder.AddComponentParameter(128, "titleText", "Quote Summary");
                builder.AddComponentReferenceCapture(129, value => titlePage4 = (TitlePage)value);
                builder.CloseComponent();
                builder.OpenComponent<DescriptionPage>(131);
                builder.AddComponentParameter(132, "tps", tps);
                builder.AddComponentParameter(133, "titleTextCol", "descTextTitle3");
                builder.AddComponentReferenceCapture(134, value => pageDesc3 = (DescriptionPage)value);
                builder.CloseComponent();
                builder.OpenComponent<SummaryTablePage>(136);
                builder.AddComponentParameter(137, "inDesign", inDesign);
                builder.AddComponentParameter(138, "inContent", inContent);
                builder.AddComponentParameter(139, "tps", tps);
                builder.AddComponentParameter(140, "titleTextCol", "itemsTableCol3");
                builder.AddComponentReferenceCapture(141, value => SummaryTablePage = (SummaryTablePage)value);
                builder.CloseComponent();
                builder.OpenComponent<ItemSummaryTotals>(143);
                builder.AddComponentParameter(144, "tps", tps);
                builder.AddComponentParameter(145, "titleTextCol", "sumTotalsCol1");
                builder.AddComponentReferenceCapture(146, value => ItemSummaryTotals = (ItemSummaryTotals)value);
                builder.CloseComponent();
                builder.OpenComponent<PageMiniBreakPage>(148);
                builder.AddComponentParameter(149, "tps", tps);
                builder.AddComponentReferenceCapture(150, value => PageMiniBreakPage3 = (PageMiniBreakPage)value);
                builder.CloseComponent();
                builder.OpenComponent<DescriptionFooterPage>(152);
                builder.AddComponentParameter(153, "tps", tps);
                builder.AddComponentParameter(154, "titleTextCol", "descTextTitleFoot");
                builder.AddComponentReferenceCapture(155, value => pageDescFoot = (DescriptionFooterPage)value);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenComponent<PageBreakPage>(157);
                builder.AddComponentParameter(158, "tps", tps);
                builder.AddComponentReferenceCapture(159, value => pageBreakPage5 = (PageBreakPage)value);
                builder.CloseComponent();

                // Terms and conditions
                OpenSection(builder, 161, mouseTandC, "min-height:500px; position: relative;", mouseOverTandC, setTerms, "overlayTandCOver", tps.thePage?.TermsVisible);
                builder.AddMarkupContent(172, DividerMarkup);
                builder.OpenComponent<TitlePage>(173);
                builder.AddComponentParameter(174, "tps", tps);
                builder.AddComponentParameter(175, "titText", "titleText5");
                builder.AddComponentParameter(176, "titleTextCol", "titleTextTitle5");
                builder.AddComponentParameter(177, "titleText", "Terms and Conditions");
                builder.AddComponentReferenceCapture(178, value => titlePage5 = (TitlePage)value);
                builder.CloseComponent();
                builder.OpenComponent<SubHead>(180);
                builder.AddComponentParameter(181, "tps", tps);
                builder.AddComponentParameter(182, "titText", "titleTextSub2");
                builder.AddComponentParameter(183, "titleTextCol", "titleTextSub2");
                builder.AddComponentParameter(184, "Title", "Terms");
                builder.AddComponentReferenceCapture(185, value => SubHead2 = (SubHead)value);
                builder.CloseComponent();
                // Payment terms and validity text render only when their page flags are true, so
                // the forwarding methods may find pagePaySummary and validForPage null even in the
                // designer.
                if (tps.thePage?.ShowPaymentTerms == true)
                {
                    builder.OpenComponent<PaymentSummaryPage>(186);
                    builder.AddComponentParameter(187, "inDesign", inDesign);
                    builder.AddComponentParameter(188, "inContent", inContent);
                    builder.AddComponentParameter(189, "tps", tps);
                    builder.AddComponentParameter(190, "titleTextCol", "pagePaySummaryTitle");
                    builder.AddComponentParameter(191, "titleTextCol2", "pagePaySummaryTitle2");
                    builder.AddComponentReferenceCapture(192, value => pagePaySummary = (PaymentSummaryPage)value);
                    builder.CloseComponent();
                }
                if (tps.thePage?.ValidTextShow == true)
                {
                    builder.OpenComponent<ValidForPage>(193);
                    builder.AddComponentParameter(194, "tps", tps);
                    builder.AddComponentParameter(195, "titleTextCol", "validForPageTitle");
                    builder.AddComponentReferenceCapture(196, value => validForPage = (ValidForPage)value);
                    builder.CloseComponent();
                }
                builder.OpenComponent<DescriptionPage>(197);
                builder.AddComponentParameter(198, "tps", tps);
                builder.AddComponentParameter(199, "titleTextCol", "descTextTitle4");
                builder.AddComponentReferenceCapture(200, value => pageDesc4 = (DescriptionPage)value);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenComponent<PageBreakPage>(202);
                builder.AddComponentParameter(203, "tps", tps);
                builder.AddComponentReferenceCapture(204, value => pageBreakPage6 = (PageBreakPage)value);
                builder.CloseComponent();

                // Back page
                OpenSection(builder, 206, mouseFooter, "min-height:500px; position: relative;", mouseOverFooter, setBack, "overlayFooterOver", tps.thePage?.FooterVisible);
                // Unlike DividerMarkup this rule uses a top margin, not a fixed height, and is
                // also skipped by html2canvas.
                builder.AddMarkupContent(217, "<div data-html2canvas-ignore=\"true\" style=\"margin-top:20px\" b-ix7c3mqu43><hr b-ix7c3mqu43></div>");
                builder.OpenComponent<FooterPage>(218);
                builder.AddComponentParameter(219, "tps", tps);
                builder.AddComponentParameter(220, "titleTextCol", "footerPageCol1");
                builder.AddComponentReferenceCapture(221, value => footerPage = (FooterPage)value);
                builder.CloseComponent();
                builder.OpenComponent<FooterContactPage>(223);
                builder.AddComponentParameter(224, "tps", tps);
                builder.AddComponentParameter(225, "titleTextCol", "titleTextFooter1");
                builder.AddComponentParameter(226, "titText", "textFooterContact1");
                builder.AddComponentReferenceCapture(227, value => FooterContactPage = (FooterContactPage)value);
                builder.CloseComponent();
                builder.OpenComponent<LogoPrisaTo>(229);
                builder.AddComponentParameter(230, "tps", tps);
                builder.AddComponentParameter(231, "titleTextCol", "titleTextLogo1");
                builder.AddComponentParameter(232, "titText", "textLogoFooterContact1");
                builder.AddComponentReferenceCapture(233, value => LogoPrisaTo = (LogoPrisaTo)value);
                builder.CloseComponent();
                builder.OpenComponent<PoweredByPrisaTo>(235);
                builder.AddComponentParameter(236, "tps", tps);
                builder.AddComponentParameter(237, "titleTextCol", "titleTextPower1");
                builder.AddComponentParameter(238, "titText", "textPoweredFooterContact1");
                builder.AddComponentReferenceCapture(239, value => PoweredByPrisaTo = (PoweredByPrisaTo)value);
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (inDesign == false && inContent == false)
            {
                // Seven elements are opened in this branch: the full-height div, the quote div,
                // the body div, the table, tbody, tr and td. The seven CloseElement calls after
                // the pages close them.
                builder.OpenElement(240, "div");
                builder.AddAttribute(241, "style", "height:100vh");
                builder.AddAttribute(242, CssScope);
                builder.OpenElement(243, "div");
                builder.AddAttribute(244, "id", "quote");
                // invisible == false is false for null, so a null invisible renders like true,
                // with no minimum width and no preview class.
                builder.AddAttribute(245, "style", invisible == false ? "max-width: 1000px;min-width: 860px;" : "max-width: 1000px;");
                builder.AddAttribute(246, "class", invisible == false ? "screenscalePreview" : "");
                builder.AddAttribute(247, CssScope);
                builder.AddMarkupContent(248, "<!doctype html>\n");
                builder.AddMarkupContent(249, "<head b-ix7c3mqu43>" + HeadMetaMarkup + "</head>");

                builder.OpenElement(250, "div");
                builder.AddAttribute(251, "class", "clean-body u_body divbody");
                builder.AddAttribute(252, "style", BodyStyle);
                builder.AddAttribute(253, CssScope);
                builder.OpenElement(254, "table");
                builder.AddAttribute(255, "style", TableStyle);
                builder.AddAttribute(256, "cellpadding", "0");
                builder.AddAttribute(257, "cellspacing", "0");
                builder.AddAttribute(258, CssScope);
                builder.OpenElement(259, "tbody");
                builder.AddAttribute(260, CssScope);
                builder.OpenElement(261, "tr");
                builder.AddAttribute(262, "style", "vertical-align: top; ");
                builder.AddAttribute(263, CssScope);
                builder.OpenElement(264, "td");
                builder.AddAttribute(265, "style", CellStyle);
                builder.AddAttribute(266, CssScope);

                // Letter pages use offset 0 and a4 pages use offset 151. That moves
                // AddPreviewPages' range of 267–417 to 418–568, so the two paper sizes never share
                // a sequence number.
                if (tps.paperSize == "letter")
                {
                    AddPreviewPages(builder, 0, "1055px");
                }

                if (tps.paperSize == "a4")
                {
                    AddPreviewPages(builder, 151, "1120px");
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Emitted after whichever branch ran, even when neither ran, so the style block is
            // always present.
            builder.AddMarkupContent(569, StyleMarkup);
        }

        /// <summary>
        /// Opens a section div and leaves it open for the caller to fill and close. It uses
        /// sequence through sequence+10, so callers space their blocks eleven apart. The div's
        /// click goes to onMouse. When showOverlay is true, an overlay child carries onSelect and
        /// holds the badge if the section is hidden. Without an overlay the badge is added straight
        /// into the div at its own sequence number. A null visibility adds no badge.
        /// </summary>
        private void OpenSection(RenderTreeBuilder builder, int sequence, Action<MouseEventArgs> onMouse, string style, bool showOverlay, Action onSelect, string overlayId, bool? sectionVisible)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onMouse));
            builder.AddAttribute(sequence + 2, "style", style);
            builder.AddAttribute(sequence + 3, CssScope);
            // The overlay's click reaches onSelect first and then bubbles to the section div's
            // onMouse handler.
            if (showOverlay)
            {
                builder.OpenElement(sequence + 4, "div");
                builder.AddAttribute(sequence + 5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onSelect));
                builder.AddAttribute(sequence + 6, "class", "overlay");
                builder.AddAttribute(sequence + 7, "id", overlayId);
                builder.AddAttribute(sequence + 8, CssScope);
                if (sectionVisible == false)
                {
                    builder.AddMarkupContent(sequence + 9, SectionNotVisibleMarkup);
                }
                builder.CloseElement();
            }
            else if (sectionVisible == false)
            {
                // Added at sequence+10, not sequence+9, so the badge inside the overlay and the
                // bare badge keep separate sequence numbers.
                builder.AddMarkupContent(sequence + 10, SectionNotVisibleMarkup);
            }
        }

        /// <summary>
        /// Renders only the sections whose visibility flag is true, each as a div with the given
        /// minimum height, and for all but the back page a page break after it. Every sequence
        /// number is the offset plus a fixed value from 267 to 417, so the offset alone keeps
        /// letter and a4 output apart. Child references are captured here as in the designer, so in
        /// preview the forwarding methods reach visible sections only.
        /// </summary>
        private void AddPreviewPages(RenderTreeBuilder builder, int offset, string pageHeight)
        {
            // A null tps.thePage fails every check here, so no sections render.
            if (tps.thePage?.CoverVisible == true)
            {
                builder.OpenElement(offset + 267, "div");
                // The height string goes straight into the CSS: for a4 this gives
                // "min-height:1120px; background:#e5e2e2".
                builder.AddAttribute(offset + 268, "style", "min-height:" + pageHeight + "; background:#e5e2e2");
                builder.AddAttribute(offset + 269, CssScope);
                builder.OpenComponent<CoverPage>(offset + 270);
                builder.AddComponentParameter(offset + 271, "tps", tps);
                builder.AddComponentParameter(offset + 272, "titleTextCol", "coverTextTitle1");
                builder.AddComponentReferenceCapture(offset + 273, value => coverPage = (CoverPage)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenComponent<PageBreakPage>(offset + 275);
                builder.AddComponentReferenceCapture(offset + 276, value => pageBreakPage1 = (PageBreakPage)value);
                builder.CloseComponent();
            }

            if (tps.thePage?.LetterVisible == true)
            {
                builder.OpenElement(offset + 277, "div");
                builder.AddAttribute(offset + 278, "style", "min-height:" + pageHeight);
                builder.AddAttribute(offset + 279, CssScope);
                builder.OpenComponent<TitlePage>(offset + 280);
                builder.AddComponentParameter(offset + 281, "tps", tps);
                builder.AddComponentParameter(offset + 282, "titText", "titleText1");
                builder.AddComponentParameter(offset + 283, "titleTextCol", "titleTextTitle1");
                builder.AddComponentParameter(offset + 284, "titleText", "Introduction");
                builder.AddComponentReferenceCapture(offset + 285, value => titlePage1 = (TitlePage)value);
                builder.CloseComponent();
                builder.OpenComponent<LetterPage>(offset + 287);
                builder.AddComponentParameter(offset + 288, "tps", tps);
                builder.AddComponentParameter(offset + 289, "titleTextCol", "letterTextTitle1");
                builder.AddComponentParameter(offset + 290, "sigTextCol", "sigTextTitle1");
                builder.AddComponentParameter(offset + 291, "sigTextCol2", "sigTextTitle2");
                builder.AddComponentReferenceCapture(offset + 292, value => letterPage = (LetterPage)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenComponent<PageBreakPage>(offset + 294);
                builder.AddComponentParameter(offset + 295, "tps", tps);
                builder.AddComponentReferenceCapture(offset + 296, value => pageBreakPage2 = (PageBreakPage)value);
                builder.CloseComponent();
            }

            // The items table here gets no mode flags, unlike its designer counterpart.
            if (tps.thePage?.QuoteItemsVisible == true)
            {
                builder.OpenElement(offset + 297, "div");
                builder.AddAttribute(offset + 298, "style", "min-height:" + pageHeight);
                builder.AddAttribute(offset + 299, CssScope);
                builder.OpenComponent<TitlePage>(offset + 300);
                builder.AddComponentParameter(offset + 301, "tps", tps);
                builder.AddComponentParameter(offset + 302, "titText", "titleText2");
                builder.AddComponentParameter(offset + 303, "titleTextCol", "titleTextTitle2");
                builder.AddComponentParameter(offset + 304, "titleText", "Quote Items");
                builder.AddComponentReferenceCapture(offset + 305, value => titlePage2 = (TitlePage)value);
                builder.CloseComponent();
                builder.OpenComponent<DescriptionPage>(offset + 307);
                builder.AddComponentParameter(offset + 308, "tps", tps);
                builder.AddComponentParameter(offset + 309, "titleTextCol", "descTextTitle1");
                builder.AddComponentReferenceCapture(offset + 310, value => pageDesc1 = (DescriptionPage)value);
                builder.CloseComponent();
                builder.OpenComponent<ItemsTablePage>(offset + 312);
                builder.AddComponentParameter(offset + 313, "tps", tps);
                builder.AddComponentParameter(offset + 314, "titleTextCol", "itemsTableCol1");
                builder.AddComponentReferenceCapture(offset + 315, value => ItemsTablePage = (ItemsTablePage)value);
                builder.CloseComponent();
                builder.OpenComponent<PageMiniBreakPage>(offset + 317);
                builder.AddComponentParameter(offset + 318, "tps", tps);
                builder.AddComponentReferenceCapture(offset + 319, value => PageMiniBreakPage1 = (PageMiniBreakPage)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenComponent<PageBreakPage>(offset + 320);
                builder.AddComponentParameter(offset + 321, "tps", tps);
                builder.AddComponentReferenceCapture(offset + 322, value => pageBreakPage3 = (PageBreakPage)value);
                builder.CloseComponent();
            }

            if (tps.thePage?.SummaryVisible == true)
            {
                builder.OpenElement(offset + 323, "div");
                builder.AddAttribute(offset + 324, "style", "min-height:" + pageHeight + ";position: relative;");
                builder.AddAttribute(offset + 325, CssScope);
                builder.OpenComponent<TitlePage>(offset + 326);
                builder.AddComponentParameter(offset + 327, "tps", tps);
                builder.AddComponentParameter(offset + 328, "titText", "titleText4");
                builder.AddComponentParameter(offset + 329, "titleTextCol", "titleTextTitle4");
                builder.AddComponentParameter(offset + 330, "titleText", "Quote Summary");
                builder.AddComponentReferenceCapture(offset + 331, value => titlePage4 = (TitlePage)value);
                builder.CloseComponent();
                builder.OpenComponent<DescriptionPage>(offset + 333);
                builder.AddComponentParameter(offset + 334, "tps", tps);
                builder.AddComponentParameter(offset + 335, "titleTextCol", "descTextTitle3");
                builder.AddComponentReferenceCapture(offset + 336, value => pageDesc3 = (DescriptionPage)value);
                builder.CloseComponent();
                builder.OpenComponent<SummaryTablePage>(offset + 338);
                builder.AddComponentParameter(offset + 339, "tps", tps);
                builder.AddComponentParameter(offset + 340, "titleTextCol", "itemsTableCol3");
                builder.AddComponentReferenceCapture(offset + 341, value => SummaryTablePage = (SummaryTablePage)value);
                builder.CloseComponent();
                builder.OpenComponent<ItemSummaryTotals>(offset + 343);
                builder.AddComponentParameter(offset + 344, "tps", tps);
                builder.AddComponentParameter(offset + 345, "titleTextCol", "sumTotalsCol1");
                builder.AddComponentReferenceCapture(offset + 346, value => ItemSummaryTotals = (ItemSummaryTotals)value);
                builder.CloseComponent();
                builder.OpenComponent<PageMiniBreakPage>(offset + 348);
                builder.AddComponentParameter(offset + 349, "tps", tps);
                builder.AddComponentReferenceCapture(offset + 350, value => PageMiniBreakPage3 = (PageMiniBreakPage)value);
                builder.CloseComponent();
                builder.OpenComponent<DescriptionFooterPage>(offset + 352);
                builder.AddComponentParameter(offset + 353, "tps", tps);
                builder.AddComponentParameter(offset + 354, "titleTextCol", "descTextTitleFoot");
                builder.AddComponentReferenceCapture(offset + 355, value => pageDescFoot = (DescriptionFooterPage)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenComponent<PageBreakPage>(offset + 356);
                builder.AddComponentParameter(offset + 357, "tps", tps);
                builder.AddComponentReferenceCapture(offset + 358, value => pageBreakPage5 = (PageBreakPage)value);
                builder.CloseComponent();
            }

            if (tps.thePage?.TermsVisible == true)
            {
                builder.OpenElement(offset + 359, "div");
                builder.AddAttribute(offset + 360, "style", "min-height:" + pageHeight);
                builder.AddAttribute(offset + 361, CssScope);
                builder.OpenComponent<TitlePage>(offset + 362);
                builder.AddComponentParameter(offset + 363, "tps", tps);
                builder.AddComponentParameter(offset + 364, "titText", "titleText5");
                builder.AddComponentParameter(offset + 365, "titleTextCol", "titleTextTitle5");
                builder.AddComponentParameter(offset + 366, "titleText", "Terms and Conditions");
                builder.AddComponentReferenceCapture(offset + 367, value => titlePage5 = (TitlePage)value);
                builder.CloseComponent();
                builder.OpenComponent<SubHead>(offset + 369);
                builder.AddComponentParameter(offset + 370, "tps", tps);
                builder.AddComponentParameter(offset + 371, "titText", "titleTextSub2");
                builder.AddComponentParameter(offset + 372, "titleTextCol", "titleTextSub2");
                builder.AddComponentParameter(offset + 373, "Title", "Terms");
                builder.AddComponentReferenceCapture(offset + 374, value => SubHead2 = (SubHead)value);
                builder.CloseComponent();
                if (tps.thePage?.ShowPaymentTerms == true)
                {
                    builder.OpenComponent<PaymentSummaryPage>(offset + 375);
                    builder.AddComponentParameter(offset + 376, "inDesign", inDesign);
                    builder.AddComponentParameter(offset + 377, "inContent", inContent);
                    builder.AddComponentParameter(offset + 378, "tps", tps);
                    builder.AddComponentParameter(offset + 379, "titleTextCol", "pagePaySummaryTitle");
                    builder.AddComponentParameter(offset + 380, "titleTextCol2", "pagePaySummaryTitle2");
                    builder.AddComponentReferenceCapture(offset + 381, value => pagePaySummary = (PaymentSummaryPage)value);
                    builder.CloseComponent();
                }
                if (tps.thePage?.ValidTextShow == true)
                {
                    builder.OpenComponent<ValidForPage>(offset + 382);
                    builder.AddComponentParameter(offset + 383, "tps", tps);
                    builder.AddComponentParameter(offset + 384, "titleTextCol", "validForPageTitle");
                    builder.AddComponentReferenceCapture(offset + 385, value => validForPage = (ValidForPage)value);
                    builder.CloseComponent();
                }
                builder.OpenComponent<DescriptionPage>(offset + 386);
                builder.AddComponentParameter(offset + 387, "tps", tps);
                builder.AddComponentParameter(offset + 388, "titleTextCol", "descTextTitle4");
                builder.AddComponentReferenceCapture(offset + 389, value => pageDesc4 = (DescriptionPage)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenComponent<PageBreakPage>(offset + 390);
                builder.AddComponentParameter(offset + 391, "tps", tps);
                builder.AddComponentReferenceCapture(offset + 392, value => pageBreakPage6 = (PageBreakPage)value);
                builder.CloseComponent();
            }

            if (tps.thePage?.FooterVisible == true)
            {
                // The back page block ends at offset + 417. New elements anywhere in this method
                // need numbers above 417, a larger a4 offset to keep the two ranges apart, and a
                // higher number for the style block in BuildRenderTree.
                builder.OpenElement(offset + 393, "div");
                builder.AddAttribute(offset + 394, "style", "min-height:" + pageHeight);
                builder.AddAttribute(offset + 395, CssScope);
                builder.OpenComponent<FooterPage>(offset + 396);
                builder.AddComponentParameter(offset + 397, "tps", tps);
                builder.AddComponentParameter(offset + 398, "titleTextCol", "footerPageCol1");
                builder.AddComponentReferenceCapture(offset + 399, value => footerPage = (FooterPage)value);
                builder.CloseComponent();
                builder.OpenComponent<FooterContactPage>(offset + 401);
                builder.AddComponentParameter(offset + 402, "tps", tps);
                builder.AddComponentParameter(offset + 403, "titleTextCol", "titleTextFooter1");
                builder.AddComponentParameter(offset + 404, "titText", "textFooterContact1");
                builder.AddComponentReferenceCapture(offset + 405, value => FooterContactPage = (FooterContactPage)value);
                builder.CloseComponent();
                builder.OpenComponent<LogoPrisaTo>(offset + 407);
                builder.AddComponentParameter(offset + 408, "tps", tps);
                builder.AddComponentParameter(offset + 409, "titleTextCol", "titleTextLogo1");
                builder.AddComponentParameter(offset + 410, "titText", "textLogoFooterContact1");
                builder.AddComponentReferenceCapture(offset + 411, value => LogoPrisaTo = (LogoPrisaTo)value);
                builder.CloseComponent();
                builder.OpenComponent<PoweredByPrisaTo>(offset + 413);
                builder.AddComponentParameter(offset + 414, "tps", tps);
                builder.AddComponentParameter(offset + 415, "titleTextCol", "titleTextPower1");
                builder.AddComponentParameter(offset + 416, "titText", "textPoweredFooterContact1");
                builder.AddComponentReferenceCapture(offset + 417, value => PoweredByPrisaTo = (PoweredByPrisaTo)value);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }


    }

}
