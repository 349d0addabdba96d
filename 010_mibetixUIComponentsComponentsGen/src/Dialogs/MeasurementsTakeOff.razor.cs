/*
 * Runs a dialog that lists the measurement take-offs for one page of a plan document, and saves,
 * deletes and returns them for an order, an invoice or a job. openDialog stores the document,
 * page, drawing JSON, measured total and owner ids. It then shows the dialog and loads the
 * existing measurements into costitems from the endpoint picked by whichever id is set. Adding,
 * saving and deleting go through saveItem and deleteItem, which post the current JSONdata and
 * totalCount with the item's unit, description and gud, and keep the gud the server sends back.
 * The update methods let the host change the unit, JSON or total while the dialog is open, and
 * results go back to the host through the dialogClosed and requestCounts callbacks. On first
 * render the component loads the company's guide popups before setting CanRender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using MatBlazor;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Routing;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.InPlaceEditor;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using static System.Net.Mime.MediaTypeNames;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Collections.ObjectModel;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/MeasurementsTakeOff")]
    public partial class MeasurementsTakeOff : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Clears the three lists and disposes the five guide notifications and the JS object
        /// reference; unlike DisposeAsync it does not touch JSscreen.
        /// </summary>
        public void Dispose()
        {
            if (_ordercats != null)
            {
                _ordercats.Clear();
            }
            if (costitems != null)
            {
                costitems.Clear();
            }

            if (_Measures != null)
            {
                _Measures.Clear();
            }



            if (guideNot1 != null) { guideNot1.Dispose(); }
            if (guideNot2 != null) { guideNot2.Dispose(); }
            if (guideNot3 != null) { guideNot3.Dispose(); }
            if (guideNot4 != null) { guideNot4.Dispose(); }
            if (guideNot5 != null) { guideNot5.Dispose(); }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Created once in OnAfterRenderAsync on the first render, so it stays null until then,
        /// which the null checks in both dispose methods allow for.
        /// </summary>
        DotNetObjectReference<MeasurementsTakeOff> ObjectReference;

        public aiTypeDataRet buildtype;
        private SfAccordion assetslinkedExpander;
        public bool addMeasurements;
        private SfDialog DialogObjLoad;
        private GuideNotificationBasicTakeOffsMeasurements guideNot1;
        private GuideNotificationBasicTakeOffsMeasurements guideNot2;
        private GuideNotificationBasicTakeOffsMeasurements guideNot3;
        private GuideNotificationBasicTakeOffsMeasurements guideNot4;
        private GuideNotificationBasicTakeOffsMeasurements guideNot5;
        public bool requiresTakeoffs;
        private SfDropDownList<int?, MiniUOM> invUnits;

        /// <summary>
        /// Awaits each guide notification's async disposal in turn, then disposes the interop
        /// helper kept from the latest scrollOpen call, then repeats the list clearing and
        /// reference disposal that Dispose does.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (guideNot1 != null) { await guideNot1.DisposeAsync(); }
            if (guideNot2 != null) { await guideNot2.DisposeAsync(); }
            if (guideNot3 != null) { await guideNot3.DisposeAsync(); }
            if (guideNot4 != null) { await guideNot4.DisposeAsync(); }
            if (guideNot5 != null) { await guideNot5.DisposeAsync(); }

            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }

            if (_ordercats != null)
            {
                _ordercats.Clear();
            }
            if (costitems != null)
            {
                costitems.Clear();
            }

            if (_Measures != null)
            {
                _Measures.Clear();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        [Parameter] public double zindex { get; set; } = 100000;
        public string newTradeName = "";
        public List<String> toolBarForSpare = new List<string>();

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";

        public bool Checked { get; set; } = true;

        public string titleHeader = "Alert";
        public string contentText = "";

        [Inject] public IJSRuntime JsRuntime { get; set; }





        [Parameter] public List<MiniUOM> _Measures { get; set; } = new List<MiniUOM>();

        [Inject] private GuideMethodsTakeOffsMeasurements gm { get; set; }
        [Inject] private IServiceProvider ServiceProvider { get; set; }
        /// <summary>
        /// Stays false until the first-render setup in OnAfterRenderAsync has finished without
        /// throwing.
        /// </summary>
        public bool CanRender { get; set; } = false;
        /// <summary>
        /// Receives sizeParams, requiresTakeoffs and either the chosen measurement from selectItem
        /// or null from every close path.
        /// </summary>
        [Parameter] public Action<string, bool, TakeOffMeasurements> dialogClosed { get; set; }
        /// <summary>
        /// Invoked with true by addNew and addNewPlan on platforms other than Android and iOS,
        /// which leaves creating the measurement to the host instead of this component.
        /// </summary>
        [Parameter] public Action<bool> requestCounts { get; set; }
        [Parameter] public Action<bool> hasopened { get; set; }



        public List<Orders_Items_Cats> _ordercats { get; set; } = new List<Orders_Items_Cats>();
        private int ddParentID { get; set; }

        /// <summary>
        /// Measurements shown in the dialog; openDialog replaces the list when an id is set, and
        /// the add and delete methods change it in place.
        /// </summary>
        public List<TakeOffMeasurements> costitems { get; set; } = new List<TakeOffMeasurements>();

        Dictionary<long, SfInPlaceEditor<decimal?>> costin = new Dictionary<long, SfInPlaceEditor<decimal?>>();
        Dictionary<long, SfInPlaceEditor<decimal?>> markin = new Dictionary<long, SfInPlaceEditor<decimal?>>();

        public string sizeParams { get; set; }

        /// <summary>
        /// Whichever of these ids is non-null picks the endpoint family used for load, save and
        /// delete; all three are sent in the same orderID field of the request.
        /// </summary>
        private long? orderid { get; set; } = null;
        private long? invoiceid { get; set; } = null;

        private long? changeid { get; set; } = null;
        private long? jobid { get; set; } = null;

        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; } = null!;
        /// <summary>
        /// Context sent with every save and delete; openDialog sets all of it, and updateDialogUM,
        /// updateDialogJSON and updateDialogTC change the unit, JSONdata and totalCount afterwards.
        /// </summary>
        public long docID { get; set; }
        public int PageN { get; set; }
        public string JSONdata { get; set; }
        public float totalCount { get; set; }
        public int? unitofMeasureUnit { get; set; } = null;
        public bool? autoadd { get; set; }

        /// <summary>
        /// Passing true for _autoadd adds and saves a measurement with the current total as soon as
        /// the existing ones are loaded. Nothing here catches a failed request, so an exception
        /// escapes this async void method instead of reaching the caller.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText, long? _orderid, long _docID, int _PageN, string _JSONdata, float _totalCount, int? _unitofMeasureUnit, long? _invoiceid, long? _jobid, bool? _autoadd = false)
        {
            autoadd = _autoadd;
            unitofMeasureUnit = _unitofMeasureUnit;
            // Clears the flag that CloseAlert sets, so a reopened dialog starts with disbut false.
            disbut = false;
            totalCount = _totalCount;
            docID = _docID;
            PageN = _PageN;
            JSONdata = _JSONdata;
            // The ids are reset on every opening, so an id from an earlier opening does not
            // stay set. Order still wins over invoice and job below.
            orderid = _orderid;
            invoiceid = _invoiceid;
            jobid = _jobid;
            if (_orderid != null)
            {
                orderid = _orderid.Value;

            }

            if (_invoiceid != null)
            {
                invoiceid = _invoiceid.Value;
            }

            if (_jobid != null)
            {
                jobid = _jobid.Value;
            }

            // Only an empty string falls back to "Alert"; a null title is not equal to "" and is
            // stored as null. The content text below follows the same rule.
            if (_titleHeader != "")
            {
                titleHeader = _titleHeader;
            }
            else
            {
                titleHeader = "Alert";
            }

            if (_contentText != "")
            {
                contentText = _contentText;
            }
            else
            {
                contentText = "";
            }

            StateHasChanged();

            // The 200 ms pause sits between queuing the render of the new title and text and
            // showing the dialog.
            await Task.Delay(200);


            await DialogObjLoad.ShowAsync();
            await this.httpService.setToken();
            // A new CancellationToken is the same as CancellationToken.None and can never be
            // cancelled, so these requests run until they complete or fail.
            CancellationToken TaskCTS23 = new CancellationToken();
            {

                // With Preserve the serializer writes $id metadata and honours $id/$ref when
                // reading; the same options are used for the request body and for reading the
                // response.
                var options47 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

            

            // If no id is set, no request is made and costitems keeps whatever it held before this
            // opening.
            if (orderid != null)
            {
                planObjectsMeasurementsData tt = new planObjectsMeasurementsData();

                tt.docID = docID;
                tt.orderID = orderid;
                tt.PageN = PageN;


                var ti = await _httpClient.PostAsJsonAsync("/loadOrderPlansMeasureObjects", tt, options47, TaskCTS23);
                List<TakeOffMeasurements> ttr = await ti.Content.ReadFromJsonAsync<List<TakeOffMeasurements>>(options47, default(CancellationToken));
                costitems = ttr;

            }
            else if (invoiceid != null)
            {
                planObjectsMeasurementsData tt = new planObjectsMeasurementsData();

                tt.docID = docID;
                tt.orderID = invoiceid;
                tt.PageN = PageN;


                var ti = await _httpClient.PostAsJsonAsync("/loadInvoicePlansMeasureObjects", tt, options47, TaskCTS23);
                List<TakeOffMeasurements> ttr = await ti.Content.ReadFromJsonAsync<List<TakeOffMeasurements>>(options47, default(CancellationToken));
                costitems = ttr;
            }

            else if (jobid != null)
            {
                planObjectsMeasurementsData tt = new planObjectsMeasurementsData();

                tt.docID = docID;
                tt.orderID = jobid;
                tt.PageN = PageN;


                var ti = await _httpClient.PostAsJsonAsync("/loadJobPlansMeasureObjects", tt, options47, TaskCTS23);
                List<TakeOffMeasurements> ttr = await ti.Content.ReadFromJsonAsync<List<TakeOffMeasurements>>(options47, default(CancellationToken));
                costitems = ttr;
            }

            // A response body of JSON null sets costitems to null; this replaces it with an empty
            // list so the add methods can append to it.
            if (costitems == null)
            {
                costitems = new List<TakeOffMeasurements>();
            }
            }
            // Runs after the load, so the new item is appended to the loaded list; it is not
            // awaited, so its save may still be running when the final render below happens.
            if (autoadd == true)
            {
                addNewandSave();
            }

            StateHasChanged();
        }


        /// <summary>
        /// Stores the new unit for later additions, then appends and saves a fresh "new"
        /// measurement with that unit, or unit 1 when null. saveItem is started but not awaited, so
        /// true comes back before the save finishes.
        /// </summary>
        public async Task<bool> updateDialogUM(int? _unitofMeasureUnit)
        {
            unitofMeasureUnit = _unitofMeasureUnit;
            TakeOffMeasurements s = new TakeOffMeasurements();
            if (unitofMeasureUnit != null)
            {
                s.UnitofMeasureID = unitofMeasureUnit;
            }
            else
            {
                s.UnitofMeasureID = 1;
            }
            // float.ToString uses the current culture: a total of 12.5 becomes "12.5", or "12,5"
            // under a culture that uses a comma as the decimal separator.
            s.Quantity = totalCount.ToString();
            s.docID = docID;
            s.Description = "new";
            s.created = DateTimeOffset.Now;
            costitems.Add(s);
            saveItem(s);
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Only stores the drawing JSON; it reaches the server with the next save or delete.
        /// </summary>
        public async Task<bool> updateDialogJSON(string _JSONdata)
        {
            JSONdata = _JSONdata;
            return true;
        }

        /// <summary>
        /// Only stores the total; saveItem copies it into the Quantity of every item it saves and
        /// sends it as quan.
        /// </summary>
        public async Task<bool> updateDialogTC(float _totalCount)
        {
            totalCount = _totalCount;
            return true;
        }


        /// <summary>
        /// Starts saveItem for the item without awaiting it, so this returns before the request
        /// completes.
        /// </summary>
        public async void clickoktext(TakeOffMeasurements args)
        {
            saveItem(args);
        }

        public async void changeunit(TakeOffMeasurements args)
        {
        }




        private async Task measureexpanderclick()
        {
        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// Each call builds a new interop helper and keeps it in JSscreen, replacing the earlier
        /// one; DisposeAsync disposes whichever helper is held last.
        /// </summary>
        public async void scrollOpen(string args)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);
        }

        /// <summary>
        /// Sets use on every row of the category's grid data to args, then re-renders.
        /// </summary>
        public async void selectAllTog(bool args, Orders_Items_Cats cats)
        {
            foreach (QuickEstimateItemSelection ss in cats.QuoteItemsGridData)
            {
                ss.use = args;
            }
            StateHasChanged();
        }

        /// <summary>
        /// Renumbers indexPosition as 0, 1, 2 and so on in the collection's current order; the
        /// result is always true.
        /// </summary>
        public async Task<bool> progressIndexes(ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
        {

            int index = 0;

            foreach (QuickEstimateItemSelection a in QuoteItemsGridData)
            {
                a.indexPosition = index;

                index++;
            }
            return true;
        }


        /// <summary>
        /// Inserts an editable "New Item" row at the top with quantity 1 and the category's ids,
        /// then renumbers, so rows that held positions 0 and 1 move to 1 and 2. The edit id is
        /// random from 100000 to 299999 because Random.Next excludes its upper bound, and two new
        /// rows can draw the same id.
        /// </summary>
        public async Task<bool> createQuoteItemD(ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {

            if (QuoteItemsGridData == null)
            {
                QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>();
            }




            Random r = new Random();

            QuoteItemsGridData.Insert(0, new QuickEstimateItemSelection
            {
                isEdit = true,
                editState = "Done",
                TQuoteItemsEditId = r.Next(100000, 300000),
                Quantity = 1,
                OrderCatID = ordercats.OrderCatID != 0 ? ordercats.OrderCatID : 0,
                Description = "New Item",
                indexPosition = 0,
                tempCatID = ordercats.tempIDCat,
                use = true,
                istempN = true
            });

            await progressIndexes(QuoteItemsGridData);

            return true;
        }



        /// <summary>
        /// Every show and hide of this spinner is guarded by a null check, so calls made before it
        /// is bound skip it.
        /// </summary>
        private SfSpinner aisetupSpinner = null;
        /// <summary>
        /// Adds a new row to one category's grid and re-renders; the row is not sent to the server
        /// here.
        /// </summary>
        public async void addNew(Orders_Items_Cats cats)
        {
            await createQuoteItemD(cats.QuoteItemsGridData, cats);
            StateHasChanged();
        }

        /// <summary>
        /// On Android and iOS, adds and saves a measurement with the current total and unit, or
        /// unit 1 when unset; elsewhere it asks the host through requestCounts. If requestCounts is
        /// not set, the invoke throws and the catch hides the spinner.
        /// </summary>
        public async void addNew()
        {
            if (aisetupSpinner != null)
            {
                await aisetupSpinner.ShowAsync();
            }
            try
            {
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    TakeOffMeasurements s = new TakeOffMeasurements();
                    if (unitofMeasureUnit != null)
                    {
                        s.UnitofMeasureID = unitofMeasureUnit;
                    }
                    else
                    {
                        s.UnitofMeasureID = 1;
                    }
                    s.Quantity = totalCount.ToString();
                    s.docID = docID;
                    s.Description = s.Description;
                    s.created = DateTimeOffset.Now;
                    costitems.Add(s);
                    saveItem(s);
                    StateHasChanged();
                }
                else
                {
                    requestCounts.Invoke(true);
                }
            }
            catch (Exception error)
            {
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }
            }
        }


        /// <summary>
        /// Like addNew, but the new item starts with quantity "0" and description "new", and
        /// saveItem then overwrites the quantity with totalCount before posting. Here the spinner
        /// is hidden after the try in both outcomes.
        /// </summary>
        public async void addNewPlan()
        {
            if (aisetupSpinner != null)
            {
                await aisetupSpinner.ShowAsync();
            }

            try
            {

                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    TakeOffMeasurements s = new TakeOffMeasurements();
                    if(unitofMeasureUnit != null)
                    {
                        s.UnitofMeasureID = unitofMeasureUnit;
                    }
                    else
                    {
                     s.UnitofMeasureID = 1;
                    }
                    s.Quantity = "0";
                    s.docID = docID;
                    s.Description = "new";
                    s.created = DateTimeOffset.Now;
                    costitems.Add(s);
                    saveItem(s);
                    StateHasChanged();
                }
                else
                {
                    requestCounts.Invoke(true);
                }

            }
            catch (Exception error)
            {
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }
            }

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }
        }

        /// <summary>
        /// Adds on every platform without asking the host. The item is added and rendered before
        /// saveItem starts, so it shows in the list even if the save fails, and it gets its gud
        /// only when the server's reply arrives.
        /// </summary>
        public async void addNewandSave()
        {

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.ShowAsync();
            }
            try
            {
                TakeOffMeasurements s = new TakeOffMeasurements();
                if (unitofMeasureUnit != null)
                {
                    s.UnitofMeasureID = unitofMeasureUnit;
                }
                else
                {
                    s.UnitofMeasureID = 1;
                }
                s.Quantity = totalCount.ToString();
                s.docID = docID;
                s.Description = "new";
                s.created = DateTimeOffset.Now;
                costitems.Add(s);
                StateHasChanged();
                saveItem(s);
            }
            catch (Exception error)
            {
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }
            }

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }
        }



        /// <summary>
        /// Posts the item's gud, unit and description with the current context to the matching
        /// delete endpoint, then removes the item from costitems. The returned bool does not change
        /// the outcome, and a thrown exception also removes the item. So the list drops it whether
        /// or not the server deleted it, and with no id set nothing is posted but the item is still
        /// removed.
        /// </summary>
        public async void deleteItem(TakeOffMeasurements args)
        {
            try
            {
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.ShowAsync();
                }
                await this.httpService.setToken();
                CancellationToken TaskCTS23 = new CancellationToken();
                {


                    var options815 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                

                if (orderid != null)
                {
                    saveOrderPlanMeasurementsData tt = new saveOrderPlanMeasurementsData();

                    tt.data = JSONdata;
                    tt.docID = docID;
                    tt.PageN = PageN;
                    tt.quan = totalCount;
                    tt.orderID = orderid;
                    // gud holds the text returned by this item's last save in saveItem.
                    tt.UOM = args.UnitofMeasureID;
                    tt.name = args.Description;
                    tt.gud = args.gud;


                    var ti = await _httpClient.PostAsJsonAsync("/deleteOrderPlanMeasurementObjects", tt, options815, TaskCTS23);
                    bool ttr = await ti.Content.ReadFromJsonAsync<bool>(options815, default(CancellationToken));

                }
                else if (invoiceid != null)
                {
                    saveOrderPlanMeasurementsData tt = new saveOrderPlanMeasurementsData();

                    tt.data = JSONdata;
                    tt.docID = docID;
                    tt.PageN = PageN;
                    tt.quan = totalCount;
                    tt.orderID = invoiceid;
                    tt.UOM = args.UnitofMeasureID;
                    tt.name = args.Description;
                    tt.gud = args.gud;


                    var ti = await _httpClient.PostAsJsonAsync("/deleteInvoicePlanMeasurementObjects", tt, options815, TaskCTS23);
                    bool ttr = await ti.Content.ReadFromJsonAsync<bool>(options815, default(CancellationToken));

                }

                else if (jobid != null)
                {
                    saveOrderPlanMeasurementsData tt = new saveOrderPlanMeasurementsData();

                    tt.data = JSONdata;
                    tt.docID = docID;
                    tt.PageN = PageN;
                    tt.quan = totalCount;
                    tt.orderID = jobid;
                    tt.UOM = args.UnitofMeasureID;
                    tt.name = args.Description;
                    tt.gud = args.gud;


                    var ti = await _httpClient.PostAsJsonAsync("/deleteJobPlanMeasurementObjects", tt, options815, TaskCTS23);
                    bool ttr = await ti.Content.ReadFromJsonAsync<bool>(options815, default(CancellationToken));
                }

                costitems.Remove(args);

                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }
                }
            }
            catch (Exception error)
            {
                costitems.Remove(args);
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }
            }
            StateHasChanged();

        }

        /// <summary>
        /// Hands the chosen measurement to the host; on Android and iOS the dialog also hides
        /// itself, elsewhere it stays open.
        /// </summary>
        public async void selectItem(TakeOffMeasurements args)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                dialogClosed.Invoke(sizeParams, requiresTakeoffs, args);
                await DialogObjLoad.HideAsync();

            }
            else
            {
                dialogClosed.Invoke(sizeParams, requiresTakeoffs, args);
            }


        }

        /// <summary>
        /// Overwrites the item's Quantity with the current totalCount, so every saved item carries
        /// the latest measured total. It then posts the context and the item's unit, description
        /// and gud to the endpoint for the first set id, and keeps the response text in gud for the
        /// next save or delete. An exception skips the rest of the try and hides the spinner, and
        /// the final render still runs.
        /// </summary>
        public async void saveItem(TakeOffMeasurements args)
        {
            try
            {
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.ShowAsync();
                }

                args.Quantity = totalCount.ToString();

                await this.httpService.setToken();
                CancellationToken TaskCTS23 = new CancellationToken();
                {


                    var options845 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };



                if (orderid != null)
                {
                    saveOrderPlanMeasurementsData tt = new saveOrderPlanMeasurementsData();

                    tt.data = JSONdata;
                    tt.docID = docID;
                    tt.PageN = PageN;
                    tt.quan = totalCount;
                    tt.orderID = orderid;
                    tt.UOM = args.UnitofMeasureID;
                    tt.name = args.Description;
                    tt.gud = args.gud;

                    HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/saveOrderPlanMeasurementObjects", tt, options845, TaskCTS23);

                    // The body is taken as plain text and stored as it is, without being parsed as
                    // JSON.
                    args.gud = await response.Content.ReadAsStringAsync();
                   

                }
                else if (invoiceid != null)
                {
                    saveOrderPlanMeasurementsData tt = new saveOrderPlanMeasurementsData();

                    tt.data = JSONdata;
                    tt.docID = docID;
                    tt.PageN = PageN;
                    tt.quan = totalCount;
                    tt.orderID = invoiceid;
                    tt.UOM = args.UnitofMeasureID;
                    tt.name = args.Description;
                    tt.gud = args.gud;


                    HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/saveInvoicePlanMeasurementObjects", tt, options845,TaskCTS23);

                    args.gud = await response.Content.ReadAsStringAsync();

                }

                else if (jobid != null)
                {
                    saveOrderPlanMeasurementsData tt = new saveOrderPlanMeasurementsData();

                    tt.data = JSONdata;
                    tt.docID = docID;
                    tt.PageN = PageN;
                    tt.quan = totalCount;
                    tt.orderID = jobid;
                    tt.UOM = args.UnitofMeasureID;
                    tt.name = args.Description;
                    tt.gud = args.gud;


                     HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/saveJobPlanMeasurementObjects", tt, options845, TaskCTS23);

                    
                    args.gud = await response.Content.ReadAsStringAsync();



                }

                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }

                }

            }
            catch (Exception error)
            {

                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }
            }

            StateHasChanged();
        }

        /// <summary>
        /// Starts a save for every item, then notifies the host and hides. Because saveItem is
        /// async void, these requests may still be running when dialogClosed fires.
        /// </summary>
        public async void closeSaveDialog()
        {
            foreach(TakeOffMeasurements t in costitems)
            {
                saveItem(t);
            }
            dialogClosed.Invoke(sizeParams, requiresTakeoffs, null);
            await DialogObjLoad.HideAsync();
        }

        /// <summary>
        /// Notifies the host with null and hides the dialog without saving anything.
        /// </summary>
        public async void closeDialog()
        {
            dialogClosed.Invoke(sizeParams, requiresTakeoffs, null);
            await DialogObjLoad.HideAsync();
        }

        /// <summary>
        /// Splits the value's text on a space into X and Y positions. A bool prints as "True" or
        /// "False", which has no space, so Xvalue becomes that word and Yvalue keeps its earlier
        /// value.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            string[] parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            if (parts.Length > 1)
            {
                Yvalue = parts[1];
            }
            StateHasChanged();
        }

        /// <summary>
        /// Sets disbut and re-renders before notifying the host; openDialog clears the flag again.
        /// The 200 ms pause sits between the host callback and hiding the dialog.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            disbut = true;
            StateHasChanged();

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.ShowAsync();
            }

            dialogClosed.Invoke(sizeParams, requiresTakeoffs, null);

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }

            await Task.Delay(200);

            await DialogObjLoad.HideAsync();
        }

        /// <summary>
        /// Set by CloseAlert and reset by openDialog; no other shown method changes it.
        /// </summary>
        public bool disbut = false;


        public async void changeR()
        {

            StateHasChanged();
        }

        /// <summary>
        /// Needs a unit of measure: without one it shows the alert and returns false without
        /// sending a request. With one, it posts the description and unit and parses the returned
        /// cost with the current culture, accepting thousands separators, a sign and a currency
        /// symbol. Under en-US, "$1,234.50" gives 1234.50.
        /// </summary>
        public async Task<bool> setAIPrice(CostEstSimplified itemQ)
        {
            
            if (itemQ.UnitofMeasureID != null)
            {
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.ShowAsync();
                }

                aiMatCost a = new aiMatCost();
                a.matName = itemQ.Description;
                a.units = itemQ.UnitofMeasureID;
                await this.httpService.setToken();
                CancellationToken TaskCTS23 = new CancellationToken();
                {


                    var options96 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };



                var ai = await _httpClient.PostAsJsonAsync("/GetAISuggestedCostParaMini", a, options96, TaskCTS23);
                aiMatCostRet s = await ai.Content.ReadFromJsonAsync<aiMatCostRet>(options96, default(CancellationToken));

                // A null reply or a null cost leaves itemQ.Cost as it was; a cost string that
                // cannot be parsed throws FormatException out of this method.
                if (s != null && s.cost != null)
                {
                    itemQ.Cost = Decimal.Parse(s.cost, NumberStyles.Number | NumberStyles.AllowCurrencySymbol);
                }
                if (itemQ.Cost != null)
                {
                    itemQ.Cost = itemQ.Cost;
                }


                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }

                }

                StateHasChanged();

                return true;
            }
            else
            {
                AlertDialogs.openDialog("Unit Missing", "Please select a unit of measure to use AI pricing.");
                return false;
            }
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        private AlertDialog AlertDialogs;

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Does its work on the first render only. It fetches the company details, empties both
        /// guide lists of the injected gm service, and reloads guidesLocal for the company catalog
        /// and the take-off measurement guide key. The object reference and CanRender are set only
        /// after those awaits succeed, so a failure leaves CanRender false and ObjectReference
        /// null.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await this.httpService.setToken();

                CancellationToken TaskCTS46 = new CancellationToken();

                {

                    var options133 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    compDetailsData compData = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options133, TaskCTS46);
                    gm.guidesLocal.Clear();
                    gm.guides.Clear();
                    gm.guidesLocal = await gm.getAllGuidePopups(compData.CompanyCatalog.ToString(), "GuideLogTakeOffsMeasurements");

                }
                ObjectReference = DotNetObjectReference.Create<MeasurementsTakeOff>(this);

                CanRender = true;
            }
        }

    }
}
