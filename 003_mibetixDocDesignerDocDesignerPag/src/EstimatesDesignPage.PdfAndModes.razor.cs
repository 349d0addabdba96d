/*
 * Drives the estimate and quote template dialog: it opens the dialog with a set of mode flags,
 * switches between the design, content and email panes, loads a template with its order or job
 * data into the masterB preview, and turns the rendered "quote" element into a PDF or email HTML
 * through JavaScript interop. openDialog stores the flags that loadedCompleteProposal and runPDF
 * later read, so it must run before either of them. loadedCompleteProposal fetches or creates the
 * template and pushes paper size, logo, colour, font and order details into masterB. In invisible
 * mode it then produces the output itself and reports it through masterGenerated. runPDF closes
 * pDFPrintAlert and hides SpinnerObj, when set, on each of its exit paths.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.Helpers;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Popups;
using System.Text.Json;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents;
using mibetix.PDFTemplates;
using System.Net.Mail;


namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public partial class EstimatesDesignPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Builds output from the element with id "quote" in one of three modes. With forWebP false
        /// it makes a download and returns an empty string. With forWebP and forEmail true it
        /// returns the interop's email PDF string. With forWebP true and forEmail false it returns
        /// the interop's web PDF string. A returned "fail" from the interop, or an exception, hides
        /// the spinner, closes the alert, signals previewGenerated(true) and dialogClosed(true),
        /// and hides DialogObj. The email and web modes then return "fail" or "" to the caller.
        /// </summary>
        public async Task<string> runPDF(bool forWebP, bool forEmail = false)
        {
            // Alert Confirm
            string imgStr = "";
            // Download mode. Both of its outcomes, success and caught exception, fall through to
            // the empty return at the end of the method. Only the "fail" check returns earlier.
            if (!forWebP)
            {
                // In invisible mode the page is generating output in the background, so no
                // progress alert is shown.
                if (!invisible)
                {
                    pDFPrintAlert.openDialog("Please wait", "Generating high quality PDF, please wait...");
                }

                // The name depends on the document kind. For an invoice with orderID 12 it becomes
                // "Invoicepdf-12". For a quote with orderID 12 and jobID 7 the two prefixes stack
                // to "Quotepdf-12" and then "JobQuotepdf-12-7". A null orderID on an invoice gives
                // "Invoicepdf-", because a null Nullable prints as an empty string.
                string pdfName = "pdf";
                if (isInvoice)
                {
                    pdfName = "Invoice" + pdfName + "-" + orderID.ToString();
                }
                else
                {
                    if (orderID.HasValue)
                    {
                        pdfName = "Quote" + pdfName + "-" + orderID.ToString();
                    }
                    if (jobID.HasValue)
                    {
                        pdfName = "Job" + pdfName + "-" + jobID.ToString();
                    }
                }
                try
                {
                    // Anything that is not Android or iOS counts as a browser here, and that uses
                    // the PDFJsInterop path.
                    bool isBrowser = !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS();

                    imgStr = "";
                    // JSm is created on every download call, and the email mode below reuses the
                    // instance stored here.
                    JSm = new PDFJsInteropMaui(JsRuntime);
                    if (!isBrowser)
                    {
                        // On Android and iOS the interop returns the PDF as a data URL string,
                        // which is uploaded and reopened as a link below.
                        imgStr = await JSm.generatePDFWebMAUI("quote", 0, 0, paperSize, pdfName);
                    }
                    else
                    {
                        JS = new PDFJsInterop(JsRuntime);
                        imgStr = await JS.generatePDF("quote", 0, 0, paperSize, pdfName);
                    }
                    // "fail" is the interop's sentinel for an unsuccessful render. It dismisses
                    // the dialog and notifies the parent before any upload starts.
                    if (imgStr == "fail")
                    {
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                        pDFPrintAlert.closeDialog();
                        previewGenerated(true);
                        dialogClosed(true);
                        await DialogObj.HideAsync();
                        return "";
                    }
                    // IF ANDROID OR IOS THEN UPLOAD TO OUR SERVER NOTE CALL ANOTHER ENDPOINT
                    if (isBrowser == false)
                    {
                        // This removes the exact data-URL prefix before base64 decoding. A string
                        // with any other prefix makes FromBase64String throw, and the catch below
                        // handles that.
                        byte[] imageBytes = Convert.FromBase64String(imgStr.Replace("data:application/pdf;filename=generated.pdf;base64,", ""));
                        string ext = ".pdf";
                        // get size of container
                        await httpService.setToken();
                        // The current container size is sent along with the new document's size in
                        // the registration request.
                        long sizeCont = await _httpClient.GetFromJsonAsync<long>("/getContainerSize", new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        });
                        // The registration record ties the PDF to the "Order" entity through
                        // orderID. It uses the built pdfName as both name and description.
                        addDocAzureRetData doca = new addDocAzureRetData
                        {
                            fileSize = imageBytes.LongLength,
                            baseEntity = "Order",
                            name = pdfName,
                            description = pdfName,
                            ext = ext,
                            totalContainerSize = sizeCont,
                            isImage = false,
                            isProject = false,
                            isPlan = false,
                            isImportPriceList = false,
                            entityID = orderID.ToString()
                        };
                        await httpService.setToken();
                        // Preserve reads and writes $id and $ref reference metadata. The same
                        // options are used for the registration, upload result and link requests.
                        JsonSerializerOptions options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };
                        // The server replies with a document id in result.data. The value -1 means
                        // registration failed and the upload is skipped.
                        var response = await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzure", doca, options);
                        addDocAzureRetRetData? result = await response.Content.ReadFromJsonAsync<addDocAzureRetRetData>(options);
                        if (result.data != -1)
                        {
                            MemoryStream MS = new MemoryStream(imageBytes);
                            MS.Seek(0, SeekOrigin.Begin);
                            // The uploaded part is named pdfName, and its file name is the new
                            // document id plus ".pdf", for example "345.pdf". The link request
                            // below asks for the same file name.
                            using (MultipartFormDataContent formData = new MultipartFormDataContent())
                            {
                                bool inBrowser = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
                                // The chunk size sets how often the progress callback fires during
                                // the upload.
                                int chunkSizeL = 40096;
                                if(inBrowser == true)
                                {
                                    chunkSizeL = 400096;
                                }
                                // Each chunk updates pointerValue as a rounded percentage. For
                                // example, 200048 of 800192 bytes sent gives 25. InvokeAsync is
                                // used because the callback can run outside the component's render
                                // context.
                                var content = new ProgressableStreamContent(new StreamContent(MS), chunkSizeL, async (sent, total) =>
                                {
                                    var progress = (1.0 * sent * 100) / total;
                                    pointerValue = Math.Round(progress, 0);
                                    await InvokeAsync(StateHasChanged);
                                    Console.WriteLine("Uploading {0}/{1}", sent, total);
                                });
                                formData.Add(content, pdfName, result.data.ToString() + ext);
                                await httpService.setToken();
                                // source holds a new cancellation token for each upload, so
                                // cancelling it stops only the latest upload.
                                source = new CancellationTokenSource();
                                var ret = await _httpClient.PostAsync("/UploadFilesToStorageAPIImage", formData, source.Token);
                                // When the upload endpoint returns true, the code fetches
                                // /GetAllCompany and waits one second before the download link is
                                // requested.
                                if (await ret.Content.ReadFromJsonAsync<bool>(options) == true)
                                {
                                    await httpService.setToken();
                                    await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128,
                                    });
                                    await Task.Delay(1000);
                                }
                                MS.Close();
                            }
                        }
                        else
                        {
                            // On a failed registration the alert is shown, but execution still
                            // continues to the link request.
                            AlertDialogs.openDialog("Upload Problem", "Failed to upload the file.");
                        }
                        // Download it to the requesting Client Browser/Mobile App
                        await httpService.setToken();
                        // The link is requested for the same "<id>.pdf" name. A returned link of
                        // "error" shows the takeoff-plan alert instead of opening a window.
                        var responseD= await _httpClient.PostAsJsonAsync("/getDocumentFromStorageAPITestLink", new docsDataRetTestLinkData { fileName = result.data.ToString() + ext, isThumb = false }, options);
                        docsDataRetTestLink? resultD = await responseD.Content.ReadFromJsonAsync<docsDataRetTestLink>(options);
                        if (resultD.link != "error")
                        {
                            JSscreen = new ScreenSizeJSInterop(JsRuntime);
                            // The link opens in a new window ("_blank") through the screen
                            // interop.
                            await JSscreen.openLink(resultD.link, "_blank");
                        }
                        else
                        {
                            AlertDialogs.openDialog("Document is Request Plan", "This document cannot be downloaded as it is being used as a takeoff plan.");
                        }
                    }
                    // This 5-second pause runs on both desktop and mobile before the spinner and
                    // the alert are dismissed.
                    await Task.Delay(5000);
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    pDFPrintAlert.closeDialog();
                }
                catch (Exception e)
                {
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    pDFPrintAlert.closeDialog();
                    previewGenerated(true);
                    dialogClosed(true);
                    await DialogObj.HideAsync();
                }
            }
            else
            {
                // Email mode returns the interop's PDF string for attaching to a mail.
                // loadedCompleteProposal passes it on to masterGenerated.
                if (forEmail)
                {
                    if (!invisible)
                    {
                        pDFPrintAlert.openDialog("Please wait", "Generating PDF, please wait...");
                    }

                    // Unlike download mode, the email and web modes show the spinner themselves
                    // while the PDF is produced.
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.ShowAsync();
                    }
                    // The file name follows the same rules as download mode, so the email
                    // attachment and the download share one naming scheme.
                    string pdfName = "pdf";
                    if (isInvoice)
                    {
                        pdfName = "Invoice" + pdfName + "-" + orderID.ToString();
                    }
                    else
                    {
                        if (orderID.HasValue)
                        {
                            pdfName = "Quote" + pdfName + "-" + orderID.ToString();
                        }
                        if (jobID.HasValue)
                        {
                            pdfName = "Job" + pdfName + "-" + jobID.ToString();
                        }
                    }
                    try
                    {
                        bool isBrowser = !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS();

                        imgStr = "";
                        if (!isBrowser)
                        {
                            // This uses the JSm instance stored by an earlier download-mode call
                            // or by loadedCompleteProposal's sign-email path. This branch does not
                            // create one.
                            imgStr = await JSm.generatePDFEmail("quote", 0, 0, paperSize, pdfName);
                        }
                        else
                        {
                            JS = new PDFJsInterop(JsRuntime);
                            imgStr = await JS.generatePDFEmail("quote", 0, 0, paperSize, pdfName);
                        }
                        // On "fail" the sentinel itself is returned, so callers can tell a render
                        // failure apart from an exception, which returns "".
                        if (imgStr == "fail")
                        {
                            if (SpinnerObj != null)
                            {
                                await SpinnerObj.HideAsync();
                            }
                            pDFPrintAlert.closeDialog();
                            previewGenerated(true);
                            dialogClosed(true);
                            await DialogObj.HideAsync();
                            StateHasChanged();
                            return imgStr;
                        }
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                        pDFPrintAlert.closeDialog();
                        // On success only the spinner and the alert are dismissed. The dialog
                        // stays open for the caller.
                        return imgStr;
                    }
                    catch (Exception e)
                    {
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                        pDFPrintAlert.closeDialog();
                        previewGenerated(true);
                        dialogClosed(true);
                        await DialogObj.HideAsync();
                        return "";
                    }
                }
                else
                {
                    // Web mode always goes through the browser PDFJsInterop, whatever the
                    // platform.
                    if (!invisible)
                    {
                        pDFPrintAlert.openDialog("Please wait", "Generating PDF, please wait...");
                    }

                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.ShowAsync();
                    }
                    string pdfName = "pdf";
                    if (isInvoice)
                    {
                        pdfName = "Invoice" + pdfName + "-" + orderID.ToString();
                    }
                    else
                    {
                        if (orderID.HasValue)
                        {
                            pdfName = "Quote" + pdfName + "-" + orderID.ToString();
                        }
                        if (jobID.HasValue)
                        {
                            pdfName = "Job" + pdfName + "-" + jobID.ToString();
                        }
                    }
                    try
                    {

                        JS = new PDFJsInterop(JsRuntime);
                        imgStr = await JS.generatePDFWeb("quote", 0, 0, paperSize, pdfName);
                        if (imgStr == "fail")
                        {
                            if (SpinnerObj != null)
                            {
                                await SpinnerObj.HideAsync();
                            }
                            pDFPrintAlert.closeDialog();
                            previewGenerated(true);
                            dialogClosed(true);
                            await DialogObj.HideAsync();
                            StateHasChanged();
                            return imgStr;
                        }
                        // A fixed 5-second pause comes before the spinner and the alert are
                        // dismissed and the string is returned.
                        await Task.Delay(5000);
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                        pDFPrintAlert.closeDialog();
                        return imgStr;
                    }
                    catch (Exception e)
                    {
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                        pDFPrintAlert.closeDialog();
                        previewGenerated(true);
                        dialogClosed(true);
                        await DialogObj.HideAsync();
                        return "";
                    }
                }
            }
            // Only download mode reaches this point, so it always returns an empty string.
            imgStr = "";
            return imgStr;
        }

        public async void setFocusedStockType(bool args)
        {
        }

        /// <summary>
        /// Loads the short list of order statuses and replaces _Statuses with a new observable
        /// collection. Bindings to the old instance do not see the new list.
        /// </summary>
        public async Task setStatuses()
        {
            await httpService.setToken();
            List<MiniOrderStatus>? ord = await _httpClient.GetFromJsonAsync<List<MiniOrderStatus>>("/GetOrderStatusMini", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            });
            _Statuses = new ObservableCollection<MiniOrderStatus>(ord);
        }

        /// <summary>
        /// Only triggers a rerender when the alert dialog closes.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        #region Public Methods
        /// <summary>
        /// Stores all of the mode flags and ids that the load and PDF methods read later. The
        /// dialog and the spinner are shown before the flags are assigned, and the width set
        /// afterwards takes effect on the StateHasChanged at the end.
        /// </summary>
        public async void openDialog(long? _templateID, bool _designMode, bool _contentMode, bool _emailMode, long? _jobID = null, long? _orderID = null, bool _forWeb = false, bool _invisible = false, bool _generateEmail = false, bool _previewOnly = false, string _emailAddress = null, bool _signEmail = false, string _masterHTML = null, string _versionNo = null, bool _isProp = true, bool _isInvoice = false)
        {
            // emailAddress is taken from the argument only while it is still null. Once set, it is
            // kept across later openDialog calls.
            if(emailAddress == null)
            {
                emailAddress = _emailAddress;
            }
            isProp = _isProp;
            isInvoice = _isInvoice;
            versionNo = _versionNo;

            await DialogObj.ShowAsync();

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            signEmail = _signEmail;
            masterHTML = _masterHTML;
            previewOnly = _previewOnly;
            generateEmail = _generateEmail;
            invisible = _invisible;
            forWeb = _forWeb;
            orderID = _orderID;
            jobID = _jobID;
            templateID = _templateID;
            designMode = _designMode;
            contentMode = _contentMode;
            emailMode = _emailMode;

            // set the dialog width high normally unless we need a small one
            if (designMode == false && contentMode == false)
            {
                diWidth = "1050px";
            }
            else
            {
                diWidth = "1600px";
            }
            StateHasChanged();
        }

        /// <summary>
        /// Switches to the email pane, rerenders, and then waits 500 ms before using
        /// estimatesEmailSettings and the master references. This gives the rerender time to apply
        /// before they are used.
        /// </summary>
        public async void setEmailMode(bool args)
        {
            designMode = false;
            contentMode = false;
            emailMode = true;
            StateHasChanged();
            await Task.Delay(500);
            estimatesEmailSettings.PageData = PageData;
            // Invoices always use masterEQ. For other documents isProp chooses masterE or
            // masterEQ, and exactly one of the two complementary checks runs.
            if (isInvoice)
            {
                await masterEQ.setEmailMode(false);
            }
            else
            {
                if(isProp)
                {
                    await masterE.setEmailMode(false);
                }
                if(!isProp)
                {
                    await masterEQ.setEmailMode(false);
                }
            }
            StateHasChanged();
        }

        /// <summary>
        /// Switches to the design pane and hands PageData to estimatesDesignPane after the same 500
        /// ms pause. Content mode is then switched off on masterB or masterBQ.
        /// </summary>
        public async void setDesignMode(bool args)
        {
            designMode = true;
            contentMode = false;
            emailMode = false;
            StateHasChanged();
            await Task.Delay(500);
            estimatesDesignPane.PageData = PageData;
            // The same choice as in email mode applies: invoices use masterBQ, and otherwise
            // isProp picks masterB or masterBQ.
            if (isInvoice)
            {
                await masterBQ.setContentMode(false);
            }
            else
            {
                if(isProp)
                {
                    await masterB.setContentMode(false);
                }
                if(!isProp)
                {
                    await masterBQ.setContentMode(false);
                }
            }
            StateHasChanged();
        }

        /// <summary>
        /// After a first save the new template id is written to both PageData.TemplateID and
        /// templateID. A later loadedCompleteProposal then fetches this template instead of
        /// creating a default one.
        /// </summary>
        public async void savedInitial(long tempID)
        {
            PageData.TemplateID = tempID;
            templateID = tempID;
        }

        /// <summary>
        /// Has the same effect as savedInitial.
        /// </summary>
        public async void savedInitialC(long tempID)
        {
            PageData.TemplateID = tempID;
            templateID = tempID;
        }

        /// <summary>
        /// Has the same effect as savedInitial.
        /// </summary>
        public async void savedInitialE(long tempID)
        {
            PageData.TemplateID = tempID;
            templateID = tempID;
        }

        /// <summary>
        /// Switches to the content pane, hands PageData to estimatesContentCover, and turns content
        /// mode on in masterB or masterBQ. The choice rule and the 500 ms pause are the same as in
        /// design mode.
        /// </summary>
        public async void setContentMode(bool args)
        {
            designMode = false;
            contentMode = true;
            emailMode = false;
            StateHasChanged();
            await Task.Delay(500);
            estimatesContentCover.PageData = PageData;
            if (isInvoice)
            {
                await masterBQ.setContentMode(true);
            }
            else
            {
                if(isProp)
                {
                    await masterB.setContentMode(true);
                }
                if(!isProp)
                {
                    await masterBQ.setContentMode(true);
                }
            }
            StateHasChanged();
        }
        #endregion


        /// <summary>
        /// Forwards PageData and the current order and job ids to the email settings pane when it
        /// exists, then rerenders.
        /// </summary>
        public async void emailPageLoad(bool args)
        {
            if(estimatesEmailSettings != null)
            {
                await estimatesEmailSettings.parentOpen(PageData, orderID, jobID);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Forwards PageData and the ids to the content cover pane when it exists, then rerenders.
        /// </summary>
        public async void contentPageLoad(bool args)
        {
            if (estimatesContentCover != null)
            {
                await estimatesContentCover.parentOpen(PageData, orderID, jobID);
            }
            StateHasChanged();
        }

        #region LoadedC
        /// <summary>
        /// Main load sequence for the preview. It fetches or creates the template, sets paper size
        /// and styling on masterB, and loads order or job details in preview mode. It then either
        /// shows the result or, when invisible, produces the PDF or email HTML itself. masterB is
        /// null-checked before each use.
        /// </summary>
        public async void loadedCompleteProposal(bool args)
        {
            // stop app from interecting with Backend using this spinner
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            if(masterB != null)
            {
                await masterB.setPageGenData(PageData);
            }
            // The same JSON options, including Preserve reference metadata, are used for every
            // request in this method.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // if the params are empty create a new default template to work with
            if (templateID.HasValue)
            {
                await httpService.setToken();
                PageGen? pg = await _httpClient.GetFromJsonAsync<PageGen>("/GetTemplate?templateid=" + templateID.Value.ToString(), options);
                await setDataForPage(pg);
            }
            else
            {
                await httpService.setToken();
                PageGen? pg = await _httpClient.GetFromJsonAsync<PageGen>("/createDefaultTemplate", options);
                await setDataForPage(pg);
            }

            // The spinner is hidden, the page rerenders and 1.5 seconds pass, then the spinner is
            // shown again for the remaining requests.
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            await InvokeAsync(StateHasChanged);
            await Task.Delay(1500);

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            // Get Default paper size
            await httpService.setToken();
            // The company's country id chooses the paper size: 1 and 4 give "a4", 2 and 3 give
            // "letter". Any other id leaves paperSize unchanged.
            long cid = (await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options)).CountryID;
            if (cid == 1)
            {
                paperSize = "a4";
            }
            if (cid == 2)
            {
                paperSize = "letter";
            }
            if (cid == 3)
            {
                paperSize = "letter";
            }
            if (cid == 4)
            {
                paperSize = "a4";
            }

            // The template id, logo flag and paper size are passed to masterB before the images
            // are swapped.
            if (templateID.HasValue && masterB != null)
            {
                await masterB.setTemplateID(templateID.Value);
            }

            // set the initial values in merged test data
            if (masterB != null)
            {
                await masterB.setDefaultLogo(PageData.useDefaultLogo);
            }
            if (masterB != null)
            {
                await masterB.setPaperSize(paperSize);
            }


            // change the logo in the PDF to custom and change other imgs in the template PDFs to selected ones preview
            if (PageData.useDefaultLogo != true)
            {
                if (masterB != null)
                {
                    await masterB.changeLogo(PageData.TemplateID);
                }
            }
            else if (masterB != null)
            {
                await masterB.changeLogo(PageData.TemplateID);
            }

            // The cover, back and two description images all come from the current template id.
            if (masterB != null)
            {
                await masterB.changeCover(PageData.TemplateID);
                await masterB.changeBack(PageData.TemplateID);
                await masterB.changeDesc(PageData.TemplateID);
                await masterB.changeDesc2(PageData.TemplateID);
                // The signature calls need an order and are skipped when none is set.
                if (orderID.HasValue)
                {
                    await masterB.changeSignature(PageData.TemplateID, versionNo, orderID.Value);
                    await masterB.changeSignature2(PageData.TemplateID, versionNo, orderID.Value);
                }
            }

            // In invisible mode the dialog is not shown again here.
            if (invisible == false)
            {
                await DialogObj.ShowAsync();
            }

            // Set HeaderColor / Style
            if (PageData.HeaderColorStyle != null)
            {
                colorValue = PageData.HeaderColorStyle;
            }

            // Set Font Size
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

            // Set Font Type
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

            // set radio buttons appropriately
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

            // The footer flags follow the same rule, driven by LogoSizeFooter.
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


            // set logo and colors + font stuff from the PDF page itself directly
            if (masterB != null)
            {
                await masterB.setLogoSize(PageData.LogoSize);
                await masterB.setLogoSizeFooter(PageData.LogoFooterSize);
                await masterB.setColor(colorValue);
                await masterB.setFont(fontValue);
                await masterB.setFontSize(fontSizeValue);
                try
                {
                    await masterB.setColorSchemes();
                }
                catch (Exception e) { }
            }

            await httpService.setToken();
            // The company name is fetched as plain text and shown in masterB.
            string it = await _httpClient.GetStringAsync("/GetAllCompanyName");

            // set the company name
            if (masterB != null)
            {
                await masterB.setCompanyName(it);
            }

            // set the order of job object, sales persons etc
            if (designMode == false && contentMode == false)
            {
                if (orderID.HasValue)
                {
                    await httpService.setToken();
                    MiniOrder? ord = await _httpClient.GetFromJsonAsync<MiniOrder>("/GetSpecificOrderForTemplateMini?orderID=" + orderID.Value, options);
                    if (masterB != null)
                    {
                        await masterB.setOrder(ord);
                    }
                    // The sales person's full name is fetched only when the order has a
                    // SalesPersonUserID. When both an order and a job are present, the job's sales
                    // person is set last.
                    if (ord.SalesPersonUserID != null)
                    {
                        await httpService.setToken();
                        ProfileData? sp = await _httpClient.GetFromJsonAsync<ProfileData>("/GetSalesPersonUser?id=" + ord.SalesPersonUserID.Value.ToString(), options);
                        if (masterB != null)
                        {
                            await masterB.setSalesPerson(sp.Fullname);
                        }
                    }
                }
                if (jobID.HasValue)
                {
                    await httpService.setToken();
                    Activities_Items? act = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + jobID.Value, options);
                    if (masterB != null)
                    {
                        await masterB.setJob(act);
                    }
                    if (act.SalesPersonUserID != null)
                    {
                        await httpService.setToken();
                        ProfileData? sp = await _httpClient.GetFromJsonAsync<ProfileData>("/GetSalesPersonUser?id=" + act.SalesPersonUserID.Value.ToString(), options);
                        if (masterB != null)
                        {
                            await masterB.setSalesPerson(sp.Fullname);
                        }
                    }
                }
            }

            // When visible, the preview is scrolled to the top and the spinner hidden, followed by
            // a one-second pause.
            if(invisible == false)
            {
                await masterB.setScrollTop();

                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
                if (masterB != null)
                {
                    await masterB.setScrollTop();
                }
                await Task.Delay(1000);
            }
            else
            {
                // When invisible, a 6-second pause comes before the generation step.
                await Task.Delay(6000);

                // setup PDF to be attached to the mail later
                try
                {
                    // There are three outcomes. With signEmail, email HTML goes to masterGenerated
                    // as the second argument. Otherwise, without previewOnly, runPDF's email
                    // string goes as the first argument. With previewOnly, a download runs and
                    // "invisible" is reported.
                    if (signEmail == true)
                    {
                        bool isBrowser = !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS();
                        string imgStr = "";
                        JSm = new PDFJsInteropMaui(JsRuntime);
                        if (!isBrowser)
                        {
                            imgStr = await JSm.generateEmailHTML("quote");
                        }
                        else
                        {
                            JS = new PDFJsInterop(JsRuntime);
                            imgStr = await JS.generateEmailHTML("quote");
                        }
                        masterGenerated(null, imgStr);
                    }
                    else
                    {
                        if (!previewOnly)
                        {
                            string imgStr = await runPDF(true, true);
                            masterGenerated(imgStr, null);
                        }
                        else
                        {
                            await runPDF(false, false);
                            masterGenerated("invisible", null);
                        }
                    }
                    // masterBeforeEmail is set only after generation finished without an
                    // exception.
                    masterBeforeEmail = true;
                    StateHasChanged();
                }
                catch (Exception e)
                {
                    masterGenerated("failed", null);
                    await DialogObj.HideAsync();
                }
                finally
                {
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                }
            }

            // loadQuote and renderButtons are set after the visible and invisible paths alike, and
            // the spinner is hidden once more at the end.
            loadQuote = true;
            renderButtons = true;
            StateHasChanged();

            // allow the app to interact with backend
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }
        #endregion

        /// <summary>
        /// Creates a new screen interop and passes args through to its scrollTop call.
        /// </summary>
        public async void scrollOpen(string args)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);
        }
    }
}
