/*
 * Loads a quote or invoice template into the design page, fills the masterBQ component with the
 * template's settings and the company's and record's data, and then either shows the designer or,
 * when invisible is set, produces a PDF or email HTML and reports it through masterGenerated. The
 * invoice and quote loaders run the same ordered sequence. They fetch the template, pause, pick a
 * paper size from the company country, push descriptions and signatures, and map numeric font and
 * logo codes onto the fields paperSize, colorValue, fontValue, fontSizeValue and the alignment
 * flags. Finally they load the order or invoice and job data, but only in display mode. Every HTTP
 * request is preceded by an awaited httpService.setToken(). loadedComplete and loadedEmailComplete
 * choose the loader from isInvoice and isProp.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.PDFQuoteTemplates;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents;
using Task = System.Threading.Tasks.Task;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages;

public partial class EstimatesDesignPage
{
    /// <summary>
    /// Invoice loader. Later steps read PageData fields and the fields set earlier in this method
    /// before pushing them to masterBQ, so the order of steps matters. Each use of SpinnerObj and
    /// masterBQ is guarded by a null check, so when one is null only that step is skipped and
    /// loading goes on.
    /// </summary>
    public async void loadedCompleteInvoice(bool args)
    {
        if (SpinnerObj != null) await SpinnerObj.ShowAsync();
        // The current PageData is handed to masterBQ before the template is fetched. The invoice
        // loader passes true here and the quote loader passes false.
        if (masterBQ != null) await masterBQ.setPageGenData(PageData, true);


        // With a templateID the saved template is fetched by id; without one the default invoice
        // template endpoint is called. Either result goes through setDataForPage before anything
        // else reads PageData.
        if (templateID != null)
        {
            await httpService.setToken();
            // These JSON options are reused for every typed GET in this file: property names match
            // case-sensitively, ReferenceHandler.Preserve resolves $id/$ref metadata in the
            // payload into shared object references, and nesting deeper than 128 levels fails
            // deserialization.
            var details = await _httpClient.GetFromJsonAsync<PageGen>("/GetTemplate?templateid=" + templateID.Value,
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
            await setDataForPage(details);
        }
        else
        {
            await httpService.setToken();
            var details =
                await _httpClient.GetFromJsonAsync<PageGen>("/createDefaultInvoiceTemplate",
                    new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
            await setDataForPage(details);
        }


        // The first phase ends here: the spinner is hidden and a render is queued through
        // InvokeAsync. The method then waits 1.5 seconds before showing the spinner again for the
        // second phase.
        if (SpinnerObj != null) await SpinnerObj.HideAsync();
        await InvokeAsync(StateHasChanged);
        await Task.Delay(1500);

        if (SpinnerObj != null) await SpinnerObj.ShowAsync();


        await httpService.setToken();
        // The company country is fetched only to choose the paper size below.
        var comp = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        // comp is dereferenced without a check, so a null response body throws here and the rest
        // of the method does not run.
        var countryID = comp.CountryID;

        // CountryID 1 or 4 gives "a4", and 2 or 3 gives "letter". Any other value matches none of
        // these lines and leaves paperSize as it was; for example CountryID 3 sets "letter".
        if (countryID == 1) paperSize = "a4";
        if (countryID == 2) paperSize = "letter";
        if (countryID == 3) paperSize = "letter";
        if (countryID == 4) paperSize = "a4";

        // The template id is pushed only when both templateID and masterBQ are present; the
        // default-template path sends none.
        if (templateID != null) if (masterBQ != null) await masterBQ.setTemplateID(templateID.Value);

        // The paper size is pushed after the mapping above, so masterBQ receives the value chosen
        // for this country.
        if (masterBQ != null) await masterBQ.setPaperSize(paperSize);

        if (masterBQ != null)
        {
            // The signature calls run only when an orderID is present.
            await masterBQ.changeDesc(PageData.TemplateID);
            await masterBQ.changeDesc2(PageData.TemplateID);
            if (orderID != null)
            {
                await masterBQ.changeSignature(PageData.TemplateID, versionNo, orderID.Value);
                await masterBQ.changeSignature2(PageData.TemplateID, versionNo,
                    orderID.Value);
            }
        }

        // The dialog opens only in visible mode. Invisible mode runs the same loading steps but
        // ends by generating output instead of showing the designer.
        if (!invisible) await DialogObj.ShowAsync();

        // When HeaderColorStyle is null, colorValue keeps whatever value it already had.
        if (PageData.HeaderColorStyle != null) colorValue = PageData.HeaderColorStyle;

        // FontSize codes map 0 to 12, 1 to 14, 2 to 16 and 3 to 18, and any other number gives 14;
        // for example code 2 gives 16. When FontSize is null, fontSizeValue is left unchanged.
        if (PageData.FontSize != null)
            if (PageData.FontSize != null)
                switch (PageData.FontSize.Value)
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

        // FontType codes 0 to 4 map to Arial, Verdana, Helvetica, Times New Roman and Courier New,
        // and any other number gives Roboto; for example code 3 gives Times New Roman. When
        // FontType is null, fontValue is left unchanged.
        if (PageData.FontType != null)
            if (PageData.FontType != null)
                switch (PageData.FontType.Value)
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

        // All three header flags are cleared first so that exactly one is true after the chain
        // below. LogoSize 0 selects left, 1 selects center, 2 selects right, and any other value
        // falls back to center.
        leftSelected = false;
        centerSelected = false;
        rightSelected = false;

        if (PageData.LogoSize == 0) leftSelected = true;
        else if (PageData.LogoSize == 1) centerSelected = true;
        else if (PageData.LogoSize == 2) rightSelected = true;
        else centerSelected = true;


        // The footer flags follow the same rule from LogoSizeFooter: 0 selects left, 1 center, 2
        // right, and anything else center.
        leftSelectedF = false;
        centerSelectedF = false;
        rightSelectedF = false;

        if (PageData.LogoSizeFooter == 0) leftSelectedF = true;
        else if (PageData.LogoSizeFooter == 1) centerSelectedF = true;
        else if (PageData.LogoSizeFooter == 2) rightSelectedF = true;
        else centerSelectedF = true;


        // Color, font and size are pushed only after the mappings above have run. An exception
        // from setColorSchemes is caught, so loading continues to the company name and record
        // data.
        if (masterBQ != null)
        {
            await masterBQ.setColor(colorValue);
            await masterBQ.setFont(fontValue);
            await masterBQ.setFontSize(fontSizeValue);
            try
            {
                await masterBQ.setColorSchemes();
            }
            catch (Exception e)
            {
            }
        }

        await httpService.setToken();
        // The company name is read as a raw string and passed to masterBQ without parsing.
        var name = await _httpClient.GetStringAsync("/GetAllCompanyName");
        if (masterBQ != null) await masterBQ.setCompanyName(name);

        // Record data is loaded only when designMode and contentMode are both non-null and false;
        // a null in either one skips this whole block, just as true does.
        if (designMode != null)
            if (designMode == false)
                if (contentMode != null)
                    if (contentMode == false)
                    {
                        // orderID is sent as invoiceID to the mini invoice endpoint and the result
                        // goes to setInvoice. When that invoice names a salesperson, the user's
                        // profile is fetched and its Fullname is set.
                        if (orderID != null)
                        {
                            await httpService.setToken();
                            var so = await _httpClient.GetFromJsonAsync<MiniInvoice>(
                                "/GetSpecificInvoiceForTemplateMini?invoiceID=" + orderID.Value,
                                new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                            if (masterBQ != null) await masterBQ.setInvoice(so);
                            if (so.SalesPersonUserID != null)
                            {
                                await httpService.setToken();
                                var com = await _httpClient.GetFromJsonAsync<ProfileData>(
                                    "/GetSalesPersonUser?id=" + so.SalesPersonUserID.Value,
                                    new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    });
                                if (masterBQ != null) await masterBQ.setSalesPerson(com.Fullname);
                            }
                        }

                        // When jobID is present, the activity item is fetched and its salesperson
                        // is looked up the same way. If both the invoice and the job name a
                        // salesperson, this call runs second, so masterBQ receives the job's name
                        // last.
                        if (jobID != null)
                        {
                            await httpService.setToken();
                            var com = await _httpClient.GetFromJsonAsync<Activities_Items>(
                                "/GetActivityItemById?id=" + jobID.Value,
                                new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                            if (masterBQ != null) await masterBQ.setJob(com);
                            if (com.SalesPersonUserID != null)
                            {
                                await httpService.setToken();
                                var actor = await _httpClient.GetFromJsonAsync<ProfileData>(
                                    "/GetSalesPersonUser?id=" + com.SalesPersonUserID.Value,
                                    new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    });
                                if (masterBQ != null) await masterBQ.setSalesPerson(actor.Fullname);
                            }
                        }
                    }

        // In visible mode the view is scrolled to the top both before and after the spinner hides,
        // followed by a one-second pause.
        if (!invisible)
        {
            if (masterBQ != null) await masterBQ.setScrollTop();
            if (SpinnerObj != null) await SpinnerObj.HideAsync();
            if (masterBQ != null) await masterBQ.setScrollTop();
            await Task.Delay(1000);
        }
        else
        {
            // In invisible mode the method waits six seconds before generating any output.
            await Task.Delay(6000);
            try
            {
                // When signEmail is false or null, output is a PDF. If previewOnly is exactly
                // false, runPDF(true, true) runs and its result is passed as the first argument of
                // masterGenerated. Otherwise, including when previewOnly is null, runPDF(false,
                // false) runs and the string "invisible" is passed instead.
                if (signEmail != true)
                {
                    if (previewOnly == false)
                    {
                        //do first then email
                        var attach = await runPDF(true, true);
                        masterGenerated.Invoke(attach, null);
                    }
                    else
                    {
                        //just print out
                        await runPDF(false, false);
                        masterGenerated.Invoke("invisible", null);
                    }
                }
                else
                {
                    //to get email design
                    var isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
                    var emailHTML = "";
                    JSm = new PDFJsInteropMaui(JsRuntime);
                    if (isMobile)
                        emailHTML = await JSm.generateEmailHTML("quote");
                    else
                    {
                        JS = new PDFJsInterop(JsRuntime);
                        emailHTML = await JS.generateEmailHTML("quote");
                    }

                    masterGenerated.Invoke(null, emailHTML);
                }

                // masterBeforeEmail is set only after one of the output paths succeeds. On any
                // exception, masterGenerated receives "failed" and the dialog is hidden, and the
                // finally block hides the spinner in every case.
                masterBeforeEmail = true;
                StateHasChanged();
            }
            catch (Exception e)
            {
                //failed
                masterGenerated.Invoke("failed", null);
                await DialogObj.HideAsync();
            }
            finally
            {
                if (SpinnerObj != null) await SpinnerObj.HideAsync();
            }
        }

        // loadQuote and renderButtons are set in both modes, once all earlier steps have finished,
        // and a re-render is then requested.
        loadQuote = true;
        renderButtons = true;
        StateHasChanged();


        // The spinner is hidden again here because the visible path may have shown it without
        // hiding it after the final steps.
        if (SpinnerObj != null) await SpinnerObj.HideAsync();
    }

    /// <summary>
    /// Quote loader. It follows the invoice sequence with these differences: it uses the default
    /// quote template endpoint, passes false to setPageGenData, adds default-logo and logo steps,
    /// loads the record as a MiniOrder through setOrder, and fetches the company details near the
    /// end.
    /// </summary>
    public async void loadedCompleteQuote(bool args)
    {
        if (SpinnerObj != null) await SpinnerObj.ShowAsync();

        // false marks this as the quote loader, matching the true passed by the invoice loader.
        if (masterBQ != null) await masterBQ.setPageGenData(PageData, false);

        if (templateID != null)
        {
            await httpService.setToken();
            var details = await _httpClient.GetFromJsonAsync<PageGen>("/GetTemplate?templateid=" + templateID.Value,
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
            // As with invoices, setDataForPage runs on whichever template was fetched before
            // PageData is read again.
            await setDataForPage(details);
        }
        else
        {
            await httpService.setToken();
            var details = await _httpClient.GetFromJsonAsync<PageGen>("/createDefaultQuoteTemplate",
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
            await setDataForPage(details);
        }


        if (SpinnerObj != null) await SpinnerObj.HideAsync();
        await InvokeAsync(StateHasChanged);
        await Task.Delay(1500);

        if (SpinnerObj != null) await SpinnerObj.ShowAsync();


        await httpService.setToken();
        var comp = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        // comp is dereferenced without a check, so a null response body throws here and the method
        // stops.
        var countryID = comp.CountryID;

        // The paper size mapping matches the invoice loader: 1 or 4 gives "a4", 2 or 3 gives
        // "letter", and other values leave paperSize unchanged.
        if (countryID == 1) paperSize = "a4";
        if (countryID == 2) paperSize = "letter";
        if (countryID == 3) paperSize = "letter";
        if (countryID == 4) paperSize = "a4";

        if (templateID != null) if (masterBQ != null) await masterBQ.setTemplateID(templateID.Value);

        // The useDefaultLogo flag is pushed before the paper size and before the logo change
        // below.
        if (masterBQ != null) await masterBQ.setDefaultLogo(PageData.useDefaultLogo);

        if (masterBQ != null) await masterBQ.setPaperSize(paperSize);

        // Both branches make the same call, so changeLogo runs with TemplateID whatever value
        // useDefaultLogo holds.
        if (PageData.useDefaultLogo != true)
        {
            if (masterBQ != null) await masterBQ.changeLogo(PageData.TemplateID);
        }
        else
        {
            if (masterBQ != null) await masterBQ.changeLogo(PageData.TemplateID);
        }

        if (masterBQ != null)
        {
            await masterBQ.changeDesc(PageData.TemplateID);
            await masterBQ.changeDesc2(PageData.TemplateID);
            // As for invoices, the signature calls run only when an orderID is present.
            if (orderID != null)
            {
                await masterBQ.changeSignature(PageData.TemplateID, versionNo, orderID.Value);
                await masterBQ.changeSignature2(PageData.TemplateID, versionNo,
                    orderID.Value);
            }
        }

        // As for invoices, the dialog opens only when the page is not invisible.
        if (!invisible) await DialogObj.ShowAsync();

        if (PageData.HeaderColorStyle != null) colorValue = PageData.HeaderColorStyle;

        // The size mapping is the same as for invoices: 0 gives 12, 1 gives 14, 2 gives 16, 3
        // gives 18, any other code gives 14, and null leaves the value unchanged.
        if (PageData.FontSize != null)
            switch (PageData.FontSize.Value)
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

        // The font mapping is the same as for invoices: codes 0 to 4 give named families, any
        // other code gives Roboto, and null leaves fontValue unchanged.
        if (PageData.FontType != null)
            switch (PageData.FontType.Value)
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

        // The header alignment flags are reset and then exactly one is set from LogoSize, with
        // center used for any value other than 0, 1 or 2.
        leftSelected = false;
        centerSelected = false;
        rightSelected = false;

        if (PageData.LogoSize == 0) leftSelected = true;
        else if (PageData.LogoSize == 1) centerSelected = true;
        else if (PageData.LogoSize == 2) rightSelected = true;
        else centerSelected = true;


        // The footer alignment flags are set the same way from LogoSizeFooter.
        leftSelectedF = false;
        centerSelectedF = false;
        rightSelectedF = false;

        if (PageData.LogoSizeFooter == 0) leftSelectedF = true;
        else if (PageData.LogoSizeFooter == 1) centerSelectedF = true;
        else if (PageData.LogoSizeFooter == 2) rightSelectedF = true;
        else centerSelectedF = true;


        // An exception from setColorSchemes is caught, so quote loading continues to the company
        // name and record data.
        if (masterBQ != null)
        {
            await masterBQ.setColor(colorValue);
            await masterBQ.setFont(fontValue);
            await masterBQ.setFontSize(fontSizeValue);
            try
            {
                await masterBQ.setColorSchemes();
            }
            catch (Exception e)
            {
            }
        }

        await httpService.setToken();
        var name = await _httpClient.GetStringAsync("/GetAllCompanyName");
        if (masterBQ != null) await masterBQ.setCompanyName(name);

        // As for invoices, the record data loads only when designMode and contentMode are both
        // non-null and false.
        if (designMode != null)
            if (designMode == false)
                if (contentMode != null)
                    if (contentMode == false)
                    {
                        if (orderID != null)
                        {
                            await httpService.setToken();
                            // orderID is sent as orderID to the mini order endpoint, and the
                            // returned order goes to setOrder before its salesperson is looked up.
                            var so = await _httpClient.GetFromJsonAsync<MiniOrder>(
                                "/GetSpecificOrderForTemplateMini?orderID=" + orderID.Value,
                                new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                            if (masterBQ != null) await masterBQ.setOrder(so);
                            if (so.SalesPersonUserID != null)
                            {
                                await httpService.setToken();
                                var com = await _httpClient.GetFromJsonAsync<ProfileData>(
                                    "/GetSalesPersonUser?id=" + so.SalesPersonUserID.Value,
                                    new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    });
                                if (masterBQ != null) await masterBQ.setSalesPerson(com.Fullname);
                            }
                        }

                        // When both the order and the job name a salesperson, the job's lookup
                        // runs last and its name is the one masterBQ keeps.
                        if (jobID != null)
                        {
                            await httpService.setToken();
                            var com = await _httpClient.GetFromJsonAsync<Activities_Items>(
                                "/GetActivityItemById?id=" + jobID.Value,
                                new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });
                            if (masterBQ != null) await masterBQ.setJob(com);
                            if (com.SalesPersonUserID != null)
                            {
                                await httpService.setToken();
                                var actor = await _httpClient.GetFromJsonAsync<ProfileData>(
                                    "/GetSalesPersonUser?id=" + com.SalesPersonUserID.Value,
                                    new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    });
                                if (masterBQ != null) await masterBQ.setSalesPerson(actor.Fullname);
                            }
                        }
                    }

        if (!invisible)
        {
            if (masterBQ != null) await masterBQ.setScrollTop();
            if (SpinnerObj != null) await SpinnerObj.HideAsync();
            if (masterBQ != null) await masterBQ.setScrollTop();
            await Task.Delay(1000);
        }
        else
        {
            // Invisible quote output uses the same six-second wait, the same branches on signEmail
            // and previewOnly, and the same "failed" report on error.
            await Task.Delay(6000);
            try
            {
                if (signEmail != true)
                {
                    if (previewOnly == false)
                    {
                        //do first then email
                        var attach = await runPDF(true, true);
                        masterGenerated.Invoke(attach, null);
                    }
                    else
                    {
                        //just print out
                        await runPDF(false, false);
                        masterGenerated.Invoke("invisible", null);
                    }
                }
                else
                {
                    //to get email design
                    var isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
                    var emailHTML = "";
                    JSm = new PDFJsInteropMaui(JsRuntime);
                    if (isMobile)
                        emailHTML = await JSm.generateEmailHTML("quote");
                    else
                    {
                        JS = new PDFJsInterop(JsRuntime);
                        emailHTML = await JS.generateEmailHTML("quote");
                    }

                    masterGenerated.Invoke(null, emailHTML);
                }

                masterBeforeEmail = true;
                StateHasChanged();
            }
            catch (Exception e)
            {
                //failed
                masterGenerated.Invoke("failed", null);
                await DialogObj.HideAsync();
            }
            finally
            {
                if (SpinnerObj != null) await SpinnerObj.HideAsync();
            }
        }

        // loadQuote is set before the company details request. If that request throws,
        // renderButtons is never set and the final render does not happen.
        loadQuote = true;

        await httpService.setToken();
        // The company details are fetched with the same JSON options as the other typed requests.
        var details2 = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails",
            new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });


        renderButtons = true;
        StateHasChanged();


        if (SpinnerObj != null) await SpinnerObj.HideAsync();
    }

    /// <summary>
    /// Chooses a loader: the invoice loader when isInvoice is true, otherwise the proposal or the
    /// quote loader depending on isProp. The loader is called without await, so this method returns
    /// as soon as that loader reaches its first await that has not yet completed.
    /// </summary>
    public async void loadedComplete(bool args)
    {
        if (isInvoice)
        {
            loadedCompleteInvoice(args);
        }
        else
        {
            if (isProp)
            {
                loadedCompleteProposal(args);
            }

            if (!isProp)
            {
                loadedCompleteQuote(args);
            }
        }
    }


    /// <summary>
    /// Email counterpart of loadedComplete. It uses the same isInvoice and isProp dispatch to pick
    /// the invoice, proposal or quote email loader, which is likewise called without await.
    /// </summary>
    public async void loadedEmailComplete(bool args)
    {
        if (isInvoice)
        {
            loadedCompleteInvoiceEmail(args);
        }
        else
        {
            if (isProp)
            {
                loadedCompleteProposalEmail(args);
            }

            if (!isProp)
            {
                loadedCompleteQuoteEmail(args);
            }
        }
    }
}
