/*
 * Renders a marketing email as HTML through a hand-written Blazor render tree, routed at
 * /Emailers/Marketing. BuildRenderTree emits a centred outer div, then calls AddHeader for the
 * logo table and AddBody, which nests AddMessage, AddButtonRow and AddSupport inside a second
 * table. Each helper wraps its output in a render region opened at the sequence number it is
 * given, so numbering inside the helper can restart at zero without clashing with the caller. The
 * emailType parameter picks the message text and button cell, marketingData supplies the greeting
 * name, and domains fills the logo alt text and the support line. A DotNetObjectReference to the
 * component is created on first render, and each of the three disposal methods releases it if it
 * exists.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.ComponentModel.DataAnnotations;
using System.Text.Encodings.Web;
using System.Web;
using System.Security.Cryptography;
namespace mibetix.EmailTemplatesMethods;

[Route("/Emailers/Marketing")]
public class Marketing : ComponentBase, IDisposable, IAsyncDisposable
{

    /// <summary>
    /// Has no trailing semicolon, so Paragraph and the marketing2 list append ";" themselves inside
    /// their single-quoted style attributes, while AddGreeting uses it as it is.
    /// </summary>
    private const string TextStyle = "color:#333;font-size:16px;font-family:Arial,sans-serif";
    /// <summary>
    /// Shared by Link, so every call-to-action anchor in the message paragraphs has the same bold
    /// black look with no underline.
    /// </summary>
    private const string LinkStyle = "font-size: 16px; font-family: Helvetica, Arial, sans-serif; font-weight: bold; color: #000000; text-decoration: none;";
    private const string DemoUrl = "https://www.obnora.example/utilities/chat-support";
    private const string TutorialsUrl = "https://www.obnora.example/utilities/tutorials";
    private const string LogoUrl = "https://docs-storage.example/obnora/logowhitebackgroundsmall.jpg?sp=r&st=2022-06-21T05:21:17Z&se=2100-06-21T13:21:17Z&sv=2021-06-08&sr=b&sig=YOUR_SAS_SIGNATURE";
    private const string SenderName = "Sam Taylor";

    /// <summary>
    /// Stays null until the first render has completed, which is why every disposal method checks
    /// it before disposing.
    /// </summary>
    private DotNetObjectReference<Marketing> ObjectReference { get; set; }

    [Parameter]
    public string dbName { get; set; }

    [Parameter]
    public MarketingData marketingData { get; set; }

    [Parameter]
    public bool isProd { get; set; }

    /// <summary>
    /// Chooses the case in AddMessage and whether AddButtonRow draws its coloured cell; a value
    /// outside marketing1 to marketing4 produces no message row at all.
    /// </summary>
    [Parameter]
    public EmailerTypesMark emailType { get; set; }

    [Parameter]
    public string StorageName { get; set; }
    [Parameter]
    public string SystemName { get; set; }

    /// <summary>
    /// Used twice: as "&lt;domains&gt; Logo" in the logo's alt attribute and after "Thankyou for
    /// evaluating " in the support block, both times as a value rather than raw markup.
    /// </summary>
    [Parameter]
    public string domains { get; set; }

    [Parameter]
    public string MainLocalHostDomain { get; set; }


    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // firstRender is true only on the first render of this instance, so one reference is
        // created and later renders keep it.
        if (firstRender) { ObjectReference = DotNetObjectReference.Create(this); }

    }

    /// <summary>
    /// Disposes the reference only if first render has created it; calling it again just disposes
    /// the same reference once more.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null) { ObjectReference?.Dispose(); }
    }

    /// <summary>
    /// Header and body each open a region at their own sequence number (3 and 4), so the numbers
    /// inside them do not collide with the 0 to 2 used here.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "background-color:#ffffff;margin:0auto;margin-top:10px;margin-bottom:10px;padding:0;font-family:Arial,sans-serif;font-size:15px;color:#4a4a4a;");
        builder.AddAttribute(2, "align", "center");
        AddHeader(builder, 3);
        AddBody(builder, 4);
        builder.CloseElement();
    }

    /// <summary>
    /// Builds a 600-wide table wrapping a second table whose single row is 20 + 560 + 20 = 600
    /// pixels; the logo sits in the middle cell with 20px padding above and 30px below.
    /// </summary>
    private void AddHeader(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, "style", "border-collapse:collapse;width:600px;color:#4a4a4a;");
        builder.AddAttribute(2, "border", "0");
        builder.AddAttribute(3, "width", "600");
        builder.AddAttribute(4, "cellspacing", "0");
        builder.AddAttribute(5, "cellpadding", "0");
        builder.AddAttribute(6, "align", "center");
        builder.OpenElement(7, "tbody");
        builder.OpenElement(8, "tr");
        builder.OpenElement(9, "td");
        builder.OpenElement(10, "table");
        builder.AddAttribute(11, "style", "border-collapse:collapse;");
        builder.AddAttribute(12, "border", "0");
        builder.AddAttribute(13, "width", "600");
        builder.AddAttribute(14, "cellspacing", "0");
        builder.AddAttribute(15, "cellpadding", "0");
        builder.AddAttribute(16, "bgcolor", "#FFFFFF");
        builder.OpenElement(17, "tbody");
        builder.OpenElement(18, "tr");
        // Fixed spacer cells are added as raw markup because they never change between renders.
        builder.AddMarkupContent(19, "<td width='20'></td>");
        builder.OpenElement(20, "td");
        builder.AddAttribute(21, "style", "padding-top:20px; padding-bottom:30px;");
        builder.AddAttribute(22, "width", "560");
        builder.OpenElement(23, "img");
        builder.AddAttribute(24, "src", LogoUrl);
        builder.AddAttribute(25, "alt", domains + " Logo");
        builder.AddAttribute(26, "style", "height: 100%; width: 120px");
        builder.CloseElement(); // img
        builder.CloseElement(); // td
        builder.AddMarkupContent(27, "<td width='20'></td>");
        builder.CloseElement(); // tr
        builder.CloseElement(); // tbody
        builder.CloseElement(); // table
        builder.CloseElement(); // td
        builder.CloseElement(); // tr
        builder.CloseElement(); // tbody
        builder.CloseElement(); // table
        builder.CloseRegion();
    }

    /// <summary>
    /// The grey, rounded inner table holds the message row, the button row and a spacer row; the
    /// inner td and tr are closed before AddSupport runs, so the support block becomes a separate
    /// row of the outer table on a white background.
    /// </summary>
    private void AddBody(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, "style", "border-collapse:collapse;width:600px;color:#4a4a4a;");
        builder.AddAttribute(2, "border", "0");
        builder.AddAttribute(3, "width", "600");
        builder.AddAttribute(4, "cellspacing", "0");
        builder.AddAttribute(5, "cellpadding", "0");
        builder.AddAttribute(6, "align", "center");
        builder.OpenElement(7, "tbody");
        builder.OpenElement(8, "tr");
        builder.OpenElement(9, "td");
        builder.OpenElement(10, "table");
        builder.AddAttribute(11, "style", "border-collapse: collapse; line-height: 1.66em; font-size: 15px; border-radius: 10px; font-family: Arial,sans-serif; color: #4a4a4a; background:#ccc;");
        builder.AddAttribute(12, "border", "0");
        builder.AddAttribute(13, "width", "600");
        builder.AddAttribute(14, "cellspacing", "0");
        builder.AddAttribute(15, "cellpadding", "0");
        builder.OpenElement(16, "tbody");
        AddMessage(builder, 17);
        AddButtonRow(builder, 18);
        // Spacer row using the 20/500/90 column widths of the message and button rows, so the grey
        // block ends with a thin empty strip.
        builder.AddMarkupContent(19, "<tr><td width='20'></td><td width='500'></td><td width='90'></td></tr>");
        builder.CloseElement(); // tbody
        builder.CloseElement(); // table
        builder.CloseElement(); // td
        builder.CloseElement(); // tr
        AddSupport(builder, 20);
        builder.CloseElement(); // tbody
        builder.CloseElement(); // table
        builder.CloseRegion();
    }

    /// <summary>
    /// Each case builds its text as finished HTML strings through Paragraph, Link and SignOff and
    /// hands them to AddMessageRow; there is no default, so an unmatched emailType leaves the body
    /// starting at the button row.
    /// </summary>
    private void AddMessage(RenderTreeBuilder builder, int sequence)
    {
        switch (emailType)
        {
            case EmailerTypesMark.marketing1:
                AddMessageRow(builder, sequence,
                    Paragraph("Hope your day is going well. and you enjoyed your first look at our software.<br>"),
                    Paragraph(Link(TutorialsUrl, "VIEW TUTORIALS")),
                    Paragraph("Most people need a demo to grasp this revolutionary new technology - Book a demo below"),
                    Paragraph(Link(DemoUrl, "GET A DEMO") + "<br>"),
                    SignOff("Kind Regards,"));
                break;
            case EmailerTypesMark.marketing2:
                // The bullet list in this case is written inline rather than through Paragraph, so
                // it gets the text style but no leading line break.
                AddMessageRow(builder, sequence,
                    Paragraph("Sam here. Want to estimate construction or trade projects in hours, not days or weeks? ObnoRa.example, a revolutionary SaaS AI estimating app, is here to do just that!<br>"),
                    Paragraph("You'll need a demo to grasp this revolutionary new technology - Book a demo below"),
                    Paragraph(Link(DemoUrl, "GET A DEMO") + "<br>"),
                    "<div style='" + TextStyle + ";'><ul><li>Go from scope of works or specification to costed estimate in minutes.</li>"
                        + "<li>Request quotes from leading suppliers or use your own inventory.</li>"
                        + "<li>Invoice, track payments and changes to project scope.</li></ul></div>",
                    SignOff("I look forward to hearing from you."));
                break;
            case EmailerTypesMark.marketing3:
                AddMessageRow(builder, sequence,
                    Paragraph("Say goodbye to manual estimates and take-off. With ObnoRa.example, the innovative SaaS AI estimating app, you can get accurate estimates and quotes faster and more efficiently. Obnora combines the power of AI with the convenience of a cloud-based platform, so you can generate precise estimates and quotes with no manual input.<br>"),
                    Paragraph("With obnoRa.example, you can get the job done faster and with more accuracy, so you can focus on what really matters – delivering the best service to your customers. Get the most out of your estimating and quoting with obnora. Estimate with confidence and take-off with ease.<br>"),
                    Paragraph("Ready to get started?"),
                    Paragraph(Link(DemoUrl, "GET A DEMO") + "<br>"),
                    SignOff("Cheers"));
                break;
            case EmailerTypesMark.marketing4:
                AddMessageRow(builder, sequence,
                    Paragraph("Say goodbye to manual estimates and take-off. With ObnoRa.example, the innovative SaaS AI estimating app, you can get accurate estimates and quotes faster and more efficiently. Obnora combines the power of AI with the convenience of a cloud-based platform, so you can generate precise estimates and quotes with no manual input.<br>"),
                    Paragraph("With ObnoRa.example, you can get the job done faster and with more accuracy, so you can focus on what really matters – delivering the best service to your customers. Get the most out of your estimating and quoting with obnora. Estimate with confidence and take-off with ease.<br>"),
                    Paragraph("Ready to get started?"),
                    Paragraph(Link(DemoUrl, "GET A DEMO") + "<br>"),
                    SignOff("Cheers"));
                break;
        }
    }

    /// <summary>
    /// Emits one row of three cells sized 20/500/90; the middle cell gets a line break, the
    /// greeting, then each paragraph in the order passed, so an empty params array yields just the
    /// greeting.
    /// </summary>
    private void AddMessageRow(RenderTreeBuilder builder, int sequence, params string[] paragraphs)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");
        builder.AddMarkupContent(1, "<td width='20'></td>");
        builder.OpenElement(2, "td");
        builder.AddAttribute(3, "width", "500");
        builder.AddMarkupContent(4, "<br>");
        AddGreeting(builder, 5);
        foreach (var paragraph in paragraphs)
        {
            // Reusing sequence 6 on every pass is the normal pattern for loop output; the strings
            // are inserted as raw markup, so each must be complete HTML.
            builder.AddMarkupContent(6, paragraph);
        }
        builder.CloseElement(); // td
        builder.AddMarkupContent(7, "<td width='90'></td>");
        builder.CloseElement(); // tr
        builder.CloseRegion();
    }

    private void AddGreeting(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        // The value "tba" marks a recipient with no known first name, and it gets the generic
        // "Hi,". A null marketingData also gets the generic "Hi,".
        if (marketingData != null && marketingData.firstName != "tba")
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", TextStyle);
            builder.AddContent(2, "Hi ");
            // AddContent writes the name as encoded text, so characters such as "<" in a first
            // name appear literally instead of becoming markup.
            builder.AddContent(3, marketingData.firstName);
            builder.AddMarkupContent(4, "<br>");
            builder.CloseElement();
        }
        else
        {
            // Uses sequence 5, distinct from the 0 to 4 of the named branch, so the diff treats
            // switching between the two greetings as different content.
            builder.AddMarkupContent(5, "<div style=\"" + TextStyle + "\">Hi,<br></div>");
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds a row holding a small table: its first row gets a green rounded padded cell only for
    /// marketing6 and stays empty otherwise, and a second row of 12px top and bottom padding always
    /// follows to space the message from the spacer row.
    /// </summary>
    private void AddButtonRow(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");
        builder.AddMarkupContent(1, "<td width='20'></td>");
        builder.OpenElement(2, "td");
        builder.AddAttribute(3, "width", "500");
        builder.OpenElement(4, "table");
        builder.AddAttribute(5, "border", "0");
        builder.AddAttribute(6, "cellspacing", "0");
        builder.AddAttribute(7, "cellpadding", "0");
        builder.OpenElement(8, "tr");
        if (emailType == EmailerTypesMark.marketing6)
        {
            builder.OpenElement(9, "td");
            builder.AddAttribute(10, "style", "padding: 12px 18px 12px 18px; border-radius:5px; background-color: #1F7F4C;");
            builder.CloseElement();
        }
        builder.CloseElement(); // tr
        builder.AddMarkupContent(11, "<tr><td style=\"padding: 12px 18px 12px 18px;\"></td></tr>");
        builder.CloseElement(); // table
        builder.CloseElement(); // td
        builder.AddMarkupContent(12, "<td width='90'></td>");
        builder.CloseElement(); // tr
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds the closing row: a white 600-wide table with a heading, an invitation to get in
    /// touch, the thank-you line naming domains, and a mailto link styled like the message links
    /// but at 12px.
    /// </summary>
    private void AddSupport(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "tr");
        builder.OpenElement(1, "td");
        builder.OpenElement(2, "table");
        builder.AddAttribute(3, "style", "border-collapse: collapse; line-height: 1.66em;font-size:15px;font-family:Arial,sans-serif;color:#4a4a4a;");
        builder.AddAttribute(4, "border", "0");
        builder.AddAttribute(5, "width", "600");
        builder.AddAttribute(6, "cellspacing", "0");
        builder.AddAttribute(7, "cellpadding", "0");
        builder.AddAttribute(8, "align", "center");
        builder.AddAttribute(9, "bgcolor", "#FFFFFF");
        builder.OpenElement(10, "tbody");
        builder.OpenElement(11, "tr");
        builder.OpenElement(12, "td");
        builder.AddAttribute(13, "width", "400");
        builder.AddMarkupContent(14, "<div style=\"color:#333;font-size:18px;font-family:Arial,sans-serif\"><br><strong><span>Support and Assistence</span></strong></div>");
        builder.AddMarkupContent(15, "<div style=\"color:#333;font-size:14px;font-family:Arial,sans-serif\"><span>Please don't hesitate to get in contact regarding any queries you may have.</span></div>");
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "style", "color:#333;font-size:14px;font-family:Arial,sans-serif");
        builder.OpenElement(18, "span");
        // The fixed prefix and domains go in as two text frames, so domains is encoded rather than
        // parsed as markup.
        builder.AddContent(19, "Thankyou for evaluating ");
        builder.AddContent(20, domains);
        builder.CloseElement(); // span
        builder.CloseElement(); // div
        builder.AddMarkupContent(21, "<a style=\"font-size: 12px; font-family: Helvetica, Arial, sans-serif; font-weight: bold; color: #000000; text-decoration: none;\" href='mailto:support@obnora.example' target='_blank' rel='noopener'>CONTACT US</a>");
        builder.CloseElement(); // td
        builder.CloseElement(); // tr
        builder.CloseElement(); // tbody
        builder.CloseElement(); // table
        builder.CloseElement(); // td
        builder.CloseElement(); // tr
        builder.CloseRegion();
    }

    /// <summary>
    /// Wraps content in a styled div with a leading break; for example Paragraph("Ready to get
    /// started?") gives "&lt;div
    /// style='color:#333;font-size:16px;font-family:Arial,sans-serif;'&gt;&lt;br&gt;Ready to get
    /// started?&lt;/div&gt;". The content is not encoded, so it may itself contain markup such as a
    /// Link.
    /// </summary>
    private static string Paragraph(string content)
    {
        return "<div style='" + TextStyle + ";'><br>" + content + "</div>";
    }

    /// <summary>
    /// Builds an anchor opening in a new tab, with rel='noopener' so the new page gets no handle
    /// back to the opener; url and text are concatenated without encoding, so callers pass fixed
    /// strings. Link(DemoUrl, "GET A DEMO") yields an anchor with LinkStyle, href set to DemoUrl
    /// and the text GET A DEMO.
    /// </summary>
    private static string Link(string url, string text)
    {
        return "<a style=\"" + LinkStyle + "\" href='" + url + "' target='_blank' rel='noopener'>" + text + "</a>";
    }

    /// <summary>
    /// Builds the closing block as one Paragraph: SignOff("Cheers") gives the paragraph text
    /// "Cheers &lt;br&gt;", then the SenderName constant, " &lt;br&gt;Customer Success Lead" and
    /// two breaks that leave space before the button row.
    /// </summary>
    private static string SignOff(string closing)
    {
        return Paragraph(closing + " <br>" + SenderName + " <br>Customer Success Lead<br><br>");
    }

    /// <summary>
    /// Same null check as the other disposal paths, so disposing before the first render does
    /// nothing.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (ObjectReference != null) { ObjectReference?.Dispose(); }
    }

    /// <summary>
    /// Releases the reference only if first render created it.
    /// </summary>
    public async void Dispose()
    {
        if (ObjectReference != null) { ObjectReference?.Dispose(); }
    }


}
