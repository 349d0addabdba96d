/*
 * Loads an invoice or quote email template into the designer, styles the preview, and in invisible
 * mode turns it into email HTML that reaches the caller only through callbacks. Both load methods
 * run the same sequence: fetch a given or default template, re-render, then push the template ID,
 * colour, font and font size into masterEQ and map the stored logo positions to left, center or
 * right flags. When neither design nor content mode is on, they also load the company name, the
 * record and the job. For a signable email, the rendered masterHTML is uploaded and the returned
 * version number goes into an encrypted sign-page link that replaces the placeholder in the email
 * body. The methods share the component fields PageData, masterEQ, DialogObj, SpinnerObj and the
 * callbacks, and the styling steps read PageData only after the fetched template has been passed
 * to setDataForPage.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using mibetix.Global;
using mibetix.PDFQuoteTemplates;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents;
using static System.Net.Mime.MediaTypeNames;


namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public partial class EstimatesDesignPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Runs the invoice email flow: it loads the template and styles the preview, then either
        /// shows the dialog or, when invisible, produces the email HTML and closes. It is async
        /// void, so a caller cannot await it, and results come out only through previewGenerated,
        /// emailGenerated and dialogClosed.
        /// </summary>
        public async void loadedCompleteInvoiceEmail(bool args)
        {
            // The spinner is shown twice in this method: once around the template fetch, and again
            // from after the re-render until the end.
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();

            // masterEQ gets the current PageData before the template is fetched, and each masterEQ
            // call below is guarded because the reference can be null.
            if (masterEQ != null)
                await masterEQ.setPageGenData(PageData);

            // A set templateID loads that template by id; with none, the server builds a default
            // invoice template, so the page has a template to apply either way.
            if (templateID != null)
            {
                // httpService.setToken is awaited right before each request that this method sends
                // through _httpClient.
                await httpService.setToken();
                // The options are case-sensitive and use ReferenceHandler.Preserve, so the payload
                // is read with its $id/$ref metadata and shared objects come back as one instance.
                // MaxDepth allows nesting up to 128 levels, and the same options are built again
                // for each request below.
                var pgEmail = await _httpClient.GetFromJsonAsync<PageGen>("/GetTemplate?templateid=" + templateID, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                await setDataForPage(pgEmail);
            }
            else
            {
                await httpService.setToken();

                var pgEmail = await _httpClient.GetFromJsonAsync<PageGen>("/createDefaultInvoiceTemplate", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                await setDataForPage(pgEmail);
            }

            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();

            // Re-renders through the component dispatcher so the applied template is on screen
            // before masterEQ is given the template ID and styling.
            await InvokeAsync(StateHasChanged);

            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();

            // The cast follows the null check; with no templateID, masterEQ is not told an ID
            // here, and the describe calls below use PageData.TemplateID instead.
            if (templateID != null && masterEQ != null)
                await masterEQ.setTemplateID((long)templateID);

            if (masterEQ != null)
            {
                // Both describe calls take the ID from PageData, which is the only ID at hand when
                // the default template was fetched.
                await masterEQ.changeDesc(PageData.TemplateID);
                await masterEQ.changeDesc2(PageData.TemplateID);
            }

            // In invisible mode the dialog is never shown; the work continues in the background
            // and ends with a callback.
            if (!invisible)
                await DialogObj.ShowAsync();

            // A null HeaderColorStyle keeps the previous colorValue instead of resetting it.
            if (PageData.HeaderColorStyle != null)
            {
                colorValue = PageData.HeaderColorStyle;

            }

            // A null FontSize leaves fontSizeValue as it was. Codes 0 to 3 map to 12, 14, 16 and
            // 18, so 2 gives 16, and any other code, such as 7, falls back to 14.
            if (PageData.FontSize != null)
            {
                if (PageData.FontSize != null)
                {
                    switch (PageData.FontSize)
                    {
                        case 0:
                            fontSizeValue = 12;
                            break;
                        case 1:
                            fontSizeValue = 14;
                            break;
                        case 2:
                            fontSizeValue = 16;
                            break;
                        case 3:
                            fontSizeValue = 18;
                            break;
                        default:
                            fontSizeValue = 14;
                            break;
                    }
                }
                else
                {
                    fontSizeValue = 14;
                }
            }

            // A null FontType leaves fontValue unchanged. Codes 0 to 4 select Arial, Verdana,
            // Helvetica, Times New Roman and Courier New, and any other code, such as 9, gives
            // Roboto.
            if (PageData.FontType != null)
            {
                if (PageData.FontType != null)
                {
                    switch (PageData.FontType)
                    {
                        case 0:
                            fontValue = "Arial";
                            break;
                        case 1:
                            fontValue = "Verdana";
                            break;
                        case 2:
                            fontValue = "Helvetica";
                            break;
                        case 3:
                            fontValue = "Times New Roman";
                            break;
                        case 4:
                            fontValue = "Courier New";
                            break;
                        default:
                            fontValue = "Roboto";
                            break;
                    }
                }
                else
                {
                    fontValue = "Roboto";
                }
            }

            // All three flags are cleared first so that exactly one ends up true. LogoSize 0, 1
            // and 2 pick left, center and right, and any other value, such as 5 or null, picks
            // center.
            leftSelected = false;
            centerSelected = false;
            rightSelected = false;
            if (PageData.LogoSize == 0)
            {
                leftSelected = true;

            }
            else if (PageData.LogoSize == 1)
            {
                centerSelected = true;
            }
            else if (PageData.LogoSize == 2)
            {
                rightSelected = true;
            }
            else
            {
                centerSelected = true;
            }

            // The footer logo uses the same mapping from LogoSizeFooter, with center as the
            // fallback.
            leftSelectedF = false;
            centerSelectedF = false;
            rightSelectedF = false;
            if (PageData.LogoSizeFooter == 0)
            {
                leftSelectedF = true;

            }
            else if (PageData.LogoSizeFooter == 1)
            {
                centerSelectedF = true;
            }
            else if (PageData.LogoSizeFooter == 2)
            {
                rightSelectedF = true;
            }
            else
            {
                centerSelectedF = true;
            }

            // Colour, font and size are pushed after the mappings above, so masterEQ receives the
            // values just derived.
            if (masterEQ != null)
            {
                await masterEQ.setColor(colorValue);
                await masterEQ.setFont(fontValue);
                await masterEQ.setFontSize(fontSizeValue);
                // An exception from setColorSchemes is caught and dropped, so the rest of the load
                // still runs.
                try
                {
                    await masterEQ.setColorSchemes();
                }
                catch (Exception ex)
                {

                }
            }


            // Record data loads only when designMode and contentMode are both explicitly false. A
            // null in either does not count as false, so the template then shows without company,
            // invoice or job data.
            if (designMode != null && designMode == false && contentMode != null && contentMode == false)
            {
                await httpService.setToken();
                // The company name is read as a plain string, not as JSON.
                string companyName = await _httpClient.GetStringAsync("/GetAllCompanyName");
                if (masterEQ != null)
                    await masterEQ.setCompanyName(companyName);

                // In this invoice path, orderID is sent as the invoiceID query parameter.
                if (orderID != null)
                {
                    await httpService.setToken();
                    var fullInvoice = await _httpClient.GetFromJsonAsync<MiniInvoice>("/GetSpecificInvoiceForTemplateMini?invoiceID=" + orderID, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                    if (masterEQ != null)
                        await masterEQ.setInvoice(fullInvoice);
                }

                //@*Job Info*@
                if (jobID != null)
                {
                    await httpService.setToken();
                    // jobID selects an activity item, which is passed to masterEQ through setJob.
                    var fullJob = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + jobID, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    if (masterEQ != null)
                        await masterEQ.setJob(fullJob);

                }
            }

            // Invisible mode finishes the flow itself. It raises either previewGenerated or
            // emailGenerated, fires dialogClosed in both cases, and hides the dialog.
            if (invisible)
            {
                // A preview-only run reports success and closes without building any email HTML.
                if (previewOnly)
                {
                    previewGenerated.Invoke(true);
                    dialogClosed.Invoke(true);
                    await DialogObj.HideAsync();
                }
                else
                {
                    // A sign link is built only when masterHTML is non-empty and signEmail is
                    // true; otherwise the plain email branch below runs.
                    if (masterHTML != null && masterHTML != "" && signEmail == true)
                    {
                        string htmlString = "";
                        // isWebAssemb is true on every platform except Android and iOS. There the
                        // browser interop class builds the HTML, and on Android or iOS the MAUI
                        // one does; JSm is created in both cases.
                        bool isWebAssemb = !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS();
                        {
                            {
                                JSm = new PDFJsInteropMaui(JsRuntime);
                                if (!isWebAssemb)
                                {
                                    // generateEmailHTML is asked for the "email" content, and any
                                    // linkPlaceHolder token in the result is replaced below.
                                    htmlString = await JSm.generateEmailHTML("email");
                                }
                                else
                                {
                                    JS = new PDFJsInterop(JsRuntime);
                                    htmlString = await JS.generateEmailHTML("email");
                                }
                                // The Roboto stylesheet head is prepended to the field itself, so
                                // the uploaded page loads that font and masterHTML keeps the
                                // prefix afterwards.
                                masterHTML = "<head><link href='https://fonts.googleapis.com/css?family=Roboto' rel='stylesheet' type='text/css'></head>" + masterHTML;
                                await httpService.setToken();

                                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                                // Uploads the rendered masterHTML under the order id. The long
                                // read back below is the version number that the link embeds, so
                                // the link points at this exact upload. The HTML is encoded as
                                // UTF-8, so non-ASCII characters are kept.
                                uploadWebFileAzureDB12? upload = new uploadWebFileAzureDB12 { fileB = Encoding.UTF8.GetBytes(masterHTML), fileName = orderID.ToString(), isInv = true };
                                var source = new CancellationTokenSource();
                                HttpResponseMessage hrResponseDashboard = await _httpClient.PostAsJsonAsync("/UploadWebFileToStorage12", upload, source.Token);
                                long versionNo = await hrResponseDashboard.Content.ReadFromJsonAsync<long>(options);
                                await httpService.setToken();
                                // The company record supplies CompanyCatalog, the first part of
                                // the link's clear text.
                                var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                                // The clear text has the form catalog~order-version|flag, and the
                                // flag is true in this invoice path. For catalog c1, order 42 and
                                // version 3 it is "c1~42-3|true".
                                string clearValue = company.CompanyCatalog + "~" + orderID.ToString() + "-" + versionNo.ToString() + "|true";
                                // The clear text is encrypted with this literal key, so whatever
                                // reads the ar parameter has to decrypt with the same key to
                                // recover catalog, order and version.
                                string? key = "ENCRYPTION_KEY_PLACEHOLDER";
                                string encrString = mibetix.shared.Helpers.StringEncrypt.EncryptString(clearValue, key);
                                // The encrypted string is URL-encoded before it becomes the ar
                                // query parameter, so characters reserved in a query string
                                // survive. The host is "app." followed by glob.Domain.
                                string url = "https://app." + glob.Domain + "/SignPage/?ar=" + HttpUtility.UrlEncode(encrString);
                                // The linkPlaceHolder token in the email body becomes a paragraph
                                // holding an anchor to the sign page.
                                htmlString = htmlString.Replace("linkPlaceHolder", "<p><a href='" + url + "'>Click here to view your quote.</a></p>");

                                // The caller receives the body, the template's subject, the target
                                // address and the bare URL; then dialogClosed fires and the dialog
                                // hides.
                                emailGenerated.Invoke(htmlString, PageData.EmailSubject, emailAddress, url);
                                dialogClosed.Invoke(true);
                                await DialogObj.HideAsync();
                            }
                        }
                    }
                    else
                    {
                        string htmlString = "";
                        bool isWebAssemb = !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS();
                        {
                            {
                                JSm = new PDFJsInteropMaui(JsRuntime);
                                if (!isWebAssemb)
                                {
                                    htmlString = await JSm.generateEmailHTML("email");
                                }
                                else
                                {
                                    JS = new PDFJsInterop(JsRuntime);
                                    htmlString = await JS.generateEmailHTML("email");
                                }
                                // Without a link the token is removed so it never reaches the
                                // recipient, and the URL argument below is null.
                                htmlString = htmlString.Replace("linkPlaceHolder", "");

                                emailGenerated.Invoke(htmlString, PageData.EmailSubject, emailAddress, null);
                                dialogClosed.Invoke(true);
                                await DialogObj.HideAsync();
                            }
                        }
                    }
                }
            }
            // Hides the spinner shown after the re-render, on every path, including the
            // visible-dialog one.
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();

            // The one-second delay only postpones this method's own completion; as the method is
            // async void, no caller waits for it.
            await Task.Delay(1000);
        }

        /// <summary>
        /// Closes the dialog first and then notifies dialogClosed when a handler is set.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();
            if (dialogClosed != null)
            {
                dialogClosed.Invoke(true);
            }

        }

        /// <summary>
        /// Quote counterpart of loadedCompleteInvoiceEmail, with the same steps in the same order.
        /// It differs in the default template endpoint, in loading an order instead of an invoice,
        /// and in marking the upload and link as not an invoice.
        /// </summary>
        public async void loadedCompleteQuoteEmail(bool args)
        {
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();

            if (masterEQ != null)
                await masterEQ.setPageGenData(PageData);

            // With no templateID, the default template comes from the quote endpoint instead of
            // the invoice one.
            if (templateID != null)
            {
                await httpService.setToken();
                var pgEmail = await _httpClient.GetFromJsonAsync<PageGen>("/GetTemplate?templateid=" + templateID, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                await setDataForPage(pgEmail);
            }
            else
            {
                await httpService.setToken();

                var pgEmail = await _httpClient.GetFromJsonAsync<PageGen>("/createDefaultQuoteTemplate", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                await setDataForPage(pgEmail);
            }

            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();

            // Re-renders before masterEQ receives the template ID and styling, as the invoice flow
            // does.
            await InvokeAsync(StateHasChanged);

            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();

            if (templateID != null && masterEQ != null)
                await masterEQ.setTemplateID((long)templateID);

            if (masterEQ != null)
            {
                await masterEQ.changeDesc(PageData.TemplateID);
                await masterEQ.changeDesc2(PageData.TemplateID);
            }

            if (!invisible)
                await DialogObj.ShowAsync();

            if (PageData.HeaderColorStyle != null)
            {
                colorValue = PageData.HeaderColorStyle;

            }

            // Same size codes as the invoice flow: 0 to 3 give 12, 14, 16 and 18, any other code
            // gives 14, and null leaves fontSizeValue alone.
            if (PageData.FontSize != null)
            {
                if (PageData.FontSize != null)
                {
                    switch (PageData.FontSize)
                    {
                        case 0:
                            fontSizeValue = 12;
                            break;
                        case 1:
                            fontSizeValue = 14;
                            break;
                        case 2:
                            fontSizeValue = 16;
                            break;
                        case 3:
                            fontSizeValue = 18;
                            break;
                        default:
                            fontSizeValue = 14;
                            break;
                    }
                }
                else
                {
                    fontSizeValue = 14;
                }
            }

            // Same font codes as the invoice flow, with Roboto for unknown codes and no change for
            // null.
            if (PageData.FontType != null)
            {
                if (PageData.FontType != null)
                {
                    switch (PageData.FontType)
                    {
                        case 0:
                            fontValue = "Arial";
                            break;
                        case 1:
                            fontValue = "Verdana";
                            break;
                        case 2:
                            fontValue = "Helvetica";
                            break;
                        case 3:
                            fontValue = "Times New Roman";
                            break;
                        case 4:
                            fontValue = "Courier New";
                            break;
                        default:
                            fontValue = "Roboto";
                            break;
                    }
                }
                else
                {
                    fontValue = "Roboto";
                }
            }

            // Header logo flags are reset, then set from LogoSize; any value outside 0 to 2
            // selects center.
            leftSelected = false;
            centerSelected = false;
            rightSelected = false;
            if (PageData.LogoSize == 0)
            {
                leftSelected = true;

            }
            else if (PageData.LogoSize == 1)
            {
                centerSelected = true;
            }
            else if (PageData.LogoSize == 2)
            {
                rightSelected = true;
            }
            else
            {
                centerSelected = true;
            }

            // Footer logo flags follow the same rule from LogoSizeFooter.
            leftSelectedF = false;
            centerSelectedF = false;
            rightSelectedF = false;
            if (PageData.LogoSizeFooter == 0)
            {
                leftSelectedF = true;

            }
            else if (PageData.LogoSizeFooter == 1)
            {
                centerSelectedF = true;
            }
            else if (PageData.LogoSizeFooter == 2)
            {
                rightSelectedF = true;
            }
            else
            {
                centerSelectedF = true;
            }
            if (masterEQ != null)
            {
                await masterEQ.setColor(colorValue);
                await masterEQ.setFont(fontValue);
                await masterEQ.setFontSize(fontSizeValue);
                // Errors from setColorSchemes are caught and dropped so that loading continues.
                try
                {
                    await masterEQ.setColorSchemes();
                }
                catch (Exception ex)
                {

                }
            }


            // Company, order and job data load only when both modes are explicitly false.
            if (designMode != null && designMode == false && contentMode != null && contentMode == false)
            {
                await httpService.setToken();
                string companyName = await _httpClient.GetStringAsync("/GetAllCompanyName");
                if (masterEQ != null)
                    await masterEQ.setCompanyName(companyName);

                if (orderID != null)
                {
                    await httpService.setToken();
                    // Here orderID names an order, which is passed to masterEQ through setOrder as
                    // a MiniOrder.
                    var fullOrder = await _httpClient.GetFromJsonAsync<MiniOrder>("/GetSpecificOrderForTemplateMini?orderID=" + orderID, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                    if (masterEQ != null)
                        await masterEQ.setOrder(fullOrder);
                }

                //@*Job Info*@
                if (jobID != null)
                {
                    await httpService.setToken();
                    var fullJob = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + jobID, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    if (masterEQ != null)
                        await masterEQ.setJob(fullJob);

                }
            }

            if (invisible)
            {
                if (previewOnly)
                {
                    previewGenerated.Invoke(true);
                    dialogClosed.Invoke(true);
                    await DialogObj.HideAsync();
                }
                else
                {
                    // As in the invoice flow, a sign link needs non-empty masterHTML and signEmail
                    // set to true.
                    if (masterHTML != null && masterHTML != "" && signEmail == true)
                    {
                        string htmlString = "";
                        // Platform choice matches the invoice flow: MAUI interop on Android and
                        // iOS, browser interop elsewhere.
                        bool isWebAssemb = !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS();
                        {
                            {
                                JSm = new PDFJsInteropMaui(JsRuntime);
                                if (!isWebAssemb)
                                {
                                    htmlString = await JSm.generateEmailHTML("email");
                                }
                                else
                                {
                                    JS = new PDFJsInterop(JsRuntime);
                                    htmlString = await JS.generateEmailHTML("email");
                                }
                                masterHTML = "<head><link href='https://fonts.googleapis.com/css?family=Roboto' rel='stylesheet' type='text/css'></head>" + masterHTML;
                                await httpService.setToken();

                                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                                // isInv false marks this upload as a quote, and the clear text
                                // below ends in "|false" to match.
                                uploadWebFileAzureDB12? upload = new uploadWebFileAzureDB12 { fileB = Encoding.UTF8.GetBytes(masterHTML), fileName = orderID.ToString(), isInv = false };
                                var source = new CancellationTokenSource();
                                HttpResponseMessage hrResponseDashboard = await _httpClient.PostAsJsonAsync("/UploadWebFileToStorage12", upload, source.Token);
                                long versionNo = await hrResponseDashboard.Content.ReadFromJsonAsync<long>(options);
                                await httpService.setToken();
                                var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                                // For catalog c1, order 42 and version 3, the clear text is
                                // "c1~42-3|false".
                                string clearValue = company.CompanyCatalog + "~" + orderID.ToString() + "-" + versionNo.ToString() + "|false";
                                string? key = "YOUR-32-CHARACTER-ENCRYPTION-KEY"; // the review page's key (EstimatesProposalReview), so both build one link for a version
                                string encrString = mibetix.shared.Helpers.StringEncrypt.EncryptString(clearValue, key);
                                // The link is URL-encoded and points at the same sign page as the
                                // invoice path.
                                string url = "https://app." + glob.Domain + "/SignPage/?ar=" + HttpUtility.UrlEncode(encrString);
                                htmlString = htmlString.Replace("linkPlaceHolder", "<p><a href='" + url + "'>Click here to view your quote.</a></p>");

                                emailGenerated.Invoke(htmlString, PageData.EmailSubject, emailAddress, url);
                                dialogClosed.Invoke(true);
                                await DialogObj.HideAsync();
                            }
                        }
                    }
                    else
                    {
                        string htmlString = "";
                        bool isWebAssemb = !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS();
                        {
                            {
                                JSm = new PDFJsInteropMaui(JsRuntime);
                                if (!isWebAssemb)
                                {
                                    htmlString = await JSm.generateEmailHTML("email");
                                }
                                else
                                {
                                    JS = new PDFJsInterop(JsRuntime);
                                    htmlString = await JS.generateEmailHTML("email");
                                }
                                // The placeholder is stripped and no URL is passed, because no
                                // upload took place.
                                htmlString = htmlString.Replace("linkPlaceHolder", "");

                                emailGenerated.Invoke(htmlString, PageData.EmailSubject, emailAddress, null);
                                dialogClosed.Invoke(true);
                                await DialogObj.HideAsync();
                            }

                        }
                    }
                }
            }
            // Hides the spinner on every path through the quote flow.
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();

            // This delay, like the invoice flow's, only holds back the end of an un-awaited
            // method.
            await Task.Delay(1000);
        }

    }
}
