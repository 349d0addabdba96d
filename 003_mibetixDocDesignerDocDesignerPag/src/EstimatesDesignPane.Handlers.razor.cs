/*
 * Handles the user events of a quote design pane in a Blazor component. Alignment choices become a
 * 0, 1 or 2 value on PageData, which is passed to a setter and followed by a logo reload for the
 * current template. Each image loader gets an auth token, fetches base64 image data over HTTP,
 * detects PNG or treats the data as JPEG, resizes it and stores it as a data URI that the markup
 * can render. Template images are looked up by PageData.TemplateID, so PageData must be assigned,
 * through setDataSources, before any loader runs. Other handlers drive PDF generation through JS
 * interop behind a spinner, and apply font, font size, color and expander changes.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.VisualBasic;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Web;
using mibetix.DocDesigner;
using mibetix.Global;
using mibetix.PDFQuoteTemplates;
using mibetix.PDFTemplates;
using mibetix.shared.Helpers;
using Helpers = mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents;
using mibetix.UIComponents.Components;


namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public partial class EstimatesDesignPane : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Parameter supplied by the parent component; it is false unless the parent binds it.
        /// </summary>
        [Parameter] 
        public bool ExpanderChangedd { get; set; } = false;

        [Parameter]
        public Activities_Items selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
           
        }

        /// <summary>
        /// The three flags are tested in order and none of the tests is an else, so when several
        /// are true the last one wins: left and right both true gives 2. When none is true,
        /// LogoSize keeps its old value. The value is then passed to setLogoSize, and the logo is
        /// reloaded for the current template whatever useDefaultLogo holds.
        /// </summary>
        public async void selChange(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            if (leftSelected)
            {
                PageData.LogoSize = 0;
            }
            if (centerSelected)
            {
                PageData.LogoSize = 1;
            }
            if (rightSelected)
            {
                PageData.LogoSize = 2;
            }
            setLogoSize(PageData.LogoSize);

            if(PageData.useDefaultLogo != true) {
                changeLogo(PageData.TemplateID);
            }
            else
                changeLogo(PageData.TemplateID);
        }

        /// <summary>
        /// Footer version of selChange. It reads the F-suffixed flags and writes LogoSizeFooter,
        /// with the same last-true-wins order, and leaves the value unchanged when no flag is set.
        /// </summary>
        public async void selChangeFoot(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            if (leftSelectedF)
            {
                PageData.LogoSizeFooter = 0;
            }
            if (centerSelectedF)
            {
                PageData.LogoSizeFooter = 1;
            }
            if (rightSelectedF)
            {
                PageData.LogoSizeFooter = 2;
            }
            setLogoSizeFooter(PageData.LogoSizeFooter);

            if (PageData.useDefaultLogo != true)
            {
                changeLogo(PageData.TemplateID);
            }
            else
                changeLogo(PageData.TemplateID);
        }

        /// <summary>
        /// Reads the header flags and writes PageData.LogoSize, as selChange does, but hands the
        /// result to setLogoSizeContactFooter instead of setLogoSize. The logo is then reloaded for
        /// the current template.
        /// </summary>
        public async void selChangeFootContact(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            if (leftSelected)
            {
                PageData.LogoSize = 0;
            }
            if (centerSelected)
            {
                PageData.LogoSize = 1;
            }
            if (rightSelected)
            {
                PageData.LogoSize = 2;
            }
            setLogoSizeContactFooter(PageData.LogoSize);

            if (PageData.useDefaultLogo != true)
            {
                changeLogo(PageData.TemplateID);
            }
            else
                changeLogo(PageData.TemplateID);
        }

        /// <summary>
        /// Ignores the close event arguments and always reports the dialog as closed to
        /// dialogClosed.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed(true);
        }

        public async void MoreClick(MenuEventArgs args)
        {

        }

        /// <summary>
        /// On Android or iOS the link always opens through JS interop with "_self", whatever
        /// openInNewTab says. Elsewhere, openInNewTab selects "_blank" through interop, and
        /// otherwise the app's NavigationManager handles the URL. A new interop wrapper is created
        /// on every interop call.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()) { JSscreen = new ScreenSizeJSInterop(JsRuntime); await JSscreen.openLink(url, "_self"); }
            // Determine the environment  
            else if (openInNewTab)
            {

                // The new-tab branch passes "_blank", so the link opens in a new tab.
                JSscreen = new ScreenSizeJSInterop(JsRuntime); await JSscreen.openLink(url, "_blank");
            }
            else
            {
                // The false argument is forceLoad, so URLs inside the app go through the Blazor
                // router without a full page reload.
                NavigationManager.NavigateTo(url, false);                                                         /// Web  
            }
        }




        /// <summary>
        /// Reloads only when the incoming job differs from the current PageData by the !=
        /// comparison. Passing the object already shown skips the status request. The method
        /// returns true in both cases.
        /// </summary>
        public async Task<bool> setDataForPage(PageGen selectedJob)
        {
            if(PageData != selectedJob)
            {
                await setDataSources(selectedJob);
            }
            return true;
        }
        /// <summary>
        /// Runs each time the parent sets parameters, so the internal edit flag is overwritten with
        /// the isEditing value every time.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;                                                      /// Reset current EditMode  
        }

        /// <summary>
        /// Loads the dropdown lists before assigning PageData, so the status list is filled when
        /// StateHasChanged renders the new page. Exceptions from the HTTP request propagate to the
        /// caller, and in that case PageData stays unchanged.
        /// </summary>
        public async Task<bool> setDataSources(PageGen selectedContacts)                                       /// Update Page  
        {
            await setDropdownSources();
            PageData = selectedContacts;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Statuses are currently the only dropdown source loaded.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setStatuses();
            return true;
        }      

 
        /// <summary>
        /// Tries the company logo first. Its bytes are re-encoded as a data URI without resizing,
        /// with the MIME type taken from format detection. When there is no company logo, it falls
        /// back to the shared "logo" image from /getPrisaToImage, which is resized to
        /// pageLogoWidth. It ends by re-applying the current useDefaultLogo setting.
        /// </summary>
        public async Task<bool> LoadDefaultImage()
        {
            CancellationToken ct = new();
            // Preserve reference handling reads the $id and $ref metadata in the JSON. Property
            // names must match their case exactly, and nesting may go 128 levels deep.
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            await httpService.setToken();
            publicCompanyLogoImageFiles? responseLogo = await (await _httpClient.PostAsJsonAsync("/GetCompanyLogo", options, ct)).Content.ReadFromJsonAsync<publicCompanyLogoImageFiles>(options);

            if (responseLogo != null && responseLogo.byteData != null) {
                var startString = Convert.FromBase64String(responseLogo.byteData);

                // Only data detected as PNG gets the png MIME type; every other detected format is
                // labeled and handled as JPEG.
                if (Helpers.detectImageType.GetImageFormat(startString).ToString() == "PNG")
                {
                    LogoImage = "data:image/png;base64," + (Convert.ToBase64String(startString));
                }
                else
                {
                    LogoImage = "data:image/jpg;base64," + (Convert.ToBase64String(startString));
                }
            }
            else
            {
                await httpService.setToken();
                publicImageFiles? response = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=logo", options, ct);
                string startString2 = response.byteData;
                var startString = Convert.FromBase64String(startString2);

                if (Helpers.detectImageType.GetImageFormat(startString).ToString() == "PNG")
                {
                    MemoryStream stream = ResizeImage2PNG(startString, pageLogoWidth);
                    LogoImage = "data:image/png;base64," + (Convert.ToBase64String(stream.ToArray()));
                }
                else
                {
                    MemoryStream stream = ResizeImage2(startString, pageLogoWidth);
                    LogoImage = "data:image/jpg;base64," + (Convert.ToBase64String(stream.ToArray()));
                }
            }

            // Re-renders with the new logo before setDefaultLogo applies the page's useDefaultLogo
            // flag.
            StateHasChanged();
            setDefaultLogo(PageData.useDefaultLogo);
            return true;
        }


        /// <summary>
        /// Ignores the change arguments and always switches to the content page.
        /// </summary>
        public async void conChange(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            setContentPage(true);
        }

        /// <summary>
        /// Ignores the change arguments and always switches to the design page.
        /// </summary>
        public async void desChange(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {

            setDesignPage(true);
        }

        /// <summary>
        /// Asks for the template-specific "logo" image of the current template. If the response or
        /// its byteData is null, it uses the shared logo from /getPrisaToImage instead. Both paths
        /// resize to pageLogoWidth with the PNG or JPEG resizer and render, then re-apply
        /// useDefaultLogo.
        /// </summary>
        public async Task LoadImage()
        {
            // The request body names both the image slot and the template, so each template can
            // have its own image for each slot.
            templateImageData td = new templateImageData();
            td.name = "logo";
            td.templateID = PageData.TemplateID;

            await httpService.setToken();
            CancellationToken ct = new();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            publicImageFiles? response = await (await _httpClient.PostAsJsonAsync("/getTemplateImage", td, options, ct)).Content.ReadFromJsonAsync<publicImageFiles>(options);
   

            // Both the response and its byteData must be present; if either is missing, the shared
            // fallback image is used.
            if (response != null && response.byteData != null)
            {
                string startString = response.byteData;
                var startString2 = Convert.FromBase64String(startString);

                if (Helpers.detectImageType.GetImageFormat(startString2).ToString() == "PNG")
                {
                    MemoryStream stream = ResizeImage2PNG(startString2, pageLogoWidth);
                    LogoImage = "data:image/png;base64," + (Convert.ToBase64String(stream.ToArray()));
                }
                else
                {
                    MemoryStream stream = ResizeImage2(startString2, pageLogoWidth);
                    LogoImage = "data:image/jpg;base64," + (Convert.ToBase64String(stream.ToArray()));
                }

                StateHasChanged();
            }
            else
            {
                await httpService.setToken();
                publicImageFiles? response2 = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=logo", options, ct);
                string startString2 = response2.byteData;
                var startString = Convert.FromBase64String(startString2);

                if (Helpers.detectImageType.GetImageFormat(startString).ToString() == "PNG")
                {
                    MemoryStream stream = ResizeImage2PNG(startString, pageLogoWidth);
                    LogoImage = "data:image/png;base64," + (Convert.ToBase64String(stream.ToArray()));
                }
                else
                {
                    MemoryStream stream = ResizeImage2(startString, pageLogoWidth);
                    LogoImage = "data:image/jpg;base64," + (Convert.ToBase64String(stream.ToArray()));
                }

                StateHasChanged();
            }
            setDefaultLogo(PageData.useDefaultLogo);
        }


        /// <summary>
        /// Same two-step lookup as LoadImage, for the "frontpage" slot. It scales with ResizeHelper
        /// to pagePrintWidthCover and stores the result in CoverImage. Only the stream from the
        /// returned tuple is used here.
        /// </summary>
        public async Task LoadImageCover()
        {
            templateImageData td = new templateImageData();
            td.name = "frontpage";
            td.templateID = PageData.TemplateID;

            await httpService.setToken();
            CancellationToken ct = new();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            publicImageFiles? response = await (await _httpClient.PostAsJsonAsync("/getTemplateImage", td, options, ct)).Content.ReadFromJsonAsync<publicImageFiles>(options);

            if (response != null && response.byteData != null)
            {
                string startString = response.byteData;
                var startString2 = Convert.FromBase64String(startString);

                if (Helpers.detectImageType.GetImageFormat(startString2).ToString() == "PNG")
                {
                    var (stream, printWidth)  = await ResizeHelper.ResizeImagePDFPng(startString2, pagePrintWidthCover, "", false);
                    CoverImage = "data:image/png;base64," + (Convert.ToBase64String(stream.ToArray()));
                    // ToArray has already copied the bytes into the data URI string, so closing
                    // the stream leaves CoverImage intact.
                    stream.Close();
                }
                else
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFJpg(startString2, pagePrintWidthCover, "", false);
                    CoverImage = "data:image/jpg;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }

                StateHasChanged();
            }
            else
            {
                await httpService.setToken();
                publicImageFiles? response2 = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=frontpage", options, ct);
                string startString2 = response2.byteData;
                var startString = Convert.FromBase64String(startString2);

                if (Helpers.detectImageType.GetImageFormat(startString).ToString() == "PNG")
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFPng(startString, pagePrintWidthCover, "", false);
                    CoverImage = "data:image/png;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }
                else
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFJpg(startString, pagePrintWidthCover, "", false);
                    CoverImage = "data:image/jpg;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }

                StateHasChanged();
            }
        }


        /// <summary>
        /// Same lookup and fallback as LoadImageCover, for the "backpage" slot. It scales to
        /// pagePrintWidthBack and stores the result in BackImage.
        /// </summary>
        public async Task LoadImageBack()
        {
            templateImageData td = new templateImageData();
            td.name = "backpage";
            td.templateID = PageData.TemplateID;

            await httpService.setToken();
            CancellationToken ct = new();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            publicImageFiles? response = await (await _httpClient.PostAsJsonAsync("/getTemplateImage", td, options, ct)).Content.ReadFromJsonAsync<publicImageFiles>(options);

            if (response != null && response.byteData != null)
            {
                string startString = response.byteData;
                var startString2 = Convert.FromBase64String(startString);

                if (Helpers.detectImageType.GetImageFormat(startString2).ToString() == "PNG")
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFPng(startString2, pagePrintWidthBack, "", false);
                    BackImage = "data:image/png;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }
                else
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFJpg(startString2, pagePrintWidthBack, "", false);
                    BackImage = "data:image/jpg;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }

                StateHasChanged();
            }
            else
            {
                await httpService.setToken();
                publicImageFiles? response2 = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=backpage", options, ct);
                string startString2 = response2.byteData;
                var startString = Convert.FromBase64String(startString2);

                if (Helpers.detectImageType.GetImageFormat(startString).ToString() == "PNG")
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFPng(startString, pagePrintWidthBack, "", false);
                    BackImage = "data:image/png;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }
                else
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFJpg(startString, pagePrintWidthBack, "", false);
                    BackImage = "data:image/jpg;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }

                StateHasChanged();
            }
        }


        /// <summary>
        /// Loads the "descriptionImage" slot scaled to pagePrintWidthDesc. There is no shared
        /// fallback here.
        /// </summary>
        public async Task LoadImageDesc()
        {
            templateImageData td = new templateImageData();
            td.name = "descriptionImage";
            td.templateID = PageData.TemplateID;

            await httpService.setToken();
            CancellationToken ct = new();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            publicImageFiles? response = await (await _httpClient.PostAsJsonAsync("/getTemplateImage", td, options, ct)).Content.ReadFromJsonAsync<publicImageFiles>(options);

            if (response != null && response.byteData != null)
            {
                string startString = response.byteData;
                var startString2 = Convert.FromBase64String(startString);

                if (Helpers.detectImageType.GetImageFormat(startString2).ToString() == "PNG")
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFPng(startString2, pagePrintWidthDesc, "", false);
                    DescImage = "data:image/png;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }
                else
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFJpg(startString2, pagePrintWidthDesc, "", false);
                    DescImage = "data:image/jpg;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }

                StateHasChanged();
            }
            else
            {
                // Without a template image, the empty string replaces any earlier DescImage, so
                // the previous template's picture is no longer held.
                DescImage = "";
                StateHasChanged();
            }
        }


        /// <summary>
        /// Same as LoadImageDesc for the "descriptionImage2" slot, scaled to pagePrintWidthDesc2.
        /// It clears DescImage2 when the template has no image.
        /// </summary>
        public async Task LoadImageDesc2()
        {
            templateImageData td = new templateImageData();
            td.name = "descriptionImage2";
            td.templateID =  PageData.TemplateID;

            await httpService.setToken();
            CancellationToken ct = new();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            publicImageFiles? response = await (await _httpClient.PostAsJsonAsync("/getTemplateImage", td, options, ct)).Content.ReadFromJsonAsync<publicImageFiles>(options);

            if (response != null && response.byteData != null)
            {
                string startString = response.byteData;
                var startString2 = Convert.FromBase64String(startString);

                if (Helpers.detectImageType.GetImageFormat(startString2).ToString() == "PNG")
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFPng(startString2, pagePrintWidthDesc2, "", false);
                    DescImage2 = "data:image/png;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }
                else
                {
                    var (stream, printWidth) = await ResizeHelper.ResizeImagePDFJpg(startString2, pagePrintWidthDesc2, "", false);
                    DescImage2 = "data:image/jpg;base64," + (Convert.ToBase64String(stream.ToArray()));
                    stream.Close();
                }

                StateHasChanged();
            }
            else
            {
                DescImage2 = "";
                StateHasChanged();
            }
        }



        public MarkupString convertedMarkdown { get; set; }


        /// <summary>
        /// Shows the spinner when it exists and asks the JS side to build the PDF for the current
        /// paperSize. The spinner is hidden after a fixed 5000 ms wait that starts once the interop
        /// call returns, not when the JS work reports completion.
        /// </summary>
        public async void runPDF(MouseEventArgs args)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();             
            }

            // A fresh interop wrapper is stored in the JS field on every run.
            JS = new PDFJsInterop(JsRuntime);

            await JS.generatePDF("quote", 0, 0, paperSize, "quoteDoc");

            await Task.Delay(5000);

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        /// <summary>
        /// Same flow as runPDF, including the spinner and the 5000 ms wait, but it calls
        /// generatePDFWeb.
        /// </summary>
        public async void runPDFWeb(MouseEventArgs args)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }


                JS = new PDFJsInterop(JsRuntime);
            await JS.generatePDFWeb("quote", 0, 0, paperSize, "quoteDoc");

            await Task.Delay(5000);

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        public async void setFocusedStockType(bool args)
        {
        }





        /// <summary>
        /// Must run after setToken, as every request in this file does. It fetches the short status
        /// list and wraps it in a new collection.
        /// </summary>
        public async Task setStatuses()
        {
            await httpService.setToken();
            CancellationToken ct = new();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var RetStatus = await _httpClient.GetFromJsonAsync<List<MiniOrderStatus>>("/GetOrderStatusMini", options, ct);

            // The whole collection is replaced, not cleared and refilled, so components bound to
            // _Statuses get a new instance.
            _Statuses = new ObservableCollection<MiniOrderStatus>(RetStatus);
        }

        /// <summary>
        /// Only re-renders; the bool argument is ignored.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {

            StateHasChanged();
        }

        /// <summary>
        /// Set by OnInput to "e-error" or "e-success" so the color input can show whether its text
        /// is valid.
        /// </summary>
        public string CssClass { get; set; }

        /// <summary>
        /// The pattern accepts # followed by exactly 3 or 6 hex digits. For example, "#fff" and
        /// "#1A2b3C" match, but "#abcd" and "fff" do not. Only a matching value is stored in
        /// colorValue and applied through setColor; invalid text changes the CSS class only and
        /// keeps the previous color.
        /// </summary>
        public async Task OnInput(InputEventArgs args)
        {
            string hexColor = "^#(?:[0-9a-fA-F]{3}){1,2}$";
            bool isMatch = Regex.IsMatch(args.Value, hexColor);
            if (!isMatch)
            {
                CssClass = "e-error";
            }
            else
            {
                colorValue = args.Value;
                setColor(colorValue);
                CssClass = "e-success";
            }

            StateHasChanged();
        }

        /// <summary>
        /// Maps the selected index to a font family name: 3 gives "Times New Roman". A null value,
        /// or any index outside 0 to 4, falls to the default "Roboto".
        /// </summary>
        public async Task changeFont(ChangeEventArgs<int?, fonts> args)
        {
            switch (args.Value)
            {
                case 0:
                    setFont("Arial");
                    break;
                case 1:
                    setFont("Verdana");
                    break;
                case 2:
                    setFont("Helvetica");
                    break;
                case 3:
                    setFont("Times New Roman");
                    break;
                case 4:
                    setFont("Courier New");
                    break;
                default:
                    setFont("Roboto");
                    break;
            }
        }

        /// <summary>
        /// Uses the selected item's baseSize, not the dropdown's index value.
        /// </summary>
        public async Task changeFontSize(ChangeEventArgs<int?, fontSizes> args)
        {
            setFontSize(args.ItemData.baseSize);
        }

        /// <summary>
        /// This handler only ever sets avoidSaveOnEnter to true, on Enter; other keys leave it
        /// unchanged.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        /// <summary>
        /// isVisEx flips on every change event, even when Checked is null, so it stays in step with
        /// the checkbox only while every event toggles it. expanderChanged receives the checked
        /// state and PanelGUID only when a value is present. The component re-renders in every
        /// case.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            StateHasChanged();
        }


    }
}
