/*
 * Runs the measuring and drawing tools of the take-off page against a plan canvas held in a
 * browser module, reached through the JS interop field. Toolbar handlers disable the other buttons
 * and forward each tool start or stop to that module. maxiLoad opens the toolbox dialog for one
 * item: it saves the current page, stores the item's IDs and units, fetches the running total of
 * the other pages and reloads the item's saved shapes. clickFabmeasureSave reads the drawing back
 * as a string and hands it, with the total and unit, to the measurements dialog for the order,
 * invoice or job. The first render loads the company country, which sets the default units and the
 * wording of the volume help. Disposal releases the guide notifiers, the JS modules and the .NET
 * object reference passed to the canvas.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using mibetix.UIComponents;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;

namespace mibetix.TakeOffs;


public partial class TakeOffPage:ComponentBase, IDisposable, IAsyncDisposable
{
    [Inject]
    private GuideMethodsTakeOffsMeasure gm { get; set; }
    [Inject]
    private HttpClient _httpClient { get; set; }
    [Inject]
    private HttpService httpService { get; set; }
    /// <summary>
    /// Drawing panel width, set in OnAfterRenderAsync to 200px while Opened is true and 55px
    /// otherwise.
    /// </summary>
    public string drawWidth = "55px";
    [Inject]
    private IJSRuntime JsRuntime { get; set; }
    public class MeasureUnit
    {
        public int? ID { get; set; }
        public string? Text { get; set; }
    }
    /// <summary>
    /// Gathers the drawn shapes, picks a unit of measure if none is set, and opens the measurements
    /// dialog for whichever parent record is loaded.
    /// </summary>
    public async void clickFabmeasureSave()
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        // Stays empty when no JS module is attached, so the dialog then receives an empty drawing
        // string.
        var Jdata = "";

        if (JS != null)
        { Jdata = await JS.saveForApply(); }
        measureto = true;
        StateHasChanged();

        await Task.Delay(1000);

        // When no unit is chosen yet, the first MiniUOM whose type and unit both match the current
        // pair supplies the ID; with no match it stays unset.
        if (!unitofMeasureDD.HasValue && _Measures != null)
        {
            var use = _Measures.FirstOrDefault(x => x.measureType == unitofMeasureType && x.measureUnit == unitofMeasureUnit);
            if (use != null)
            {
                unitofMeasureDD = use.MeasureID;
            }
        }



        // Order is checked before invoice, and invoice before job, so only one dialog opens; with
        // none of them set no dialog opens, but the spinner is still hidden.
        if (order.HasValue)
        {
            measureMents.openDialog("", "", order, DocID, pageChagnedNew.Value, Jdata, totalCount, unitofMeasureDD, null, null, true);
        }
        else if (invoice.HasValue)
        {
            measureMents.openDialog("", "", null, DocID, pageChagnedNew.Value, Jdata, totalCount, unitofMeasureDD, invoice, null, true);
        }
        else if (job.HasValue)
        {
            measureMents.openDialog("", "", null, DocID, pageChagnedNew.Value, Jdata, totalCount, unitofMeasureDD, null, job, true);
        }        
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }
    public async void clickFabdelete(MouseEventArgs args)
    {
        await JS.deleteAll();

    }

    public async void clickFabundo(MouseEventArgs args)
    {
        await JS.undos();
    }

    /// <summary>
    /// Shows the toolbox again without reloading any item data, unlike maxiLoad.
    /// </summary>
    public async Task maxi()
    {
        dOpened = true;
        await toolboxDialog.ShowAsync();
        StateHasChanged();

    }
    /// <summary>
    /// Hides the toolbox through hardClose, keeping the spinner up for a fixed two seconds before
    /// re-rendering.
    /// </summary>
    public async Task closi()
    {
        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.ShowAsync();
        }
       await hardClose();
        await Task.Delay(2000);
        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.HideAsync();
        }
        StateHasChanged();

    }
    /// <summary>
    /// Arguments left null keep the values from an earlier call, so item IDs and units carry over
    /// between openings unless they are replaced.
    /// </summary>
    public async Task maxiLoad(long? _orderItemID = null, long? _invoiceItemID = null, long? _changeOrderItemID = null, long? _jobItemID = null, int? _unitofMeasureUnit = null, int?_unitofMeasureType = null, bool _measureOnly =false)
    {
        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.ShowAsync();
        }
        measureOnly = _measureOnly;
        // The page on screen is saved first, so its shapes are kept before the item context
        // changes.
        if (currentPage.HasValue)
        {
            await saveAndChange(currentPage.Value,true);
        }
        if (_unitofMeasureUnit.HasValue)
        {
            unitofMeasureUnit = _unitofMeasureUnit;
        }
        if (_unitofMeasureType.HasValue)
        {
            unitofMeasureType = _unitofMeasureType;
        }

        if (_orderItemID.HasValue)
        {
            orderItemID = _orderItemID;
        }
        if (_invoiceItemID.HasValue)
        {
            invoiceItemID = _invoiceItemID;
        }
        if (_changeOrderItemID.HasValue)
        {
            changeOrderItemID = _changeOrderItemID;
        }
        if (_jobItemID.HasValue)
        {
            jobItemID = _jobItemID;
        }

        dOpened = true;
        if (toolboxDialog != null)
        {
            await toolboxDialog.ShowAsync();
        }

        if (pageChagnedNew.HasValue)
        {
            // Of the item IDs, only orderItemID goes into this request, alongside the document and
            // page number.
            var plandata = new planObjectsData
            {
                docID = DocID,
                orderItemID = orderItemID,
                PageN = (int)pageChagnedNew,
            };
            await httpService.setToken();
            // Preserve makes the serializer write reference metadata for the request object; the
            // reply is read as a single float into othtotal.
            var jsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            othtotal = await (await _httpClient.PostAsJsonAsync("/totalOtherPages", plandata, jsonOptions)).Content.ReadFromJsonAsync<float>(jsonOptions);
        }
        // Totals start at zero for the new item; reloaded shapes are expected to build them up
        // again.
        totalCount = 0;
        disptotalCount = 0;
        disptotalCountStandard = 0;
        await Task.Delay(1000);

        // The item's units become the active ones before unitschanging and measureschanging apply
        // them.
        measureType = unitofMeasureType;
        countMeasureUnit = unitofMeasureUnit;

        await unitschanging(unitofMeasureUnit);
        await measureschanging(unitofMeasureType);

        // Types 2 and 6 are the ones for which showHelpM3 has help text, prompting the user to set
        // a depth.
        if(measureType ==2 || measureType == 6)
        {
            await showHelpM3();
        }

        // The first item ID that has a value decides which saved drawing is reloaded; the others
        // are ignored.
        if (orderItemID.HasValue)
        {

            await loadDataBack(orderItemID.Value, DocID, currentPage.Value);
            await Task.Delay(1000);
        }
        else if (invoiceItemID.HasValue)
        {

            await loadDataBack(invoiceItemID.Value, DocID, currentPage.Value);
            await Task.Delay(1000);

        }
        else if (changeOrderItemID.HasValue)
        {

            await loadDataBack(changeOrderItemID.Value, DocID, currentPage.Value);
            await Task.Delay(1000);

        }
        else if (jobItemID.HasValue)
        {

            await loadDataBack(jobItemID.Value, DocID, currentPage.Value);
            await Task.Delay(1000);
        }
        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.HideAsync();
        }
        // Marks that a drawing session has been loaded, then re-renders with the spinner hidden.
        hasDrawn = true;
        StateHasChanged();
    }
    /// <summary>
    /// Both answers hide and minimise the toolbox; only a true answer saves the drawing first.
    /// </summary>
    public async void confirmMinim(bool args)
    {
        if (args)
        {
            saveAndClose();
            dOpened = false;
            await toolboxDialog.HideAsync();
            dialogMinim(true);

            StateHasChanged();
        }
        else
        {
            dOpened = false;
            await toolboxDialog.HideAsync();
            dialogMinim(true);

            StateHasChanged();
        }
    }
    /// <summary>
    /// Sessions opened with measureOnly are closed completely; any other session is saved and
    /// minimised. The result is true in both cases.
    /// </summary>
    public async Task<bool> minim()
    {
        if (measureOnly)
        {
            await closi();
        }
        else
        {
            saveAndClose();
            dOpened = false;
            await toolboxDialog.HideAsync();
            dialogMinim(true);

            StateHasChanged();

        }
        return true;
    }
    /// <summary>
    /// For country ID 3 the text depends on the type: 2 gives the cf message, 6 the cy message, any
    /// other type none. For every other country the M³ message is shown whatever the type.
    /// </summary>
    public async Task<bool> showHelpM3()
    {
        if (companyCountry.CountryID == 3)
        {
            if (measureType == 2)
            {
                takeOffHelpM3.openDialog("cf - Volume", "You have selected cf for volume, ensure you click properties and set the depth to enable calculation.");
            }
            if (measureType == 6)
            {
                takeOffHelpM3.openDialog("cy - Volume", "You have selected cy for volume, ensure you click properties and set the depth to enable calculation.");
            }
        }
        else
        {
            takeOffHelpM3.openDialog("M³ - Volume", "You have selected M³ for volume, ensure you click properties and set the depth to enable calculation.");
        }
        return true;
    }
    public ScreenSizeJSInterop JSscreen { get; set; }


    /// <summary>
    /// A new screen-size interop object is created on each call and kept in JSscreen so
    /// DisposeAsync can release it.
    /// </summary>
    public async void scrollOpen(string args)
    {
        JSscreen = new ScreenSizeJSInterop(JsRuntime);
        await JSscreen.scrollTop(args);
    }
    /// <summary>
    /// Scaling starts only when args is true; a false answer does nothing.
    /// </summary>
    public async void startMeasurePost(bool args)
    {
        if (args)
        { await startMeasure(); }
    }
    /// <summary>
    /// Asks the user to start scaling, with touch wording on Android and iOS and click wording
    /// elsewhere.
    /// </summary>
    public async Task<bool> startMeasurePre()
    {
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            confirmDialog.openDialog("Scale Page", "Touch on the plan to start.");
        }
        else
        {
            confirmDialog.openDialog("Scale Page", "Click on the plan to start.");
        }

        StateHasChanged();
        return true;
    }

    public bool takeOffguideshow { get; set; }
    /// <summary>
    /// The guide opens only while no scale has been set; once totalScale has a value this does
    /// nothing.
    /// </summary>
    public async Task openGuidePlan()
    {
        if (totalScale == null)
        {
            takeOffguideshow = true;
            await Task.Delay(1000);
            StateHasChanged();
        }


    }
    /// <summary>
    /// Hides both apply buttons and shows the scale control before the module enters scale mode.
    /// </summary>
    public async Task<bool> startMeasure()
    {
        showApply = false;
        showApplymeasure = false;
        showScale = true;
        disableAllButtons();
        await JS.startMeasure();
        StateHasChanged();
        return true;
    }
    public async Task<bool> stopMeasure()
    {
        await JS.stopMeasure();
        return true;
    }

    /// <summary>
    /// Each drawing tool disables the other buttons first; the stop methods below call the module
    /// without changing any button state.
    /// </summary>
    public async Task<bool> startLine()
    {
        disableAllButtons();
        await JS.startLine();
        return true;
    }
    public async Task<bool> startPoly()
    {
        disableAllButtons();
        await JS.startPoly();
        return true;
    }
    public async Task<bool> stopPoly()
    {
        await JS.stopPoly();
        return true;
    }

    public async Task<bool> startSquare()
    {
        disableAllButtons();
        await JS.startSquare();
        return true;
    }
    public async Task<bool> startElipse()
    {
        disableAllButtons();
        await JS.startElipse();
        return true;
    }
    /// <summary>
    /// Toggles the marker tool on markStarted, so repeated calls alternate between starting and
    /// ending it.
    /// </summary>
    public async Task<bool> startMarker()
    {
        if(!markStarted)
        await startMark();
        else
        await endMark();
        return true;
    }
    public async Task<bool> startMark()
    {
        await JS.startMarker();
        markStarted = true;
        return true;
    }
    public async Task<bool> endMark()
    {
        await JS.endMarker();
        markStarted = false;
        return true;
    }
    public async Task<bool> stopSquare()
    {
        await JS.stopSquare();
        return true;
    }
    /// <summary>
    /// For type 6 the depth is divided by 36 before it reaches the module, so 72 is sent as 2;
    /// other types send it unchanged. The properties dialog closes afterwards.
    /// </summary>
    public async Task<bool> setDepth()
    {
        if(measureType == 6)
        {
         await JS.setDepth(depth/36);
        }
        else
        {
            await JS.setDepth(depth);
        }
        await propDialog.HideAsync();
        return true;
    }
    /// <summary>
    /// A zero angle or height is skipped, so neither can be set to 0 from here. For type 5 the
    /// height is divided by 3, so 9 is sent as 3.
    /// </summary>
    public async Task<bool> setAngleH()
    {
        await Task.Delay(200);
        if (angle != 0)
        {
            await JS.setAngle(angle);
        }
        if (height != 0)
        {
            if (measureType == 5)
            {
                await JS.setHeight(height / 3);
            }
            else
            {
                await JS.setHeight(height);
            }
        }
        await propDialog.HideAsync();
        return true;
    }
    public async Task<bool> setHeight()
    {
        return true;
    }
    public async Task<bool> setAngle()
    {
        return true;
    }

    public bool Checked { get; set; } = true;


    /// <summary>
    /// Z-index of the page's overlays; a parent component can override the default of 3102.
    /// </summary>
    [Parameter]
    public double zindex { get; set; } = 3102;
    /// <summary>
    /// Tracks whether the toolbox dialog is shown; the show and hide methods set it.
    /// </summary>
    public bool dOpened = true;

    public Countries? companyCountry { get; set; }
    /// <summary>
    /// On first render only: creates the .NET reference given to the canvas, loads the company data
    /// and picks the default units and panel width.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            _currentComponentReference = DotNetObjectReference.Create(this);

            var jsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // The token is set again before each request.
            await httpService.setToken();
            await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", jsonOptions);


            await httpService.setToken();
            companyCountry = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", jsonOptions);

            // Country ID 3 switches the default units text to "f" and both measure settings to 1.
            if ( companyCountry != null && companyCountry.CountryID == 3)
            {
                unitsText = "f"; 
                measureUnit = 1;
                measureType = 1;
            }

            // On Android and iOS the panel keeps its current Opened state; elsewhere Opened is
            // flipped once, and either way the width follows it.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                if (Opened)
                    drawWidth = "200px";
                else
                    drawWidth = "55px";

                StateHasChanged();
            }
            else
            {
                Opened = !Opened;

                if (Opened)
                    drawWidth = "200px";
                else
                    drawWidth = "55px";

                StateHasChanged();
            }
            firstRender = false;
        }
    }


    /// <summary>
    /// Units label for lengths; it is replaced with "f" when the company country ID is 3.
    /// </summary>
    public string unitsText = "m";
    public string unitsTextStandard = "m";




    /// <summary>
    /// Codes checked in this file: 2 and 6 show the volume help, 5 divides the height by 3 and 6
    /// divides the depth by 36.
    /// </summary>
    private int? measureType { get; set; } = 0;
    private int? measureUnit { get; set; } = 0;
    private int? countMeasureUnit { get; set; } = 2;

    public List<MiniUOM> _Measures { get; set; } = new List<MiniUOM>();

    /// <summary>
    /// Starts at 1, so the MiniUOM lookup in clickFabmeasureSave runs only after this has been
    /// cleared.
    /// </summary>
    private int? unitofMeasureDD { get; set; } =  1;
    private string types { get; set; } = "";

    private float scale1finches { get; set; } = -1.0f;

    public string itemName = "Description";
    public string topBarH = "50px";
    public bool showApply = true;
    public bool showApplymeasure = true;


    /// <summary>
    /// Releases the eight guide notifiers, empties the unit list and frees the .NET reference; the
    /// JS modules are left to DisposeAsync.
    /// </summary>
    public void Dispose()
    {
        if (guideNot1 != null)
        {
            guideNot1.Dispose();
        }
        if (guideNot2 != null)
        {
            guideNot2.Dispose();
        }
        if (guideNot3 != null)
        {
            guideNot3.Dispose();
        }
        if (guideNot4 != null)
        {
            guideNot4.Dispose();
        }
        if (guideNot5 != null)
        {
            guideNot5.Dispose();
        }
        if (guideNot6 != null)
        {
            guideNot6.Dispose();
        }
        if (guideNot7 != null)
        {
            guideNot7.Dispose();
        }
        if (guideNot8 != null)
        {
            guideNot8.Dispose();
        }
        if (_Measures != null)
        {
            _Measures.Clear();
        }
        if (_currentComponentReference != null)
        {
            _currentComponentReference?.Dispose();
        }
    }
    /// <summary>
    /// Disposes both JS interop modules first, then does the same cleanup as Dispose; each step
    /// checks for null, so a partly built page can be disposed.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (JS != null)
        {
            await JS.DisposeAsync();
        }
        if (JSscreen != null)
        {
            await JSscreen.DisposeAsync();
        }
        if (guideNot1 != null)
        {
            await guideNot1.DisposeAsync();
        }
        if (guideNot2 != null)
        {
            await guideNot2.DisposeAsync();
        }
        if (guideNot3 != null)
        {
            await guideNot3.DisposeAsync();
        }
        if (guideNot4 != null)
        {
            await guideNot4.DisposeAsync();
        }
        if (guideNot5 != null)
        {
            await guideNot5.DisposeAsync();
        }
        if (guideNot6 != null)
        {
            await guideNot6.DisposeAsync();
        }
        if (guideNot7 != null)
        {
            await guideNot7.DisposeAsync();
        }
        if (guideNot8 != null)
        {
            await guideNot8.DisposeAsync();
        }
        if (_Measures != null)
        {
            _Measures.Clear();
        }
        if (_currentComponentReference != null)
        {
            _currentComponentReference?.Dispose();
        }
    }
    public class MeasureTypes
    {
        public int? ID { get; set; }
        public string? Text { get; set; }
    }




}
