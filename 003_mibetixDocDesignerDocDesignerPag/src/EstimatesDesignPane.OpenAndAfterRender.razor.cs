/*
 * Loads a page template into the design pane and turns its stored settings into the pane's editor
 * state. On first render, OnAfterRenderAsync creates a .NET object reference, fetches company
 * details and then calls parentOpen. parentOpen fetches either a saved template by ID or one of
 * three default templates, passes it to setDataForPage, re-renders, pauses, loads the logo and
 * other images, and then maps numeric font, size and alignment codes onto UI fields. DisposeOld
 * releases the object reference made on first render.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Timers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.PDFTemplates;
using System.Runtime.Intrinsics.Arm;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using mibetix.Global;
using Color = System.Drawing.Color;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public partial class EstimatesDesignPane
    {
        /// <summary>
        /// Returns true once every step has finished. A failed HTTP call or image load throws out
        /// of the method rather than returning false. With a null templateID the default is chosen
        /// by flags: if isInvoice is true the invoice default is fetched, even when isProp is also
        /// true.
        /// </summary>
        public async Task<bool> parentOpen()
        {
            if (templateID != null)
            {
                await httpService.setToken();

                // ReferenceHandler.Preserve lets the deserializer resolve $id/$ref metadata in the
                // response. Because PropertyNameCaseInsensitive is false, JSON property names must
                // match the PageGen members' case exactly. The same options are used for every
                // fetch in this file.
                PageGen res = await _httpClient.GetFromJsonAsync<PageGen>
               ("/GetTemplate?templateid=" + templateID.Value,
               new JsonSerializerOptions
               {
                   PropertyNameCaseInsensitive = false,
                   ReferenceHandler = ReferenceHandler.Preserve,
                   MaxDepth = 128,
               });
                await setDataForPage(res);
            }
            else
            {
                // The isProp branch is checked only when isInvoice is false.
                if (isInvoice)
                {
                    await httpService.setToken();

                    PageGen res = await _httpClient.GetFromJsonAsync<PageGen>
                   ("/createDefaultInvoiceTemplate",
                   new JsonSerializerOptions
                   {
                       PropertyNameCaseInsensitive = false,
                       ReferenceHandler = ReferenceHandler.Preserve,
                       MaxDepth = 128,
                   });
                    await setDataForPage(res);
                }else
                if (isProp)
                {
                    await httpService.setToken();

                    PageGen res = await _httpClient.GetFromJsonAsync<PageGen>
                   ("/createDefaultTemplate",
                   new JsonSerializerOptions
                   {
                       PropertyNameCaseInsensitive = false,
                       ReferenceHandler = ReferenceHandler.Preserve,
                       MaxDepth = 128,
                   });
                    await setDataForPage(res);
                }
                // This check runs after the isInvoice/isProp chain rather than as part of it.
                // The quote default is fetched only when both isInvoice and isProp are false.
                if (!isInvoice && !isProp)
                {
                    await httpService.setToken();

                    PageGen res = await _httpClient.GetFromJsonAsync<PageGen>
                   ("/createDefaultQuoteTemplate",
                   new JsonSerializerOptions
                   {
                       PropertyNameCaseInsensitive = false,
                       ReferenceHandler = ReferenceHandler.Preserve,
                       MaxDepth = 128,
                   });
                    await setDataForPage(res);
                }
            }


            // Queues a re-render with the newly set page data before any image is loaded. The pane
            // then waits a fixed 1500 ms before the image loads begin.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1500);


            // A useDefaultLogo of false or null takes the first branch, which calls
            // LoadDefaultImage. Only true calls LoadImage. Either way, changeLogo is then invoked
            // with the template ID.
            if (PageData.useDefaultLogo != true)
            {
                await LoadDefaultImage();
                changeLogo.Invoke(PageData.TemplateID);
            }
            else
            {
                await LoadImage();
                changeLogo.Invoke(PageData.TemplateID);
            }
            await LoadImageCover();
            await LoadImageBack();
            await LoadImageDesc();
            await LoadImageDesc2();

            // When HeaderColorStyle is null, colorValue keeps whatever value it already had.
            if (PageData.HeaderColorStyle != null)
            {
                colorValue = PageData.HeaderColorStyle;
            }
            // Codes 0 to 3 map to 12, 14, 16 and 18; any other code gives 14. For example,
            // FontSize 2 sets fontSizeValue to 16. A null FontSize leaves the current value
            // untouched.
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
            // Codes 0 to 4 select the named fonts and any other code falls back to Roboto. A null
            // FontType leaves fontValue unchanged.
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
            // All three flags are cleared first, so exactly one of them is true afterwards.
            // LogoSize 0 selects left, 1 center and 2 right. Any other value, including null,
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
            // Footer logo flags follow the same rule as the header ones, driven by LogoSizeFooter:
            // 0 left, 1 center, 2 right, anything else center.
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

            // Title alignment flags follow the same rule, driven by TitleAlign, so an unknown code
            // such as 5 ends up centered.
            leftSelectedT = false;
            centerSelectedT = false;
            rightSelectedT = false;
            if (PageData.TitleAlign == 0)
            {
                leftSelectedT = true;
            }

            else if (PageData.TitleAlign == 1)
            {
                centerSelectedT = true;
            }
            else if (PageData.TitleAlign == 2)
            {
                rightSelectedT = true;
            }
            else
            {
                centerSelectedT = true;
            }
            return true;
        }
        /// <summary>
        /// All the work happens on the first render only; later renders return at once. The company
        /// details are fetched before parentOpen starts its own requests.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Wraps this component for JavaScript interop. DisposeOld later releases this
                // reference.
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                this.CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                // Resets ExpanderChangedd so it reads false once the first render has run.
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }
                await httpService.setToken();

                company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });

                await parentOpen();
            }
        }

        public async void setFocused(bool args)
        {
        }
        /// <summary>
        /// The args value is ignored. The dialog is opened with 1 and the _cats list, and a
        /// re-render is then requested.
        /// </summary>
        public void editCategory(string args)
        {
            stockcategoryDialog.openDialog(1, _cats);
            StateHasChanged();
        }

        /// <summary>
        /// Being async void, callers cannot await this method or catch what it throws. It disposes
        /// the interop reference only if first render created one.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
