/*
 * Renders a quote-request notification email as nested HTML tables, written straight into the
 * render tree. The parent supplies the parameters. emailType chooses between a new-request
 * message, which embeds the request body, and an update message. Both variants end with a button
 * linking to the estimate named by signupData.estID, on a host chosen by isProd. A
 * DotNetObjectReference to the component is created after the first render and released by
 * whichever disposal method is called. SignupData carries the requester details that the template
 * reads.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.ComponentModel.DataAnnotations;
using Microsoft.JSInterop;

namespace mibetix.EmailTemplatesMethods;
/// <summary>
/// The route lets the component be reached as a page at this path, as well as being rendered as a
/// child with parameters.
/// </summary>
[Route("/Emailers/QuoteRequest")]
public class QuoteRequest : ComponentBase, IAsyncDisposable,IDisposable
{
    /// <summary>
    /// This stays null until the first render has completed. Every disposal path checks it for
    /// null, so disposing before any render does nothing.
    /// </summary>
    DotNetObjectReference<QuoteRequest> ObjectReference;
    [Parameter] public string? CompanyName { get; set; }
    [Parameter] public string? dbName { get; set; }
    /// <summary>
    /// Must be non-null when rendering, because firstName, title, emailBody and estID are read from
    /// it. estID.Value throws InvalidOperationException when estID has no value.
    /// </summary>
    [Parameter] public SignupData signupData { get; set; }
    /// <summary>
    /// When false, the quote button points at MainLocalHostDomain. When true, it points at "app."
    /// followed by domains.
    /// </summary>
    [Parameter] public bool isProd { get; set; }
    /// <summary>
    /// Only NewRequest and UpdateRequest produce a message row and a button cell. Any other value
    /// renders the logo, an empty button row and the support block.
    /// </summary>
    [Parameter] public EmailerTypesQR emailType { get; set; }
    [Parameter] public string? StorageName { get; set; }
    [Parameter] public string? SystemName { get; set; }
    /// <summary>
    /// Used as encoded text in the logo alt text, the supplier line and the thanks line, and as
    /// part of the production host name.
    /// </summary>
    [Parameter] public string? domains { get; set; }
    [Parameter] public string MainLocalHostDomain { get; set; }

    /// <summary>
    /// Creates the reference only once, on the first render. Because this runs after rendering, the
    /// reference does not yet exist while the first BuildRenderTree call is running.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);

        }

    }

    /// <summary>
    /// Releases the reference in the same way as Dispose. It has no awaits, so its body runs to
    /// completion before the call returns.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Sequence numbers are hard-coded and unique across the whole method, including each
    /// conditional branch. This lets the renderer's diff match frames between renders when
    /// emailType or isProd changes. Every OpenElement must be matched by a CloseElement in reverse
    /// order, and the long runs of CloseElement calls unwind the nested tables.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Inline style strings reused by both message variants and by the quote button.
        const string outerTableStyle = "border-collapse:collapse;width:600px;color:#4a4a4a;";
        const string headingStyle = "color:#333;font-size:20px;font-family:Arial,sans-serif";
        const string greetingStyle = "color:#333;font-size:16px;font-family:Arial,sans-serif";
        const string paragraphStyle = "color:#333;font-size:16px;font-family:Arial,sans-serif;";
        const string buttonCellStyle = "padding: 12px 18px 12px 18px; border-radius:5px; background-color: #1F7F4C;";
        const string buttonStyle = "font-size: 18px; font-family: Helvetica, Arial, sans-serif; font-weight: bold; color: #ffffff; text-decoration: none; display: inline-block;";
        // Passed to AddMarkupContent, so its br tags render as line breaks. It is appended
        // directly after the domains text, giving "<domains> is a leading supplier…".
        const string supplierLine = " is a leading supplier of estimating software to the building trade.\n                                                <br>\n                                                <br>";

        // Writes six frames, from sequence to sequence+5, so callers must leave that range free.
        // The link opens in a new tab, and rel noopener keeps the opened page from reaching
        // window.opener.
        void AddButtonLink(int sequence, string href)
        {
            builder.OpenElement(sequence, "a");
            builder.AddAttribute(sequence + 1, "style", buttonStyle);
            builder.AddAttribute(sequence + 2, "href", href);
            builder.AddAttribute(sequence + 3, "target", "_blank");
            builder.AddAttribute(sequence + 4, "rel", "noopener");
            builder.AddContent(sequence + 5, "OPEN QUOTE →");
            builder.CloseElement();
        }

        // Uses sequence numbers from sequence to sequence+13. The td and its style take +0 and +1,
        // the non-production link takes +2 to +7, and the production link takes +8 to +13. For
        // example, AddQuoteButton(108) covers 108–121 and AddQuoteButton(122) covers 122–135,
        // which is why the next literal number is 136.
        void AddQuoteButton(int sequence)
        {
            builder.OpenElement(sequence, "td");
            builder.AddAttribute(sequence + 1, "style", buttonCellStyle);
            if (!isProd)
            {
                AddButtonLink(sequence + 2, "https://" + MainLocalHostDomain + "/Work/EstimatesPages/estimateslist?estid=" + signupData.estID.Value.ToString());
            }
            else
            {
                // The production link uses the same path and query, but on the host "app." +
                // domains.
                AddButtonLink(sequence + 8, "https://app." + domains + "/Work/EstimatesPages/estimateslist?estid=" + signupData.estID.Value.ToString());
            }
            builder.CloseElement();
        }

        // Outer wrapper div. It stays open through all three blocks and is closed by the final
        // CloseElement of the method.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "background-color:#ffffff;margin:0auto;margin-top:10px;margin-bottom:10px;padding:0;font-family:Arial,sans-serif;font-size:15px;color:#4a4a4a;");
        builder.AddAttribute(2, "align", "center");

        // First block is the logo header: a 600px table holding an inner table with one row made
        // of a 20px spacer, a 560px logo cell and another 20px spacer.
        builder.OpenElement(3, "table");
        builder.AddAttribute(4, "style", outerTableStyle);
        builder.AddAttribute(5, "border", "0");
        builder.AddAttribute(6, "width", "600");
        builder.AddAttribute(7, "cellspacing", "0");
        builder.AddAttribute(8, "cellpadding", "0");
        builder.AddAttribute(9, "align", "center");
        builder.OpenElement(10, "tbody");
        builder.OpenElement(11, "tr");
        builder.OpenElement(12, "td");
        builder.OpenElement(13, "table");
        builder.AddAttribute(14, "style", "border-collapse:collapse;");
        builder.AddAttribute(15, "border", "0");
        builder.AddAttribute(16, "width", "600");
        builder.AddAttribute(17, "cellspacing", "0");
        builder.AddAttribute(18, "cellpadding", "0");
        builder.AddAttribute(19, "bgcolor", "#FFFFFF");
        builder.OpenElement(20, "tbody");
        builder.OpenElement(21, "tr");
        // AddMarkupContent inserts HTML as it stands, unlike AddContent, which encodes text. The
        // spacer cells are therefore written as literal markup.
        builder.AddMarkupContent(22, "<td width='20'></td>\n                                    ");
        builder.OpenElement(23, "td");
        builder.AddAttribute(24, "style", "padding-top:20px; padding-bottom:30px;");
        builder.AddAttribute(25, "width", "560");
        builder.OpenElement(26, "img");
        builder.AddAttribute(27, "src", "https://docs.example/logos/logowhitebackgroundsmall.jpg?sig=YOUR_SAS_SIGNATURE");
        // C# string concatenation treats a null domains as empty, so the alt text would then be "
        // Logo".
        builder.AddAttribute(28, "alt", domains + " Logo");
        builder.AddAttribute(29, "style", "height: 100%; width: 150px");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(30, "\n                                    <td width='20'></td>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        // Nine closes against ten opens in this block, so only the wrapper div remains open.
        builder.CloseElement();
        builder.AddMarkupContent(31, "\n        ");

        // Second block: a grey, rounded message panel followed by a white support row, both inside
        // this outer table.
        builder.OpenElement(32, "table");
        builder.AddAttribute(33, "style", outerTableStyle);
        builder.AddAttribute(34, "border", "0");
        builder.AddAttribute(35, "width", "600");
        builder.AddAttribute(36, "cellspacing", "0");
        builder.AddAttribute(37, "cellpadding", "0");
        builder.AddAttribute(38, "align", "center");
        builder.OpenElement(39, "tbody");
        builder.OpenElement(40, "tr");
        builder.OpenElement(41, "td");
        builder.OpenElement(42, "table");
        builder.AddAttribute(43, "style", "border-collapse: collapse; line-height: 1.66em; font-size: 15px; border-radius: 10px; font-family: Arial,sans-serif; color: #4a4a4a; background:#ccc;");
        builder.AddAttribute(44, "border", "0");
        builder.AddAttribute(45, "width", "600");
        builder.AddAttribute(46, "cellspacing", "0");
        builder.AddAttribute(47, "cellpadding", "0");
        builder.OpenElement(48, "tbody");

        // New-request variant, which uses sequence numbers 49 to 72.
        if (emailType == EmailerTypesQR.NewRequest)
        {
            builder.OpenElement(49, "tr");
            builder.AddMarkupContent(50, "<td width='20'></td>\n                                        ");
            builder.OpenElement(51, "td");
            builder.AddAttribute(52, "width", "500");
            builder.AddMarkupContent(53, "<div style=\"color:#333;font-size:20px;font-family:Arial,sans-serif\"><br><strong>Congratulations another builder request has arrived.</strong><br><br></div>\n\n                                            ");
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "style", greetingStyle);
            builder.AddContent(56, "Hello ");
            // AddContent encodes firstName, so characters such as < show literally instead of
            // forming tags.
            builder.AddContent(57, signupData.firstName);
            builder.AddMarkupContent(58, "<br>");
            builder.CloseElement();
            builder.AddMarkupContent(59, "\n\n\n                                            ");
            builder.AddMarkupContent(60, "<div style='color:#333;font-size:16px;font-family:Arial,sans-serif;'><br>\n                                                One of our registered builders has requested a quote from you for some work they need doing. The faster you respond the higher the chances of winning the job.\n                                                <br></div>\n\n                                            ");
            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "style", paragraphStyle);
            builder.AddMarkupContent(63, "<br>\n                                                ");
            // Wrapping emailBody in MarkupString writes it as raw HTML, so its tags render as
            // formatting rather than appearing as text.
            builder.AddContent(64, new MarkupString(signupData.emailBody));
            builder.AddMarkupContent(65, "\n                                             \n                                                <br>");
            builder.CloseElement();
            builder.AddMarkupContent(66, "\n\n                                            ");
            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "style", paragraphStyle);
            builder.AddMarkupContent(69, "<br>\n                                            ");
            builder.AddContent(70, domains);
            builder.AddMarkupContent(71, supplierLine);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(72, "\n                                        <td width='90'></td>");
            builder.CloseElement();
        }

        // Update variant, which uses sequence numbers 73 to 98. The enum values are distinct, so
        // at most one of the two message branches runs.
        if (emailType == EmailerTypesQR.UpdateRequest)
        {
            builder.OpenElement(73, "tr");
            builder.AddMarkupContent(74, "<td width='20'></td>\n                                        ");
            builder.OpenElement(75, "td");
            builder.AddAttribute(76, "width", "500");
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "style", headingStyle);
            builder.AddMarkupContent(79, "<br>");
            builder.OpenElement(80, "strong");
            builder.AddContent(81, "An Update to quote ");
            // Appended after "An Update to quote " inside the bold heading.
            builder.AddContent(82, signupData.title);
            builder.CloseElement();
            builder.AddMarkupContent(83, "<br><br>");
            builder.CloseElement();
            builder.AddMarkupContent(84, "\n\n                                            ");
            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "style", greetingStyle);
            builder.AddContent(87, "Hello ");
            builder.AddContent(88, signupData.firstName);
            builder.AddMarkupContent(89, "<br>");
            builder.CloseElement();
            builder.AddMarkupContent(90, "\n\n\n                                            ");
            builder.AddMarkupContent(91, "<div style='color:#333;font-size:16px;font-family:Arial,sans-serif;'><br>\n                                                One of our registered builders has updated their quote request.\n                                                <br></div>\n\n                                            ");
            builder.AddMarkupContent(92, "<div style='color:#333;font-size:16px;font-family:Arial,sans-serif;'><br>\n                                                Please ensure you review the changed request before providing a quote.\n                                                <br></div>\n\n                                            ");
            builder.OpenElement(93, "div");
            builder.AddAttribute(94, "style", paragraphStyle);
            builder.AddMarkupContent(95, "<br>\n                                            ");
            builder.AddContent(96, domains);
            builder.AddMarkupContent(97, supplierLine);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(98, "\n                                        <td width='90'></td>");
            builder.CloseElement();
        }

        // The button row is always rendered. Only the cell inside its inner table depends on
        // emailType.
        builder.OpenElement(99, "tr");
        builder.AddMarkupContent(100, "<td width='20'></td>\n                                    ");
        builder.OpenElement(101, "td");
        builder.AddAttribute(102, "width", "500");
        builder.OpenElement(103, "table");
        builder.AddAttribute(104, "border", "0");
        builder.AddAttribute(105, "cellspacing", "0");
        builder.AddAttribute(106, "cellpadding", "0");
        // This row is left empty when emailType is neither NewRequest nor UpdateRequest.
        builder.OpenElement(107, "tr");
        if (emailType == EmailerTypesQR.NewRequest)
        {
            AddQuoteButton(108);
        }
        if (emailType == EmailerTypesQR.UpdateRequest)
        {
            AddQuoteButton(122);
        }
        builder.CloseElement();
        builder.AddMarkupContent(136, "\n                                            ");
        // Empty padded row that adds vertical space under the button.
        builder.AddMarkupContent(137, "<tr><td style=\"padding: 12px 18px 12px 18px;\"></td></tr>");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(138, "\n                                    <td width='90'></td>");
        builder.CloseElement();
        builder.AddMarkupContent(139, "\n                                ");
        // Empty row with the same 20/500/90 widths as the message rows.
        builder.AddMarkupContent(140, "<tr><td width='20'></td>\n                                    <td width='500'></td>\n                                    <td width='90'></td></tr>");
        // Closes the grey panel's tbody, table, td and tr. This leaves the second outer table's
        // tbody open to receive the support row.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(141, "\n                ");

        // Support row, sitting on a white background inside the second outer table.
        builder.OpenElement(142, "tr");
        builder.OpenElement(143, "td");
        builder.OpenElement(144, "table");
        builder.AddAttribute(145, "style", "border-collapse: collapse; line-height: 1.66em;font-size:15px;font-family:Arial,sans-serif;color:#4a4a4a;");
        builder.AddAttribute(146, "border", "0");
        builder.AddAttribute(147, "width", "600");
        builder.AddAttribute(148, "cellspacing", "0");
        builder.AddAttribute(149, "cellpadding", "0");
        builder.AddAttribute(150, "align", "center");
        builder.AddAttribute(151, "bgcolor", "#FFFFFF");
        builder.OpenElement(152, "tbody");
        builder.OpenElement(153, "tr");
        builder.OpenElement(154, "td");
        builder.AddAttribute(155, "width", "400");
        builder.AddMarkupContent(156, "<div style=\"color:#333;font-size:18px;font-family:Arial,sans-serif\"><br><strong><span>Support and Assistence</span></strong></div>\n\n                                        ");
        builder.AddMarkupContent(157, "<div style=\"color:#333;font-size:14px;font-family:Arial,sans-serif\"><span>Please don't hesitate to get in contact regarding any queries you may have.</span></div>\n                                    ");
        builder.OpenElement(158, "div");
        builder.AddAttribute(159, "style", "color:#333;font-size:14px;font-family:Arial,sans-serif");
        builder.OpenElement(160, "span");
        builder.AddContent(161, "Thankyou for evaluating ");
        builder.AddContent(162, domains);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(163, "\n\n                                    ");
        builder.AddMarkupContent(164, "<a style=\"font-size: 12px; font-family: Helvetica, Arial, sans-serif; font-weight: bold; color: #000000; text-decoration: none;\" href='mailto:support@quotes.example' target='_blank' rel='noopener'>CONTACT US</a>");
        // Nine closes unwind from the support cell out to the wrapper div, which balances every
        // element opened earlier.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Releases the reference if the first render created it. With no awaits, this returns an
    /// already completed ValueTask.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Same release as DisposeAsync. The null check skips components that were disposed before
    /// their first render.
    /// </summary>
    public async void Dispose()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}

/// <summary>
/// Plain data carrier. The Required attributes take effect only where DataAnnotations validation is
/// run, such as in a form, and the email template does not check them.
/// </summary>
public class SignupData
{
    public string businessName { get; set; }
    public string firstName { get; set; }
    public string emailBody { get; set; }
    public string title { get; set; }
    public string lastName { get; set; }
    [Required(ErrorMessage = "Please enter a valid phone number")]
    public string phone { get; set; }
    [Required(ErrorMessage = "Enter your email address above")]
    public string email { get; set; }
    [Required(ErrorMessage = "Select an option above")]
    public string Industry { get; set; }
    /// <summary>
    /// Nullable, but the quote button reads estID.Value, so both email types need it set before
    /// rendering.
    /// </summary>
    public long? estID { get; set; }
    // The trade groups and lead flag of a requester invited to sign up (part 020's quote requests).
    public System.Collections.Generic.List<int> catGroupsID { get; set; }
    public bool? isLead { get; set; }

}
