/*
 * A Blazor component, routed to a fixed path, builds the markup of an email layout by hand. The
 * layout is a centred 600-pixel wrapper holding three parts: a logo header table, a body table
 * whose greeting rows appear only when emailType holds its default value, and a support footer.
 * Only the recipient's first name, taken from desktopData, and the domains text are read while
 * rendering. On the first render the component creates a reference to itself, and the three
 * disposal methods release it. MarketingData is a separate holder whose phone and email carry
 * Required validation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
namespace mibetix.EmailTemplatesMethods;

[Route("/Emailers/DesktopApp")]
public class DesktopApp : ComponentBase,IDisposable,IAsyncDisposable
{
    /// <summary>
    /// Stays null until the first render assigns it, so every disposal path checks for null before
    /// disposing.
    /// </summary>
    DotNetObjectReference<DesktopApp>? ObjectReference;
    [Parameter] public string dbName { get; set; }
    /// <summary>
    /// Only firstName is read from this, and only inside the default-emailType branch.
    /// </summary>
    [Parameter] public DesktopData desktopData { get; set; }
    [Parameter] public bool isProd { get; set; }
    /// <summary>
    /// Rendering compares this against the type's default value: equal adds the greeting row,
    /// anything else leaves the body with spacer rows only.
    /// </summary>
    [Parameter] public DektopTypesMark emailType { get; set; }
    [Parameter] public string StorageName { get; set; }
    [Parameter] public string SystemName { get; set; }
    /// <summary>
    /// Read twice while rendering: appended to " Logo" for the image alt text, and added as encoded
    /// text after "Thankyou for evaluating ".
    /// </summary>
    [Parameter] public string domains { get; set; }
    [Parameter] public string MainLocalHostDomain { get; set; }

    /// <summary>
    /// Applied only to the personalised greeting div; the other paragraphs repeat the same style
    /// inside raw markup strings.
    /// </summary>
    private const string ParagraphStyle = "color:#333;font-size:16px;font-family:Arial,sans-serif";

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Limits creation to one reference per component instance, because later renders pass
        // false.
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }

    public async void DisposeOld()
    {
        if (ObjectReference is not null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Writes four attributes at sequence through sequence + 3, so each caller must leave four
    /// numbers free. For example, passing 5 uses 5 to 8, and the next attribute starts at 9.
    /// </summary>
    private static void AddFullWidthTable(RenderTreeBuilder builder, int sequence)
    {
        builder.AddAttribute(sequence, "border", "0");
        builder.AddAttribute(sequence + 1, "width", "600");
        builder.AddAttribute(sequence + 2, "cellspacing", "0");
        builder.AddAttribute(sequence + 3, "cellpadding", "0");
    }

    /// <summary>
    /// Sequence numbers are fixed literals tied to source position, so the renderer's diff can
    /// match frames between renders. Each OpenElement must be balanced by a CloseElement in strict
    /// nesting order, or the tree is malformed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "background-color:#ffffff;margin:0auto;margin-top:10px;margin-bottom:10px;padding:0;font-family:Arial,sans-serif;font-size:15px;color:#4a4a4a;");
        builder.AddAttribute(2, "align", "center");

        // Header with logo
        builder.OpenElement(3, "table");
        builder.AddAttribute(4, "style", "border-collapse:collapse;width:600px;color:#4a4a4a;");
        AddFullWidthTable(builder, 5);
        builder.AddAttribute(9, "align", "center");
        builder.OpenElement(10, "tbody");
        builder.OpenElement(11, "tr");
        builder.OpenElement(12, "td");
        builder.OpenElement(13, "table");
        builder.AddAttribute(14, "style", "border-collapse:collapse;");
        AddFullWidthTable(builder, 15);
        builder.AddAttribute(19, "bgcolor", "#FFFFFF");
        builder.OpenElement(20, "tbody");
        builder.OpenElement(21, "tr");
        builder.AddMarkupContent(22, "<td width='20'></td>\n                                ");
        builder.OpenElement(23, "td");
        builder.AddAttribute(24, "style", "padding-top:20px; padding-bottom:30px;");
        builder.AddAttribute(25, "width", "560");
        builder.OpenElement(26, "img");
        builder.AddAttribute(27, "src", "https://assets.example/logowhitebackgroundsmall.jpg?sig=YOUR_SAS_SIGNATURE");
        // The alt text is built from domains, for example "acme" gives "acme Logo".
        builder.AddAttribute(28, "alt", domains + " Logo");
        builder.AddAttribute(29, "style", "height: 100%; width: 120px");
        builder.CloseElement(); // img
        builder.CloseElement(); // td
        builder.AddMarkupContent(30, "\n                                    <td width='20'></td>");
        builder.CloseElement(); // tr
        builder.CloseElement(); // tbody
        builder.CloseElement(); // table
        builder.CloseElement(); // td
        builder.CloseElement(); // tr
        builder.CloseElement(); // tbody
        builder.CloseElement(); // table
        builder.AddMarkupContent(31, "\n        ");

        // Body
        builder.OpenElement(32, "table");
        builder.AddAttribute(33, "style", "border-collapse:collapse;width:600px;color:#4a4a4a;");
        AddFullWidthTable(builder, 34);
        builder.AddAttribute(38, "align", "center");
        builder.OpenElement(39, "tbody");
        builder.OpenElement(40, "tr");
        builder.OpenElement(41, "td");
        builder.OpenElement(42, "table");
        builder.AddAttribute(43, "style", "border-collapse: collapse; line-height: 1.66em; font-size: 15px; border-radius: 10px; font-family: Arial,sans-serif; color: #4a4a4a; background:#ccc;");
        AddFullWidthTable(builder, 44);
        builder.OpenElement(48, "tbody");

        // Both the greeting and the fixed paragraphs below it sit inside this branch, so a
        // non-default type renders no message text at all.
        if (emailType == default(DektopTypesMark))
        {
            builder.OpenElement(49, "tr");
            builder.AddMarkupContent(50, "<td width='20'></td>\n                                        ");
            builder.OpenElement(51, "td");
            builder.AddAttribute(52, "width", "500");
            builder.AddMarkupContent(53, "<br>");
            // The comparison is exact and case-sensitive: only the literal "tba" falls back to the
            // generic "Hi,". Any other value is added through AddContent, which writes it as
            // encoded text rather than markup.
            if (desktopData.firstName != "tba")
            {
                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "style", ParagraphStyle);
                builder.AddContent(56, "Hi ");
                builder.AddContent(57, desktopData.firstName);
                builder.AddMarkupContent(58, "<br>");
                builder.CloseElement();
            }
            else
            {
                // Raw markup that reproduces ParagraphStyle inline for the nameless greeting.
                builder.AddMarkupContent(59, "<div style=\"color:#333;font-size:16px;font-family:Arial,sans-serif\">Hi,<br></div>");
            }
            // AddMarkupContent inserts these fixed strings as unescaped HTML. That is acceptable
            // here only because no parameter values are concatenated into them.
            builder.AddMarkupContent(60, "<div style='color:#333;font-size:16px;font-family:Arial,sans-serif;'><br>\n                                           Get the full Stackwise.example experience.\n                                                <br></div>\n\n                                            ");
            builder.AddMarkupContent(61, "<div style='color:#333;font-size:16px;font-family:Arial,sans-serif;'><br>\n                                            Use your existing login information.\n                                                <br></div>\n\n                                        ");
            builder.AddMarkupContent(62, "<div style='color:#333;font-size:16px;font-family:Arial,sans-serif;'><br>\n                                           <a style='color:#333; font-size:18px' href=\"https://app.stackwise.example\">Click to open the web app</a>\n                                            <br></div>\n\n                                            ");
            builder.AddMarkupContent(63, "<div style='color:#333;font-size:16px;font-family:Arial,sans-serif;'><br>\n                                            Kind Regards, <br>\n\n                                            Stackwise Support \n                                            <br>\n                                                <br></div>");
            builder.CloseElement(); // td
            builder.AddMarkupContent(64, "\n                                        <td width='90'></td>");
            builder.CloseElement(); // tr
        }

        // This spacer row is rendered whatever emailType holds.
        builder.OpenElement(65, "tr");
        builder.AddMarkupContent(66, "<td width='20'></td>\n                                    ");
        builder.OpenElement(67, "td");
        builder.AddAttribute(68, "width", "500");
        builder.OpenElement(69, "table");
        builder.AddAttribute(70, "border", "0");
        builder.AddAttribute(71, "cellspacing", "0");
        builder.AddAttribute(72, "cellpadding", "0");
        builder.OpenElement(73, "tr");
        builder.CloseElement();
        builder.AddMarkupContent(74, "\n                                            ");
        builder.AddMarkupContent(75, "<tr><td style=\"padding: 12px 18px 12px 18px;\"></td></tr>");
        builder.CloseElement(); // table
        builder.CloseElement(); // td
        builder.AddMarkupContent(76, "\n                                    <td width='90'></td>");
        builder.CloseElement(); // tr
        builder.AddMarkupContent(77, "\n                                ");
        // A row of empty cells 20, 500 and 90 wide, matching the column widths used by the rows
        // above.
        builder.AddMarkupContent(78, "<tr><td width='20'></td>\n                                    <td width='500'></td>\n                                    <td width='90'></td></tr>");
        // These four closes end the inner tbody, the inner table, and the outer td and tr. The
        // outer tbody opened at sequence 39 stays open so the footer row lands inside it.
        builder.CloseElement(); // tbody
        builder.CloseElement(); // table
        builder.CloseElement(); // td
        builder.CloseElement(); // tr
        builder.AddMarkupContent(79, "\n                ");

        // Support footer
        builder.OpenElement(80, "tr");
        builder.OpenElement(81, "td");
        builder.OpenElement(82, "table");
        builder.AddAttribute(83, "style", "border-collapse: collapse; line-height: 1.66em;font-size:15px;font-family:Arial,sans-serif;color:#4a4a4a;");
        AddFullWidthTable(builder, 84);
        builder.AddAttribute(88, "align", "center");
        builder.AddAttribute(89, "bgcolor", "#FFFFFF");
        builder.OpenElement(90, "tbody");
        builder.OpenElement(91, "tr");
        builder.OpenElement(92, "td");
        builder.AddAttribute(93, "width", "400");
        builder.AddMarkupContent(94, "<div style=\"color:#333;font-size:18px;font-family:Arial,sans-serif\"><br><strong><span>Support and Assistence</span></strong></div>\n\n                                        ");
        builder.AddMarkupContent(95, "<div style=\"color:#333;font-size:14px;font-family:Arial,sans-serif\"><span>Please don't hesitate to get in contact regarding any queries you may have.</span></div>\n                                    ");
        builder.OpenElement(96, "div");
        builder.AddAttribute(97, "style", "color:#333;font-size:14px;font-family:Arial,sans-serif");
        builder.OpenElement(98, "span");
        // The text and the domains value are two separate encoded text nodes within one span.
        builder.AddContent(99, "Thankyou for evaluating ");
        builder.AddContent(100, domains);
        builder.CloseElement(); // span
        builder.CloseElement(); // div
        builder.AddMarkupContent(101, "\n\n                                    ");
        // A fixed mail link that opens the reader's mail client in a new target with rel noopener.
        builder.AddMarkupContent(102, "<a style=\"font-size: 12px; font-family: Helvetica, Arial, sans-serif; font-weight: bold; color: #000000; text-decoration: none;\" href='mailto:support@stackwise.example' target='_blank' rel='noopener'>CONTACT US</a>");
        builder.CloseElement(); // td
        builder.CloseElement(); // tr
        builder.CloseElement(); // tbody
        builder.CloseElement(); // table
        builder.CloseElement(); // td
        builder.CloseElement(); // tr
        // Closes the outer tbody, the body's outer table and finally the wrapper div opened at
        // sequence 0.
        builder.CloseElement(); // tbody
        builder.CloseElement(); // table
        builder.CloseElement(); // div
    }

    /// <summary>
    /// Contains no await, so it completes synchronously after releasing the reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (ObjectReference is not null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async void Dispose()
    {
        if (ObjectReference is not null)
        {
            ObjectReference?.Dispose();
        }
    }
}

/// <summary>
/// A plain data holder; only phone and email carry validation attributes, and the other properties
/// accept any value including null.
/// </summary>
public class MarketingData
{
    public string firstName { get; set; }
    public string emailBody { get; set; }
    public string title { get; set; }
    public string lastName { get; set; }
   
    /// <summary>
    /// Required fails only on null, empty or whitespace-only strings; it performs no format check
    /// on the number.
    /// </summary>
    [Required(ErrorMessage="Please enter a valid phone number")]
    public string phone { get; set; }
    [Required(ErrorMessage="Enter your email address above")]
    public string email { get; set; }
    public string Industry{get;set;}

    /// <summary>
    /// Nullable, so a record without an identifier holds null rather than zero.
    /// </summary>
    public long? estID { get; set; }
}
