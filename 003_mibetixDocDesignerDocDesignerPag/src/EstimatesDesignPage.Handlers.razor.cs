#pragma warning disable CA1416
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.PDFTemplates;
using mibetix.shared.Helpers;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using static System.Net.Mime.MediaTypeNames;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using SixLabors.ImageSharp.Processing;
using System;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.Global;
using Syncfusion.Blazor.RichTextEditor;
using System.Net.Http.Json;
using mibetix.Administration.AdminPages;
using mibetix.PDFQuoteTemplates;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public partial class EstimatesDesignPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Runs the full load sequence for the dialog: fetch the template, push it to the children,
        /// apply styling, optionally load order and job data, then show the dialog or, in invisible
        /// mode, produce a preview or email. The bool argument is not read.
        /// </summary>
        public async void loadedCompleteProposalEmail(bool args)
        {
            // The spinner covers the template fetch. It is hidden and shown again further down,
            // around a re-render.
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            // This pushes the previous PageData before the fetch below replaces it. The fetched
            // template is pushed again through setDataSources.
            if (masterE != null)
                await masterE.setPageGenData(PageData);

            // With a templateID that stored template is fetched. Without one, the server creates
            // and returns a default template.
            if (templateID.HasValue)
            {
                // Every request in this class is preceded by httpService.setToken(), and this one
                // is too.
                await httpService.setToken();

                // ReferenceHandler.Preserve lets the serializer rebuild shared or cyclic
                // references from id/ref metadata. Property names are matched case-sensitively,
                // and nesting may go up to 128 levels.
                PageData = await _httpClient.GetFromJsonAsync<PageGen>("/GetTemplate?templateid=" + templateID.Value.ToString(), new System.Text.Json.JsonSerializerOptions
                {

                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                }) ;

                // setDataSources assigns PageData again and sends it to whichever children match
                // the invoice and proposal flags.
                await setDataSources(PageData);
            }
            else
            {
                await httpService.setToken();

                PageData = await _httpClient.GetFromJsonAsync<PageGen>("/createDefaultTemplate", new System.Text.Json.JsonSerializerOptions
                {

                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                await setDataSources(PageData);
            }
          
            // The spinner is hidden for one re-render so the new PageData reaches the markup, then
            // it is shown again for the remaining steps.
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
            await InvokeAsync(StateHasChanged);
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            // The template id is forwarded to masterE only when one was supplied. The description
            // calls below always use the loaded template's own TemplateID.
            if (templateID.HasValue && masterE != null)
                await masterE.setTemplateID(templateID.Value);
            if (masterE != null){
                await masterE.changeDesc(PageData.TemplateID);
                await masterE.changeDesc2(PageData.TemplateID);
            }
            // In invisible mode the dialog is never shown. The same load is used only to generate
            // a preview or email.
            if (!invisible)
                await DialogObj.ShowAsync(null);
            // A null HeaderColorStyle keeps the colorValue that was already there.
            if (PageData.HeaderColorStyle != null)
                this.colorValue = PageData.HeaderColorStyle;
            if (PageData.FontSize != null)
            {
                // Stored size codes map to font sizes: 0 gives 12, 1 gives 14, 2 gives 16, 3 gives
                // 18, and any other code gives 14. For example, FontSize 2 sets fontSizeValue to
                // 16. A null code leaves the current value alone.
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
            if (PageData.FontType != null)
            {
                // Stored font codes 0 to 4 select Arial, Verdana, Helvetica, Times New Roman or
                // Courier New, and any other code falls back to Roboto. A null code keeps the
                // current fontValue.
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
            // All three header flags are cleared first so that exactly one ends up true. LogoSize
            // 0 picks left, 1 picks center, 2 picks right, and any other value, including null,
            // picks center.
            this.leftSelected = false;
            this.centerSelected = false;
            rightSelected = false;
            if (PageData.LogoSize == 0)
            {
                this.leftSelected = true;
            }
            else if (PageData.LogoSize == 1)
            {
                this.centerSelected = true;
            }
            else if (PageData.LogoSize == 2)
            {
                this.rightSelected = true;
            }
            else
                this.centerSelected = true;

            // The footer flags follow the same rule from LogoSizeFooter: 0 left, 1 center, 2
            // right, and anything else center.
            this.leftSelectedF = false;
            this.centerSelectedF = false;
            rightSelectedF = false;
            if (PageData.LogoSizeFooter == 0)
            {
                this.leftSelectedF = true;
            }
            else if (PageData.LogoSizeFooter == 1)
            {
                this.centerSelectedF = true;
            }
            else if (PageData.LogoSizeFooter == 2)
            {
                this.rightSelectedF = true;
            }
            else
                this.centerSelectedF = true;
            // Color, font and size go to masterE before setColorSchemes, which works from them. An
            // exception thrown by setColorSchemes is caught so the rest of the load still runs.
            if (masterE != null)
            {
                await masterE.setColor(this.colorValue);
                await masterE.setFont(this.fontValue);
                await masterE.setFontSize(fontSizeValue);
                try
                {
                    await masterE.setColorSchemes();
                }
                catch(Exception ex) { }
            }
           
            // Company, order and job data are loaded only when designMode and contentMode are both
            // present and both false. If either is null, the block is skipped.
            if (designMode.HasValue && designMode.Value == false && contentMode.HasValue && contentMode.Value == false)
            {
                await httpService.setToken();


                var compName = await _httpClient.GetStringAsync("/GetAllCompanyName");
                if(masterE != null)
                    await masterE.setCompanyName(compName);
                // The order is fetched only when orderID is set, and the job only when jobID is
                // set. Each result is handed to masterE if it exists.
                if (orderID.HasValue)
                {
                    await httpService.setToken();

                    var ord = await _httpClient.GetFromJsonAsync<MiniOrder>("/GetSpecificOrderForTemplateMini?orderID=" + orderID.Value.ToString(), new System.Text.Json.JsonSerializerOptions
                    {

                        PropertyNameCaseInsensitive = false,

                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    if (masterE != null)
                        await masterE.setOrder(ord);
                }
                if( jobID.HasValue)
                {
                    await httpService.setToken();

                    var activity = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + jobID.Value.ToString(), new System.Text.Json.JsonSerializerOptions
                    {

                        PropertyNameCaseInsensitive = false,

                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    if (masterE != null)
                        await masterE.setJob(activity);
                }
            }
            // previewOnly raises previewGenerated and dialogClosed and hides the dialog without
            // building any email. Otherwise an email body is generated.
            if (invisible)
            {
                if (previewOnly)
                {
                    this.previewGenerated.Invoke(true);
                    this.dialogClosed.Invoke(true);
                    await DialogObj.HideAsync();
                }
                else
                {
                    
                        // The signing-link path needs non-empty masterHTML and signEmail set to
                        // true. In every other case the plain email path below runs.
                        if (masterHTML != null && masterHTML != "" && signEmail == true)
                        {
                            // Android and iOS use PDFJsInteropMaui and every other platform uses
                            // PDFJsInterop. Both produce the HTML of the page element passed as
                            // "email".
                            bool isDesktop = (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS());
                            string htmlString = "";
                            JSm = new PDFJsInteropMaui(this.JsRuntime);
                            if (!isDesktop) { htmlString = await JSm.generateEmailHTML("email"); }
                            else
                            {
                                JS = new PDFJsInterop(this.JsRuntime);
                                htmlString = await JS.generateEmailHTML("email");
                            }
                            // A head element with a font stylesheet is prepended so the uploaded
                            // HTML keeps its typeface when opened on its own.
                            masterHTML = "<head><link href='https://fonts.googleapis.com/css?family=Roboto' rel='stylesheet' type='text/css'></head>" + masterHTML;

                            await httpService.setToken();

                            var options = new System.Text.Json.JsonSerializerOptions
                            {

                                PropertyNameCaseInsensitive = false,

                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };
                            // The HTML is encoded as UTF-8, so non-ASCII characters in the
                            // template are kept. The file name is the order id. When
                            // orderID is null this is an empty string.
                            var uploadFI = new uploadWebFileAzureDB12()
                            {
                                fileB = Encoding.UTF8.GetBytes(masterHTML),
                                fileName = this.orderID.ToString(),
                                isInv = false
                            };

                            var ctsUF = new CancellationTokenSource();

                            // The uploaded HTML is stored under the order id. The response body is
                            // read as a long version number, which becomes part of the signing
                            // link.
                            var versionNo = await (await _httpClient.PostAsJsonAsync("/UploadWebFileToStorage12", uploadFI, ctsUF.Token)).Content.ReadFromJsonAsync<long>(options);

                            await httpService.setToken();
                            var options1 = new System.Text.Json.JsonSerializerOptions
                            {

                                PropertyNameCaseInsensitive = false,

                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };
                            // The company record is fetched only for its CompanyCatalog, which the
                            // link uses to identify the tenant.
                            var cc = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options1);
                            // The plain link text joins catalog, order and version. For example,
                            // catalog C, orderID 42 and version 3 give "C~42-3|false".
                            var signLinkPre = cc.CompanyCatalog + "~" + orderID.ToString() + "-" + versionNo.ToString() + "|false";
                            var key = "REPLACE_WITH_32_CHAR_SECRET_KEY!";

                            // The text is encrypted with StringEncrypt under the key, and the
                            // result is URL-encoded so it survives as the ar query parameter of
                            // the SignPage address built from glob.Domain.
                            var signLink = StringEncrypt.EncryptString(signLinkPre, key);
                            var signLinkFull = "https://app." + glob.Domain + "/SignPage/?ar=" + System.Web.HttpUtility.UrlEncode(signLink);
                            // The token linkPlaceHolder in the generated HTML is replaced by an
                            // anchor to the signing page.
                            htmlString = htmlString.Replace("linkPlaceHolder", "<p><a href='" + signLinkFull + "'>Click here to view your quote.</a></p>");
                            // The caller receives the HTML, the template's email subject, the
                            // address and the full link. The dialog is then reported closed and
                            // hidden.
                            this.emailGenerated.Invoke(htmlString, this.PageData.EmailSubject, this.emailAddress, signLinkFull);
                            this.dialogClosed.Invoke(true);
                            await DialogObj.HideAsync();
                        }
                        else
                        {
                            // Same HTML generation as above, but the placeholder is removed and
                            // the link argument is null, so the email has no signing link.
                            bool isDesktop = (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS());
                            string htmlString = "";
                            JSm = new PDFJsInteropMaui(this.JsRuntime);
                            if (!isDesktop) { htmlString = await JSm.generateEmailHTML("email"); }
                            else
                            {
                                JS = new PDFJsInterop(this.JsRuntime);
                                htmlString = await JS.generateEmailHTML("email");
                            }
                            htmlString = htmlString.Replace("linkPlaceHolder", "");
                            this.emailGenerated.Invoke(htmlString, this.PageData.EmailSubject, this.emailAddress,null);
                            this.dialogClosed.Invoke(true);
                            await DialogObj.HideAsync();
                        }
                }
            }
            // The final hide ends the spinner that was shown again after the re-render. The
            // one-second delay runs after that.
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
            await Task.Delay(1000);

        }

        public string CssClass { get; set; } = default!;

        /// <summary>
        /// Routing rule used by the setters below: in invoice mode only masterBQ is called,
        /// otherwise isProp picks masterB and a false isProp picks masterBQ. A null child is
        /// skipped.
        /// </summary>
        public async void setTemplateID(long args)
        {
            if (isInvoice)
            {
                if (masterBQ != null)
                    await masterBQ.setTemplateID(args);
            }
            else
            {
                if (isProp && masterB != null)
                    await masterB.setTemplateID(args);
                if (!isProp && masterBQ != null)
                    await masterBQ.setTemplateID(args);
            }
        }

        /// <summary>
        /// Cover pages apply only to proposals outside invoice mode, so only masterB is ever called
        /// here. setBack below follows the same rule.
        /// </summary>
        public async void setCover(long args)
        {
            if (!isInvoice && isProp && masterB != null)
                await masterB.changeCover(args);
        }

        public async void setBack(long args)
        {
            if (!isInvoice && isProp && masterB != null)
                await masterB.changeBack(args);
        }

        /// <summary>
        /// Same routing as setTemplateID. setDesc2 below repeats it for the second description.
        /// </summary>
        public async void setDesc(long args)
        {
            if (isInvoice)
            {
                if (masterBQ != null)
                    await masterBQ.changeDesc(args);
            }
            else
            {
                if (isProp && masterB != null)
                    await masterB.changeDesc(args);
                if (!isProp && masterBQ != null)
                    await masterBQ.changeDesc(args);
            }
        }

        public async void setDesc2(long args)
        {
            if (isInvoice)
            {
                if (masterBQ != null)
                    await masterBQ.changeDesc2(args);
            }
            else
            {
                if (isProp && masterB != null)
                    await masterB.changeDesc2(args);
                if (!isProp && masterBQ != null)
                    await masterBQ.changeDesc2(args);
            }
        }

        /// <summary>
        /// versionNo and orderID are passed through unchanged with the signature id to the child
        /// picked by the usual routing. setSig2 does the same for the second signature.
        /// </summary>
        public async void setSig(long args, string versionNo, long orderID)
        {
            if (isInvoice)
            {
                if (masterBQ != null)
                    await masterBQ.changeSignature(args, versionNo, orderID);
            }
            else
            {
                if (isProp && masterB != null)
                    await masterB.changeSignature(args, versionNo, orderID);
                if (!isProp && masterBQ != null)
                    await masterBQ.changeSignature(args, versionNo, orderID);
            }
        }

        public async void setSig2(long args, string versionNo, long orderID)
        {
            if (isInvoice)
            {
                if (masterBQ != null)
                    await masterBQ.changeSignature2(args, versionNo, orderID);
            }
            else
            {
                if (isProp && masterB != null)
                    await masterB.changeSignature2(args, versionNo, orderID);
                if (!isProp && masterBQ != null)
                    await masterBQ.changeSignature2(args, versionNo, orderID);
            }
        }

        /// <summary>
        /// In invoice mode masterBQ is called without a null check, so it must exist there. After
        /// the font changes the color schemes are recomputed, and any exception from that step is
        /// caught.
        /// </summary>
        public async void changeFont(string args)
        {
            if (isInvoice)
            {
                await masterBQ.setFont(args);
            }
            else
            {
                if (isProp && masterB != null)
                    await masterB.setFont(args);
                if (!isProp && masterBQ != null)
                    await masterBQ.setFont(args);
            }
            try
            {
                if (isInvoice)
                {
                    await masterBQ.setColorSchemes();
                }
                else
                {
                    if (isProp && masterB != null)
                        await masterB.setColorSchemes();
                    if (!isProp && masterBQ != null)
                        await masterBQ.setColorSchemes();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same pattern as changeFont: set the size on the routed child, then recompute the color
        /// schemes with exceptions caught. In invoice mode masterBQ must be non-null here too.
        /// </summary>
        public async void changeFontSize(int args)
        {
            if (isInvoice)
            {
                await masterBQ.setFontSize(args);
            }
            else
            {
                if (isProp && masterB != null)
                    await masterB.setFontSize(args);
                if (!isProp && masterBQ != null)
                    await masterBQ.setFontSize(args);
            }
            try
            {
                if (isInvoice)
                {
                    await masterBQ.setColorSchemes();
                }
                else
                {
                    if (isProp && masterB != null)
                        await masterB.setColorSchemes();
                    if (!isProp && masterBQ != null)
                        await masterBQ.setColorSchemes();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only the Enter key sets avoidSaveOnEnter. Other keys leave the flag as it is.
        /// </summary>
        public async void keypressH(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
                avoidSaveOnEnter = true;
        }

        /// <summary>
        /// When this parameter arrives true, the first render resets it to false.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        [Parameter]
        public long selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        public async void MoreClick(MenuEventArgs args)
        {

        }

        /// <summary>
        /// On Android and iOS, and on desktop when openInNewTab is true, the URL is opened through
        /// ScreenSizeJSInterop.openLink with "_self". Otherwise NavigationManager navigates in-app
        /// without forcing a reload and without replacing the history entry.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await this.JSscreen.openLink(url, "_self");
            }
            else
            {
                if (openInNewTab)
                {
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await this.JSscreen.openLink(url, "_self");

                }
                else
                {
                    this.NavigationManager.NavigateTo(url, false, false);
                }
            }
        }
        /// <summary>
        /// The comparison is by reference, so data is reloaded only when a different PageGen object
        /// is passed. The method always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(PageGen selectedJob)
        {
            if (this.PageData != selectedJob)
            {
                    
                await setDataSources(selectedJob);
                
               
            }
            return true;
        }
        /// <summary>
        /// _isEditing is refreshed from the isEditing parameter each time parameters are set.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            this._isEditing = this.isEditing;
        }
        /// <summary>
        /// Dropdown sources are loaded before PageData is assigned. The data then goes to masterBQ
        /// and masterEQ with true in invoice mode, to masterB and masterE for proposals, or to
        /// masterBQ and masterEQ with false for quotes. A null argument is passed through
        /// unchanged.
        /// </summary>
        public async Task<bool> setDataSources(PageGen? selectedContacts)
        {
           
            await this.setDropdownSources();
            this.PageData = selectedContacts;
            if (isInvoice)
            {
                if (masterBQ != null)
                    await masterBQ.setPageGenData(this.PageData, true);
                if (masterEQ != null)
                    await masterEQ.setPageGenData(this.PageData, true);
            }
            else
            {
                if (isProp)
                {
                    if (masterB != null)
                        await masterB.setPageGenData(this.PageData, false);
                    if (masterE != null)
                        await masterE.setPageGenData(this.PageData, false);

                }
                if (!isProp)
                {
                    if (masterBQ != null)
                        await masterBQ.setPageGenData(this.PageData, false);
                    if (masterEQ != null)
                        await masterEQ.setPageGenData(this.PageData, false);
                }
            }
            
         
            this.StateHasChanged();
            return true;
        }
        /// <summary>
        /// checkDefaults is raised before the dialog is hidden.
        /// </summary>
        public async void saveCloseTemplate(bool args)
        {
            this.checkDefaults.Invoke(true);
            await DialogObj.HideAsync();
        }

        public async Task<bool> setDropdownSources()
        {
            await this.setStatuses();
            return true;
        }

        /// <summary>
        /// isVisEx is toggled on every change, whatever the new value is. expanderChanged with
        /// PanelGUID is raised only when Checked has a value.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
                this.expanderChanged.Invoke(args.Checked.Value,this.PanelGUID);
            this.StateHasChanged();
        }

        public bool isSub { get; set; } = false;

        public compDetailsData companyG { get; set; } = default!;

        /// <summary>
        /// All setup happens on the first render only. This includes the DotNetObjectReference,
        /// which DisposeOld releases, the initial expander state, company details, guide popups and
        /// the contstatus and isSub flags.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this); 
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd == true)
                {
                    ExpanderChangedd = false;
                }

                await httpService.setToken();

                this.companyG = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new System.Text.Json.JsonSerializerOptions
                {

                    PropertyNameCaseInsensitive = false,

                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                // Both guide lists are cleared before guidesLocal is replaced with the popups
                // loaded for this company's catalog and the "GuideLogQuotePreview" key.
                this.gm.guidesLocal.Clear();
                this.gm.guides.Clear();
                gm.guidesLocal = await gm.getAllGuidePopups(this.companyG.CompanyCatalog.ToString(), "GuideLogQuotePreview");
                 await httpService.setToken();

                contstatus = await _httpClient.GetFromJsonAsync<bool>(
                    "/GetContStatus", new System.Text.Json.JsonSerializerOptions
                    {

                        PropertyNameCaseInsensitive = false,

                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                await httpService.setToken();

                bool isS = await _httpClient.GetFromJsonAsync<bool>(
                    "/GetisSub", new System.Text.Json.JsonSerializerOptions
                    {

                        PropertyNameCaseInsensitive = false,

                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                this.isSub = isS;
            }

        }

        /// <summary>
        /// Hides the subscription wrapper by clearing canshowSub and re-rendering.
        /// </summary>
        private async void wrapClose(bool args)
        {
            this.canshowSub = false;
            this.StateHasChanged();
        }
        public async void backClient()
        {
            await DialogObj.HideAsync();
        }

        /// <summary>
        /// The spinner is shown while emailCli receives the current PageData. It is hidden after a
        /// fixed two-second wait, whether or not a callback was set.
        /// </summary>
        public async void emailClient()
        {
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            if (emailCli != null)
            {
                emailCli.Invoke(PageData);
            }
            await Task.Delay(2000);
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }

        public async void stopSpinner() {
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Here the spinner is shown and left visible. stopSpinner is the method here that hides it
        /// again.
        /// </summary>
        public async void costEstimate()
        {
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
           
            this.costEst.Invoke(true);
            await Task.Delay(2000);
        }

        /// <summary>
        /// Runs only when masterBQ exists. orderID must then have a value, because .Value is read
        /// directly.
        /// </summary>
        public async Task<bool> reFresh()
        {

            if (masterBQ != null)
            {
                await httpService.setToken();

                var ord = await _httpClient.GetFromJsonAsync<MiniOrder>("/GetSpecificOrderForTemplateMini?orderID=" + orderID.Value.ToString(), new System.Text.Json.JsonSerializerOptions
                {

                    PropertyNameCaseInsensitive = false,

                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                if (masterBQ != null)
                {
                    // The order is placed on masterBQ.tps before the page data is pushed again and
                    // the costs are recalculated from the same order.
                    masterBQ.tps.order = ord;
                    await masterBQ.setPageGenData(this.PageData, false);
                    await masterBQ.refreshCosts(ord);
                }
            }
            this.StateHasChanged();
            return true;
        }

        public async void designClient()
        {
            designCli.Invoke(this.PageData);
        }

        /// <summary>
        /// canshowSub is set and rendered first so that wrapSub exists before openDialog is called.
        /// Desktop platforms wait one second before opening it.
        /// </summary>
        public async void upgrade()
        {
            this.canshowSub = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            wrapSub.openDialog("", true, false);
        }


        public async void setFocused(bool args)
        {
        }

        /// <summary>
        /// Opens the category dialog with mode 1 and the current _cats list. The string argument is
        /// not used.
        /// </summary>
        public void editCategory(string args)
        {
           
            stockcategoryDialog.openDialog(1,this._cats);
            this.StateHasChanged();
        }

        /// <summary>
        /// Releases the DotNetObjectReference created on first render, if one was made.
        /// </summary>
        public async void DisposeOld()
        {
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
}
#pragma warning restore CA1416
