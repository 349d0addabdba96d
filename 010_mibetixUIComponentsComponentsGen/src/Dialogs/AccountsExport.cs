/*
 * Lets the user export orders, sales invoices or purchase orders for a chosen date range, either
 * as an Excel workbook with one worksheet per record or as one CSV file with one row per record,
 * and hands the file to the browser for download. A caller first calls openDialog with a type from
 * 1 to 6, which picks both the record kind and the format. The user then sets the date range and
 * three switches in the dialog, and the Yes button runs runMoveRep. runMoveRep posts the range to
 * a server endpoint and reads back the records. It then filters and tags each record by the
 * switches, builds the file and passes it through SaveAs to JavaScript interop as base64. The
 * switch flags, the two dates and _type are fields shared between the render tree and the export,
 * and an AlertDialog reports either success or an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using System.Text;
using System.Net.Http;
using Microsoft.JSInterop;
using System.Net.Mail;
using System.Globalization;
using Syncfusion.XlsIO;
using System.IO;
using System.Text.Json;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.RichTextEditor;
using System.Drawing;
using MatBlazor;
using Syncfusion.Blazor.Calendars;
using System.Net.Http.Json;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// Reachable at this route but starts with its dialog hidden, since the render tree sets
    /// Visible to false; the dialog appears only when openDialog calls ShowAsync.
    /// </summary>
    [Route("/GenericDialogs/AccountsExport")]
    public class AccountsExport : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and released by Dispose, DisposeAsync and DisposeOld; it is
        /// null before the first render, which is why each release checks it first.
        /// </summary>
        private DotNetObjectReference<AccountsExport> ObjectReference;
        /// <summary>
        /// Captured from the AlertDialog in the render tree; every outcome of runMoveRep, success
        /// or empty result, is reported through it, so it must have rendered before an export
        /// finishes.
        /// </summary>
        private AlertDialog AlertDialogs;
        private Syncfusion.Blazor.Spinner.SfSpinner SpinnerObj;
        /// <summary>
        /// Captured reference to the main SfDialog; openDialog shows it, and OnOKClick and
        /// OnCancelClick hide it.
        /// </summary>
        private Syncfusion.Blazor.Popups.SfDialog DialogObj;
        /// <summary>
        /// References captured from the three switches; the export reads the bound bool fields
        /// below instead of these references.
        /// </summary>
        private Syncfusion.Blazor.Buttons.SfSwitch<bool> ItemsExport;
        private Syncfusion.Blazor.Buttons.SfSwitch<bool> IgnoreItemsExport;
        private Syncfusion.Blazor.Buttons.SfSwitch<bool> GenRefExport;
        private Syncfusion.Blazor.Inputs.SfTextBox otherEmail;
        /// <summary>
        /// When on, each record that passes the skip test has PostedToERP set to true on the object
        /// received from the server, before it is written.
        /// </summary>
        private bool MarkAsExported;
        /// <summary>
        /// When on, records whose PostedToERP is already true are skipped; a record with
        /// PostedToERP false or null is still exported.
        /// </summary>
        private bool DontUseExported;
        /// <summary>
        /// When on, each exported record gets a fresh Guid in ERPRef, so exporting the same record
        /// twice gives it two different values.
        /// </summary>
        private bool SetERPRef;

        /// <summary>
        /// Selector string that matches the id of the empty container div drawn at the top of the
        /// render tree.
        /// </summary>
        private string target { get; set; } = "#containerTTAccountsExport";
        /// <summary>
        /// Button definitions held as fields; the Yes and No buttons drawn in BuildRenderTree are
        /// built with their own attributes and click handlers.
        /// </summary>
        public Syncfusion.Blazor.Popups.DialogButton OkBtn = new Syncfusion.Blazor.Popups.DialogButton { Content = "Yes", IsPrimary = true };
        public Syncfusion.Blazor.Popups.DialogButton CancelBtn = new Syncfusion.Blazor.Popups.DialogButton { Content = "No" };

        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }

        /// <summary>
        /// Client used for all three export endpoints; the paths are relative, so they resolve
        /// against this client's base address.
        /// </summary>
        [Inject] private HttpClient _httpClient { get; set; }

        private CloneJobQuoteSettings cloneJobSettings = new CloneJobQuoteSettings();

        public bool Checked { get; set; } = true;
        /// <summary>
        /// Default to centre and change only through OnChangeHandler.
        /// </summary>
        public string Xvalue = "center";
        public string Yvalue = "center";

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        private bool isCloning = false;

        /// <summary>
        /// Only cleared when the component is disposed.
        /// </summary>
        private List<Activities_Items> selectedContacts { get; set; }

        /// <summary>
        /// Set by the host; diagClosedAlert calls it with true each time the AlertDialog closes, so
        /// the host must supply it before any alert can close.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }


        [Inject]
        public IJSRuntime JS { get; set; }

        public bool emailCustomer { get; set; } = false;

        public bool emailSite { get; set; } = false;


        /// <summary>
        /// The default range runs from one year before the component is created to one day after
        /// it, so records dated today fall inside it. Either end becomes null when the user clears
        /// the picker.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

        public bool emailAssignedUser { get; set; } = true;

        public bool emailSendPDF { get; set; } = true;

        public string emailOthers { get; set; } = "";



        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }

        /// <summary>
        /// Export selector set by openDialog: 1 orders, 2 sales invoices and 3 purchase orders as
        /// Excel; 4, 5 and 6 the same three kinds as CSV. It starts at 0, and any value outside 1
        /// to 6 makes runMoveRep write no file and show no alert.
        /// </summary>
        int _type = 0;


        /// <summary>
        /// Stores the type before showing the dialog, so the Yes button later exports the kind
        /// chosen here; a second call with another type replaces it. The method is async void, so
        /// the caller cannot await the dialog opening.
        /// </summary>
        public async void openDialog(int type)
        {
            _type = type;
            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// Expects two words separated by a space: "left top" gives Xvalue "left" and Yvalue "top".
        /// A value with no space has no element at index 1, so the second split throws.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<string> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];

            // Requests a re-render so the new position values take effect.
            this.StateHasChanged();
        }

        /// <summary>
        /// The incoming value is ignored; true is always passed on to the host's dialogClosed
        /// callback.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            dialogClosed.Invoke(true);
        }

        /// <summary>
        /// Line cost as quantity times unit cost. Lines with no StockID and a positive Cost take
        /// the first branch; every other line uses costforcalctotal, which returns Cost unchanged,
        /// so a null Cost yields 0. Example: Quantity 3 and Cost 2.5 give 7.5 on either path.
        /// StockID null with Cost 0 falls through to 3 × 0 = 0, and a negative Cost such as -2
        /// gives -6 on the second path.
        /// </summary>
        public async Task<decimal> costtotal(QuickEstimateItemSelection q)
        {
            if (q.StockID == null && q.Cost > 0)
            {
                return q.Quantity * q.Cost.Value;
            }
            // Both awaits call costforcalctotal, and both return q.Cost.
            if (await costforcalctotal(q) != null)
            {
                return q.Quantity * (await costforcalctotal(q)).Value;
            }

            return 0;
        }

        /// <summary>
        /// Returns the stored Cost as it is, including null; costtotal depends on that null to
        /// return 0.
        /// </summary>
        public async Task<decimal?> costforcalctotal(QuickEstimateItemSelection q)
        {
            return q.Cost;

        }

        /// <summary>
        /// Builds and downloads the export chosen by _type for the selected range. Every branch
        /// runs the same steps: set the token, post the range, read the records, filter and tag
        /// each one by the switches, write the file, save it through SaveAs, then open the
        /// AlertDialog. A null or empty reply opens the "Nothing to Export" alert instead. The
        /// method is async void, so OnOKClick can neither await it nor catch its exceptions.
        /// </summary>
        private async void runMoveRep()
        {
            // The dates are copied once at the start, so changes to the picker after Yes is
            // pressed do not affect a running export.
            DateTime? startDate = StartValue;
            DateTime? endDate = EndValue;

            // If the range was cleared and either end is null, nothing is requested, no file is
            // written and no alert opens.
            if (startDate != null && endDate != null)
            {
                // The engine is disposed when this using block ends, so every branch saves its
                // workbook inside it; the CSV branches only need it for the file name step.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    //Instantiate the spreadsheet creation engine.
                    IApplication application = excelEngine.Excel;
                    // Excel2016 makes SaveAs write the xlsx format, which matches the ".xlsx"
                    // extension added when the workbook is saved.
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    string filename = "";

                    // The name is the kind and format, then day-month-year joined by hyphens, then
                    // hour, minute and second joined with no padding or separator; for 14:07:09
                    // the time part is "1479". The extension is added at save time. Any other type
                    // leaves the name empty, but in that case none of the branches below runs.
                    switch (_type)
                    {
                        case 1:
                            filename = "Orders to Excel " + DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year + "-" + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;
                            break;
                        case 2:
                            filename = "Invoices for Excel " + DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year + "-" + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;
                            break;
                        case 3:
                            filename = "Purchase Orders for Excel " + DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year + "-" + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;
                            break;
                        case 4:
                            filename = "Orders for CSV " + DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year + "-" + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;
                            break;
                        case 5:
                            filename = "Invoices for CSV " + DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year + "-" + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;
                            break;
                        case 6:
                            filename = "Purchase Orders for CSV " + DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year + "-" + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;
                            break;
                        default:
                            break;
                    }

                    // Type 1: orders as a workbook with one worksheet per exported order.
                    if (_type == 1)
                    {
                        // Awaited before the request, and each branch repeats this step before its
                        // own request.
                        await httpService.setToken();

                        var q = new forSageData() { from = startDate.Value, to = endDate.Value };

                        // A default CancellationToken never signals, so the request runs until the
                        // server answers or the HttpClient times out.
                        CancellationToken ct = new CancellationToken();
                        JsonSerializerOptions options = new JsonSerializerOptions();
                        // Property names must match the server's JSON in exact case, and Preserve
                        // reads and writes $id/$ref metadata for shared or circular references.
                        // The server has to use the same format, and these options are applied to
                        // both the request body and the reply.
                        options.PropertyNameCaseInsensitive = false;
                        options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                        options.MaxDepth = 128;
                        // The range goes to /GetOrdersForSage as a forSageData body, and the reply
                        // body is read as a list of Orders.
                        IEnumerable<Orders> orders = await (await _httpClient.PostAsJsonAsync<forSageData>("/GetOrdersForSage", q, options, ct))
                                             .Content.ReadFromJsonAsync<IEnumerable<Orders>>(options);
                        // A null or empty reply shows the "Nothing to Export" alert and writes no
                        // file.
                        if (orders != null && orders.Any())
                        {

                            // Create(1) gives a workbook with exactly one sheet, which takes the
                            // first exported record; each later record adds its own sheet.
                            IWorkbook workbook = application.Workbooks.Create(1);
                            // Counts the records written so far and also serves as the index of
                            // the current sheet. It only rises for records that are written, so
                            // skipped records leave no gap: orders A, B and C with B skipped give
                            // sheet 0 for A and sheet 1 for C. If every record is skipped, the
                            // saved file still holds its one empty sheet and the success alert
                            // still opens.
                            int actInt = 0;
                            foreach (Orders i in orders)
                            {
                                // The inner test passes only for records not yet posted
                                // (PostedToERP false or null); a record already marked true is
                                // skipped before it is tagged or written.
                                if (DontUseExported)
                                {
                                    if (DontUseExported is true && i.PostedToERP != true) { }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                // Tagging comes after the skip test, so skipped records are never
                                // tagged.
                                if (MarkAsExported)
                                {
                                    i.PostedToERP = true;
                                }
                                if (SetERPRef)
                                {
                                    i.ERPRef = Guid.NewGuid();
                                }

                                // The first record reuses sheet 0 from Create(1). Each later
                                // record creates a sheet first, so the index then points at the
                                // sheet just added.
                                if (actInt > 0)
                                {
                                    workbook.Worksheets.Create(i.UserDefinedID + "-" + i.OrderID.ToString());
                                }
                                // Worksheets is zero-based, so the n-th exported record writes to
                                // index n-1.
                                IWorksheet worksheet = workbook.Worksheets[actInt];
                                // The sheet name joins UserDefinedID and OrderID with a hyphen, so
                                // UserDefinedID "E12" and OrderID 45 give "E12-45".
                                worksheet.Name = i.UserDefinedID + "-" + i.OrderID.ToString();

                                worksheet.Range[1, 1].Text = "Estimate No.";
                                worksheet.Range[1, 2].Text = i.UserDefinedID;
                                worksheet.Range[2, 1].Text = "Estimate Date";
                                // The invariant "d" format gives month/day/year, with two-digit
                                // month and day and a four-digit year.
                                worksheet.Range[2, 2].Text = i.OrderDate.ToString("d", CultureInfo.InvariantCulture);
                                worksheet.Range[4, 1].Text = "Estimate Account No.";

                                // Account ref or number
                                if (i.Customer != null)
                                {
                                    // The account cell takes CustomerRef when it is set, otherwise
                                    // the numeric CustomerID, and stays blank when the order has
                                    // no Customer.
                                    if (i.Customer != null && i.Customer.CustomerRef != null)
                                    {
                                        worksheet.Range[4, 2].Text = i.Customer.CustomerRef;
                                    }
                                    else
                                    {
                                        worksheet.Range[4, 2].Text = i.Customer.CustomerID.ToString(CultureInfo.InvariantCulture);
                                    }
                                }
                                else
                                {
                                    worksheet.Range[4, 2].Text = "";
                                }
                                worksheet.Range[6, 1].Text = "Billing Address";
                                worksheet.Range[6, 2].Text = i.FullBillingAddress;
                                worksheet.Range[7, 1].Text = "Delivery Address";
                                worksheet.Range[7, 2].Text = i.FullDeliveryAddress;

                                // Item rows start on row 10, so rows 8 and 9 stay blank.
                                int linesInt = 10;

                                // One row per item, with label/value pairs in columns 1–2
                                // (description), 4–5 (sales value), 7–8 (quantity), 10–11 (sales
                                // nominal code), 13–14 (cost value) and 16–17 (cost of sales
                                // nominal code), or the non-stock note in column 18.
                                foreach (Orders_Items l in i.Orders_Items)
                                {
                                    worksheet.Range[linesInt, 1].Text = "Description";
                                    // The description falls back to the stock item's description,
                                    // then to the text "Empty" when the line has no Stock either.
                                    worksheet.Range[linesInt, 2].Text = l.Description == null ? l.Stock == null ? "Empty" : l.Stock.StockDescription : l.Description;
                                    worksheet.Range[linesInt, 4].Text = "Sales Value";
                                    // "0.##" drops trailing zeros and keeps at most two decimals:
                                    // 12.5 prints as "12.5" and 3.00 as "3". The decimal separator
                                    // comes from the current culture.
                                    worksheet.Range[linesInt, 5].Text = l.ItemPrice.ToString("0.##");
                                    worksheet.Range[linesInt, 7].Text = "Quantity";
                                    worksheet.Range[linesInt, 8].Text = l.Quantity.ToString("0.##");
                                    worksheet.Range[linesInt, 10].Text = "Sales A/c Nominal Code";
                                    // The sales code is the line's own nominal code unless that
                                    // code has Credit set to true; otherwise it is the stock
                                    // item's nominal code. When neither applies, column 11 stays
                                    // empty.
                                    if (l.NominalCodeID != null && (l.NominalCode.Credit == null || l.NominalCode.Credit == false))
                                    {
                                        worksheet.Range[linesInt, 11].Text = l.NominalCode.Code;
                                    }
                                    else if (l.StockID != null && l.Stock.NominalCodeID != null)
                                    {
                                        worksheet.Range[linesInt, 11].Text = l.Stock.NominalCode.Code;
                                    }
                                    // Lines with no StockID, and stock of type 1 or 2, count as
                                    // non-stock: they get no cost columns, only the note in column
                                    // 18.
                                    if (l.StockID != null && l.Stock.StockType != 1 && l.Stock.StockType != 2)
                                    {
                                        worksheet.Range[linesInt, 13].Text = "Cost Value";
                                        // The cost value is OriginalItemPrice, and the cell is
                                        // left blank when it is null.
                                        if (l.OriginalItemPrice != null) { worksheet.Range[linesInt, 14].Text = l.OriginalItemPrice.Value.ToString("0.##"); }
                                        worksheet.Range[linesInt, 16].Text = "Cost of Sales A/c Nominal Code";
                                        // The reverse of the sales rule: a line nominal code with
                                        // Credit set to true goes here; otherwise the stock item's
                                        // purchase nominal code is used.
                                        if (l.NominalCodeID != null && l.NominalCode.Credit == true)
                                        {
                                            worksheet.Range[linesInt, 17].Text = l.NominalCode.Code;
                                        }
                                        else if (l.StockID != null && l.Stock.PurchaseNominalCodeID != null)
                                        {
                                            worksheet.Range[linesInt, 17].Text = l.Stock.PurchaseNominalCode.Code;
                                        }
                                    }
                                    else
                                    {
                                        worksheet.Range[linesInt, 18].Text = "This is a non-stock item";
                                    }
                                    // After the loop, linesInt is one past the last item row.
                                    linesInt++;
                                }
                                // The totals leave one blank row after the items. With 3 items in
                                // rows 10–12, row 13 is blank, Tax Amount is on row 14 and GROSS
                                // on row 15; with no items they land on rows 11 and 12.
                                worksheet.Range[linesInt + 1, 1].Text = "Tax Amount";
                                // Order totals come from VAT2 and GROSS2.
                                worksheet.Range[linesInt + 1, 2].Text = i.VAT2.ToString("0.##");
                                worksheet.Range[linesInt + 2, 1].Text = "GROSS";
                                worksheet.Range[linesInt + 2, 2].Text = i.GROSS2.ToString("0.##");
                                // Incremented only after a sheet has been filled, so it always
                                // equals the number of sheets in use.
                                actInt++;
                            }

                            //Saving the workbook to stream in XLSX format
                            using (MemoryStream stream = new MemoryStream())
                            {
                                // The workbook is saved into memory and sent whole as a byte
                                // array; the stream exists only inside this block.
                                workbook.SaveAs(stream);


                                // Awaited so that the success alert opens only after the file has
                                // been handed to the browser.
                                await SaveAs(filename + ".xlsx", stream.ToArray());


                                AlertDialogs.openDialog("Export Successful", "All records have been exported.");
                            }
                        }
                        else
                        {
                            AlertDialogs.openDialog("Nothing to Export", "There are no records available for the selected dates.");

                        }


                    }
                    // Type 2: sales invoices as a workbook, using the same layout, skip test and
                    // tagging as type 1 but with invoice fields.
                    if (_type == 2)
                    {
                        await httpService.setToken();

                        var q = new forSageData() { from = startDate.Value, to = endDate.Value };

                        CancellationToken ct = new CancellationToken();
                        JsonSerializerOptions options = new JsonSerializerOptions();
                        options.PropertyNameCaseInsensitive = false;
                        options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                        options.MaxDepth = 128;

                        // Invoices come from /GetInvoicesForSage with the same range body and the
                        // same options.
                        IEnumerable<Sales_Invoices> jobs = await (await _httpClient.PostAsJsonAsync<forSageData>("/GetInvoicesForSage", q, options, ct))
                                             .Content.ReadFromJsonAsync<IEnumerable<Sales_Invoices>>(options);
                        if (jobs != null && jobs.Any())
                        {


                            IWorkbook workbook = application.Workbooks.Create(1);
                            int actInt = 0;
                            foreach (Sales_Invoices i in jobs)
                            {
                                if (DontUseExported)
                                {
                                    if (DontUseExported is true && i.PostedToERP != true) { }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                if (MarkAsExported)
                                {
                                    i.PostedToERP = true;
                                }
                                if (SetERPRef)
                                {
                                    i.ERPRef = Guid.NewGuid();
                                }



                                // Sheet names join UserDefinedID and InvoiceID with a hyphen;
                                // sheet creation and indexing follow the same rule as for orders.
                                if (actInt > 0)
                                {
                                    workbook.Worksheets.Create(i.UserDefinedID + "-" + i.InvoiceID.ToString());
                                }
                                IWorksheet worksheet = workbook.Worksheets[actInt];
                                worksheet.Name = i.UserDefinedID + "-" + i.InvoiceID.ToString();

                                worksheet.Range[1, 1].Text = "Invoice No.";
                                worksheet.Range[1, 2].Text = i.UserDefinedID;
                                worksheet.Range[2, 1].Text = "Invoice Date";
                                // InvoiceDate is nullable, so the date cell stays empty when it is
                                // null.
                                if (i.InvoiceDate != null) { worksheet.Range[2, 2].Text = i.InvoiceDate.Value.ToString("d", CultureInfo.InvariantCulture); }
                                worksheet.Range[4, 1].Text = "Invoice Account No.";

                                // Account ref or number
                                if (i.Customer != null)
                                {
                                    if (i.Customer != null && i.Customer.CustomerRef != null)
                                    {
                                        worksheet.Range[4, 2].Text = i.Customer.CustomerRef;
                                    }
                                    else
                                    {
                                        worksheet.Range[4, 2].Text = i.Customer.CustomerID.ToString(CultureInfo.InvariantCulture);
                                    }
                                }
                                else
                                {
                                    worksheet.Range[4, 2].Text = "";
                                }
                                worksheet.Range[6, 1].Text = "Billing Address";
                                worksheet.Range[6, 2].Text = i.FullBillingAddress;
                                worksheet.Range[7, 1].Text = "Delivery Address";
                                worksheet.Range[7, 2].Text = i.FullDeliveryAddress;

                                int linesInt = 10;

                                // Item rows use the same columns and the same Credit-based nominal
                                // code rules as orders.
                                foreach (Invoice_Items l in i.Invoice_Items)
                                {
                                    worksheet.Range[linesInt, 1].Text = "Description";
                                    worksheet.Range[linesInt, 2].Text = l.Description == null ? l.Stock == null ? "Empty" : l.Stock.StockDescription : l.Description;
                                    worksheet.Range[linesInt, 4].Text = "Sales Value";
                                    worksheet.Range[linesInt, 5].Text = l.ItemPrice.ToString("0.##");
                                    worksheet.Range[linesInt, 7].Text = "Quantity";
                                    worksheet.Range[linesInt, 8].Text = l.Quantity.ToString("0.##");
                                    worksheet.Range[linesInt, 10].Text = "Sales A/c Nominal Code";
                                    if (l.NominalCodeID != null && (l.NominalCode.Credit == null || l.NominalCode.Credit == false))
                                    {
                                        worksheet.Range[linesInt, 11].Text = l.NominalCode.Code;
                                    }
                                    else if (l.StockID != null && l.Stock.NominalCodeID != null)
                                    {
                                        worksheet.Range[linesInt, 11].Text = l.Stock.NominalCode.Code;
                                    }
                                    if (l.StockID != null && l.Stock.StockType != 1 && l.Stock.StockType != 2)
                                    {
                                        worksheet.Range[linesInt, 13].Text = "Cost Value";
                                        if (l.OriginalItemPrice != null) { worksheet.Range[linesInt, 14].Text = l.OriginalItemPrice.Value.ToString("0.##"); }
                                        worksheet.Range[linesInt, 16].Text = "Cost of Sales A/c Nominal Code";
                                        if (l.NominalCodeID != null && l.NominalCode.Credit == true)
                                        {
                                            worksheet.Range[linesInt, 17].Text = l.NominalCode.Code;
                                        }
                                        else if (l.StockID != null && l.Stock.PurchaseNominalCodeID != null)
                                        {
                                            worksheet.Range[linesInt, 17].Text = l.Stock.PurchaseNominalCode.Code;
                                        }
                                    }
                                    else
                                    {
                                        worksheet.Range[linesInt, 18].Text = "This is a non-stock item";
                                    }
                                    linesInt++;
                                }
                                //Tax Amount
                                worksheet.Range[linesInt + 1, 1].Text = "Tax Amount";
                                worksheet.Range[linesInt + 1, 1].Text = "Tax Amount";
                                // Invoice totals come from VAT and Gross rather than VAT2 and
                                // GROSS2.
                                worksheet.Range[linesInt + 1, 2].Text = i.VAT.ToString("0.##");
                                worksheet.Range[linesInt + 2, 1].Text = "GROSS";
                                worksheet.Range[linesInt + 2, 2].Text = i.Gross.ToString("0.##");
                                actInt++;
                            }

                            //Saving the workbook to stream in XLSX format
                            using (MemoryStream stream = new MemoryStream())
                            {
                                workbook.SaveAs(stream);


                                await SaveAs(filename + ".xlsx", stream.ToArray());

                                AlertDialogs.openDialog("Export Successful", "All records have been exported.");
                            }

                        }
                        else
                        {
                            AlertDialogs.openDialog("Nothing to Export", "There are no records available for the selected dates.");

                        }

                    }

                    // Type 3: purchase orders as a workbook; the account cell is still filled from
                    // the record's Customer.
                    if (_type == 3)
                    {
                        await httpService.setToken();

                        var q = new forSageData() { from = startDate.Value, to = endDate.Value };

                        CancellationToken ct = new CancellationToken();
                        JsonSerializerOptions options = new JsonSerializerOptions();
                        options.PropertyNameCaseInsensitive = false;
                        options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                        options.MaxDepth = 128;

                        // Purchase orders come from /GetPurchaseOrdersForSage.
                        IEnumerable<PurchaseOrders> jobs = await (await _httpClient.PostAsJsonAsync<forSageData>("/GetPurchaseOrdersForSage", q, options, ct))
                                             .Content.ReadFromJsonAsync<IEnumerable<PurchaseOrders>>(options);

                        if (jobs != null && jobs.Any())
                        {
                            // One sheet to start, and later records add their own, as in the other
                            // workbook branches.
                            IWorkbook workbook = application.Workbooks.Create(1);
                            int actInt = 0;
                            foreach (PurchaseOrders i in jobs)
                            {
                                if (DontUseExported)
                                {
                                    if (DontUseExported is true && i.PostedToERP != true) { }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                if (MarkAsExported)
                                {
                                    i.PostedToERP = true;
                                }
                                if (SetERPRef)
                                {
                                    i.ERPRef = Guid.NewGuid();
                                }

                                if (actInt > 0)
                                {
                                    workbook.Worksheets.Create(i.UserDefinedID + "-" + i.PurchaseOrderID.ToString());
                                }

                                IWorksheet worksheet = workbook.Worksheets[actInt];
                                worksheet.Name = i.UserDefinedID + "-" + i.PurchaseOrderID.ToString();

                                worksheet.Range[1, 1].Text = "Purchase Order No.";
                                worksheet.Range[1, 2].Text = i.UserDefinedID;
                                worksheet.Range[2, 1].Text = "Purchase Order Date";
                                worksheet.Range[2, 2].Text = i.OrderDate.ToString("d", CultureInfo.InvariantCulture);
                                worksheet.Range[4, 1].Text = "Purchase Order Account No.";
                                if (i.Customer != null)
                                {
                                    if (i.Customer != null && i.Customer.CustomerRef != null)
                                    {
                                        worksheet.Range[4, 2].Text = i.Customer.CustomerRef;
                                    }
                                    else
                                    {
                                        worksheet.Range[4, 2].Text = i.Customer.CustomerID.ToString(CultureInfo.InvariantCulture);
                                    }
                                }
                                else
                                {
                                    worksheet.Range[4, 2].Text = "";
                                }
                                worksheet.Range[6, 1].Text = "Billing Address";
                                worksheet.Range[6, 2].Text = i.FullBillingAddress;
                                // Row 7 holds SupplierAddress in place of a delivery address.
                                worksheet.Range[7, 1].Text = "Supplier Address";
                                worksheet.Range[7, 2].Text = i.SupplierAddress;

                                int itemsInt = 10;

                                foreach (PurchaseOrders_Items l in i.PurchaseOrders_Items)
                                {
                                    worksheet.Range[itemsInt, 1].Text = "Description";
                                    worksheet.Range[itemsInt, 2].Text = l.Description == null ? l.Stock == null ? "Empty" : l.Stock.StockDescription : l.Description;
                                    worksheet.Range[itemsInt, 4].Text = "Sales Value";
                                    worksheet.Range[itemsInt, 5].Text = l.ItemPrice.ToString("0.##");
                                    worksheet.Range[itemsInt, 7].Text = "Quantity";
                                    worksheet.Range[itemsInt, 8].Text = l.Quantity.ToString("0.##");
                                    worksheet.Range[itemsInt, 10].Text = "Purchase A/c Nominal Code";
                                    // The code in column 11 comes only from the stock item's
                                    // NominalCode, with no line-level code involved; lines without
                                    // stock leave it empty.
                                    if (l.StockID != null && l.Stock.NominalCodeID != null)
                                    {
                                        worksheet.Range[itemsInt, 11].Text = l.Stock.NominalCode.Code;
                                    }
                                    // For stock lines the cost value is ItemPrice itself, so the
                                    // cost and sales value columns show the same figure; the cost
                                    // code comes from the stock item's PurchaseNominalCode.
                                    if (l.StockID != null && l.Stock.StockType != 1 && l.Stock.StockType != 2)
                                    {
                                        worksheet.Range[itemsInt, 13].Text = "Cost Value";
                                        if (l.ItemPrice != null) { worksheet.Range[itemsInt, 14].Text = l.ItemPrice.ToString("0.##"); }
                                        worksheet.Range[itemsInt, 16].Text = "Cost of Purchase A/c Nominal Code";
                                        if (l.StockID != null && l.Stock.PurchaseNominalCodeID != null)
                                        {
                                            worksheet.Range[itemsInt, 17].Text = l.Stock.PurchaseNominalCode.Code;
                                        }
                                    }
                                    else
                                    {
                                        worksheet.Range[itemsInt, 18].Text = "This is a non-stock item";
                                    }
                                    itemsInt++;
                                }
                                worksheet.Range[itemsInt + 1, 1].Text = "Tax Amount";
                                worksheet.Range[itemsInt + 1, 2].Text = i.VAT2.ToString("0.##");
                                worksheet.Range[itemsInt + 2, 1].Text = "GROSS";
                                worksheet.Range[itemsInt + 2, 2].Text = i.GROSS2.ToString("0.##");
                                // The totals below the items follow the same row rule as orders,
                                // using VAT2 and GROSS2.
                                actInt++;
                            }

                            //Saving the workbook to stream in XLSX format
                            using (MemoryStream stream = new MemoryStream())
                            {
                                workbook.SaveAs(stream);


                                await SaveAs(filename + ".xlsx", stream.ToArray());

                                AlertDialogs.openDialog("Export Successful", "All records have been exported.");
                            }


                        }
                        else
                        {
                            AlertDialogs.openDialog("Nothing to Export", "There are no records available for the selected dates.");

                        }

                    }



                    // Type 4: orders as CSV, one row for each order with a positive GROSS2 that
                    // passes the skip test, under a fixed 11-column header.
                    if (_type == 4)
                    {
                        await httpService.setToken();

                        var q = new forSageData() { from = startDate.Value, to = endDate.Value };

                        CancellationToken ct = new CancellationToken();
                        JsonSerializerOptions options = new JsonSerializerOptions();
                        options.PropertyNameCaseInsensitive = false;
                        options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                        options.MaxDepth = 128;

                        IEnumerable<Orders> jobs = await (await _httpClient.PostAsJsonAsync<forSageData>("/GetOrdersForSage", q, options, ct))
                                             .Content.ReadFromJsonAsync<IEnumerable<Orders>>(options);
                        if (jobs != null && jobs.Any())
                        {
                            // The header names 11 columns, and Environment.NewLine is the twelfth
                            // format argument, so it ends the row without a trailing comma.
                            var builder = new StringBuilder();
                            builder.Append(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}{11}", "Type", "Customer Reference", "Date",
                                "Customer Name", "Reference", "Ledger Account", "Details", "Total", "Analysis Type 1", "Analysis Type 2", "Analysis Type 3",
                                Environment.NewLine));

                            // Counts the header plus each row written.
                            int lines = 1;
                            foreach (Orders i in jobs)
                            {
                                // Orders with GROSS2 of zero or less are dropped before the skip
                                // test, so they are neither exported nor tagged.
                                if (i.GROSS2 > 0)
                                {
                                    // Same skip and tagging rules as in the workbook branches,
                                    // applied after the GROSS2 filter.
                                    if (DontUseExported)
                                    {
                                        if (DontUseExported is true && i.PostedToERP != true) { }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    if (MarkAsExported)
                                    {
                                        i.PostedToERP = true;
                                    }
                                    if (SetERPRef)
                                    {
                                        i.ERPRef = Guid.NewGuid();
                                    }
                                    // The Type column is the fixed word "Estimate" for every order
                                    // row.
                                    string field1 = "Estimate";
                                    string field2 = "";
                                    // The account column takes CustomerRef, otherwise CustomerID,
                                    // and is empty with no Customer.
                                    if (i.Customer != null)
                                    {
                                        if (i.Customer != null && i.Customer.CustomerRef != null)
                                        {
                                            field2 = i.Customer.CustomerRef;
                                        }
                                        else
                                        {
                                            field2 = i.Customer.CustomerID.ToString(CultureInfo.InvariantCulture);
                                        }
                                    }
                                    else
                                    {
                                        field2 = "";
                                    }
                                    string field3 = "";
                                    // The date column uses the order's InvoiceDate, not OrderDate,
                                    // and stays empty until an invoice date is set.
                                    if (i.InvoiceDate != null) { field3 = i.InvoiceDate.Value.ToString("d", CultureInfo.InvariantCulture); }
                                    string field4 = "";
                                    // The customer name is empty when there is no Customer or no
                                    // CustomerNameFull.
                                    if (i.Customer != null && i.Customer.CustomerNameFull != null)
                                    {
                                        field4 = i.Customer.CustomerNameFull;
                                    }
                                    string field5 = "";
                                    // The reference falls back to the numeric OrderID when no
                                    // UserDefinedReference is set.
                                    if (i.UserDefinedReference != null)
                                    {
                                        field5 = i.UserDefinedReference;
                                    }
                                    else
                                    {
                                        field5 = i.OrderID.ToString(CultureInfo.InvariantCulture);
                                    }
                                    // Ledger Account and the three Analysis Type columns are
                                    // always written empty.
                                    string field6 = "";
                                    field6 = "";
                                    string field7 = "";
                                    // Details take Spare1, or the text "No Description" when it is
                                    // null.
                                    if (i.Spare1 != null)
                                    {
                                        field7 = i.Spare1;
                                    }
                                    else
                                    {
                                        field7 = "No Description";
                                    }
                                    string field8 = "";
                                    // The total is GROSS2 in "0.##" form, so 120.50 becomes
                                    // "120.5".
                                    field8 = i.GROSS2.ToString("0.##");
                                    string field9 = "";
                                    field9 = "";
                                    string field10 = "";
                                    field10 = "";
                                    string field11 = "";
                                    field11 = "";
                                    // Values are joined with commas; a text value holding a comma,
                                    // quote or line break is quoted (CsvField). Line endings
                                    // follow Environment.NewLine of the process running this code.
                                    string newLine = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}{11}",
                                       field1, CsvField(field2), field3,
                                       CsvField(field4), CsvField(field5), field6,
                                       CsvField(field7), field8, field9, field10, field11,
                                       Environment.NewLine);
                                    builder.Append(newLine);

                                    lines++;
                                }
                            }

                            // Encoding.UTF8.GetBytes adds no byte order mark, so the file is plain
                            // UTF-8 text.
                            byte[] plaintextBytes = System.Text.Encoding.UTF8.GetBytes(builder.ToString().ToCharArray());

                            // Saved under the type's name with ".csv" appended.
                            await SaveAs(filename + ".csv", plaintextBytes);


                            AlertDialogs.openDialog("Export Successful", "All records have been exported.");

                        }
                        else
                        {
                            AlertDialogs.openDialog("Nothing to Export", "There are no records available for the selected dates.");

                        }
                    }

                    // Type 5: invoices as CSV. Unlike types 4 and 6 there is no positive-total
                    // filter, so invoices with a zero or negative Gross are included.
                    if (_type == 5)
                    {
                        await httpService.setToken();

                        var q = new forSageData() { from = startDate.Value, to = endDate.Value };

                        CancellationToken ct = new CancellationToken();
                        JsonSerializerOptions options = new JsonSerializerOptions();
                        options.PropertyNameCaseInsensitive = false;
                        options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                        options.MaxDepth = 128;

                        IEnumerable<Sales_Invoices> jobs = await (await _httpClient.PostAsJsonAsync<forSageData>("/GetInvoicesForSage", q, options, ct))
                                             .Content.ReadFromJsonAsync<IEnumerable<Sales_Invoices>>(options);
                        if (jobs != null && jobs.Any())
                        {
                            var builder = new StringBuilder();
                            // Same header as the order CSV.
                            builder.Append(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}{11}", "Type", "Customer Reference", "Date",
                                "Customer Name", "Reference", "Ledger Account", "Details", "Total", "Analysis Type 1", "Analysis Type 2", "Analysis Type 3",
                                Environment.NewLine));

                            int lines = 1;
                            foreach (Sales_Invoices i in jobs)
                            {
                                // Every invoice goes straight to the skip test.
                                if (DontUseExported)
                                {
                                    if (DontUseExported is true && i.PostedToERP != true) { }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                if (MarkAsExported)
                                {
                                    i.PostedToERP = true;
                                }
                                if (SetERPRef)
                                {
                                    i.ERPRef = Guid.NewGuid();
                                }
                                // The Type column is the fixed word "Invoice".
                                string field1 = "Invoice";
                                string field2 = "";
                                if (i.Customer != null)
                                {
                                    if (i.Customer != null && i.Customer.CustomerRef != null)
                                    {
                                        field2 = i.Customer.CustomerRef;
                                    }
                                    else
                                    {
                                        field2 = i.Customer.CustomerID.ToString(CultureInfo.InvariantCulture);
                                    }
                                }
                                else
                                {
                                    field2 = "";
                                }
                                string field3 = "";
                                // The date column uses InvoiceDate and is empty when it is null.
                                if (i.InvoiceDate != null) { field3 = i.InvoiceDate.Value.ToString("d", CultureInfo.InvariantCulture); }
                                string field4 = "";
                                if (i.Customer != null && i.Customer.CustomerNameFull != null)
                                {
                                    field4 = i.Customer.CustomerNameFull;
                                }
                                string field5 = "";
                                if (i.UserDefinedReference != null)
                                {
                                    field5 = i.UserDefinedReference;
                                }
                                else
                                {
                                    // The reference falls back to InvoiceID.
                                    field5 = i.InvoiceID.ToString(CultureInfo.InvariantCulture);
                                }
                                string field6 = "";
                                field6 = "";
                                string field7 = "";
                                if (i.Spare1 != null)
                                {
                                    field7 = i.Spare1;
                                }
                                else
                                {
                                    field7 = "No Description";
                                }
                                string field8 = "";
                                // The total comes from Gross.
                                field8 = i.Gross.ToString("0.##");
                                string field9 = "";
                                field9 = "";
                                string field10 = "";
                                field10 = "";
                                string field11 = "";
                                field11 = "";
                                // Only the text columns (account, name, reference and details)
                                // pass through CsvField; the type, date and total are written as
                                // they are.
                                string newLine = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}{11}",
                                   field1, CsvField(field2), field3,
                                   CsvField(field4), CsvField(field5), field6,
                                   CsvField(field7), field8, field9, field10, field11,
                                   Environment.NewLine);
                                builder.Append(newLine);

                                lines++;
                            }

                            byte[] plaintextBytes = System.Text.Encoding.UTF8.GetBytes(builder.ToString().ToCharArray());

                            await SaveAs(filename + ".csv", plaintextBytes);


                            AlertDialogs.openDialog("Export Successful", "All records have been exported.");

                        }
                        else
                        {
                            AlertDialogs.openDialog("Nothing to Export", "There are no records available for the selected dates.");

                        }

                    }

                    // Type 6: purchase orders as CSV, keeping only rows with a positive GROSS2, as
                    // in type 4.
                    if (_type == 6)
                    {
                        await httpService.setToken();

                        var q = new forSageData() { from = startDate.Value, to = endDate.Value };

                        CancellationToken ct = new CancellationToken();
                        JsonSerializerOptions options = new JsonSerializerOptions();
                        options.PropertyNameCaseInsensitive = false;
                        options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                        options.MaxDepth = 128;

                        IEnumerable<PurchaseOrders> jobs = await (await _httpClient.PostAsJsonAsync<forSageData>("/GetPurchaseOrdersForSage", q, options, ct))
                                             .Content.ReadFromJsonAsync<IEnumerable<PurchaseOrders>>(options);
                        if (jobs != null && jobs.Any())
                        {
                            var builder = new StringBuilder();
                            // The fourth column is headed "Supplier Name"; below, it is filled
                            // from the record's Customer.CustomerNameFull.
                            builder.Append(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}{11}", "Type", "Customer Reference", "Date",
                                "Supplier Name", "Reference", "Ledger Account", "Details", "Total", "Analysis Type 1", "Analysis Type 2", "Analysis Type 3",
                                Environment.NewLine));

                            int lines = 1;
                            foreach (PurchaseOrders i in jobs)
                            {
                                // Purchase orders with GROSS2 of zero or less are dropped before
                                // the skip test.
                                if (i.GROSS2 > 0)
                                {
                                    if (DontUseExported)
                                    {
                                        if (DontUseExported is true && i.PostedToERP != true) { }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    if (MarkAsExported)
                                    {
                                        i.PostedToERP = true;
                                    }
                                    if (SetERPRef)
                                    {
                                        i.ERPRef = Guid.NewGuid();
                                    }
                                    // The Type column is the fixed text "Purchase Order".
                                    string field1 = "Purchase Order";
                                    string field2 = "";
                                    if (i.Customer != null)
                                    {
                                        if (i.Customer != null && i.Customer.CustomerRef != null)
                                        {
                                            field2 = i.Customer.CustomerRef;
                                        }
                                        else
                                        {
                                            field2 = i.Customer.CustomerID.ToString(CultureInfo.InvariantCulture);
                                        }
                                    }
                                    else
                                    {
                                        field2 = "";
                                    }
                                    string field3 = "";
                                    // The date column uses OrderDate, which is not nullable here,
                                    // so it is always filled.
                                    field3 = i.OrderDate.ToString("d", CultureInfo.InvariantCulture);
                                    string field4 = "";
                                    if (i.Customer != null && i.Customer.CustomerNameFull != null)
                                    {
                                        field4 = i.Customer.CustomerNameFull;
                                    }
                                    string field5 = "";
                                    if (i.UserDefinedReference != null)
                                    {
                                        field5 = i.UserDefinedReference;
                                    }
                                    else
                                    {
                                        // The reference falls back to PurchaseOrderID.
                                        field5 = i.PurchaseOrderID.ToString(CultureInfo.InvariantCulture);
                                    }
                                    string field6 = "";
                                    field6 = "";
                                    string field7 = "";
                                    if (i.Spare1 != null)
                                    {
                                        field7 = i.Spare1;
                                    }
                                    else
                                    {
                                        field7 = "No Description";
                                    }
                                    string field8 = "";
                                    // The total comes from GROSS2.
                                    field8 = i.GROSS2.ToString("0.##");
                                    string field9 = "";
                                    field9 = "";
                                    string field10 = "";
                                    field10 = "";
                                    string field11 = "";
                                    field11 = "";
                                    // Same column order as the order and invoice CSVs, so all
                                    // three exports share one layout.
                                    string newLine = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}{11}",
                                       field1, CsvField(field2), field3,
                                       CsvField(field4), CsvField(field5), field6,
                                       CsvField(field7), field8, field9, field10, field11,
                                       Environment.NewLine);
                                    builder.Append(newLine);

                                    lines++;
                                }

                            }

                            byte[] plaintextBytes = System.Text.Encoding.UTF8.GetBytes(builder.ToString().ToCharArray());

                            // Saved with ".csv" appended, after which the success alert opens.
                            await SaveAs(filename + ".csv", plaintextBytes);

                            AlertDialogs.openDialog("Export Successful", "All records have been exported.");

                        }
                        else
                        {
                            AlertDialogs.openDialog("Nothing to Export", "There are no records available for the selected dates.");

                        }
                    }

                }

            }

        }


        /// <summary>
        /// runMoveRep is async void and is not awaited, so it runs up to its first await; the
        /// dialog then hides and re-renders while the request and file building continue. The alert
        /// opens later, once the export finishes.
        /// </summary>
        private async void OnOKClick()
        {
            runMoveRep();
            await DialogObj.HideAsync();
            this.StateHasChanged();


        }


        /// <summary>
        /// A CSV field as written: one holding a comma, a quote or a line break is put in quotes
        /// with each quote doubled, so it stays one column; any other is written as it stands.
        /// </summary>
        private static string CsvField(string value)
        {
            // Example: Smith, J becomes "Smith, J", and 5" pipe becomes "5"" pipe". A null value
            // would throw, and every caller in this class passes a non-null string.
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }

        /// <summary>
        /// Holds the interop object from the most recent SaveAs so that DisposeAsync can release
        /// it; it is null until the first save.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }
        public async Task<bool> SaveAs(string filename, byte[] data)
        {
            // A new interop object is created on each save and replaces the previous one in
            // JSscreen.
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            // The bytes reach JavaScript as a base64 string, so n bytes travel as about 4n/3
            // characters. The bool comes back from saveAsFile.
            return await JSscreen.saveAsFile(
                       filename,
                       Convert.ToBase64String(data));
        }

        /// <summary>
        /// Picker event handler; the StartDateChanged and EndDateChanged bindings also set these
        /// fields, so both paths write the same values.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
        }

        private void OnCancelClick()
        {
            // HideAsync is started without being awaited; No changes nothing else, so the chosen
            // type and dates stay for the next openDialog.
            DialogObj.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Creates the reference only on the first render, so later renders do not replace it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {


            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }


        /// <summary>
        /// Releases only ObjectReference; the field keeps pointing at the released reference
        /// afterwards.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds the render tree by hand: an AlertDialog, a spinner inside a container, then the
        /// SfDialog with a date range picker, three switches and Yes/No buttons, and finally a
        /// style block. The sequence numbers are fixed literals so the renderer can match frames
        /// between renders; keep them constant and unique when editing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            // Connects the alert's close event to diagClosedAlert, which forwards it to the host.
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            // Fills AlertDialogs after rendering; runMoveRep uses it for every outcome.
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");
            builder.OpenElement(4, "div");
            // This container's id matches the target field's selector.
            builder.AddMarkupContent(5, "\n\n    <div id=\"containerTTAccountsExport\"></div>\n    ");
            builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(6);
            builder.AddAttribute(7, "Size", "80");
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(spinnerContent =>
            {
                spinnerContent.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(9);
                spinnerContent.AddAttribute(10, "Template", (RenderFragment)(template =>
                {
                    template.OpenElement(11, "CubeLoader");
                    template.CloseElement();
                }));
                spinnerContent.CloseComponent();
                spinnerContent.AddMarkupContent(12, "\n    ");
            }));
            builder.AddComponentReferenceCapture(13, value => SpinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)value);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\n\n\n");
            builder.CloseElement();
            builder.AddMarkupContent(15, "\n");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "id", "targetAccountsExport");
            builder.AddMarkupContent(18, "\n    ");
            builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(19);
            builder.AddAttribute(20, "Width", "450px");
            // Starts hidden and modal; ShowAsync in openDialog makes it visible.
            builder.AddAttribute(21, "Visible", false);
            builder.AddAttribute(22, "IsModal", true);
            builder.AddAttribute(23, "ShowCloseIcon", true);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(dialogContent =>
            {
                dialogContent.AddMarkupContent(25, "\n        ");
                dialogContent.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(26);
                dialogContent.AddAttribute(27, "Header", (RenderFragment)(header =>
                {
                    header.AddContent(28, " ");
                    header.AddMarkupContent(29, "<div style=\"text-align: left;font-weight:350;\">Export for accounts</div> ");
                }));
                dialogContent.AddAttribute(30, "Content", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(31, "\n                Select dates to generate export.\n\n\n                ");
                    content.OpenComponent<SfDateRangePicker<DateTime?>>(32);
                    content.AddAttribute(33, "Placeholder", "Choose a Range");
                    // The clear button lets the user set both ends to null, and in that case
                    // runMoveRep does nothing.
                    content.AddAttribute(34, "ShowClearButton", true);
                    content.AddAttribute(35, "StrictMode", true);
                    // Two-way binding: picker changes are written back into StartValue and
                    // EndValue, which runMoveRep reads when Yes is pressed; the Expression
                    // attributes tell the picker which members are bound.
                    content.AddAttribute(36, "StartDate", StartValue);
                    content.AddAttribute(37, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => StartValue = value));
                    content.AddAttribute(38, "StartDateExpression", (System.Linq.Expressions.Expression<Func<DateTime?>>)(() => StartValue));
                    content.AddAttribute(39, "EndDate", EndValue);
                    content.AddAttribute(40, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => EndValue = value));
                    content.AddAttribute(41, "EndDateExpression", (System.Linq.Expressions.Expression<Func<DateTime?>>)(() => EndValue));
                    content.AddAttribute(42, "ChildContent", (RenderFragment)(pickerContent =>
                    {
                        pickerContent.AddMarkupContent(43, "\n                    ");
                        pickerContent.OpenComponent<DateRangePickerEvents<DateTime?>>(44);
                        pickerContent.AddAttribute(45, "ValueChange", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, new Action<RangePickerEventArgs<DateTime?>>(onChange)));
                        pickerContent.CloseComponent();
                        pickerContent.AddMarkupContent(46, "\n                ");
                    }));
                    content.CloseComponent();
                    content.AddMarkupContent(47, "\n\n                ");
                    content.AddMarkupContent(48, "<div class=\"mb-2 mt=2\">\n                    Track items as exported to prevent exporting multiple times.\n                </div>\n                ");
                    content.OpenComponent<Syncfusion.Blazor.Buttons.SfSwitch<bool>>(49);
                    content.AddAttribute(50, "OnLabel", "On");
                    content.AddAttribute(51, "OffLabel", "Off");
                    // Each switch is two-way bound to one of MarkAsExported, DontUseExported and
                    // SetERPRef, so the export uses the values shown on screen when Yes is
                    // pressed. All three start off.
                    content.AddAttribute(52, "Checked", MarkAsExported);
                    content.AddAttribute(53, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => MarkAsExported = value));
                    content.AddAttribute(54, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => MarkAsExported));
                    content.AddComponentReferenceCapture(55, value => ItemsExport = (Syncfusion.Blazor.Buttons.SfSwitch<bool>)value);
                    content.CloseComponent();
                    content.AddMarkupContent(56, "\n\n                ");
                    content.AddMarkupContent(57, "<div class=\"mb-2\">\n                    Ignore already exported items from the export.\n                </div>\n                ");
                    content.OpenComponent<Syncfusion.Blazor.Buttons.SfSwitch<bool>>(58);
                    content.AddAttribute(59, "OnLabel", "On");
                    content.AddAttribute(60, "OffLabel", "Off");
                    content.AddAttribute(61, "Checked", DontUseExported);
                    content.AddAttribute(62, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => DontUseExported = value));
                    content.AddAttribute(63, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => DontUseExported));
                    content.AddComponentReferenceCapture(64, value => IgnoreItemsExport = (Syncfusion.Blazor.Buttons.SfSwitch<bool>)value);
                    content.CloseComponent();
                    content.AddMarkupContent(65, "\n\n                ");
                    content.AddMarkupContent(66, "<div class=\"mb-2\">\n                    Generate a unique ERPRef (GUID) for exported items.\n                </div>\n                ");
                    content.OpenComponent<Syncfusion.Blazor.Buttons.SfSwitch<bool>>(67);
                    content.AddAttribute(68, "OnLabel", "On");
                    content.AddAttribute(69, "OffLabel", "Off");
                    content.AddAttribute(70, "Checked", SetERPRef);
                    content.AddAttribute(71, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => SetERPRef = value));
                    content.AddAttribute(72, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => SetERPRef));
                    content.AddComponentReferenceCapture(73, value => GenRefExport = (Syncfusion.Blazor.Buttons.SfSwitch<bool>)value);
                    content.CloseComponent();
                    content.AddMarkupContent(74, "\n\n            ");
                }));
                dialogContent.CloseComponent();
                dialogContent.AddMarkupContent(75, "\n        ");
                dialogContent.OpenComponent<Syncfusion.Blazor.Popups.DialogButtons>(76);
                dialogContent.AddAttribute(77, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.AddMarkupContent(78, "\n            ");
                    buttons.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(79);
                    buttons.AddAttribute(80, "Content", "Yes");
                    buttons.AddAttribute(81, "IsPrimary", true);
                    // Yes runs OnOKClick and No runs OnCancelClick; neither uses the OkBtn or
                    // CancelBtn fields.
                    buttons.AddAttribute(82, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action(OnOKClick)));
                    buttons.CloseComponent();
                    buttons.AddMarkupContent(83, "\n            ");
                    buttons.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(84);
                    buttons.AddAttribute(85, "Content", "No");
                    buttons.AddAttribute(86, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action(OnCancelClick)));
                    buttons.CloseComponent();
                    buttons.AddMarkupContent(87, "\n        ");
                }));
                dialogContent.CloseComponent();
                dialogContent.AddMarkupContent(88, "\n        ");
                dialogContent.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(89);
                // The position is fixed at centre by literal values.
                dialogContent.AddAttribute(90, "X", "center");
                dialogContent.AddAttribute(91, "Y", "center");
                dialogContent.CloseComponent();
                dialogContent.AddMarkupContent(92, "\n    ");
            }));
            builder.AddComponentReferenceCapture(93, value => DialogObj = (Syncfusion.Blazor.Popups.SfDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(94, "\n");
            builder.CloseElement();
            builder.AddMarkupContent(95, "\n\n");
            // Page-wide CSS sent with the component; its html and body rules hide overflow on the
            // whole page while the component is shown.
            builder.AddMarkupContent(96, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassAE {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }


        /// <summary>
        /// Releases the interop object from the last SaveAs, clears selectedContacts and disposes
        /// ObjectReference; each step is skipped when its field is null.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Synchronous counterpart that clears selectedContacts and disposes ObjectReference but
        /// leaves JSscreen as it is.
        /// </summary>
        public async void Dispose()
        {

            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
    }
}
