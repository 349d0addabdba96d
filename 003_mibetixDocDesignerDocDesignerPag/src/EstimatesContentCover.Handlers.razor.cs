/*
 * Code-behind for a page-designer component: it loads status lists, service flags and company
 * details over HTTP, drives PDF export through JS interop, and turns toolbar events for font,
 * size, color and expander into calls on the component's own setters. A parent passes data in with
 * parentOpen, which stores the order and job ids and then goes through setDataForPage,
 * setDataSources, setDropdownSources and setStatuses, so the status list is loaded before PageData
 * is assigned and the view re-renders. The first render creates the .NET object reference for the
 * browser and fetches the AI and TS flags and company data. DisposeOld later releases that
 * reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using System.Text.Json;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Inputs;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.DropDowns;
using System;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;
using System.Text.RegularExpressions;
using File = System.IO.File;



namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages{
    public partial class EstimatesContentCover : IDisposable
    {
        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public mibetix.shared.ModelsCore.Activities_Items selContact { get; set; } = null!;

        public async void diaClose(CloseEventArgs arsg) {
            // The close event's arguments are ignored, and the same value true is always
            // forwarded.
            dialogClosed(true);
        }
        public MarkupString convertedMarkdown { get; set; }

        /// <summary>
        /// async void, so the caller cannot await it; an exception from the interop call is
        /// logged, and the spinner is still hidden when the call throws.
        /// </summary>
        public async void runPDF(MouseEventArgs args){
            try
            {
                if(SpinnerObj != null){
                    await SpinnerObj.ShowAsync();
                }
                JS = new PDFJsInterop(JsRuntime);
                // The interop wrapper is rebuilt over JsRuntime on each click, with element names
                // "quote" and "quoteDoc", zero offsets and the current paperSize.
                await JS.generatePDF("quote", 0,0, paperSize, "quoteDoc");
               
                // The spinner stays up for a fixed five seconds after the interop call returns.
                await Task.Delay(5000);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            finally
            {
                if(SpinnerObj != null){
                    await SpinnerObj.HideAsync();
                }
            }
        }

        public async void runPDFWeb(MouseEventArgs args){
            if(SpinnerObj != null){
                await SpinnerObj.ShowAsync();
            }
            JS = new PDFJsInterop(JsRuntime);
            // Same call shape as runPDF, but through the web export method.
            await JS.generatePDFWeb("quote", 0,0, paperSize, "quoteDoc");
           
            await Task.Delay(5000);
            if(SpinnerObj != null){
                await SpinnerObj.HideAsync();
            }
        }

        public async void setFocusedStockType(bool args)
        {
        }

        public async Task setStatuses()
        {
            await httpService.setToken();
            var jsonStringOptionss = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            // ReferenceHandler.Preserve makes the serializer read $id/$ref metadata, and property
            // names must match case exactly because PropertyNameCaseInsensitive is false.
            List<MiniOrderStatus> lis = await _httpClient.GetFromJsonAsync<List<MiniOrderStatus>>("/GetOrderStatusMini", jsonStringOptionss);
            // Wrapping the list in a new ObservableCollection replaces any earlier _Statuses
            // instead of adding to it.
            _Statuses = new ObservableCollection<MiniOrderStatus>(lis);

           
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public string CssClass { get; set; }
        public async Task OnInput(InputEventArgs args)
        {
            // The value must be "#" followed by exactly 3 or 6 hex digits: "#a1F" and "#a1b2c3"
            // pass, but "#abcd" or "a1b2c3" fail.
            if (!Regex.IsMatch(args.Value, "^#(?:[0-9a-fA-F]{3}){1,2}$"))
            {
                // Invalid input only flags the field. colorValue keeps its last valid value, and
                // setColor is not called.
                CssClass = "e-error";
            }
            else
            {
                this.colorValue = args.Value;
                setColor(colorValue);
                CssClass = "e-success";
            }
            StateHasChanged();
        }

        public async Task<bool> setDataForPage(PageGen selectedJob)
        {
            // If the same page is passed again, nothing is reloaded, yet true is still returned.
            if (PageData != selectedJob)
            {
                await setDataSources(selectedJob);
            }
            return true;
        }
        protected override async Task OnParametersSetAsync()
        {
            // Runs on every parameter update, so _isEditing is overwritten from isEditing each
            // time the parent re-renders.
            _isEditing = isEditing;
        }

        #region Async Operations

        public async Task<bool> setDataSources(PageGen selectedContacts)
        {
            // The dropdown sources load before PageData is set, so the re-render below sees both
            // together.
            await setDropdownSources();
            this.PageData = selectedContacts;
            StateHasChanged();
            return true;
        }

        public async Task<bool> setDropdownSources()
        {

            
            await setStatuses();
            return true;
        }
        #endregion

        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            // The flag is flipped on every change, even when Checked is null, and in that case
            // expanderChanged is skipped.
            isVisEx = !isVisEx;
            if (args.Checked is not null)
            {
                expanderChanged(args.Checked.Value, this.PanelGUID);
            }

            StateHasChanged();
        }

      

        public async Task<bool> parentOpen(PageGen page, long? _OrderID, long? _JobID)
        {
            // The ids are stored before the page load, so they are already in place while
            // setDataForPage runs.
            OrderID = _OrderID;
            JobID = _JobID;
            await setDataForPage(page);
            return true;
        }

        public async Task changeFont(ChangeEventArgs<int?, fonts> args)
        {
            // The index picks the family: 0 Arial, 1 Verdana, 2 Helvetica, 3 Times New Roman, 4
            // Courier New. Null or any other value, such as 7, falls to Roboto.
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
            } ;
        }

        

        
        public async Task changeFontSize(ChangeEventArgs<int?, fontSizes> args)
        {
            // The size comes from the selected item's baseSize, not from args.Value.
            setFontSize(args.ItemData.baseSize);
        }
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                // Only Enter sets the flag, and nothing in this handler clears it again.
                avoidSaveOnEnter = true;
            }
        }


        

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // All of this runs once. Later renders skip the block entirely.
            if (firstRender)
            {
                // Set the reference for this instance to be used by the browser.
                ObjectReference = DotNetObjectReference.Create(this);

                // The visible state starts from the isVisExp value.
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }
                // setToken is awaited again before each request.
                await httpService.setToken();
                var jsonStringOptionss = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", jsonStringOptionss);

                await httpService.setToken();
                var jsonStringOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                tsstatus = await _httpClient.GetFromJsonAsync<bool>("/GetTSStatus", jsonStringOptions);

                await httpService.setToken();
                var jsonStringOptionsCOMP = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                company = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.compDetailsData>("/GetAllCompanyDetails", jsonStringOptionsCOMP);

                // setNone and pageLoaded run only after all three requests have completed.
                await setNone();
                pageLoaded(true);

            }
        }

        protected override async Task OnInitializedAsync()
        {
        }

        public async void MoreClick(MenuEventArgs args)
        {
        }

        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            // On Android and iOS the link opens through JS with "_self"; when a new tab is asked
            // for, it opens through JS with "_blank". Otherwise the NavigationManager navigates.
            if (System.OperatingSystem.IsAndroid() || System.OperatingSystem.IsIOS())
            {
                // On mobile the link replaces the current page even if openInNewTab is true.
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }

            else if (openInNewTab)
            {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_blank");
            }

            else
            {
                NavigationManager.NavigateTo(url);
            }
        }

        public async void setFocused(bool args)
        {
        }
        public void editCategory(string args)
        {
            
            // The args string is not used. The dialog always opens with 1 and the current _cats.
            stockcategoryDialog.openDialog(1, _cats);
            StateHasChanged();
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                // The reference is disposed but left assigned.
                ObjectReference?.Dispose();
            }
        }
    }
}
