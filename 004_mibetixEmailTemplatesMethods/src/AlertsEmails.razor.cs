/*
 * Renders an HTML alert email as a Blazor component using table layout and inline styles.
 * BuildRenderTree emits a header showing domains, then a body whose single alert row is chosen by
 * emailType, then two fixed spacer rows and a "powered by" footer. Helpers take a base sequence
 * number and add fixed offsets, and all but OpenTable close what they open. That is why the
 * CloseElements counts in BuildRenderTree track what remains open. A DotNetObjectReference is
 * created after the first render and released in Dispose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace mibetix.EmailTemplatesMethods
{
    [Route("/Emailers/AlertsEmails")]
    public class AlertsEmails : ComponentBase, IDisposable, IAsyncDisposable
    {
        private const string OuterStyle = "background-color:#ffffff;margin:0auto;margin-top:10px;margin-bottom:10px;padding:0;font-family:Arial,sans-serif;font-size:15px;color:#4a4a4a;";
        private const string OuterTableStyle = "border-collapse:collapse;width:600px;color:#4a4a4a;";
        private const string BodyTableStyle = "border-collapse: collapse; line-height: 1.66em; font-size: 15px; border-radius: 10px; font-family: Arial,sans-serif; color: #4a4a4a; background:#ccc;";
        private const string FooterTableStyle = "border-collapse: collapse; line-height: 1.66em;font-size:15px;font-family:Arial,sans-serif;color:#4a4a4a;";
        private const string HeadingStyle = "color:#333;font-size:20px;font-family:Arial,sans-serif;";

        [Parameter]
        public string domains { get; set; }
        [Parameter]
        public string oridigalOrderID { get; set; }
        [Parameter]
        public string quoteResID { get; set; }

        [Parameter]
        public string LogoImage { get; set; }

        /// <summary>
        /// Body text of the alert: rendered as raw HTML for every type but MinStock, and as encoded
        /// text for MinStock.
        /// </summary>
        [Parameter]
        public string alertMessage { get; set; }

        [Parameter]
        public bool isProd { get; set; }
        [Parameter]
        public string Total { get; set; }

        /// <summary>
        /// Picks the alert heading; a value not among the five checked gives a body holding only
        /// the spacer rows.
        /// </summary>
        [Parameter]
        public EmailerTypesAlerts emailType { get; set; }

        /// <summary>
        /// Created on first render, so it is null if the component is disposed before rendering;
        /// Dispose checks for this.
        /// </summary>
        private DotNetObjectReference<AlertsEmails> ObjectReference;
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
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", OuterStyle);
            builder.AddAttribute(2, "align", "center");

            // Domain header
            OpenTable(builder, 10, OuterTableStyle, "500", "center", null);
            // OpenTable used 10..17 here and 30..37 below. The header tables are 500 wide, with 20
            // + 460 + 20 pixel cells, narrower than the 600 pixel body.
            builder.OpenElement(20, "tbody");
            builder.OpenElement(21, "tr");
            builder.OpenElement(22, "td");
            OpenTable(builder, 30, "border-collapse:collapse;", "500", null, "#FFFFFF");
            builder.OpenElement(40, "tbody");
            builder.OpenElement(41, "tr");
            builder.AddMarkupContent(42, "<td width='20'></td>\n                                ");
            builder.OpenElement(43, "td");
            builder.AddAttribute(44, "style", "padding-top:20px; padding-bottom:2px;");
            builder.AddAttribute(45, "width", "460");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "style", HeadingStyle);
            builder.AddMarkupContent(48, "<br>");
            builder.OpenElement(49, "strong");
            // domains is written as encoded text and forms the bold header title.
            builder.AddContent(50, domains);
            builder.CloseElement();
            builder.AddMarkupContent(51, "<br><br>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(52, "\n                                <td width='20'></td>");
            // Closes tr 41, tbody 40, table 30, td 22, tr 21, tbody 20 and table 10, leaving only
            // the outer div open.
            CloseElements(builder, 7);

            // Alert body
            builder.AddMarkupContent(60, "\n    <br>\n    ");
            // Opens table 70, tbody 80, tr 81, td 82, table 90 and tbody 100. The inner four are
            // closed after the spacer rows, and tbody 80 and table 70 by the final close.
            OpenTable(builder, 70, OuterTableStyle, "600", "center", null);
            builder.OpenElement(80, "tbody");
            builder.OpenElement(81, "tr");
            builder.OpenElement(82, "td");
            OpenTable(builder, 90, BodyTableStyle, "600", null, null);
            builder.OpenElement(100, "tbody");

            // At most one branch matches. AddAlertRow uses base to base+18, so bases 20 apart
            // (110, 130, 150, 170, 190) never overlap, and the spacer rows start at 210.
            if (emailType == EmailerTypesAlerts.BeforeDue)
            {
                AddAlertRow(builder, 110, "Before due alert", true);
            }
            if (emailType == EmailerTypesAlerts.Reminder)
            {
                AddAlertRow(builder, 130, "Reminder", true);
            }
            if (emailType == EmailerTypesAlerts.MinStock)
            {
                // MinStock is the one type whose message is encoded, so any tags in alertMessage
                // show as literal text.
                AddAlertRow(builder, 150, "Minimum Inventory Warning", false);
            }
            if (emailType == EmailerTypesAlerts.ReorderStock)
            {
                AddAlertRow(builder, 170, "Minimum level Inventory Warning", true);
            }
            if (emailType == EmailerTypesAlerts.General)
            {
                AddAlertRow(builder, 190, "Alert", true);
            }

            // Fixed spacer row with an empty inner table, keeping the three-column layout of 20,
            // 500 and 90 pixels.
            builder.AddMarkupContent(210, "<tr><td width='20'></td>\n                                <td width='500'><table border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tr></tr>\n                                        <tr><td style=\"padding: 12px 18px 12px 18px;\"></td></tr></table></td>\n                                <td width='90'></td></tr>\n                            ");
            builder.AddMarkupContent(211, "<tr><td width='20'></td>\n                                <td width='500'></td>\n                                <td width='90'></td></tr>");
            // Closes tbody 100, table 90, td 82 and tr 81, so the footer row goes into tbody 80.
            CloseElements(builder, 4);

            builder.AddMarkupContent(220, "\n            ");
            AddFooter(builder, 230);
            // Once the footer has closed its own eight elements, closes tbody 80, table 70 and the
            // outer div.
            CloseElements(builder, 3);
        }

        /// <summary>
        /// Emits one closed tr with a bold heading "&lt;heading&gt; from &lt;domains&gt;" and a
        /// second div holding alertMessage. With heading "Reminder" and domains example.com, the
        /// heading reads "Reminder from example.com". The heading is raw markup and domains is
        /// encoded text.
        /// </summary>
        private void AddAlertRow(RenderTreeBuilder builder, int sequence, string heading, bool messageIsMarkup)
        {
            builder.OpenElement(sequence, "tr");
            builder.AddMarkupContent(sequence + 1, "<td width='20'></td>\n                                    ");
            builder.OpenElement(sequence + 2, "td");
            builder.AddAttribute(sequence + 3, "width", "500");
            builder.OpenElement(sequence + 4, "div");
            builder.AddAttribute(sequence + 5, "style", HeadingStyle);
            builder.AddMarkupContent(sequence + 6, "<br>");
            builder.OpenElement(sequence + 7, "strong");
            builder.AddMarkupContent(sequence + 8, "\n                                                " + heading + " from ");
            builder.AddContent(sequence + 9, domains);
            builder.CloseElement();
            builder.AddMarkupContent(sequence + 10, "<br><br>");
            builder.CloseElement();
            builder.AddMarkupContent(sequence + 11, "\n\n                                        ");
            builder.OpenElement(sequence + 12, "div");
            builder.AddAttribute(sequence + 13, "style", HeadingStyle);
            builder.AddMarkupContent(sequence + 14, "<br>\n                                            ");
            // Each branch has its own sequence, as the renderer requires for distinct source
            // positions. MarkupString writes alertMessage unencoded, while the plain string is
            // HTML-encoded.
            if (messageIsMarkup)
            {
                builder.AddContent(sequence + 15, new MarkupString(alertMessage));
            }
            else
            {
                builder.AddContent(sequence + 16, alertMessage);
            }
            builder.AddMarkupContent(sequence + 17, "\n                                            <br>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(sequence + 18, "\n                                    <td width='90'></td>");
            builder.CloseElement();
        }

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
        /// Opens a table and sets its attributes but leaves it open. It always reserves base to
        /// base+7, with +6 and +7 used only for a non-null align or bgcolor.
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
        /// Closes the count most recently opened elements, innermost first; count must match what
        /// the caller still has open.
        /// </summary>
        private static void CloseElements(RenderTreeBuilder builder, int count)
        {
            for (var i = 0; i < count; i++)
            {
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Does nothing; releasing the reference is left to Dispose and DisposeOld.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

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
