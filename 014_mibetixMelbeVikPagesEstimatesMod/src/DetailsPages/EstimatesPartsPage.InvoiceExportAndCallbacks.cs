/*
 * Turns the estimate on this page into an invoice, exports its lines to an Excel file, and handles
 * the page's dialog, drag-and-drop and dropdown callbacks. Most handlers work on the shared
 * _ordercats list, where each category holds its lines in QuoteItemsGridData, and many of them
 * finish by saving a category through savePartsOrig or by calling StateHasChanged. The invoice
 * path saves the parts, reworks each invoice stage's amount and percentage against the selling
 * total, reads the parts and labour costs from the server, and posts the invoice. If the server
 * returns an ID, it then opens the invoice dialog. The export builds a worksheet row by row and
 * passes the bytes to SaveAs, which hands them to JavaScript as base64. calcVariance only visits
 * categories whose cathasJobs flag is set, and catJobs is what sets that flag.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.XlsIO;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.TakeOffs;
using mibetix.UIComponents;
using mibetix.MelbeVik.Pages.Admin;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;

public partial class EstimatesPartsPage : ComponentBase
{
    /// <summary>
    /// Holds the items from the most recent drop and is replaced on each call to onDropped.
    /// </summary>
    public List<QuickEstimateItemSelection> inhData { get; set; }

    /// <summary>
    /// Runs only when args is true. oneLItem is passed through unchanged into the posted invoice
    /// request.
    /// </summary>
    public async void diagConfClosedAlert(bool args,bool oneLItem)
    {
        if (args)
        {
            // The parts are saved before any server figures are read, and the spinner is shown
            // only after that save finishes.
            await savePartsOrig(false, null, true);
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }
            // setToken is called before every request in this method, and again before each later
            // request.
            await httpService.setToken();
            List<InvoiceEstimateStages> stages = new List<InvoiceEstimateStages>(await _httpClient.GetFromJsonAsync<List<InvoiceEstimateStages>>(
                "/GetInvoiceEstimateStagesForOrder?orderID=" + PageData.OrderID.ToString(), new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128

                }));
            // Gross is the selling total from calctotals, and every stage amount and percentage
            // below is measured against it.
            var fullTotals = await _calcTotals.calctotals(PageData, _ordercats, false);
            var gross = Convert.ToDecimal(fullTotals.SellingTotalf); 
            decimal precS = 0;
            decimal couS = 0;
            foreach (InvoiceEstimateStages est in stages.ToList())
            {
                // A stage with a percentage has its amount recomputed and rounded to 2 places. For
                // example, 30 on a gross of 1000 gives 300.00.
                if (est.Percentage != null)
                {
                    est.Amount = (decimal) (est.Percentage * gross/100);
                    est.Amount = Math.Round((decimal)est.Amount, 2);
                }
                // Any stage that has an amount, including one just set above, gets its percentage
                // rebuilt as a truncated whole number. For example, 333.33 of 1000 gives 33. A
                // zero or negative gross gives 0.
                if (est.Amount != null)
                {
                    if (gross > 0)
                    {
                        est.Percentage = (int)((100 * est.Amount) / gross);
                    }
                    else est.Percentage = 0;
                }
                // precS and couS add up the stage percentages and amounts, skipping nulls.
                if (est.Percentage != null){precS += (decimal)est.Percentage;}
                if (est.Amount != null){couS += (decimal)est.Amount;}
            }

            // These are what is left over after the stages. For example, stages of 30 and 25 on a
            // gross of 1000 give pRem 45 and Rem 450.
            int pRem = Convert.ToInt32(Math.Round(100 - precS,2));
            decimal Rem = Convert.ToDecimal(Math.Round(gross - couS,2));
            
            await httpService.setToken();
            
            
            // Both cost figures come back as float and are converted to decimal before they are
            // added together.
            float Retttot = await _httpClient.GetFromJsonAsync<float>(
                "/calculateEstimatePartsCost?orderid=" + PageData.OrderID.ToString(), new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128

                });
            
            decimal totjpartscost = Convert.ToDecimal(Retttot);
            
            await httpService.setToken();
            
            float Retttot2 = await _httpClient.GetFromJsonAsync<float>(
                "/calculateEstimatePartsLaborCost?orderid=" + PageData.OrderID.ToString(), new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128

                });
            
            // The invoice cost is labour cost plus parts cost.
            var totCost = Convert.ToDecimal(Retttot2) + totjpartscost; ;
            orderInvoiceToPost invpost = new orderInvoiceToPost
            {
                oneLItem = oneLItem,
                cost = totCost,
                gross = gross,
                invoiceReadyToPost = true,
                orderID = PageData.OrderID
            };
            await httpService.setToken();
            var postOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128

            };
            // The same options object is used both to serialize the request and to read the
            // response.
            var postresponse = await _httpClient.PostAsJsonAsync("/ProcessOrderToInvoices",invpost, postOptions);
            
            // A response that is not a success status is mapped to -1, which the branch below
            // treats as failure.
            var invoiceID = postresponse.IsSuccessStatusCode ? await postresponse.Content.ReadFromJsonAsync<long>(postOptions) : -1;

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }

            // On success, the layouts for panel 18 are loaded, the stored expand state is cleared,
            // and the new invoice and subscription figures are fetched before the dialog opens.
            if (invoiceID != -1)
            {
                await httpService.setToken();
                currentInvoiceCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>(
                    "/GetLayouts?panelID=18", new JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128

                    });
                
                // Writes null under the "currentInvoiceExpanded" key so the invoice opens without
                // any saved expand state.
                await localStorage.SetItemAsync<trackExp>("currentInvoiceExpanded", null);
                await httpService.setToken();
                var selectedConts = await _httpClient.GetFromJsonAsync<Sales_Invoices>(
                    "/GetSpecificInvoice?invoiceID=" + invoiceID, new JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128

                    });
                // The flag is set before the re-render below, so the invoice details part is shown
                // by the time openDialog is called.
                invoicedetailsvisible = true;
                await httpService.setToken();
                var isSub = await _httpClient.GetFromJsonAsync<bool>(
                    "/GetisSub", new JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                await httpService.setToken();
                var subStatus = await _httpClient.GetFromJsonAsync<int>(
                    "/GetSubStatus", new JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                await InvokeAsync(StateHasChanged);
                // Desktop platforms wait one second after the re-render before opening the dialog.
                // Android and iOS open it at once.
                if (!OperatingSystem.IsAndroid() && (!OperatingSystem.IsIOS()))
                {
                    await Task.Delay(1000);
                }

                // The sub status and isSub values fetched above are passed to the dialog along
                // with the invoice's ID and reference.
                await InvoicesDetailsDialog.openDialog(selectedConts.InvoiceID,
                    selectedConts.UserDefinedReference, false, subStatus, isSub, 0);
            }
            else
            {
                AlertDialogs.openDialog("Error", "Failed to create Invoice.");
            }

            StateHasChanged();
        }
    } 

    /// <summary>
    /// Builds an xlsx file from the estimate lines and always returns true.
    /// </summary>
    private async Task<bool> runExport()
    {
        List<QuickEstimateItemSelection> selecteditems = new List<QuickEstimateItemSelection>();
        foreach (Orders_Items_Cats ordcat in _ordercats)
        {
            // Only the lines whose isSelected is true are exported.
            foreach (QuickEstimateItemSelection item in ordcat.QuoteItemsGridData.Where(x => x.isSelected == true))
            {
                selecteditems.Add(item);
            }
        }

        // When no line is selected, every line in every category is exported instead.
        if (selecteditems.Count() == 0)
        {
            foreach (Orders_Items_Cats ordcat in _ordercats)
            {
                foreach (QuickEstimateItemSelection item in ordcat.QuoteItemsGridData)
                {
                    selecteditems.Add(item);
                }
            }
        }
        if (selecteditems != null)
        {
            using ExcelEngine excelEngine = new ExcelEngine();
            var application = excelEngine.Excel;
            application.DefaultVersion = ExcelVersion.Excel2016;
            
            // Day, month, year, hour, minute and second are joined without zero padding. For
            // example, a time of 9:05:07 adds "957" to the end of the name.
            string filename = "Estimate " + PageData.OrderID.ToString() + "-" + DateTime.Now.Day.ToString() + "-" +
                              DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() + "-" +
                              DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
            IWorkbook workbook = application.Workbooks.Create(1);
            IWorksheet worksheet = workbook.Worksheets[0];
            // The header sits in row 1. Column 2 gets no header and no value in any row.
            worksheet.Range[1,1].Text = "Order";
            worksheet.Range[1, 3].Text = "Code"; 
            worksheet.Range[1, 4].Text = "Description"; 
            worksheet.Range[1, 5].Text= "Type";
            worksheet.Range[1, 6].Text= "PC";
            worksheet.Range[1, 7].Text= "Units"; 
            worksheet.Range[1, 8].Text= "Quantity";
            worksheet.Range[1, 9].Text= "UnitCost";
            worksheet.Range[1, 10].Text= "UnitPrice"; 
            worksheet.Range[1, 11].Text= "Total";
            worksheet.Range[1, 12].Text= "Supplier Name";
            worksheet.Range[1, 13].Text= "Supplier Phone";
            worksheet.Range[1, 14].Text= "Supplier Email";
            worksheet.Range[1, 15].Text= "Supplier SKU";
            
            // Data rows start at row 2, directly under the header.
            var rowC = 2;
            foreach (var listOfORdersItem in selecteditems)
            {
                // The Order column takes the line's indexPosition.
                var Order = listOfORdersItem.indexPosition.ToString();
                if (listOfORdersItem.OrderCatID != null)
                {
                    var ParentCat = listOfORdersItem.OrderCatID.ToString();
                }
                var Code = listOfORdersItem == null ? "" : listOfORdersItem.stockCode;
                var Description = "";
                // The line's own Description is used when it has one, and the stock name
                // otherwise.
                if (listOfORdersItem.Description != null)
                {
                    Description = listOfORdersItem.Description;
                }
                else
                {
                    Description = listOfORdersItem == null ? "" : listOfORdersItem.stockName;
                }

                var Type = listOfORdersItem == null ? "" : listOfORdersItem.stockTypeT;
                var PC = listOfORdersItem.ProvisionalSum.ToString();
                var Units = listOfORdersItem.UnitofMeasureString == null ? "" : listOfORdersItem.UnitofMeasureString;
                var Quantity = listOfORdersItem.Quantity.ToString();
                string UnitCost = "0";
                // Cost and Price are written as currency text in the current culture. A null Cost
                // or Price leaves the text "0".
                if (listOfORdersItem.Cost != null)
                {
                    UnitCost = listOfORdersItem.Cost.Value.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                }
                string UnitPrice = "0";
                if (listOfORdersItem.Price != null)
                {
                    UnitPrice = ((decimal) listOfORdersItem.Price).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                }
                string Total = "0";
                if (listOfORdersItem.Price != null)
                {
                    // Total is Price times Quantity. For example, a price of 12.50 and a quantity
                    // of 4 give 50.00 as currency text.
                    Total = (((decimal) listOfORdersItem.Price)*(listOfORdersItem.Quantity)).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                }
                
                var cstName = "";
                var cstPhone = "";
                var cstEmail = "";
                var SupplierSKU = "";
                // Each line with a SupplierID makes its own request for the supplier's name, phone
                // and billing email. A null reply leaves these fields empty.
                if (listOfORdersItem.SupplierID != null)
                {
                    await httpService.setToken();
                    var recc = await _httpClient.GetFromJsonAsync<Customers>(
                        "/GetCustomerByNamesFull?id=" + listOfORdersItem.SupplierID.ToString(), new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128

                        });

                    cstName = recc != null ? recc.CustomerNameFull : "";
                    cstPhone = recc != null ? recc.Phone : "";
                    cstEmail = recc != null ? recc.BillingEmail : "";
                }
                // A serial number that is empty or equal to "0000000" leaves the SKU column blank.
                if (!string.IsNullOrEmpty(listOfORdersItem.SerialNumber) && listOfORdersItem.SerialNumber != "0000000")
                {
                    SupplierSKU = listOfORdersItem.SerialNumber;
                    // A value such as "~Name|SKU1" is split on "|". The part before it, with the
                    // tilde trimmed, replaces the supplier name, and the part after it becomes the
                    // SKU. Because the second part is read by index, such a value needs a "|".
                    if(SupplierSKU.StartsWith("~")){
                        cstName = SupplierSKU.Split("|")[0].Trim('~');
                        SupplierSKU = SupplierSKU.Split("|")[1];  
                    }
                }
                
                // Every cell is written through Text, so numbers and currency values are stored as
                // text.
                worksheet.Range[rowC,1].Text = Order;
                worksheet.Range[rowC,3].Text = Code; 
                worksheet.Range[rowC,4].Text = Description; 
                worksheet.Range[rowC,5].Text = Type;
                worksheet.Range[rowC,6].Text = PC;
                worksheet.Range[rowC,7].Text = Units; 
                worksheet.Range[rowC,8].Text = Quantity;
                worksheet.Range[rowC,9].Text = UnitCost;
                worksheet.Range[rowC,10].Text = UnitPrice; 
                worksheet.Range[rowC,11].Text = Total;
                worksheet.Range[rowC,12].Text = cstName;
                worksheet.Range[rowC,13].Text = cstPhone;
                worksheet.Range[rowC,14].Text = cstEmail;
                worksheet.Range[rowC,15].Text = SupplierSKU;

                rowC += 1;


            }
            using MemoryStream stream = new MemoryStream();
            //Save as XLSX format
            workbook.SaveAs(stream);
            // The .xlsx extension is added here, and the whole stream is copied to an array for
            // the download.
            await this.SaveAs(filename+".xlsx", stream.ToArray());
        }
    return true;
    }
/// <summary>
/// Creates a new interop object on every call, stores it in JSscreen, and returns the result of the
/// JavaScript save.
/// </summary>
public async Task<bool> SaveAs(string filename, byte[] data)
{
    JSscreen = new ScreenSizeJSInterop(JsRuntime);
    return await JSscreen.saveAsFile(filename, Convert.ToBase64String(data));
}

    public async void dbound()
    { }

    /// <summary>
    /// Turns off dragging, then finds the category holding the first dropped item and replaces its
    /// lines with the grid's current data.
    /// </summary>
    protected async void onDropped(Syncfusion.Blazor.DropDowns.DragEventArgs<QuickEstimateItemSelection> args)
    {
        AllowDrag = false;
        inhData = new List<QuickEstimateItemSelection>();
        foreach (var item in args.Items)
        {
            inhData.Add(item);    
        }
        if (inhData != null)
        {
        Orders_Items_Cats cats = null;
            foreach (var ordercas in _ordercats)
            {
                // Categories are matched by the OrderItemID of the first dropped item only. The
                // loop stops at the first category that matches.
                if (ordercas.QuoteItemsGridData.Count(x => x.OrderItemID == inhData.FirstOrDefault().OrderItemID) > 0)
                {
                    ordercas.QuoteItemsGridData.Clear();
                    // A new collection is built from args.Source.CurrentData, so the category
                    // takes on the grid's current order.
                    ordercas.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(args.Source.CurrentData);
                    cats = ordercas;
                    break;
                }
            }
            // Every line in any category that holds the dropped item is marked edited before the
            // save.
            foreach (var ordercas in _ordercats)
            {
                if (ordercas.QuoteItemsGridData.Count(x => x.OrderItemID == inhData.FirstOrDefault().OrderItemID) > 0)
                {
                    foreach (var quot in ordercas.QuoteItemsGridData)
                    {
                        quot.isEdited = true;
                    }
                }
            }
            if (cats != null)
            {
                // Only the matched category is saved, and only when a match was found.
                await savePartsOrig(false, cats, true);
            }
        }
    }
    

    
    private async void vBluredd()
    {
        
    }

    /// <summary>
    /// Filters the state list to the chosen CountryId, clears the chosen state, and keeps the popup
    /// open.
    /// </summary>
    public void ChangeCountry(ChangeEventArgs<string, Countries> args)
    {
        StateQuery = new Syncfusion.Blazor.Data.Query().Where(new Syncfusion.Blazor.Data.WhereFilter { Field = "CountryId", Operator = "equal", value = args.Value, IgnoreCase = false, IgnoreAccent = false });
        StateValue = null;
        PreventClose = true;
    }
    /// <summary>
    /// Choosing a state lets the popup close again.
    /// </summary>
    public void ChangeState(ChangeEventArgs<long?, MiniStock> args)
    {
        PreventClose = false;
    }
    /// <summary>
    /// Cancels the close whenever PreventClose is set. ChangeCountry, OnOpen and onValueChange set
    /// it, and ChangeState clears it.
    /// </summary>
    public void OnClose(PopupEventArgs args)
    {
        args.Cancel = PreventClose;
    }
    public void OnOpen()
    {
        PreventClose = true;
    }
    private async void onValueChange(ChangeEventArgs<int?, StockCategory> args)
    {
        PreventClose = true;
    }

    private String textVal { get; set; }

    public void setMessageStore(EditContext args, string fieldN)
    {
        
    }

    /// <summary>
    /// Clears every category's lines, the measures and the tax codes, then tells the owner that the
    /// dialog has closed.
    /// </summary>
    public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
    {
        foreach (var ordercas in _ordercats)
        {
            ordercas.QuoteItemsGridData.Clear();
        }
       _Measures.Clear();
        _taxCodes.Clear();
        dialogClosed.Invoke(true);
    }

    private async void onRowUsersChange(int args)
    {
        
    }

    /// <summary>
    /// Marks a category as having jobs when any of its lines has a QuoteItemID. calcVariance reads
    /// this flag.
    /// </summary>
    public async Task<bool> catJobs()
    {
        foreach (Orders_Items_Cats cats in _ordercats)
        {
            cats.cathasJobs = cats.QuoteItemsGridData.Any(x => x.QuoteItemID != null);
        }
        return true;
    }

    /// <summary>
    /// Rebuilds each flagged category's variance total from the quote items on the server, making
    /// one request for each line that has a QuoteItemID.
    /// </summary>
    public async Task<bool> calcVariance()
    {
        foreach (Orders_Items_Cats cats in _ordercats)
        {
            if (cats.cathasJobs)
            {
                cats.catVarTotal = null;
                foreach (var item in cats.QuoteItemsGridData)
                {
                    if (item.QuoteItemID != null)
                    {
                        await httpService.setToken();
                        var quoteitm = await _httpClient.GetFromJsonAsync<Quotes_Items>(
                            "/getQuoteItemByID?quoteitemID=" + item.QuoteItemID.Value, new JsonSerializerOptions()
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128

                            });

                        if (quoteitm != null)
                        {
                            // Variance is the quote item's selling total minus Quantity times
                            // Price. For example, 500 minus 4 times 100 gives 100.
                            item.Variance = quoteitm.SellingTotal - (item.Quantity * item.Price);

                            // catVarTotal is reset to null for each run; the first variance of the
                            // category starts it from zero, and later variances are added to it.
                            if (cats.catVarTotal == null)
                            {
                                cats.catVarTotal = 0;
                                cats.catVarTotal += item.Variance.Value;
                            }
                            else
                            {
                                cats.catVarTotal += item.Variance.Value;
                            }
                        }
                        else
                        {
                            // When the quote item is not found, the line's variance is set to 0
                            // and is not added to the category total. A category with no found
                            // quote items keeps catVarTotal as null.
                            item.Variance = 0;
                        }
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Recomputes variance using the cathasJobs flags as they stand, without calling catJobs again.
    /// </summary>
    public async void jobsDetailsDialogClosed(long args)
    {
        await calcVariance();
        StateHasChanged();
    }

    public async void unitsDialogClosed(bool args)
    {
        await setUnits();
    }

    /// <summary>
    /// Hides the second spinner once a dialog has finished opening.
    /// </summary>
    public async void DialogFinishedOpen(bool args)
    {
        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.HideAsync();
        }
    }
    /// <summary>
    /// Shows both spinners, recomputes, clears every selection, reloads the categories, then hides
    /// both spinners.
    /// </summary>
    public async void qrDialogClosed(JobRequests args,
        ObservableCollection<QuickEstimateItemSelection> qui)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.ShowAsync();
        }
        // On desktop, qrcalc finishes before the selections are cleared. On Android and iOS it is
        // started without waiting, so the steps below run while it is still in progress.
        if (!OperatingSystem.IsAndroid() && (!OperatingSystem.IsIOS()))
        {
            await qrcalc();
        }
        else
        {
            qrcalc();
        }
        foreach (Orders_Items_Cats cat in _ordercats)
        {
            foreach (QuickEstimateItemSelection sel in cat.QuoteItemsGridData.Where(x => x.isSelected == true)) 
            {
                sel.isSelected = false;
            }
        }

        await setOrderCategories();
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }

        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.HideAsync();
        }
        StateHasChanged();
    }

    public async void estimatePartsDetailsPageDialogCreatedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// The request buttons are enabled when at least one line in any category is selected.
    /// </summary>
    public async void processRequestbuttons(bool args)
    {
        reqButEn = _ordercats.Any(x => x.QuoteItemsGridData.Any(y => y.isSelected == true));
        StateHasChanged();
    }

    public async void estimateBundlePartsDetailsPageDialogCreatedAlert(bool args)
    {
        StateHasChanged();
    }

    public async void jobPartsInstallDetailsPageDialogCreatedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// A returned line is marked edited and the first category holding a line with the same
    /// OrderCatID is saved. In both branches the parts dialog stops rendering.
    /// </summary>
    public async void estimatePartsDetailsPageDialogClosedAlert(QuickEstimateItemSelection args)
    {
        if (args != null)
        {
            args.isEdited = true;
            var orderCat = _ordercats.FirstOrDefault(x => x.QuoteItemsGridData.Any(y => y.OrderCatID == args.OrderCatID));
            
            await savePartsOrig(false, orderCat, true);
            
            canRenderParts = false;
            StateHasChanged();
        }
        else
        {
            canRenderParts = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Stops rendering the quote request dialog and re-renders the page.
    /// </summary>
    public async void estimateQuoteRequestClosedAlert(bool args)
    {
        canRenderQuoteReq = false;
        StateHasChanged();
        StateHasChanged();
    }

    /// <summary>
    /// Recomputes the full totals after the bundle dialog closes and copies each figure into the
    /// page's display fields.
    /// </summary>
    public async void estimateBundlePartsDetailsPageDialogClosedAlert(bool args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        canRenderBundle = false;
        var fullTotals = await _calcTotals.calctotals(PageData, _ordercats, false);
        fixedTypeText = fullTotals.fixedTypeText;
        SellingTotal = fullTotals.SellingTotal;
        Profit = fullTotals.Profit;
        CostTotal = fullTotals.CostTotal;
        TaxTotal = fullTotals.TaxTotal;
        VarianceTotal = fullTotals.VarianceTotal;
        StateHasChanged();
    }

    public async void takeOffsPageDialogClosedAlert(long? args)
    {
        StateHasChanged();
    }

    public async void BinVChangeTo(long args)
    { 
        StateHasChanged();
    }

    /// <summary>
    /// Reloads the stock list for the value that was chosen.
    /// </summary>
    private async void custvalchange(int? args)
    {
        await loadStocksList(args);
    }
    private async void custunitvalchange(int? args)
    {
    }

}
