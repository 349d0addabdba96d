/*
 * Builds an Excel stock movement report for a chosen date range and hands it to the browser as a
 * download. Confirming the dialog runs runMoveRep, which fetches the stocks, sends them with
 * StartValue and EndValue to the server to generate movements, writes the returned rows under
 * fixed headers in a new workbook, and passes the saved bytes to the JS interop through SaveAs.
 * The range picker keeps StartValue and EndValue current. The object reference made on first
 * render and the interop made in SaveAs are released on disposal.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Tewr.Blazor.FileReader;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Buttons;
using Syncfusion.XlsIO;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    [Route("/Objects/InventoryPages/InventoryMovementReport")]
    public partial class InventoryMovementReport : ComponentBase, IAsyncDisposable, IDisposable
    {
        #region Objects
        /// <summary>
        /// Created only on the first render, so it stays null if the component is disposed before
        /// rendering; each dispose method tests for that.
        /// </summary>
        private DotNetObjectReference<InventoryMovementReport> ObjectReference;

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        AlertDialog AlertDialogs;
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        SfSpinner SpinnerObj;
        SfDialog DialogObj;
        SfTextBox otherEmail;




        [Inject]
        public IJSRuntime JS { get; set; }

        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }

        /// <summary>
        /// DialogObj is bound during rendering, so calling this before the first render fails on a
        /// null dialog.
        /// </summary>
        public async void openDialog()
        {
            await this.DialogObj.ShowAsync();
        }
        #endregion


        string target { get; set; } = "#containerTTInventoryMovementReport";


        #region Variable decarations
        public DialogButton OkBtn = new DialogButton() { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton() { Content = "No" };

        private CloneJobQuoteSettings cloneJobSettings = new CloneJobQuoteSettings();

        public string Xvalue = "center";
        public string Yvalue = "center";


        public bool Checked { get; set; } = true;
        /// <summary>
        /// Both defaults are taken from the clock when the component is constructed: a page opened
        /// at noon gets a range from noon a year earlier to noon tomorrow, so today's movements
        /// fall inside it.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);


        public bool emailAssignedUser { get; set; } = true;
        public bool emailSendPDF { get; set; } = true;
        public string emailOthers { get; set; } = "";

        public bool emailCustomer { get; set; }

        public bool emailSite { get; set; }

        bool isCloning = false;
        #endregion
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // Expects a value with a space between its two parts, for example "center top": Xvalue
            // becomes "center" and Yvalue "top". Without a space, both are left as they are.
            var parts = arg.Value.ToString().Split(' ');
            if (parts.Length > 1)
            {
                Xvalue = parts[0];
                Yvalue = parts[1];
            }
            this.StateHasChanged();
        }

        public async void diagClosedAlert(bool args)
        {
        }

        /// <summary>
        /// Always returns true, whether or not a file was produced, so callers cannot tell from the
        /// result that nothing was written.
        /// </summary>
        private async Task<bool> runMoveRep()
        {

            // The range is captured before the first await, so a picker change during the requests
            // does not alter this run.
            DateTime? startDate = StartValue;
            DateTime? endDate = EndValue;


            // The token is set before each request; it is called again before the PUT.
            await httpService.setToken();
            // Preserve makes the serializer expect and emit $id/$ref metadata, and property names
            // must match exactly because case-insensitive matching is off.
            var info = await this._httpClient.GetFromJsonAsync<List<Stock>>("/GetStocksForMovementAsync", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            // With no stocks, or with either end of the range null, no request is sent and no file
            // is made.
            if (info != null && info.Any() && startDate.HasValue && endDate.HasValue) {

                generateStockMovData inputData = new generateStockMovData() { allStocks = info, startDate = startDate.Value, endDate = endDate.Value, successMsg = "" };
                await httpService.setToken();
                var response = await this._httpClient.PutAsJsonAsync($"/GenerateStockMovements", inputData, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });


                // The body is read without testing the response status, so an error response shows
                // up as a deserialization exception or an unexpected list rather than a clear
                // failure.
                var customerList = await response.Content.ReadFromJsonAsync<List<StockMovement>>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });



                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    //Instantiate the spreadsheet creation engine.
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    //A new workbook is created.
                    String movementReport = "Movements" + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();

                    IWorkbook workbook = application.Workbooks.Create(1);
                    IWorksheet sheet = workbook.Worksheets[0];
                    // Headers take row 1, columns 1 to 9; the data goes below them.
                    sheet.Range[1, 1].Text = "ID";
                    sheet.Range[1, 2].Text = "Reference";
                    sheet.Range[1, 3].Text = "Name";
                    sheet.Range[1, 4].Text = "Description";
                    sheet.Range[1, 5].Text = "Quantity";
                    sheet.Range[1, 6].Text = "Cost Price";
                    sheet.Range[1, 7].Text = "Selling Price";
                    sheet.Range[1, 8].Text = "Date";
                    sheet.Range[1, 9].Text = "Type";
                    // Rows start at row 2, column 1, and false stops property names from being
                    // written as a second header row. Deleting column 10 removes whatever property
                    // landed there, so the sheet keeps only the nine headed columns.
                    sheet.ImportData(customerList, 2, 1, false);
                    sheet.DeleteColumn(10);



                    using (MemoryStream stream = new MemoryStream())
                    {
                        // The workbook is saved to memory and its bytes are sent on as a download;
                        // nothing is written to disk here.
                        workbook.SaveAs(stream);
                        await SaveAs(movementReport + ".xlsx", stream.ToArray());

                    }
                }
            }
            return true;
        }

        #region Import Export Related
        /// <summary>
        /// runMoveRep is not awaited, so the dialog hides at once while the report is still being
        /// built, and any exception it throws is not seen here.
        /// </summary>
        private async void OnOKClick()
        {
            this.runMoveRep();
            await DialogObj.HideAsync();
            this.StateHasChanged();
        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// The bytes are sent to JavaScript as Base64 text. Each call assigns a new interop to
        /// JSscreen, and only the instance held at disposal time is disposed.
        /// </summary>
        public async Task<bool> SaveAs(string filename, byte[] data)
        {
            this.JSscreen = new ScreenSizeJSInterop(this.JS);
            return await JSscreen.saveAsFile(
                filename,
                Convert.ToBase64String(data));
        }
        #endregion

        /// <summary>
        /// Either end can be null while the range is incomplete, and runMoveRep then skips the
        /// report.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
        }
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
 
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// The reference is created only once, on the first render, so later renders do not replace
        /// it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }

        }

        /// <summary>
        /// Disposes the interop module first, then the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();

            }
            if (ObjectReference != null) { ObjectReference?.Dispose(); }

        }

        /// <summary>
        /// Releases only the object reference; the interop is left to DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }

        }
    }
}
