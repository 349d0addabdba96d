/*
 * Runs the take-off canvas for a plan page. startCanvas records which order, invoice, change order
 * or job item is being measured and opens the matching plan dialog. startCanvasAfterPage then
 * loads the chosen page image into the browser canvas through script interop, restores its scale
 * and saved shapes, and shows the running total. Scale calibration has two steps: the script
 * reports a measured length through SetMeasure, and setScales divides the real length the user
 * typed by it and stores the result for the page on the server. The script calls back into the
 * JSInvokable methods to report totals, open shape properties and toggle buttons, and shared
 * fields such as totalScale, othtotal, totalCount and the item ids carry state between these
 * steps.
 */
#nullable disable
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Globalization;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using System.Threading.Tasks;
using SixLabors.ImageSharp;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.TakeOffs
{
    public partial class TakeOffPage
    {
        /// <summary>
        /// Stores the item, unit and document context that the later steps read. Unless scaleonly
        /// is true, it then opens the plan dialog for whichever of order, invoice or job is set,
        /// checked in that order. It ends by loading the unit list through setUnits and returns
        /// true. _order, _job and _invoice only overwrite their fields when non-null, so an earlier
        /// value survives a null argument, while the four item ids are overwritten on every call.
        /// </summary>
        public async Task<bool> startCanvas(long? _jobItemID, long? _orderItemID, int? _unitofMeasureType, int? _unitofMeasureUnit, long? _order = null, long? _job = null, bool? scaleonly = false, long? _invoice = null, long? _invoiceItemID = null, long? _changeOrderItemID = null, string _itemName = "", bool _measureOnly = false)
        {
            measureOnly = _measureOnly;
            itemName = _itemName;
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var postTakeOffMinimizer = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The company country is fetched first because its CountryID later chooses how
            // setScales converts the typed length, and it is passed to the canvas script.
            companyCountry = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", postTakeOffMinimizer, cancellationToken);
            if (companyCountry != null && companyCountry.CountryID == 3)
            {
                unitofMeasureType = _unitofMeasureType;
                unitofMeasureUnit = _unitofMeasureUnit;
                // countMeasureUnit and measureType start out equal to the passed unit and type.
                // startCanvasAfterPage sets them again from the same fields before it loads
                // shapes.
                countMeasureUnit = unitofMeasureUnit;
                measureType = unitofMeasureType;
            }
            else
            {
                unitofMeasureType = _unitofMeasureType;
                unitofMeasureUnit = _unitofMeasureUnit;
                countMeasureUnit = unitofMeasureUnit;
                measureType = unitofMeasureType;
            }

            if (_invoice != null)
            {
                invoice = _invoice;
            }
            if (_order != null)
            {
                order = _order;
            }
            if (_job != null)
            {
                job = _job;
            }

            jobItemID = _jobItemID;
            orderItemID = _orderItemID;
            invoiceItemID = _invoiceItemID;
            changeOrderItemID = _changeOrderItemID;

            if(scaleonly != true)
            {
                if (order != null)
                {
                    if (orderItemID != null)
                    {
                        // The render flag is set and the component re-rendered before plansLarger
                        // is read. On platforms other than Android and iOS there is a two-second
                        // wait first, and the dialog call is skipped if the reference is still
                        // null. With an order item the dialog opens on that item; without one it
                        // passes null and a different last flag.
                        orderPlanRender = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(2000);
                        }
                        if (plansLarger != null)
                        {
                            plansLarger.openDialog((long)order!, true, orderItemID, true, false, false, false, itemName);
                        }
                    }
                    else
                    {
                        orderPlanRender = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(2000);
                        }
                        if (plansLarger != null)
                        {
                            plansLarger.openDialog((long)order!, true, null, true, false, false, true, itemName);
                        }
                    }
                }
                else if (invoice != null)
                {
                    // Branch trace: with invoiceItemID set, the first inner branch runs. With both
                    // ids null, control also lands here and opens the invoice dialog with no item.
                    // With only changeOrderItemID set, control goes to the else-if, which passes
                    // the change order item id in the item slot of the same invoice dialog.
                    if (invoiceItemID != null || changeOrderItemID == null)
                    {
                        if (invoiceItemID != null)
                        {
                            invoicePlanRender = true;
                            await InvokeAsync(StateHasChanged);
                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            {
                                await Task.Delay(2000);
                            }
                            if (plansLargerInvoice != null)
                            {
                                plansLargerInvoice.openDialog((long)invoice!, true, invoiceItemID, false, true, false, false, itemName);
                            }
                        }
                        else
                        {
                            invoicePlanRender = true;
                            await InvokeAsync(StateHasChanged);
                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            {
                                await Task.Delay(2000);
                            }
                            if (plansLargerInvoice != null)
                            {
                                plansLargerInvoice.openDialog((long)invoice!, true, null, false, true, false, true, itemName);
                            }
                        }
                    }
                    else if (changeOrderItemID != null)
                    {
                        if (changeOrderItemID != null)
                        {
                            invoicePlanRender = true;
                            await InvokeAsync(StateHasChanged);
                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            {
                                await Task.Delay(2000);
                            }
                            if (plansLargerInvoice != null)
                            {
                                plansLargerInvoice.openDialog((long)invoice!, true, changeOrderItemID, false, true, false, false, itemName);
                            }
                        }
                        else
                        {
                            invoicePlanRender = true;
                            await InvokeAsync(StateHasChanged);
                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            {
                                await Task.Delay(2000);
                            }
                            if (plansLargerInvoice != null)
                            {
                                plansLargerInvoice.openDialog((long)invoice!, true, null, false, true, false, true, itemName);
                            }
                        }
                    }
                }
                else if (job != null)
                {
                    // The job dialog is opened with jobItemID whether or not that id is null.
                    jobPlanRender = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(2000);
                    }
                    if (plansLargerJob != null)
                    {
                        plansLargerJob.openDialog((long)job!, true, jobItemID, false, false, true, false, itemName);
                    }
                }
            }
            // With scaleonly true, the unit list load is the only step after the field
            // assignments.
            await setUnits();
            return true;
        }

        public async void closedHelp(bool args)
        {
        }

        /// <summary>
        /// Forwards the close result and the quote item id to the dialogClosedForUplodd delegate.
        /// </summary>
        public async void startCanvasAfterPageFU(bool args, long? quoteItemID)
        {
            dialogClosedForUplodd.Invoke(args, quoteItemID);
        }

        [JSInvokable]
        public async Task mouseUp()
        {
        }

        [JSInvokable]
        public async Task mouseDown(bool _fromTouchZoom)
        {
        }

        /// <summary>
        /// Runs when the measurements dialog closes. A null measurements leads to no action.
        /// Otherwise the shapes for the current document and page are reloaded using
        /// measurements.gud while SpinnerObj shows. pageChagnedNew must already be set by
        /// startCanvasAfterPage, because .Value on a null int? throws.
        /// </summary>
        public async void closeMeasurements(string args2, bool args, TakeOffMeasurements measurements)
        {
            if(measurements != null)
            {
                if(SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                await loadDataBackInsert(DocID, pageChagnedNew!.Value, measurements.gud);
                await Task.Delay(200);
                 
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
        }

        /// <summary>
        /// Loads one plan page into the canvas. The steps run in this order: save the previous page
        /// if the page number changed, fetch the total already measured on the item's other pages,
        /// reset the displayed total, refresh the guide popups, start the script canvas with the
        /// page image, then apply the scale, units and saved shapes.
        /// </summary>
        public async void startCanvasAfterPage(bool args, string byteData, int PageN, int _imageWidth, int _imageHeight, long docID, float? currentScale = null, bool? _scaleOnly = false, bool? fromdetails = false, string itemName = "Description", bool? _measureOnly = false, int? unitID = null)
        {
            // A passed unitID replaces the unit chosen in the measurements dropdown. An empty
            // itemName falls back to "Description".
            if(unitID != null)
            {
                unitofMeasureDD = unitID.Value;
            }
            if (itemName == "")
            {
                itemName = "Description";
            }

            // pageChagnedNew keeps the page for closeMeasurements and the measurements dialog.
            // othtotal is reset, so it stays 0 when the fetch below is skipped in scale-only mode
            // or when no item id is set.
            pageChagnedNew = PageN;
            othtotal = 0;
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }
            DocID = docID;
            pageChagned = true;
            // In scale-only mode the previous page is not saved and no other-page total is
            // fetched.
            if (_scaleOnly == true)
            {
                scaleOnly = true;
            }
            else
            {
                if(currentPage != null)
                {
                    // Switching from page 3 to page 5 saves page 3 first. Reopening the same page
                    // skips the save, and on the first call currentPage is null, so nothing is
                    // saved.
                    if(currentPage != PageN)
                    {
                        await saveAndChange((int)currentPage!, false);
                        await Task.Delay(1000);
                    }
                }
                await Task.Delay(1500);
                scaleOnly = false;
                // Only the first non-null item id is used, in the order order, invoice, change
                // order, job. Every kind of id is sent in the orderItemID property of
                // planObjectsData, and the reply is read as a single float.
                if(orderItemID != null)
                {
                    var plandata = new planObjectsData
                    {
                        docID = docID,
                        orderItemID = orderItemID,
                        PageN = PageN
                    };
                    await httpService.setToken();
                    var otherPagesToken = new CancellationToken();
                    var jsonOptions = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    othtotal = await (await _httpClient.PostAsJsonAsync("/totalOtherPages", plandata, jsonOptions, otherPagesToken)).Content.ReadFromJsonAsync<float>(jsonOptions, otherPagesToken);
                }
                else if(invoiceItemID != null)
                {
                    var plandata = new planObjectsData
                    {
                        docID = docID,
                        orderItemID = invoiceItemID,
                        PageN = PageN
                    };
                    await httpService.setToken();
                    var otherPagesToken = new CancellationToken();
                    var jsonOptions = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    othtotal = await (await _httpClient.PostAsJsonAsync("/totalOtherPages", plandata, jsonOptions, otherPagesToken)).Content.ReadFromJsonAsync<float>(jsonOptions, otherPagesToken);
                }
                else if (changeOrderItemID != null)
                {
                    var plandata = new planObjectsData
                    {
                        docID = docID,
                        orderItemID = changeOrderItemID,
                        PageN = PageN
                    };
                    await httpService.setToken();
                    var otherPagesToken = new CancellationToken();
                    var jsonOptions = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    othtotal = await (await _httpClient.PostAsJsonAsync("/totalOtherPages", plandata, jsonOptions, otherPagesToken)).Content.ReadFromJsonAsync<float>(jsonOptions, otherPagesToken);
                }
                else if (jobItemID != null)
                {
                    var plandata = new planObjectsData
                    {
                        docID = docID,
                        orderItemID = jobItemID,
                        PageN = PageN
                    };
                    await httpService.setToken();
                    var otherPagesToken = new CancellationToken();
                    var jsonOptions = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    othtotal = await (await _httpClient.PostAsJsonAsync("/totalOtherPages", plandata, jsonOptions, otherPagesToken)).Content.ReadFromJsonAsync<float>(jsonOptions, otherPagesToken);
                }
            }
            // totalCount is zeroed before the canvas reports anything, so the display starts from
            // othtotal alone. Opening from the details view also clears both displayed totals
            // first.
            totalCount = 0;
            currentPage = PageN;
            if (fromdetails == true)
            {
                disptotalCount = 0;
                disptotalCountStandard = 0;
            }
            setTotalInit(totalCount.ToString(),PageN);
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var postTakeOffMinimizer = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Guide popups are read for the company catalog on every page load. Both guide lists
            // are cleared before guidesLocal is replaced.
            var company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", postTakeOffMinimizer, cancellationToken);
            gm.guidesLocal.Clear();
            gm.guides.Clear();
            gm.guidesLocal = await gm.getAllGuidePopups(company.CompanyCatalog.ToString(), "GuideLogTakeOffsMeasure");
            // When totalScale is already set on this component, guides 1 to 3 are updated with the
            // value "1" and the list is read again so it reflects that change. FirstOrDefault
            // returns null for a missing id, and .tableName would then throw, so the list must
            // hold guides with all three ids.
            if(totalScale != null)
            {
                if(gm != null)
                {
                    await gm.updateGuidePopups(null, "1", "1", null, company.CompanyCatalog, gm.guidesLocal.FirstOrDefault(x => x.id == "1").tableName);
                    await gm.updateGuidePopups(null, "2", "1", null, company.CompanyCatalog, gm.guidesLocal.FirstOrDefault(x => x.id == "2").tableName);
                    await gm.updateGuidePopups(null, "3", "1", null, company.CompanyCatalog, gm.guidesLocal.FirstOrDefault(x => x.id == "3").tableName);
                }
                gm.guidesLocal.Clear();
                gm.guides.Clear();
                gm.guidesLocal = await gm.getAllGuidePopups(company.CompanyCatalog.ToString(), "GuideLogTakeOffsMeasure");
            }

            // The panel is shown and rendered before the script is asked about the page change. A
            // reply of "-1" skips the whole canvas start, including hiding SpinnerObj2.
            showPanel = true;
            StateHasChanged();
            await Task.Delay(1000);
            if (await JS.pageChange() != "-1")
            {
                // The script receives the page image data, a reference back to this component for
                // its callbacks, the unit type and unit, the image size, the page number, the
                // company country id and the item name.
                await JS.startCanvasPL(byteData, _currentComponentReference, unitofMeasureType, unitofMeasureUnit, _imageWidth, _imageHeight, PageN, Convert.ToInt32(companyCountry.CountryID), itemName);
                // A passed currentScale becomes the page's scale. Without one, totalScale is
                // cleared before it is sent to the script.
                if (currentScale != null)
                {
                    totalScale = currentScale;
                    await JS.setScales(totalScale.ToString());
                }
                else
                {
                    totalScale = null;
                    await JS.setScales(totalScale.ToString());
                }
                await Task.Delay(1000);
                // Measure type and unit are reset from the values startCanvas stored, then passed
                // through unitschanging and measureschanging. Types 2 and 6 also open the
                // showHelpM3 help.
                measureType = unitofMeasureType;
                countMeasureUnit = unitofMeasureUnit;
                await unitschanging(unitofMeasureUnit);
                await measureschanging(unitofMeasureType);
                if(measureType == 2 || measureType == 6)
                {
                    await showHelpM3();
                }
                // Saved shapes are loaded for the first non-null item id, in the same order as the
                // total fetch. With no item id, the tool box opens instead.
                if (orderItemID != null)
                {
                    await loadDataBack((long)orderItemID!, DocID, PageN);
                    await Task.Delay(1000);
                }
                else if (invoiceItemID != null)
                {
                    await loadDataBack((long)invoiceItemID!, DocID, PageN);
                    await Task.Delay(1000);
                }
                else if (changeOrderItemID != null)
                {
                    await loadDataBack((long)changeOrderItemID!, DocID, PageN);
                    await Task.Delay(1000);
                }
                else if (jobItemID != null)
                {
                    await loadDataBack((long)jobItemID!, DocID, PageN);
                    await Task.Delay(1000);
                }
                else
                {
                    openToolBox();
                }

                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
            }
            // In measure-only mode with a known scale, setMeasures runs at once. Without a scale
            // it runs later, when setScales succeeds and makes the same call.
            if(measureOnly == true && totalScale != null)
            {
                setMeasures();
            }
            StateHasChanged();
            hasDrawn = true;
        }
        public bool showScale { get; set; }

        /// <summary>
        /// Cancels calibration: the scale panel closes, fabdis is cleared, the script leaves
        /// measuring mode and every toolbar button is enabled again. totalScale keeps its current
        /// value.
        /// </summary>
        public async void setScalesClose()
        {
            showScale = false;
            fabdis = false;
            showApplymeasure = true;
            await JS.stopMeasure();
            enableButtons();
            StateHasChanged();
        }

        public async void setPropClose()
        {
            await propDialog.HideAsync();
        }

        /// <summary>
        /// Turns the real length the user typed into the page scale. It needs a line measured on
        /// the canvas first, signalled by showApply from SetMeasure; otherwise ToastObj1 shows and
        /// false is returned. Every path that shows SpinnerObj hides it again, and false means no
        /// scale was applied.
        /// </summary>
        public async Task<bool> setScales()
        {
            if(!showApply)
            {
                if (ToastObj1 != null)
                {
                    await ToastObj1.ShowAsync();
                }
                return false;
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            try
            {
                await mouseUp();
                float scale1temp = 0;
                if(companyCountry.CountryID == 3)
                {
                    if(scale1finches > 0)
                    {
                        // Inches are folded into the feet value as a fraction, rounded to two
                        // places. For example, 10 ft and 6 in gives 10 + 0.5 = 10.5. The result is
                        // written back into scale1f and scale1finches is cleared, so the inches
                        // are only counted once.
                        scale1f = scale1f + (float)Math.Round((scale1finches / 12), 2);
                        scale1finches = 0;
                    }
                }

                // Lengths under 1 are rejected with ToastObj3. For country 3 this check runs after
                // the inches are folded in, so 0 ft 6 in becomes 0.5 and is rejected.
                if (scale1f < 1)
                {
                    if (ToastObj3 != null)
                    {
                        await ToastObj3.ShowAsync();
                    }
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    return false;
                }
                // The typed length is multiplied by a factor chosen from the country and
                // measureUnit, then divided by the measured length. Trace for a country other than
                // 3 with measureUnit 1, a length of 5 and a measured line of 250: scale1temp = 50
                // and totalScale = 50 / 250 = 0.2. For country 3 with measureUnit 2 and a length
                // of 2, scale1temp is 6000.
                if (companyCountry != null && companyCountry.CountryID == 3)
                {
                    if(measureUnit == 1)
                    {
                        scale1temp = scale1f * 1000;
                    }

                    if (measureUnit == 2)
                    {
                        scale1temp = scale1f * 3000;
                    }
                }
                else
                {
                    if (measureUnit == 0)
                    {
                        scale1temp = scale1f;
                    }

                    if (measureUnit == 1)
                    {
                        scale1temp = scale1f * 10;
                    }

                    if (measureUnit == 2)
                    {
                        scale1temp = scale1f * 1000;
                    }
                }
                // A measured length of 0 makes the result infinite. That case is rejected with
                // ToastObj1 before anything is sent to the script or the server.
                var tempScale = scale1temp / measure1f;
                totalScale = tempScale;
                if (totalScale == null || float.IsInfinity((float) totalScale))
                {
                    if (ToastObj1 != null)
                    {
                        await ToastObj1.ShowAsync();
                    }
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    return false;
                }
                showScale = false;
                // The script gets the new scale and leaves measuring mode. The scale is then
                // stored on the server for this document and page, but only when currentPage is
                // set.
                await JS.setScales(totalScale.ToString());
                await JS.stopMeasure();
                if(currentPage != null)
                {
                    var plandata = new pageImageScale
                    {
                        docID = DocID,
                        scale = (float)totalScale,
                        pageN = (int)currentPage
                    };
                    await httpService.setToken();
                    var cancellationToken = new CancellationToken();
                    var jsonOptions = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    await (await _httpClient.PostAsJsonAsync("/setPageImageScale", plandata, jsonOptions, cancellationToken)).Content.ReadFromJsonAsync<bool>(jsonOptions, cancellationToken);
                }
                // On success the toolbar comes back and, in measure-only mode, setMeasures runs
                // now that a scale exists.
                showApplymeasure = true;
                enableButtons();
                if (measureOnly == true && totalScale != null)
                {
                    setMeasures();
                }
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

                return true;
            }
            catch (Exception e)
            {
                showApplymeasure = true;
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
                return false;
            }
        }

        /// <summary>
        /// Leaves measuring mode in the script and re-enables the toolbar without touching
        /// showScale or totalScale. It returns true on every call.
        /// </summary>
        public async Task<bool> scalesClosed()
        {
            await JS.stopMeasure();
            enableButtons();
            return true;
        }

        /// <summary>
        /// Called by the script with a shape's properties as text; depth and height are parsed with
        /// the invariant culture. For type 6, depth is multiplied by 36 and rounded to two places,
        /// so "0.5" becomes 18.00. For type 5, height is multiplied by 3, so "2.25" becomes 6.75.
        /// Angle and other heights go through Convert.ToInt32, which accepts only whole-number text
        /// and throws FormatException on "2.5".
        /// </summary>
        [JSInvokable("openProp")]
        public void openProp(string _id, string _angle, string _depth, string _height, string _types)
        {
            types = _types;
            angle = Convert.ToInt32(_angle);
            if (measureType == 6)
            {
                depth = Math.Round(Convert.ToDecimal(_depth, CultureInfo.InvariantCulture) * 36, 2);
            }
            else
            {
                depth = Convert.ToDecimal(_depth, CultureInfo.InvariantCulture);
            }

            if (measureType == 5)
            {
                height = Math.Round(Convert.ToDecimal(_height, CultureInfo.InvariantCulture) * 3, 2);
            }
            else
            {
                height = Convert.ToInt32(_height);
            }
            openProperties();
            StateHasChanged();
        }

        /// <summary>
        /// Script callback that hides the properties dialog and re-renders.
        /// </summary>
        [JSInvokable("closeProp")]
        public void closeProp()
        {
            propDialog.HideAsync();
            StateHasChanged();
        }

        /// <summary>
        /// Stores the length of the line just measured on the canvas and sets showApply, which
        /// setScales requires before it will compute a scale.
        /// </summary>
        [JSInvokable("SetMeasure")]
        public void SetMeasureDistance(string measure1)
        {
            // The script sends the length with a dot as decimal separator, so it is parsed
            // with the invariant culture.
            measure1f = float.Parse(measure1, CultureInfo.InvariantCulture);
            showApply = true;
            StateHasChanged();
        }

        /// <summary>
        /// Script callback that sets fabdis to the passed flag and re-renders.
        /// </summary>
        [JSInvokable("DisableUndo")]
        public void DisableUndo(bool args)
        {
            fabdis = args;
            StateHasChanged();
        }

        /// <summary>
        /// Script callback that clears every toolbar disable flag and re-renders.
        /// </summary>
        [JSInvokable("enableButtons")]
        public void enableButtons()
        {
            enableAllButtons();
            StateHasChanged();
        }

        /// <summary>
        /// Script callback with the current page's measured total. That value replaces totalCount,
        /// and othtotal, the other pages' total fetched in startCanvasAfterPage, is added for
        /// display and rounded to three places. For example, "12.34567" with othtotal 10 shows
        /// 22.346. Text that fails to parse counts as 0.
        /// </summary>
        [JSInvokable("setTotal")]
        public string setTotal(string totaltoset, int curPage)
        {
            totalCount = 0;
            Console.WriteLine("page = " + curPage);
            Console.WriteLine("totalto set = " + totaltoset);
            Console.WriteLine("othtotal = " + othtotal);
            try
            {
                // The script sends the total with a dot as decimal separator.
                totalCount = float.Parse(totaltoset, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                totalCount = 0;
            }
            var total = totalCount + othtotal;
            // An infinite or NaN sum fails this parse, and both displayed totals fall back to 0.
            if (decimal.TryParse(total.ToString(), out _))
            {
                var round3 = Math.Round(Convert.ToDecimal(total),3);
                disptotalCount = (float) round3;
            }
            else
            {
                disptotalCount = 0;
                disptotalCountStandard = 0;
            }
            StateHasChanged();
            return "";
        }

        /// <summary>
        /// Refreshes the open measurements dialog. It reads the serialized shapes from the script,
        /// picks a default unit, then pushes the page total, the shapes and the unit into
        /// measureMents, in that order.
        /// </summary>
        public async void updateMeasureMenu(bool arg)
        {
            string resultsDataJSON = "";
            if (JS != null)
            {
                resultsDataJSON = await JS.saveForApply();
            }
            // When no unit was picked in the dropdown, the first _Measures entry, loaded by
            // setUnits, that matches the current type and unit supplies its MeasureID. With no
            // match, the unit stays null.
            if (unitofMeasureDD == null)
            {
                if(_Measures != null)
                {
                    var measurement = _Measures.FirstOrDefault(x => x.measureType == unitofMeasureType && x.measureUnit == unitofMeasureUnit);
                    if(measurement != null)
                    {
                        unitofMeasureDD = measurement.MeasureID;
                    }
                }
            }
            await measureMents.updateDialogTC(totalCount);
            await measureMents.updateDialogJSON(resultsDataJSON);
            await measureMents.updateDialogUM(unitofMeasureDD);
        }

        /// <summary>
        /// Used when a page opens, before the script reports a total. The passed text is only
        /// logged; the display is set from othtotal alone because totalCount was just zeroed, and
        /// it is rounded to three places like setTotal.
        /// </summary>
        public string setTotalInit(string totaltoset, int curPage)
        {
            totalCount = 0;
            Console.WriteLine("page = " + curPage);
            Console.WriteLine("totalto set = " + totaltoset);
            Console.WriteLine("othtotal = " + othtotal);
            var total = totalCount + othtotal;
            if (decimal.TryParse(total.ToString(), out _))
            {
                var round3 = Math.Round(Convert.ToDecimal(total), 3);
                disptotalCount = (float)round3;
            }
            else
            {
                disptotalCount = 0;
                disptotalCountStandard = 0;
            }
            StateHasChanged();
            return "";
        }

        /// <summary>
        /// Splits inches into whole feet and the remaining inches, rounding the remainder: 30 gives
        /// 2'6". Zero or negative input gives 0'0".
        /// </summary>
        public string ToFeetInches(double inches)
        {
            if (inches > 0)
            {
                var pair = new KeyValuePair<int, double>((int)inches / 12, inches % 12);
                return pair.Key.ToString() + "'" + Math.Round(pair.Value).ToString() + "\"";
            }
            else
            {
                return 0.ToString() + "'" + 0 + "\"";
            }
        }

        /// <summary>
        /// Divides inches by 36 and rounds to two places, formatted with the current culture: 54
        /// gives 1.5. Zero or negative input gives "0".
        /// </summary>
        public string ToYards(double inches)
        {
            if (inches > 0)
            {
                var result = inches / 36;
                return Math.Round(result, 2).ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Loads the unit list into _Measures, which updateMeasureMenu and clickFabmeasure search
        /// for a default unit.
        /// </summary>
        public async Task setUnits()
        {
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var postTakeOffMinimizer = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            _Measures = await _httpClient.GetFromJsonAsync<List<MiniUOM>>("/GetUnitsofMeasureMini", postTakeOffMinimizer, cancellationToken);
        }
        /// <summary>
        /// Sets every disable flag except but1, which keeps its current value.
        /// </summary>
        public void disableAllButScaleButtons()
        {
            but2 = true;
            but3 = true;
            but4 = true;
            but5 = true;
            but6 = true;
            pages = true;
            save = true;
        }

        public void disableAllButtons()
        {
            but1 = true;
            but2 = true;
            but3 = true;
            but4 = true;
            but5 = true;
            but6 = true;
            pages = true;
            save = true;
        }

        /// <summary>
        /// Clears all eight flags that disableAllButtons sets. enableButtons and the scale paths
        /// call it.
        /// </summary>
        public void enableAllButtons()
        {
            but1 = false;
            but2 = false;
            but3 = false;
            but4 = false;
            but5 = false;
            but6 = false;
            pages = false;
            save = false;
        }

        /// <summary>
        /// Script callbacks that hide or show the line toasts, then re-render.
        /// </summary>
        [JSInvokable("hideLine1")]
        public void hideLine1()
        {
            ToastObj1.HideAsync();
            StateHasChanged();
        }

        [JSInvokable("hideLine2")]
        public void hideLine2()
        {
            ToastObj2.HideAsync();
            StateHasChanged();
        }

        [JSInvokable("showLine2")]
        public void showLine2()
        {
            ToastObj2.ShowAsync();
            StateHasChanged();
        }

        /// <summary>
        /// Opens the shape key help dialog and always returns true.
        /// </summary>
        public async Task<bool> showHelp()
        {
            takeOffHelp.openDialog("Shape Key Guide", "You will see this menu when you click to edit a take-off shape.");

            return true;
        }

        /// <summary>
        /// Opens the measurements dialog for the current page. It collects the serialized shapes
        /// from the script, sets measureto, re-renders and waits one second. Then it picks a
        /// default unit the same way as updateMeasureMenu and opens the dialog for the order,
        /// invoice or job, checked in that order, each id in its own argument slot. With none of
        /// the three set, no dialog opens but the spinner is still hidden.
        /// </summary>
        public async void clickFabmeasure(MouseEventArgs args)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            string resultsDataJSON = "";
            if (JS != null)
            {
                resultsDataJSON = await JS.saveForApply();
            }
            measureto = true;
            StateHasChanged();
            await Task.Delay(1000);
            if (unitofMeasureDD == null)
            {
                if (_Measures != null)
                {
                    var measurement = _Measures.FirstOrDefault(x => x.measureType == unitofMeasureType && x.measureUnit == unitofMeasureUnit);
                    if (measurement != null)
                    {
                        unitofMeasureDD = measurement.MeasureID;
                    }
                }
            }
            if(order != null)
            {
                measureMents.openDialog("", "", order, DocID, pageChagnedNew!.Value, resultsDataJSON, totalCount, unitofMeasureDD, null, null, false);
            }
            else if (invoice != null)
            {
                measureMents.openDialog("", "", null, DocID, pageChagnedNew!.Value, resultsDataJSON, totalCount, unitofMeasureDD, invoice, null, false);
            }
            else if (job != null)
            {
                measureMents.openDialog("", "", null, DocID, pageChagnedNew!.Value, resultsDataJSON, totalCount, unitofMeasureDD, null, job, false);
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }
    }
}
