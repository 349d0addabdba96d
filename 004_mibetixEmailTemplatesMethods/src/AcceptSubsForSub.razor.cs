/*
 * Renders an HTML email about a subcontractor quote request as a Blazor component, building the
 * whole tree in code with table layout and inline styles. BuildRenderTree emits a logo header,
 * then a body whose message row depends on emailType, then an open-quote button row, then a
 * footer. It calls shared helpers that each take a base sequence number and add fixed offsets to
 * it. Every helper except OpenTable closes exactly what it opens, so the CloseElements counts in
 * BuildRenderTree must match what is still open. A DotNetObjectReference to the component is
 * created after the first render and released by the dispose methods.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace mibetix.EmailTemplatesMethods
{
    /// <summary>
    /// The route template has no segments, so every parameter below keeps its default unless the
    /// caller sets it.
    /// </summary>
    [Route("/Emailers/AcceptSubsForSub")]
    public class AcceptSubsForSub : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Shared inline style strings; every element gets its look from a style attribute rather
        /// than a style sheet.
        /// </summary>
        private const string OuterStyle = "background-color:#ffffff;margin:0auto;margin-top:10px;margin-bottom:10px;padding:0;font-family:Arial,sans-serif;font-size:15px;color:#4a4a4a;";
        private const string OuterTableStyle = "border-collapse:collapse;width:600px;color:#4a4a4a;";
        private const string BodyTableStyle = "border-collapse: collapse; line-height: 1.66em; font-size: 15px; border-radius: 10px; font-family: Arial,sans-serif; color: #4a4a4a; background:#ccc;";
        private const string FooterTableStyle = "border-collapse: collapse; line-height: 1.66em;font-size:15px;font-family:Arial,sans-serif;color:#4a4a4a;";
        private const string HeadingStyle = "color:#333;font-size:20px;font-family:Arial,sans-serif;";
        private const string ButtonCellStyle = "padding: 12px 18px 12px 18px; border-radius:5px; background-color: #1F7F4C;";
        private const string ButtonLinkStyle = "font-size: 18px; font-family: Helvetica, Arial, sans-serif; font-weight: bold; color: #ffffff; text-decoration: none; display: inline-block;";
        private const string LogoUrl = "https://assets.example/media/logowhitebackgroundsmall.jpg?sig=SAS_TOKEN_PLACEHOLDER";
        /// <summary>
        /// Raw markup for the button caption; its whitespace is emitted verbatim, and &amp;rarr;
        /// shows as an arrow because AddMarkupContent does not encode it.
        /// </summary>
        private const string OpenQuoteLabel = "\n                                                                OPEN QUOTE &rarr;\n\n                                                            ";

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
        public string Total { get; set; }

        [Parameter]
        public string StorageName { get; set; }
        [Parameter]
        public string SystemName { get; set; }
        /// <summary>
        /// Used for the logo alt text, the production link host, and the footer link and text.
        /// </summary>
        [Parameter]
        public string domains { get; set; }
        [Parameter]
        public string MainLocalHostDomain { get; set; }

        /// <summary>
        /// Selects which message row and which button are rendered; a value other than the three
        /// checked renders only the header, an empty button row and the footer.
        /// </summary>
        [Parameter]
        public EmailerTypesSubSub emailType { get; set; }

        private DotNetObjectReference<AcceptSubsForSub> ObjectReference;
        /// <summary>
        /// The reference is created only on the first render, so it stays null if the component is
        /// disposed before rendering once; each dispose method checks for that.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        /// <summary>
        /// Releases the same reference as Dispose; it is not an interface member, so the framework
        /// does not call it on disposal.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This outer div is closed by the last of the final three CloseElements calls.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", OuterStyle);
            builder.AddAttribute(2, "align", "center");

            // Logo header
            OpenTable(builder, 10, OuterTableStyle, "600", "center", null);
            // OpenTable took sequences 10 to 17, so this tbody starts at 20; likewise the inner
            // table at 30 ends at 37 and its tbody uses 40.
            builder.OpenElement(20, "tbody");
            builder.OpenElement(21, "tr");
            builder.OpenElement(22, "td");
            OpenTable(builder, 30, "border-collapse:collapse;", "600", null, "#FFFFFF");
            builder.OpenElement(40, "tbody");
            builder.OpenElement(41, "tr");
            // Spacer cells are added as raw markup; 20 + 560 + 20 makes the 600 pixel row.
            builder.AddMarkupContent(42, "<td width='20'></td>\n                                    ");
            builder.OpenElement(43, "td");
            builder.AddAttribute(44, "style", "padding-top:20px; padding-bottom:30px;");
            builder.AddAttribute(45, "width", "560");
            builder.OpenElement(46, "img");
            builder.AddAttribute(47, "src", LogoUrl);
            // With domains set to example.com the alt text reads "example.com Logo".
            builder.AddAttribute(48, "alt", domains + " Logo");
            builder.AddAttribute(49, "style", "height: 100%; width: 150px");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(50, "\n                                    <td width='20'></td>");
            // Closes, innermost first, tr 41, tbody 40 and table 30, then td 22, tr 21, tbody 20
            // and table 10, leaving only the outer div open.
            CloseElements(builder, 7);

            // Message body
            builder.AddMarkupContent(60, "\n        ");
            // Table 70, tbody 80, tr 81, td 82, table 90 and tbody 100 stay open through the
            // message and button rows; the inner four are closed by CloseElements(builder, 4) and
            // tbody 80 and table 70 by the final close.
            OpenTable(builder, 70, OuterTableStyle, "600", "center", null);
            builder.OpenElement(80, "tbody");
            builder.OpenElement(81, "tr");
            builder.OpenElement(82, "td");
            OpenTable(builder, 90, BodyTableStyle, "600", null, null);
            builder.OpenElement(100, "tbody");

            // The checks are independent, but emailType holds one value, so at most one message
            // row is emitted. AddStatusRow uses base to base+13, so 110..123 and 125..138 stay
            // clear of the SubmittedSub row starting at 140.
            if (emailType == EmailerTypesSubSub.AcceptedSub)
            {
                // The note is raw markup placed in the cell after the heading div; for DeclinedSub
                // it is null and nothing is added.
                AddStatusRow(builder, 110, "accepted", "You have until the deadline date to respond with a full quote.<br><br>");
            }
            if (emailType == EmailerTypesSubSub.DeclinedSub)
            {
                AddStatusRow(builder, 125, "declined", null);
            }
            if (emailType == EmailerTypesSubSub.SubmittedSub)
            {
                // Inline row with two bold lines, the company and the quote total; CompanyName and
                // Total go through AddContent and are encoded as text, while the surrounding
                // strings are raw markup.
                builder.OpenElement(140, "tr");
                builder.AddMarkupContent(141, "<td width='20'></td>\n                                ");
                builder.OpenElement(142, "td");
                builder.AddAttribute(143, "width", "500");
                builder.OpenElement(144, "div");
                builder.AddAttribute(145, "style", HeadingStyle);
                builder.AddMarkupContent(146, "<br>");
                builder.OpenElement(147, "strong");
                builder.AddMarkupContent(148, "\n                                           You have quoted ");
                builder.AddContent(149, CompanyName);
                builder.AddMarkupContent(150, ".\n                                        ");
                builder.CloseElement();
                builder.AddMarkupContent(151, "<br><br>\n\n                                        <br>");
                builder.OpenElement(152, "strong");
                builder.AddMarkupContent(153, "\n                                            Your quote total is: ");
                builder.AddContent(154, Total);
                builder.CloseElement();
                builder.AddMarkupContent(155, "<br><br>");
                builder.CloseElement();
                builder.CloseElement();
                // The 90 pixel trailing cell follows the closed td inside the same row; 20 + 500 +
                // 90 matches the status rows' columns.
                builder.AddMarkupContent(156, "\n                                <td width='90'></td>");
                builder.CloseElement();
            }

            // Open quote button
            builder.OpenElement(170, "tr");
            // Button row nesting: tr 170, td 172, table 174, tr 178, and the button cell goes into
            // tr 178.
            builder.AddMarkupContent(171, "<td width='20'></td>\n                                    ");
            builder.OpenElement(172, "td");
            builder.AddAttribute(173, "width", "500");
            builder.OpenElement(174, "table");
            builder.AddAttribute(175, "border", "0");
            builder.AddAttribute(176, "cellspacing", "0");
            builder.AddAttribute(177, "cellpadding", "0");
            builder.OpenElement(178, "tr");
            // AcceptedSub links to the estimates list and SubmittedSub to the requests list, with
            // bases 190 and 200 each spanning 8 sequences. DeclinedSub adds nothing, leaving tr
            // 178 empty.
            if (emailType == EmailerTypesSubSub.AcceptedSub)
            {
                AddOpenQuoteButton(builder, 190, "/Work/EstimatesPages/estimateslist");
            }
            if (emailType == EmailerTypesSubSub.SubmittedSub)
            {
                AddOpenQuoteButton(builder, 200, "/Work/RequestsPages/estimateslist");
            }
            // Closes tr 178; the spacer row below is markup inside table 174, which the next
            // CloseElement ends.
            builder.CloseElement();
            builder.AddMarkupContent(210, "\n                                            ");
            builder.AddMarkupContent(211, "<tr><td style=\"padding: 12px 18px 12px 18px;\"></td></tr>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(212, "\n                                    <td width='90'></td>");
            // Closes tr 170 after its trailing 90 pixel cell.
            builder.CloseElement();
            builder.AddMarkupContent(213, "\n                                ");
            builder.AddMarkupContent(214, "<tr><td width='20'></td>\n                                    <td width='500'></td>\n                                    <td width='90'></td></tr>");
            // Closes tbody 100, table 90, td 82 and tr 81, so the footer row lands in tbody 80.
            CloseElements(builder, 4);

            builder.AddMarkupContent(220, "\n                ");
            AddFooter(builder, 230);
            // AddFooter has closed its own elements, so these three close tbody 80, table 70 and
            // the outer div 0.
            CloseElements(builder, 3);
        }

        /// <summary>
        /// Emits one complete tr reading "You have &lt;action&gt; &lt;CompanyName&gt; quote
        /// request." and closes everything it opens, using sequences base to base+13. The action is
        /// raw markup and CompanyName is encoded text.
        /// </summary>
        private void AddStatusRow(RenderTreeBuilder builder, int sequence, string action, string note)
        {
            builder.OpenElement(sequence, "tr");
            builder.AddMarkupContent(sequence + 1, "<td width='20'></td>\n                                        ");
            builder.OpenElement(sequence + 2, "td");
            builder.AddAttribute(sequence + 3, "width", "500");
            builder.OpenElement(sequence + 4, "div");
            builder.AddAttribute(sequence + 5, "style", HeadingStyle);
            builder.AddMarkupContent(sequence + 6, "<br>");
            builder.OpenElement(sequence + 7, "strong");
            builder.AddMarkupContent(sequence + 8, "\n                                                    You have " + action + " ");
            builder.AddContent(sequence + 9, CompanyName);
            builder.AddMarkupContent(sequence + 10, " quote request.\n                                                ");
            builder.CloseElement();
            builder.AddMarkupContent(sequence + 11, "<br><br>");
            builder.CloseElement();
            // The note goes inside td base+2 after the heading div has closed; sequence base+12 is
            // used only when a note is given.
            if (note != null)
            {
                builder.AddMarkupContent(sequence + 12, note);
            }
            builder.CloseElement();
            builder.AddMarkupContent(sequence + 13, "\n                                        <td width='90'></td>");
            builder.CloseElement();
        }

        private void AddOpenQuoteButton(RenderTreeBuilder builder, int sequence, string pagePath)
        {
            var host = isProd ? "app." + domains : MainLocalHostDomain;
            builder.OpenElement(sequence, "td");
            builder.AddAttribute(sequence + 1, "style", ButtonCellStyle);
            builder.OpenElement(sequence + 2, "a");
            builder.AddAttribute(sequence + 3, "style", ButtonLinkStyle);
            builder.AddAttribute(sequence + 4, "href", "https://" + host + pagePath + "?estid=" + oridigalOrderID);
            builder.AddAttribute(sequence + 5, "target", "_blank");
            // target _blank opens a new tab, and rel noopener keeps that page from reaching the
            // opening window.
            builder.AddAttribute(sequence + 6, "rel", "noopener");
            builder.AddMarkupContent(sequence + 7, OpenQuoteLabel);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Opens tr and td in the caller's tbody, then a nested table, tbody, tr, td, div and a
        /// link reading "powered by &lt;domains&gt;". OpenTable reserves base+2 to base+9, which is
        /// why the tbody uses base+10. The final CloseElements(8) closes everything opened here.
        /// </summary>
        private void AddFooter(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenElement(sequence, "tr");
            builder.OpenElement(sequence + 1, "td");
            OpenTable(builder, sequence + 2, FooterTableStyle, "600", "center", "#FFFFFF");
            builder.OpenElement(sequence + 10, "tbody");
            builder.OpenElement(sequence + 11, "tr");
            builder.OpenElement(sequence + 12, "td");
            builder.AddAttribute(sequence + 13, "width", "560");
            builder.OpenElement(sequence + 14, "div");
            builder.AddAttribute(sequence + 15, "style", "color: #111; font-size: 12px; font-family: Arial,sans-serif;");
            builder.AddMarkupContent(sequence + 16, "\n                                        powered by ");
            builder.OpenElement(sequence + 17, "a");
            builder.AddAttribute(sequence + 18, "style", "color: #111; text-decoration: none;");
            builder.AddAttribute(sequence + 19, "href", "https://www." + domains);
            builder.AddAttribute(sequence + 20, "target", "_blank");
            builder.AddAttribute(sequence + 21, "rel", "noopener");
            builder.AddContent(sequence + 22, domains);
            CloseElements(builder, 8);
        }

        /// <summary>
        /// Opens a table and sets its attributes but leaves it open for the caller to close. It
        /// always reserves base to base+7, using +6 and +7 only for a non-null align or bgcolor, so
        /// the caller's next sequence must be base+8 or higher.
        /// </summary>
        private static void OpenTable(RenderTreeBuilder builder, int sequence, string style, string width, string align, string bgcolor)
        {
            builder.OpenElement(sequence, "table");
            builder.AddAttribute(sequence + 1, "style", style);
            builder.AddAttribute(sequence + 2, "border", "0");
            builder.AddAttribute(sequence + 3, "width", width);
            builder.AddAttribute(sequence + 4, "cellspacing", "0");
            builder.AddAttribute(sequence + 5, "cellpadding", "0");
            if (align != null)
            {
                builder.AddAttribute(sequence + 6, "align", align);
            }
            if (bgcolor != null)
            {
                builder.AddAttribute(sequence + 7, "bgcolor", bgcolor);
            }
        }

        /// <summary>
        /// Closes the count most recently opened elements, innermost first; count must equal the
        /// number of elements the caller still has open at that point.
        /// </summary>
        private static void CloseElements(RenderTreeBuilder builder, int count)
        {
            for (var i = 0; i < count; i++)
            {
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Releases the reference created on first render; nothing is awaited, so it completes
        /// synchronously.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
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

}
