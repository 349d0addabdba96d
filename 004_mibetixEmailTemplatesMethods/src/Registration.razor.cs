/*
 * Renders the HTML body of a registration email as a routable Blazor component, choosing by
 * emailType between a Signup welcome and a SubSignup quote invitation. BuildRenderTree writes a
 * logo header, the chosen body row, a button whose href ActivationLink assembles from signupData,
 * dbName and a host, and a support footer. The host comes from MainLocalHostDomain when isProd is
 * false and from "app." plus domains when it is true. Parameters are only read while rendering;
 * the component's own state is a DotNetObjectReference created after the first render and released
 * by the dispose methods.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace mibetix.EmailTemplatesMethods
{
    /// <summary>
    /// Reached through this route, the component gets no parameter values: emailType stays Signup,
    /// its default as the first member, and signupData stays null, so reading signupData.email in
    /// the Signup body throws.
    /// </summary>
    [Route("/Emailers/Registration")]
    public class Registration : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Parameter]
        public string? CompanyName { get; set; }

        [Parameter]
        public string? dbName { get; set; }

        [Parameter]
        public SignupData? signupData { get; set; }

        /// <summary>
        /// Defaults to false, so a caller that never sets it gets links built on
        /// MainLocalHostDomain.
        /// </summary>
        [Parameter]
        public bool isProd { get; set; } = false;

        /// <summary>
        /// Each of the two members selects both a body row and a button; a value matching neither
        /// renders the header, a button row with no button, the spacer rows and the footer.
        /// </summary>
        [Parameter]
        public EmailerTypesReg emailType { get; set; }

        [Parameter]
        public string? StorageName { get; set; }

        [Parameter]
        public string? SystemName { get; set; }

        [Parameter]
        public string? domains { get; set; }

        [Parameter]
        public string? MainLocalHostDomain { get; set; }

        /// <summary>
        /// The header image source; it stays the same whatever domains holds, which only changes
        /// the alt text.
        /// </summary>
        const string LogoUrl = "https://files.estimating-app.example/logo/logowhitebackgroundsmall.jpg?<SAS_TOKEN>";
        const string HeadingStyle = "color:#333;font-size:20px;font-family:Arial,sans-serif";
        const string BodyTextStyle = "color:#333;font-size:16px;font-family:Arial,sans-serif;";
        /// <summary>
        /// ButtonCellStyle on the td and ButtonLinkStyle inside AddButtonLink are shared by the
        /// Signup and SubSignup buttons, so the two buttons look the same.
        /// </summary>
        const string ButtonCellStyle = "padding: 12px 18px 12px 18px; border-radius:5px; background-color: #1F7F4C;";
        const string ButtonLinkStyle = "font-size: 18px; font-family: Helvetica, Arial, sans-serif; font-weight: bold; color: #ffffff; text-decoration: none; display: inline-block;";

        /// <summary>
        /// Null until the first render completes; each dispose method checks it, so disposing a
        /// component that never rendered does nothing.
        /// </summary>
        DotNetObjectReference<Registration> ObjectReference;
        /// <summary>
        /// Creating the reference only when firstRender is true keeps one instance for the
        /// component's lifetime, so a later render never replaces one that the dispose methods
        /// would then miss.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender) // We are also checking the firstrender.
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        /// <summary>
        /// Releases the same reference as Dispose and DisposeAsync; being async void, its caller
        /// can't await it or catch what it throws.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds the activation or quote URL from trimmed signup fields and dbName. Values are
        /// URL-encoded before they are concatenated. Throws
        /// if dbName, phone, firstName or email is null.
        /// </summary>
        string ActivationLink(string host, bool withReferrer)
        {
            // Trimming happens before escaping, and b and f both take firstName. Example: phone "
            // 01 23 " gives p=01%2023, the outer spaces trimmed and the inner one escaped; in
            // email, + becomes %2B and @ becomes %40.
            var link = "https://" + host + "/Admin/activate?p=" + Uri.EscapeDataString(signupData.phone.Trim())
                + "&b=" + Uri.EscapeDataString(signupData.firstName.Trim())
                + "&f=" + Uri.EscapeDataString(signupData.firstName.Trim())
                + "&u=" + Uri.EscapeDataString(signupData.email.Trim())
                + "&t=" + Uri.EscapeDataString(dbName.Trim());
            // Only SubSignup passes true, adding r with the same trimmed dbName as t, so for the
            // same inputs and host its link differs from a Signup link only by this pair.
            if (withReferrer)
            {
                link += "&r=" + Uri.EscapeDataString(dbName.Trim());
            }
            // i comes last in every link; "" + Industry turns a null Industry into an empty value
            // (i=) and anything else into its ToString text before escaping.
            return link + "&i=" + Uri.EscapeDataString("" + signupData.Industry);
        }

        /// <summary>
        /// Writes one anchor using six sequence numbers, sequence through sequence+5, so each call
        /// site's base must leave that whole range free: the calls use 120–125, 128–133, 134–139
        /// and 170–175. target _blank with rel noopener opens the link in a new tab without giving
        /// the new page a handle back to this one.
        /// </summary>
        static void AddButtonLink(RenderTreeBuilder builder, int sequence, string href, string text)
        {
            builder.OpenElement(sequence, "a");
            builder.AddAttribute(sequence + 1, "style", ButtonLinkStyle);
            builder.AddAttribute(sequence + 2, "href", href);
            builder.AddAttribute(sequence + 3, "target", "_blank");
            builder.AddAttribute(sequence + 4, "rel", "noopener");
            builder.AddContent(sequence + 5, text);
            builder.CloseElement();
        }

        /// <summary>
        /// Emits the whole email as a render tree with literal sequence numbers, which the
        /// renderer's diff uses to match frames between renders, so edits must keep every number
        /// unique in this method. AddContent and AddAttribute values are HTML-encoded, while
        /// AddMarkupContent strings go in as raw HTML. Every OpenElement must be paired with a
        /// CloseElement in reverse order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This outer centered div stays open through header, body and footer and is closed by
            // the last CloseElement in the method.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "background-color:#ffffff;margin:0auto;margin-top:10px;margin-bottom:10px;padding:0;font-family:Arial,sans-serif;font-size:15px;color:#4a4a4a;");
            builder.AddAttribute(2, "align", "center");

            // header with logo
            builder.OpenElement(3, "table");
            builder.AddAttribute(4, "style", "border-collapse:collapse;width:600px;color:#4a4a4a;");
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
            builder.AddMarkupContent(22, "<td width='20'></td>\n                                    ");
            builder.OpenElement(23, "td");
            builder.AddAttribute(24, "style", "padding-top:20px; padding-bottom:30px;");
            builder.AddAttribute(25, "width", "560");
            builder.OpenElement(26, "img");
            builder.AddAttribute(27, "src", LogoUrl);
            // With domains null the alt text is " Logo", since string concatenation treats null as
            // empty.
            builder.AddAttribute(28, "alt", domains + " Logo");
            builder.AddAttribute(29, "style", "height: 100%; width: 150px");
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

            // body
            builder.OpenElement(32, "table");
            builder.AddAttribute(33, "style", "border-collapse:collapse;width:600px;color:#4a4a4a;");
            builder.AddAttribute(34, "border", "0");
            builder.AddAttribute(35, "width", "600");
            builder.AddAttribute(36, "cellspacing", "0");
            builder.AddAttribute(37, "cellpadding", "0");
            builder.AddAttribute(38, "align", "center");
            // This tbody stays open past the inner body table so the support footer row at
            // sequence 146 lands in the same outer table; it is closed only after the footer.
            builder.OpenElement(39, "tbody");
            builder.OpenElement(40, "tr");
            builder.OpenElement(41, "td");
            builder.OpenElement(42, "table");
            builder.AddAttribute(43, "style", "border-collapse: collapse; line-height: 1.66em; font-size: 15px; border-radius: 10px; font-family: Arial,sans-serif; color: #4a4a4a; background:#ccc;");
            builder.AddAttribute(44, "border", "0");
            builder.AddAttribute(45, "width", "600");
            builder.AddAttribute(46, "cellspacing", "0");
            builder.AddAttribute(47, "cellpadding", "0");
            // Holds the type's body row, the button row and an empty width row; it is closed
            // before the footer starts.
            builder.OpenElement(48, "tbody");

            // The Signup body uses sequence numbers 49–74 and the SubSignup body 75–108; the two
            // if blocks are independent, and for the two enum members exactly one matches.
            if (emailType == EmailerTypesReg.Signup)
            {
                builder.OpenElement(49, "tr");
                builder.AddMarkupContent(50, "<td width='20'></td>\n                                        ");
                builder.OpenElement(51, "td");
                builder.AddAttribute(52, "width", "500");

                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "style", HeadingStyle);
                builder.AddMarkupContent(55, "<br>");
                builder.OpenElement(56, "strong");
                builder.AddContent(57, "Welcome to ");
                builder.OpenElement(58, "span");
                builder.AddContent(59, domains);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(60, "<br><br>");
                builder.CloseElement();
                builder.AddMarkupContent(61, "\n\n\n                                            ");

                builder.OpenElement(62, "div");
                builder.AddAttribute(63, "style", BodyTextStyle);
                builder.AddMarkupContent(64, "<br>\n                                            Thankyou for signing up for a ");
                builder.AddContent(65, domains);
                builder.AddMarkupContent(66, " 7 day trial.\n                                                <br>");
                builder.CloseElement();
                builder.AddMarkupContent(67, "\n\n                                            ");

                builder.OpenElement(68, "div");
                builder.AddAttribute(69, "style", BodyTextStyle);
                builder.AddMarkupContent(70, "<br>\n                                                Your username is: ");
                // First read of signupData in the Signup path, so a null signupData throws here
                // before the button link is built; the email is written as encoded text.
                builder.AddContent(71, signupData.email);
                builder.AddMarkupContent(72, "\n                                                <br>\n\n\n                                            ");
                // Raw markup, not encoded: any edit to this string must itself be well-formed
                // HTML, since the renderer inserts it as is.
                builder.AddMarkupContent(73, "<div style='color:#333;font-size:16px;font-family:Arial,sans-serif;'><br>\n                                                <a style=\"font-size: 16px; font-family: Helvetica, Arial, sans-serif; font-weight: bold; color: #000000; text-decoration: none;\" href='https://www.estimating-app.example/utilities/tutorials' target='_blank' rel='noopener'>VIEW TUTORIALS</a></div>\n\n                                                <br>");
                builder.CloseElement();

                builder.CloseElement(); // td
                builder.AddMarkupContent(74, "\n                                        <td width='90'></td>");
                builder.CloseElement(); // tr
            }

            // Addresses a subcontractor invited by a builder rather than a new trial user; its
            // button passes withReferrer true.
            if (emailType == EmailerTypesReg.SubSignup)
            {
                builder.OpenElement(75, "tr");
                builder.AddMarkupContent(76, "<td width='20'></td>\n                                        ");
                builder.OpenElement(77, "td");
                builder.AddAttribute(78, "width", "500");

                builder.OpenElement(79, "div");
                builder.AddAttribute(80, "style", HeadingStyle);
                builder.AddMarkupContent(81, "<br>");
                builder.OpenElement(82, "strong");
                builder.AddContent(83, "A ");
                builder.OpenElement(84, "span");
                builder.AddContent(85, domains);
                builder.CloseElement();
                builder.AddContent(86, " builder is looking to expand their subcontractor network.");
                builder.CloseElement();
                builder.AddMarkupContent(87, "<br><br>");
                builder.CloseElement();
                builder.AddMarkupContent(88, "\n\n                                            ");

                builder.OpenElement(89, "div");
                builder.AddAttribute(90, "style", "color:#333;font-size:16px;font-family:Arial,sans-serif");
                builder.AddContent(91, "Hello ");
                // firstName is shown untrimmed here, while ActivationLink trims it before escaping
                // it into the link.
                builder.AddContent(92, signupData.firstName);
                builder.AddMarkupContent(93, "<br>");
                builder.CloseElement();
                builder.AddMarkupContent(94, "\n\n\n                                            ");
                builder.AddMarkupContent(95, "<div style='color:#333;font-size:16px;font-family:Arial,sans-serif;'><br>\n                                                One of our builders has requested a quote from you for some work they need doing. If you are interested please follow the link below.\n                                                <br></div>\n\n                                            ");

                builder.OpenElement(96, "div");
                builder.AddAttribute(97, "style", BodyTextStyle);
                builder.AddMarkupContent(98, "<br>\n                                            ");
                builder.OpenElement(99, "strong");
                builder.AddContent(100, domains);
                builder.CloseElement();
                builder.AddMarkupContent(101, " is a leading supplier of estimating software to the building trade.\n                                                <br>");
                builder.CloseElement();
                builder.AddMarkupContent(102, "\n\n\n\n\n                                            ");

                builder.OpenElement(103, "div");
                builder.AddAttribute(104, "style", BodyTextStyle);
                builder.AddMarkupContent(105, "<br>\n                                                Your username is: ");
                builder.AddContent(106, signupData.email);
                builder.AddMarkupContent(107, "\n                                                <br>\n                                                <br>");
                builder.CloseElement();

                builder.CloseElement(); // td
                builder.AddMarkupContent(108, "\n                                        <td width='90'></td>");
                builder.CloseElement(); // tr
            }

            // action button
            builder.OpenElement(109, "tr");
            builder.AddMarkupContent(110, "<td width='20'></td>\n                                    ");
            builder.OpenElement(111, "td");
            builder.AddAttribute(112, "width", "500");
            builder.OpenElement(113, "table");
            builder.AddAttribute(114, "border", "0");
            builder.AddAttribute(115, "cellspacing", "0");
            builder.AddAttribute(116, "cellpadding", "0");
            builder.OpenElement(117, "tr");

            // Signup's td uses 118–119 and its anchor 120–125 outside production or 170–175 in
            // production, a base above the footer's highest number 168 so no range overlaps.
            if (emailType == EmailerTypesReg.Signup)
            {
                builder.OpenElement(118, "td");
                builder.AddAttribute(119, "style", ButtonCellStyle);
                // A Signup email links to MainLocalHostDomain outside production and to the
                // "app." host in production.
                if (!isProd)
                {
                    AddButtonLink(builder, 120, ActivationLink(MainLocalHostDomain, false), "Activate Account →");
                }
                else
                {
                    AddButtonLink(builder, 170, ActivationLink("app." + domains, false), "Activate Account →");
                }
                builder.CloseElement();
            }

            // SubSignup makes the same host choice, with anchor bases 128 and 134 filling the gap
            // up to 140.
            if (emailType == EmailerTypesReg.SubSignup)
            {
                builder.OpenElement(126, "td");
                builder.AddAttribute(127, "style", ButtonCellStyle);
                if (!isProd)
                {
                    AddButtonLink(builder, 128, ActivationLink(MainLocalHostDomain, true), "GET QUOTE →");
                }
                else
                {
                    AddButtonLink(builder, 134, ActivationLink("app." + domains, true), "GET QUOTE →");
                }
                builder.CloseElement();
            }

            // If emailType matched neither branch, this closes an empty tr, and the button table
            // holds only the spacer row below.
            builder.CloseElement(); // tr
            builder.AddMarkupContent(140, "\n                                            ");
            // A blank row with the button cell's padding puts vertical space under the button.
            builder.AddMarkupContent(141, "<tr><td style=\"padding: 12px 18px 12px 18px;\"></td></tr>");
            builder.CloseElement(); // table
            builder.CloseElement(); // td
            builder.AddMarkupContent(142, "\n                                    <td width='90'></td>");
            builder.CloseElement(); // tr
            builder.AddMarkupContent(143, "\n                                ");
            // An empty row carrying the 20, 500 and 90 widths used by the spacer and content cells
            // above.
            builder.AddMarkupContent(144, "<tr><td width='20'></td>\n                                    <td width='500'></td>\n                                    <td width='90'></td></tr>");
            builder.CloseElement(); // tbody
            builder.CloseElement(); // table
            builder.CloseElement(); // td
            builder.CloseElement(); // tr
            builder.AddMarkupContent(145, "\n                ");

            // support footer
            builder.OpenElement(146, "tr");
            builder.OpenElement(147, "td");
            builder.OpenElement(148, "table");
            builder.AddAttribute(149, "style", "border-collapse: collapse; line-height: 1.66em;font-size:15px;font-family:Arial,sans-serif;color:#4a4a4a;");
            builder.AddAttribute(150, "border", "0");
            builder.AddAttribute(151, "width", "600");
            builder.AddAttribute(152, "cellspacing", "0");
            builder.AddAttribute(153, "cellpadding", "0");
            builder.AddAttribute(154, "align", "center");
            builder.AddAttribute(155, "bgcolor", "#FFFFFF");
            builder.OpenElement(156, "tbody");
            builder.OpenElement(157, "tr");
            builder.OpenElement(158, "td");
            builder.AddAttribute(159, "width", "400");
            // Raw markup as in the body; the footer heading and contact sentence are fixed text,
            // unaffected by emailType.
            builder.AddMarkupContent(160, "<div style=\"color:#333;font-size:18px;font-family:Arial,sans-serif\"><br><strong><span>Support and Assistence</span></strong></div>\n\n                                        ");
            builder.AddMarkupContent(161, "<div style=\"color:#333;font-size:14px;font-family:Arial,sans-serif\"><span>Please don't hesitate to get in contact regarding any queries you may have.</span></div>\n                                    ");
            builder.OpenElement(162, "div");
            builder.AddAttribute(163, "style", "color:#333;font-size:14px;font-family:Arial,sans-serif");
            builder.OpenElement(164, "span");
            builder.AddContent(165, "Thankyou for evaluating ");
            // domains is written as encoded text here, as in the body.
            builder.AddContent(166, domains);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(167, "\n\n                                    ");
            // The CONTACT US link opens the mail client through a mailto href written as raw
            // markup.
            builder.AddMarkupContent(168, "<a style=\"font-size: 12px; font-family: Helvetica, Arial, sans-serif; font-weight: bold; color: #000000; text-decoration: none;\" href='mailto:support@estimating-app.example' target='_blank' rel='noopener'>CONTACT US</a>");
            builder.CloseElement(); // td
            builder.CloseElement(); // tr
            builder.CloseElement(); // tbody
            builder.CloseElement(); // table
            builder.CloseElement(); // td
            builder.CloseElement(); // tr
            // These three closes end the outer tbody and table opened at sequences 39 and 32, then
            // the div opened at 0; dropping any leaves the tree unbalanced.
            builder.CloseElement(); // tbody
            builder.CloseElement(); // table
            builder.CloseElement(); // div
        }

        /// <summary>
        /// Runs synchronously and returns an already completed ValueTask, after releasing the
        /// reference if the first render created it.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same release as DisposeAsync; with no await its body runs to completion before
        /// returning, but as async void any exception bypasses the caller.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
