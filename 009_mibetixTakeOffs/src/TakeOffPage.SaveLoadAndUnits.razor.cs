/*
 * Partial TakeOffPage logic that moves plan measurement data between the JavaScript canvas and the
 * server, and keeps the canvas's measuring units in step with the chosen unit and type. Save paths
 * pick the record kind by checking the nullable IDs orderItemID, invoiceItemID, changeOrderItemID
 * and jobItemID in that order. Each path gets serialized canvas data from the JS wrapper and posts
 * it to the matching endpoint. Closing paths hide dialogs, clear render flags, dispose JS-side
 * objects and report back through the dialogClosed callback. Unit and type changes work out scale
 * factors and unit labels from the company country and push them into the canvas. The JS wrapper
 * is created in OnInitializedAsync, so every interop call depends on that having run.
 */
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Lists;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using ChangeEventArgs = Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, mibetix.TakeOffs.TakeOffPage.MeasureUnit>;
using ChangeEventArgsMeasureT = Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, mibetix.TakeOffs.TakeOffPage.MeasureTypes>;
using ChangeEventArgsnitOfMes = Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, mibetix.shared.ModelsEx.MiniUOM>;
using Task = System.Threading.Tasks.Task;
using mibetix.TakeOffs;
using Microsoft.JSInterop;
using System.Threading.Tasks;


namespace mibetix.TakeOffs
{
    public partial class TakeOffPage
    {
        /// <summary>
        /// Called when the take-off dialog closes or applies. Its arguments are disptotalCount, the
        /// active item ID (null from hardClose), scaleOnly, a flag that is true only for
        /// change-order items, and a flag that is true when saveAndClose applies without closing.
        /// </summary>
        [Parameter]
        public Action<float?, long?, bool?, bool?, bool?> dialogClosed { get; set; }
        [Parameter]
        public Action<bool, long?> dialogClosedForUplodd { get; set; }
        [Parameter]
        public Action<bool> dialogMinim { get; set; }
        public void Toggle()
        {
            SidebarToggle = !SidebarToggle;
        }

        /// <summary>
        /// Flips the drawer between open (200px wide) and collapsed (55px). StateHasChanged is
        /// needed because drawWidth is a plain field, so changing it does not re-render the page by
        /// itself.
        /// </summary>
        void ButtonClicked()
        {
            Opened = !Opened;

            if (Opened)
            {
                drawWidth = "200px";
            }
            else
            {
                drawWidth = "55px";


            }
            StateHasChanged();
        }

        /// <summary>
        /// Built fresh on every read. For CountryID 3 only IDs 1 and 2 exist. Otherwise IDs 0 to 2
        /// exist. An ID such as 1 means a different label in each list, so a stored unit ID only
        /// makes sense together with the country, and unitschanging relies on the same pairs.
        /// </summary>
        public List<MeasureUnit> mesUnitTypes
        {
            get
            {
                var mesUnitTypes = new List<MeasureUnit>();
                if (this != null)
                {
                    if (companyCountry != null && companyCountry.CountryID == 3)
                    {
                        mesUnitTypes.Add(new MeasureUnit() { ID = 1, Text = "f" });
                        mesUnitTypes.Add(new MeasureUnit() { ID = 2, Text = "y" });
                    }
                    else
                    {
                        mesUnitTypes.Add(new MeasureUnit() { ID = 0, Text = "mm" });
                        mesUnitTypes.Add(new MeasureUnit() { ID = 1, Text = "cm" });
                        mesUnitTypes.Add(new MeasureUnit() { ID = 2, Text = "m" });
                    }
                }
                return mesUnitTypes;
            }


        }



        /// <summary>
        /// Fixed list. Type ID 3 is the one for which unitschanging and measureschanging blank the
        /// unit labels.
        /// </summary>
        public List<MeasureTypes> mesTypes
        {
            get
            {
                var mesTypes = new List<MeasureTypes>();
                if (this != null)
                {
                    mesTypes.Add(new MeasureTypes() { ID = 0, Text = "Length" });
                    mesTypes.Add(new MeasureTypes() { ID = 1, Text = "Area" });
                    mesTypes.Add(new MeasureTypes() { ID = 2, Text = "Volume" });
                    mesTypes.Add(new MeasureTypes() { ID = 3, Text = "Quantity" });
                }
                return mesTypes;
            }


        }


        /// <summary>
        /// sOpened is set before the dialog call. Because the method is async void, callers such as
        /// loadDataBack go on without waiting for the dialog to appear.
        /// </summary>
        public async void openToolBox()
        {
            sOpened = true;
            if (toolboxDialog != null)
                await toolboxDialog.ShowAsync();
        }

        /// <summary>
        /// hardClose and saveAndClose call this without waiting, so the dialog may still be hiding
        /// while they carry on.
        /// </summary>
        public async void closeToolBox()
        {
            sOpened = false;
            if (toolboxDialog != null)
                await toolboxDialog.HideAsync();
        }


        /// <summary>
        /// Does nothing when pages is true. It checks the order, then the invoice, then the job,
        /// and opens the matching plans dialog. For invoices, invoiceItemID is used before
        /// changeOrderItemID. The job call passes an empty name and leaves out the count and page
        /// arguments.
        /// </summary>
        public void openPages()
        {
            if (pages != true)
            {
                if (order != null)
                {
                    plansLarger.openDialog(order.Value, false, orderItemID, true, false, false, true, this.itemName, this.totalCount, currentPage);
                }
                else if (invoice != null)
                {
                    if (invoiceItemID != null)
                        plansLargerInvoice.openDialog(invoice.Value, false, invoiceItemID, false, true, false, true, itemName, totalCount, currentPage);
                    else if (changeOrderItemID != null)
                        plansLargerInvoice.openDialog(invoice.Value, false, changeOrderItemID, false, true, false, true, itemName, totalCount, currentPage);
                }
                else if (job != null)
                {
                    plansLargerJob.openDialog(job.Value, false, jobItemID, false, false, true, true, "");
                }

            }
        }
        /// <summary>
        /// Always returns true, whatever the server answers. With resuse set it never posts.
        /// Otherwise the order and job paths use the pagen argument as the page, while the invoice
        /// and change-order paths use currentPage.Value, which throws if currentPage is null.
        /// </summary>
        public async Task<bool> saveAndChange(int pagen, bool resuse = false)
        {
            {

                if (SpinnerObj != null)
                    await SpinnerObj.ShowAsync();
                String data = "";
                // The reopen path only asks the JS side to prepare via saveForReopen. The spinner
                // is hidden before the early return so it does not stay on screen.
                if (resuse == true)
                {
                    if (JS != null)
                        data = await JS.saveForReopen();
                    if (SpinnerObj != null)
                        await SpinnerObj.HideAsync();
                    return true;
                }
                if (JS != null)
                    data = await JS.saveAndClose();
                // Preserve reference handling adds $id and $ref metadata to the JSON. The same
                // options are used to read the bool reply.
                JsonSerializerOptions jsonOptions = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                // Only the first non-null ID in this chain is saved, so when several are set the
                // order item wins.
                if (orderItemID != null)
                {
                    var args = new saveOrderPlanObjectsData() { data = data, docID = DocID, PageN = pagen, quan = totalCount, orderItemID = orderItemID };
                    await httpService.setToken();
                    var response = await _httpClient.PostAsJsonAsync("/saveOrderPlanObjects", args, jsonOptions);
                    var resultObject = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);
                }
                else if (invoiceItemID != null)
                {

                    var args = new saveInvoicePlanObjects() { data = data, docID = DocID, PageN = currentPage.Value, quan = totalCount, invoiceItemID = invoiceItemID };
                    await httpService.setToken();
                    var response = await _httpClient.PostAsJsonAsync("/saveInvoicePlanObjects", args, jsonOptions);
                    var resultObject = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);

                }
                else if (changeOrderItemID != null)
                {

                    // Change-order items reuse the invoice payload type, carrying
                    // changeOrderItemID in its invoiceItemID field, and go to their own endpoint.
                    var args = new saveInvoicePlanObjects() { data = data, docID = DocID, PageN = currentPage.Value, quan = totalCount, invoiceItemID = changeOrderItemID };
                    await httpService.setToken();
                    var response = await _httpClient.PostAsJsonAsync("/saveChangeOrderPlanObjects", args, jsonOptions);
                    var resultObject = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);

                }
                else if (jobItemID != null)
                {
                    var args = new saveJobPlanObjects() { data = data, docID = DocID, PageN = pagen, quan = totalCount, jobItemID = jobItemID };
                    await httpService.setToken();
                    var response = await _httpClient.PostAsJsonAsync("/saveJobPlanObjects", args, jsonOptions);
                    var resultObject = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);
                }

                if (SpinnerObj != null)
                    await SpinnerObj.HideAsync();



                return true;
            }




        }

        /// <summary>
        /// Ends the session without saving. It hides the toolbox and property dialog, clears the
        /// render flags and currentPage, disposes the screen and the eight guide objects and the
        /// canvas, then tells the parent with a null item ID. Always returns true.
        /// </summary>
        public async Task<bool> hardClose()
        {
            closeToolBox();
            if (propDialog != null)
                await propDialog.HideAsync();
            showPanel = false;
            measureto = false;
            orderPlanRender = false;
            jobPlanRender = false;
            invoicePlanRender = false;
            dOpened = false;
            // With currentPage cleared, any later save path that reads currentPage.Value will
            // throw until a page is set again.
            currentPage = null;
            if (JSscreen != null)
                await JSscreen.DisposeAsync();
            if (guideNot1 != null)
                await guideNot1.DisposeAsync();
            if (guideNot2 != null)
                await guideNot2.DisposeAsync();
            if (guideNot3 != null)
                await guideNot3.DisposeAsync();
            if (guideNot4 != null)
                await guideNot4.DisposeAsync();
            if (guideNot5 != null)
                await guideNot5.DisposeAsync();
            if (guideNot6 != null)
                await guideNot6.DisposeAsync();
            if (guideNot7 != null)
                await guideNot7.DisposeAsync();
            if (guideNot8 != null)
                await guideNot8.DisposeAsync();
            // Failures while disposing the canvas are ignored, so the parent callback below still
            // runs.
            try
            {
                if (JS != null)
                    await JS.disposeCanvasPL();
            }
            catch (Exception e)
            { }
            // disptotalCount is passed before totalCount is reset. dialogClosed must have been set
            // by the parent, because it is invoked without a null check.
            dialogClosed(disptotalCount, null, scaleOnly, false, false);

            totalCount = 0;
            dOpened = true; return true;
        }
        /// <summary>
        /// Does nothing while save is true. When close is true it takes the final data via
        /// saveAndClose and tears down the view. When close is false it takes the data via
        /// saveForApply and keeps the dialog open. Unlike saveAndChange, every kind here uses
        /// currentPage.Value as the page.
        /// </summary>
        public async void saveAndClose(bool close = false)
        {
            if (!save)
            {
                if (SpinnerObj != null)
                    await SpinnerObj.ShowAsync();
                String data = "";
                if (close)
                {
                    if (JS != null)
                        data = await JS.saveAndClose();
                }
                else
                {
                    if (JS != null)
                        data = await JS.saveForApply();
                }
                JsonSerializerOptions jsonOptions = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                if (orderItemID != null)
                {
                    var args = new saveOrderPlanObjectsData() { data = data, docID = DocID, PageN = currentPage.Value, quan = totalCount, orderItemID = orderItemID };
                    await httpService.setToken();
                    var response = await _httpClient.PostAsJsonAsync("/saveOrderPlanObjects", args, jsonOptions);
                    var resultObject = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);
                }
                else if (invoiceItemID != null)
                {

                    var args = new saveInvoicePlanObjects() { data = data, docID = DocID, PageN = currentPage.Value, quan = totalCount, invoiceItemID = invoiceItemID };
                    await httpService.setToken();
                    var response = await _httpClient.PostAsJsonAsync("/saveInvoicePlanObjects", args, jsonOptions);
                    var resultObject = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);

                }
                else if (changeOrderItemID != null)
                {

                    var args = new saveInvoicePlanObjects() { data = data, docID = DocID, PageN = currentPage.Value, quan = totalCount, invoiceItemID = changeOrderItemID };
                    await httpService.setToken();
                    var response = await _httpClient.PostAsJsonAsync("/saveChangeOrderPlanObjects", args, jsonOptions);
                    var resultObject = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);

                }
                else if (jobItemID != null)
                {
                    var args = new saveJobPlanObjects() { data = data, docID = DocID, PageN = currentPage.Value, quan = totalCount, jobItemID = jobItemID };
                    await httpService.setToken();
                    var response = await _httpClient.PostAsJsonAsync("/saveJobPlanObjects", args, jsonOptions);
                    var resultObject = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);
                }

                // Teardown order: the toolbox, property dialog and panel are hidden and the page
                // re-rendered before dOpened is cleared and the canvas disposed, and the parent is
                // told last.
                if (close)
                {
                    closeToolBox();
                    if (propDialog != null)
                        await propDialog.HideAsync();
                    showPanel = false;

                    StateHasChanged();
                    dOpened = false;
                    try
                    {
                        if (JS != null)
                            await JS.disposeCanvasPL();
                    }
                    catch (Exception e)
                    {

                    }
                    orderPlanRender = false;
                    jobPlanRender = false;
                    invoicePlanRender = false;
                    // The callback checks jobItemID before changeOrderItemID, unlike the save
                    // chain above. When only one ID is set, the same item is reported either way.
                    if (orderItemID != null)
                        dialogClosed(disptotalCount, orderItemID, scaleOnly, false, false);
                    else if (invoiceItemID != null)
                        dialogClosed(disptotalCount, invoiceItemID, scaleOnly, false, false);
                    else if (jobItemID != null)
                        dialogClosed(disptotalCount, jobItemID, scaleOnly, false, false);
                    else if (changeOrderItemID != null)
                        dialogClosed(disptotalCount, changeOrderItemID, scaleOnly, true, false);
                    // totalCount is cleared only on close. The apply branch keeps the running
                    // count for the still-open dialog.
                    totalCount = 0;
                }
                else
                {
                    // Apply branch: the last flag is true, telling the parent the dialog stayed
                    // open.
                    if (orderItemID != null)
                        dialogClosed(disptotalCount, orderItemID, scaleOnly, false, true);
                    else if (invoiceItemID != null)
                        dialogClosed(disptotalCount, invoiceItemID, scaleOnly, false, true);
                    else if (jobItemID != null)
                        dialogClosed(disptotalCount, jobItemID, scaleOnly, false, true);
                    else if (changeOrderItemID != null)
                        dialogClosed(disptotalCount, changeOrderItemID, scaleOnly, true, true);
                }

                if (SpinnerObj != null)
                    await SpinnerObj.HideAsync();

            }




        }

        /// <summary>
        /// Contains no await, so the returned task is already complete when the caller gets it.
        /// </summary>
        public async Task<bool> openDialog()
        {
            dOpened = true;
            StateHasChanged();
            return true;
        }


        public async Task<bool> splitPDFs()
        {


            return true;
        }


        /// <summary>
        /// Loads measurement objects for one guds value and adds them to the canvas. The source is
        /// chosen from the header IDs order, invoice and job, not the item IDs, and each is sent in
        /// the orderID field. Any exception makes it return false instead of throwing.
        /// </summary>
        public async Task<bool> loadDataBackInsert(long docID, int PageN, string guds)
        {
            try
            {
                string data = "";
                if (order != null)
                {
                    var plandata = new planObjectsMeasurementsData { docID = docID, orderID = order, PageN = PageN, gud = guds };
                    await httpService.setToken();
                    JsonSerializerOptions jsonOptions = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                    data = await (await _httpClient.PostAsJsonAsync("/loadOrderPlansMeasureObject", plandata, jsonOptions)).Content.ReadAsStringAsync();
                }
                else if (invoice != null)
                {
                    var plandata = new planObjectsMeasurementsData { docID = docID, orderID = invoice, PageN = PageN, gud = guds };
                    await httpService.setToken();
                    JsonSerializerOptions jsonOptions = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                    data = await (await _httpClient.PostAsJsonAsync("/loadInvoicePlansMeasureObject", plandata, jsonOptions)).Content.ReadAsStringAsync();
                }
                else if (job != null)
                {
                    var plandata = new planObjectsMeasurementsData { docID = docID, orderID = job, PageN = PageN, gud = guds };
                    await httpService.setToken();
                    JsonSerializerOptions jsonOptions = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                    data = await (await _httpClient.PostAsJsonAsync("/loadJobPlansMeasureObject", plandata, jsonOptions)).Content.ReadAsStringAsync();
                }
                // Waits one second whether or not any data came back.
                await Task.Delay(1000);
                // A null, empty or "empty" reply means there is nothing to draw, so the canvas is
                // left untouched.
                if (data != "" && data != null && data != "empty")
                {
                    await JS.loadDataBackInsert(data);
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// All four item kinds post to the same /loadOrderPlanObjects endpoint. They are told apart
        /// only by the ID in orderItemID and by the isChange flag, which is true just for change
        /// orders. There is no try/catch, so HTTP or interop failures reach the caller, and the
        /// toolbox opens even when nothing was loaded.
        /// </summary>
        public async Task<bool> loadDataBack(long quoteItemID, long docID, int PageN)
        {
            String data = "";
            if (orderItemID != null)
            {
                var plandata = new planObjectsData { docID = docID, orderItemID = orderItemID, PageN = PageN };
                await httpService.setToken();
                JsonSerializerOptions jsonOptions = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                data = await (await _httpClient.PostAsJsonAsync("/loadOrderPlanObjects", plandata, jsonOptions)).Content.ReadAsStringAsync();
            }
            else if (invoiceItemID != null)
            {
                var plandata = new planObjectsData { docID = docID, orderItemID = invoiceItemID, PageN = PageN, isChange = false };
                await httpService.setToken();
                JsonSerializerOptions jsonOptions = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                data = await (await _httpClient.PostAsJsonAsync("/loadOrderPlanObjects", plandata, jsonOptions)).Content.ReadAsStringAsync();
            }
            else if (changeOrderItemID != null)
            {
                var plandata = new planObjectsData { docID = docID, orderItemID = changeOrderItemID, PageN = PageN, isChange = true };
                await httpService.setToken();
                JsonSerializerOptions jsonOptions = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                data = await (await _httpClient.PostAsJsonAsync("/loadOrderPlanObjects", plandata, jsonOptions)).Content.ReadAsStringAsync();
            }
            else if (jobItemID != null)
            {
                var plandata = new planObjectsData { docID = docID, orderItemID = jobItemID, PageN = PageN, isChange = false };
                await httpService.setToken();
                JsonSerializerOptions jsonOptions = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                data = await (await _httpClient.PostAsJsonAsync("/loadOrderPlanObjects", plandata, jsonOptions)).Content.ReadAsStringAsync();
            }
            await Task.Delay(1000);
            if (data != "" && data != null && data != "empty")
            {
                await JS.loadDataBack(data);
            }
            openToolBox();
            return true;
        }
        /// <summary>
        /// Starts showing the dialog without awaiting it. propDialog must already be set, because
        /// it is not null-checked.
        /// </summary>
        public void openProperties()
        {


            propDialog.ShowAsync();


        }
        /// <summary>
        /// Wrapper around the page's JS module, assigned in OnInitializedAsync. Calls made before
        /// that would find it null.
        /// </summary>
        public TakeOffsJsInterop JS { get; set; }
        protected override async Task OnInitializedAsync()
        {
            JS = new TakeOffsJsInterop(JsRuntime);
        }

        /// <summary>
        /// Works out scale, ruler scale and label from the unit ID and the company country. In
        /// every branch scale is the square of rulerScale. For example, outside country 3 val 1
        /// gives scale 100, ruler 10 and "cm", which are sent as "100", "10", "cm". An ID with no
        /// branch, such as 0 or null for country 3, leaves both scales at 0 and keeps the previous
        /// label. Type 3 blanks the label after the unit is chosen. Interop errors are swallowed
        /// and true is always returned.
        /// </summary>
        public async Task<bool> unitschanging(int? val)
        {
            float scale = 0;
            float rulerScale = 0;
            if (companyCountry != null && companyCountry.CountryID == 3)
            {
                if (val == 1)
                {
                    scale = 1000 * 1000;
                    rulerScale = 1000;
                    unitsText = "f";
                }
                if (val == 2)
                {
                    scale = 3000 * 3000;
                    rulerScale = 3000;
                    unitsText = "y";
                }
                if (measureType == 3)
                {
                    unitsText = "";
                }
            }
            else
            {
                if (val == 0)
                {
                    scale = 1;
                    rulerScale = 1;
                    unitsText = "mm";
                }
                if (val == 1)
                {
                    scale = 100;
                    rulerScale = 10;
                    unitsText = "cm";
                }
                if (val == 2)
                {
                    scale = 1000 * 1000;
                    rulerScale = 1000;
                    unitsText = "m";
                }
                if (measureType == 3)
                {
                    unitsText = "";
                }

            }
            try
            {

                await JS.setMeasureUnit(scale.ToString(), rulerScale.ToString(), unitsText);
            }
            catch (Exception e)
            {

            }
            return true;
        }
        /// <summary>
        /// Forwards the dropdown's selected unit ID. Being async void, the dropdown cannot await
        /// the canvas update.
        /// </summary>
        public async void unitChange(ChangeEventArgs args)
        {
            await unitschanging(args.Value);
        }

        /// <summary>
        /// The labels come from countMeasureUnit, not from val, and val is sent to JS as the
        /// measure type. For example, outside country 3 with countMeasureUnit 1 the standard label
        /// is "m" and the display label "cm". For country 3 both labels match the unit. A null
        /// countMeasureUnit keeps the previous labels, and type 3 blanks both.
        /// </summary>
        public async Task<bool> measureschanging(int? val)
        {
            if (companyCountry != null && companyCountry.CountryID == 3)
            {
                if (countMeasureUnit == 1)
                {
                    unitsTextStandard = "f";
                    unitsText = "f";
                }
                if (countMeasureUnit == 2)
                {
                    unitsTextStandard = "y";
                    unitsText = "y";
                }
                if (measureType == 3)
                {
                    unitsTextStandard = "";
                    unitsText = "";
                }
            }
            else
            {
                if (countMeasureUnit == 0)
                {
                    unitsTextStandard = "m";
                    unitsText = "mm";
                }
                if (countMeasureUnit == 1)
                {
                    unitsTextStandard = "m";
                    unitsText = "cm";
                }
                if (countMeasureUnit == 2)
                {
                    unitsTextStandard = "m";
                    unitsText = "m";
                }
                if (measureType == 3)
                {
                    unitsTextStandard = "";
                    unitsText = "";
                }
            }
            try
            {

                await JS.setMeasureType(unitsText, val);
            }
            catch (Exception e)
            {

            }
            return true;
        }
        /// <summary>
        /// Changing the measure type only clears the unit selection, so a unit must be picked
        /// again. Nothing is sent to the canvas here.
        /// </summary>
        public async void measurechange(ChangeEventArgsMeasureT args)
        {
            countMeasureUnit = null;
        }

        public async void changeunit(ChangeEventArgsnitOfMes args)
        {

        }

        /// <summary>
        /// When the unit-of-measure dropdown exists, it fetches the chosen UnitOfMeasure and copies
        /// its type and unit into fields. A failed fetch only hides the spinner, so the earlier
        /// values stay. The values are then applied with unitschanging before measureschanging.
        /// measureschanging reads countMeasureUnit, which is assigned just before, and it sets
        /// unitsText last.
        /// </summary>
        public async void setMeasures()
        {
            if (unitofMeasureDD != null)
            {
                if (SpinnerObj != null)
                    await SpinnerObj.ShowAsync();
                try
                {
                    await httpService.setToken();
                    // A default token is never cancelled, so the request runs until it completes
                    // or fails.
                    CancellationToken cancellationToken;
                    cancellationToken = new System.Threading.CancellationToken();
                    JsonSerializerOptions jsonOptions = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                    UnitOfMeasure uom = await _httpClient.GetFromJsonAsync<UnitOfMeasure>("/GetUnitsofMeasureByID?Mid=" + unitofMeasureDD.Value.ToString(), jsonOptions, cancellationToken);
                    var uName = uom.Name;
                    unitofMeasureType = uom.measureType;
                    unitofMeasureUnit = uom.measureUnit;
                    if (SpinnerObj != null)
                        await SpinnerObj.HideAsync();
                }
                catch (Exception e)
                {

                    if (SpinnerObj != null)
                        await SpinnerObj.HideAsync();
                }

            }
            // These run even when the fetch was skipped or failed, so the previous type and unit
            // are simply applied again.
            measureType = unitofMeasureType;
            countMeasureUnit = unitofMeasureUnit;
            await unitschanging(unitofMeasureUnit);
            await measureschanging(unitofMeasureType);
            StateHasChanged();
        }
    }
}
