/*
 * Loads this job details page's lookups and feature flags from the server, handles the category,
 * hierarchy and expander callbacks, and builds the job's price figures. On the first render,
 * OnAfterRenderAsync runs the page-data, action-list and more-list loaders, then fetches three
 * layout lists, eight boolean status flags and profile data one after another, and only then
 * clears notloaded and re-renders. calculateTotals sets the first AccordionItems entry's display
 * strings to zero, starts the seven stats tasks together and awaits them all. Each stats task
 * writes one formatted figure into that same entry. Every GET here is preceded by
 * httpService.setToken(), and every job-figure request is keyed by PageData.ActivityItemID.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Globalization;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

public partial class JobsDetailsPage : JobsBase, IDisposable, IAsyncDisposable
{
    //manage the visibility of expander
    public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
    {
        // The local flag is flipped rather than read from args, so it only stays in step with the
        // checkbox if each click raises exactly one change event.
        isVisEx = !isVisEx; //toggle them, since toggling is done when clicked
        // expanderChanged is told about the change only when the checkbox reports a definite
        // value. A null (indeterminate) state still flips isVisEx and still cascades the field
        // update.
        if (args.Checked != null)
        { expanderChanged(args.Checked.Value, PanelGUID); }
        fieldUpdatedCasc(true);
        StateHasChanged();
    } //exvisCheckChanged

    /// <summary>
    /// These three layout lists stay null until the first render fills them from /GetLayouts
    /// (panelID 3, 1 and 5 in that order), so markup that reads them earlier must cope with null.
    /// </summary>
    public List<Companies_LayoutInfo> currentSiteCompanyLayoutInfo { get; set; } = null;
    public List<Companies_LayoutInfo> currentCustomerCompanyLayoutInfo { get; set; } = null;
    public List<Companies_LayoutInfo> currentContactCompanyLayoutInfo { get; set; } = null;

    /// <summary>
    /// OnAfter Render event
    /// </summary>
    /// <param name="firstRender">if it is the first render of page</param>
    /// <returns></returns>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // All the loading below runs once, on the first render only. Later renders pass straight
        // through.
        if (firstRender)
        {
            // Creates a .NET handle to this component so JavaScript can call back into it. It is
            // stored in ObjectReference.
            ObjectReference = DotNetObjectReference.Create(this);

            // The isVisExp parameter is copied only once, so later toggles made in
            // exvisCheckChanged are not reset by re-renders.
            isVisEx = isVisExp; //initial value

            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            // The pending-expander flag is cleared before the await, so the page data for
            // selContact is loaded once, with the spinner started first.
            if (ExpanderChangedd)
            {
                ExpanderChangedd = false;
                startSpinner(true);
                await setDataForPage(selContact);
            }

            // rendertoastandspin is set before the list loaders run.
            rendertoastandspin = true;
            await loadActionList();
            await loadMoreList();


            // The token is set again before every request, one request at a time. If any request
            // here throws, the rest are skipped and notloaded stays true.
            await httpService.setToken();
            // These options make property names match case-sensitively and resolve the $id/$ref
            // metadata that ReferenceHandler.Preserve expects. The same options object shape is
            // used for every GET in this file.
            currentSiteCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=" + 3, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            await httpService.setToken();
            currentCustomerCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=" + 1, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            await httpService.setToken();
            currentContactCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=" + 5, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            await httpService.setToken();

            // Each status flag is its own awaited GET that returns a bare JSON boolean. The eight
            // flags are fetched in a fixed order, never in parallel.
            invstatus = await _httpClient.GetFromJsonAsync<bool>($"/GetInvoicingStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            await httpService.setToken();

            eststatus = await _httpClient.GetFromJsonAsync<bool>($"/GetEstimatesStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            await httpService.setToken();

            projstatus = await _httpClient.GetFromJsonAsync<bool>($"/GetProjectsStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            await httpService.setToken();

            assstatus = await _httpClient.GetFromJsonAsync<bool>($"/GetAssetsStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            await httpService.setToken();

            aistatus = await _httpClient.GetFromJsonAsync<bool>($"/GetAIStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            await httpService.setToken();

            psstatus = await _httpClient.GetFromJsonAsync<bool>($"/GetPSStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            await httpService.setToken();

            tsstatus = await _httpClient.GetFromJsonAsync<bool>($"/GetTSStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            await httpService.setToken();

            sostatus = await _httpClient.GetFromJsonAsync<bool>($"/GetSOStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            await httpService.setToken();

            // profileData is the last value fetched before the page is marked as loaded.
            profileData = await _httpClient.GetFromJsonAsync<ProfileData>($"/getProfileData", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            // Holds the loading state for a further 1.5 seconds after all the data has arrived.
            await Task.Delay(1500);

            // OnAfterRenderAsync does not re-render by itself, so StateHasChanged is needed for
            // the cleared notloaded flag to reach the markup.
            notloaded = false;
            StateHasChanged();
        } //first render
    } //OnAfterRender

    public async void setFocused(bool args)
    {

    }

    #region Tabs

    public void editCategory(String args)
    {
        // Opens the stock category dialog in mode 1 with the current _cats collection.
        // StateHasChanged then re-renders so the dialog shows.
        stockcategoryDialog.openDialog(1, _cats);
        StateHasChanged();
    }

    public async void stockcategoryDialogClosed(bool args)
    {
        // setCategories replaces _cats with a new collection, so the dropdown must be rebound to
        // it afterwards, not before.
        await setCategories();
        invCatDD.triggerBinding2(_cats);
    }

    public async void hierarchySet(int?[] args)
    {
        // The spinner is shown, and on platforms other than Android and iOS a fixed 2-second delay
        // follows before the hierarchy list is rebuilt.
        await SpinnerObj.ShowAsync();
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(2000);
        }
        if (args == null)
        {
            // A null selection leaves the job with an empty hierarchy lookup collection.
            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
        }
        else
        {
            // The collection is always rebuilt from scratch, so earlier selections not present in
            // args are dropped.
            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            foreach (var item in args)
            {
                // Every element of args must be non-null, because Value throws on an empty
                // nullable.
                var HCLID = item.Value;
                await httpService.setToken();
                // Each selected id is resolved to its hierarchy definition with its own sequential
                // request.
                var hier = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>($"/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();

                // The job and definition ids are filled in only when PageData is exactly an
                // Activities_Items. For any other type, HCL keeps its default ids.
                if(PageData.GetType() == typeof(Activities_Items))
                { HCL.ActivityItemID = PageData.ActivityItemID; HCL.CompanyHierarchyDefinitionsID = hier.HierarchyDefinitionID; }

                // Entries are de-duplicated by definition id. For example, args [4, 4] fetches
                // definition 4 twice but adds only one lookup.
                if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                { PageData.HierarchyCompanyLookup.Add(HCL); }
            }
        }
        await SpinnerObj.HideAsync();
    }

    #endregion

    #region Take Picture and barcode scan

    public async Task barcodeRun(MouseEventArgs args)
    {
    }

    public async Task miscRun(MouseEventArgs args)
    {
    }

    #endregion

    public async Task setCategories()
    {
        await httpService.setToken();
        List<StockCategory> cats = await _httpClient.GetFromJsonAsync<List<StockCategory>>($"/GetStockCategory", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        // The fetched list is wrapped in a new ObservableCollection that replaces _cats, rather
        // than the old collection being updated in place. The other set* loaders below follow the
        // same pattern for their own field.
        _cats = new ObservableCollection<StockCategory>(cats);
    }

    public async Task setRegions()
    {
        await httpService.setToken();
        List<Regions> regs = await _httpClient.GetFromJsonAsync<List<Regions>>($"/GetRegions", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        // Replaces _regions with the regions fetched from /GetRegions.
        _regions = new ObservableCollection<Regions>(regs);
    }

    public async Task setDepartments()
    {
        await httpService.setToken();
        List<Departments> deps = await _httpClient.GetFromJsonAsync<List<Departments>>($"/GetDepartments", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        // Replaces _departments with the list from /GetDepartments.
        _departments = new ObservableCollection<Departments>(deps);
    }

    public async Task setDefaultContactPhoneMethods()
    {
        await httpService.setToken();
        List<DefaultContactsPhoneMethods> phmets = await _httpClient.GetFromJsonAsync<List<DefaultContactsPhoneMethods>>($"/GetDefaultContactPhones", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        // Replaces _defaultContactPhoneMethods with the default phone methods from the server.
        _defaultContactPhoneMethods = new ObservableCollection<DefaultContactsPhoneMethods>(phmets);
    }

    public async Task setDefaultContactEmailMethods()
    {
        await httpService.setToken();
        List<DefaultContactsEmailMethods> emmets = await _httpClient.GetFromJsonAsync<List<DefaultContactsEmailMethods>>($"/GetDefaultContactEmails", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        // Replaces _defaultContactEmailMethods with the default email methods from the server.
        _defaultContactEmailMethods = new ObservableCollection<DefaultContactsEmailMethods>(emmets);
    }

    private async void valueUserDChagned(string args) { }

    public async Task<bool> calculateTotals(long assID, CancellationToken canToken)
    {
        List<Task> statslist = new List<Task>();
        // AccordionItems must contain at least one entry, or every FirstOrDefault() access here
        // throws. Figures are reset first so values from a previous run are not shown while the
        // new ones load. In en-US culture, "C2" of 0 gives "$0.00".
        AccordionItems.FirstOrDefault().totalLabor = 0.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        AccordionItems.FirstOrDefault().totalParts = 0.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        // Markup is reset to the plain string "0", not to a percentage, until stats3 writes its
        // "P2" value.
        AccordionItems.FirstOrDefault().markup = 0.ToString();
        AccordionItems.FirstOrDefault().grossPrice = 0.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        AccordionItems.FirstOrDefault().tax = 0.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        AccordionItems.FirstOrDefault().netPrice = 0.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        AccordionItems.FirstOrDefault().totalProfit = 0.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
        // Each stats task starts running as soon as it is created here. The list only collects the
        // tasks so they can be awaited together.
        statslist.Add(stats1(assID, canToken));
        statslist.Add(stats2(assID, canToken));
        statslist.Add(stats3(assID, canToken));
        statslist.Add(stats4(assID, canToken));
        statslist.Add(stats5(assID, canToken));
        statslist.Add(stats6(assID, canToken));
        statslist.Add(stats7(assID, canToken));
        // WhenAll waits for all seven tasks. If any of them throws, including by cancellation, the
        // exception surfaces here after all have finished, and the re-render and the true result
        // are skipped.
        await Task.WhenAll(statslist.AsParallel().Select(async task =>
        {
            await task;
            return;
        }));
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Fills totalLabor with the timesheet price plus the parts-and-labor price. For example, 120.5
    /// + 80 = 200.5, shown as "$200.50" in en-US.
    /// </summary>
    private async Task stats1(long custID, CancellationToken canToken)
    {
        #region PARTS + LABOR (Timesheets)

        await httpService.setToken();
        var totjts = await _httpClient.GetFromJsonAsync<float>($"/calculateJobTimesheetsPrice?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        // Convert.ToDecimal on a float keeps at most 7 significant digits, so very large totals
        // are rounded before formatting.
        decimal dectotjts = Convert.ToDecimal(totjts);

        #endregion PARTS + LABOR (Timesheets)

        #region Parts and labor

        await httpService.setToken();
        var totjpartslabor = await _httpClient.GetFromJsonAsync<float>($"/calculateJobPartsLaborPrice?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        decimal dectotjpartslabor = Convert.ToDecimal(totjpartslabor) + dectotjts;

        #endregion Parts and labor

        AccordionItems.FirstOrDefault().totalLabor = dectotjpartslabor.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

        // Cancellation is checked only after the figure has been written, so a cancelled run still
        // updates the display.
        if (canToken.IsCancellationRequested)
        { canToken.ThrowIfCancellationRequested(); }
    }

    /// <summary>
    /// Fills totalParts with the parts price alone.
    /// </summary>
    private async Task stats2(long custID, CancellationToken canToken)
    {
        #region PARTS

        await httpService.setToken();
        var totjparts = await _httpClient.GetFromJsonAsync<float>($"/calculateJobPartsPrice?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        decimal dectotjparts = Convert.ToDecimal(totjparts);

        #endregion PARTS

        AccordionItems.FirstOrDefault().totalParts = dectotjparts.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

        if (canToken.IsCancellationRequested)
        { canToken.ThrowIfCancellationRequested(); }
    }

    /// <summary>
    /// Works out the markup as (price − cost) / cost. Price is timesheets + parts +
    /// parts-and-labor, and cost is the sum of the matching three cost endpoints. The parts and
    /// timesheet prices are requested again here rather than shared with the other tasks.
    /// </summary>
    private async Task stats3(long custID, CancellationToken canToken)
    {
        #region PARTS

        await httpService.setToken();
        var totjparts = await _httpClient.GetFromJsonAsync<float>($"/calculateJobPartsPrice?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        decimal dectotjparts = Convert.ToDecimal(totjparts);

        #endregion PARTS

        #region PARTS(COST)

        await httpService.setToken();
        var totjpartscost = await _httpClient.GetFromJsonAsync<float>($"/calculateJobPartsCost?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        decimal dectotjpartscost = Convert.ToDecimal(totjpartscost);

        #endregion PARTS(COST)

        #region Parts and labor

        await httpService.setToken();
        var totjpartslabor = await _httpClient.GetFromJsonAsync<float>($"/calculateJobPartsLaborPrice?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        decimal dectotjpartslabor = Convert.ToDecimal(totjpartslabor);

        #endregion Parts and labor

        #region Parts and labor(COST)

        await httpService.setToken();
        var totjpartslaborcost = await _httpClient.GetFromJsonAsync<float>($"/calculateJobPartsLaborCost?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        decimal dectotjpartslaborcost = Convert.ToDecimal(totjpartslaborcost);

        #endregion Parts and labor(COST)

        #region PARTS + LABOR (Timesheets)(COST)

        await httpService.setToken();
        var totjtscost = await _httpClient.GetFromJsonAsync<float>($"/calculateJobTimesheetsCost?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        decimal dectotjtscost = Convert.ToDecimal(totjtscost);

        #endregion PARTS + LABOR (Timesheets)(COST)

        #region PARTS + LABOR (Timesheets)

        await httpService.setToken();
        var totjts = await _httpClient.GetFromJsonAsync<float>($"/calculateJobTimesheetsPrice?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        // Price total. For example, timesheets 50 + parts 60 + parts-and-labor 40 = 150.
        decimal dectotjpartsandlabor = Convert.ToDecimal(totjts) + dectotjparts + dectotjpartslabor;

        #endregion PARTS + LABOR (Timesheets)

        decimal cost = dectotjtscost + dectotjpartscost + dectotjpartslaborcost;

        // "P2" multiplies by 100. With price 150 and cost 100, (150 − 100) / 100 = 0.5 gives
        // "50.00%". A zero cost gives "0.00%" instead of dividing by zero. Spaces are removed
        // because some cultures put one before the percent sign.
        AccordionItems.FirstOrDefault().markup = ((cost != 0) ? ((dectotjpartsandlabor - cost) / cost) : 0).ToString("P2",System.Globalization.CultureInfo.CurrentCulture).Replace(" ",string.Empty);

        if (canToken.IsCancellationRequested)
        { canToken.ThrowIfCancellationRequested(); }
    }

    /// <summary>
    /// Fills grossPrice with the job's total gross as returned by the server.
    /// </summary>
    private async Task stats4(long custID, CancellationToken canToken)
    {
        #region Job total gross

        await httpService.setToken();
        var totg = await _httpClient.GetFromJsonAsync<float>($"/calculateJobTotalGross?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        decimal dectotg = Convert.ToDecimal(totg);

        #endregion Job total gross

        AccordionItems.FirstOrDefault().grossPrice = dectotg.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

        if (canToken.IsCancellationRequested)
        { canToken.ThrowIfCancellationRequested(); }
    }

    /// <summary>
    /// Fills tax with the job's tax figure from /calculateJobTax.
    /// </summary>
    private async Task stats5(long custID, CancellationToken canToken)
    {
        #region Job tax

        await httpService.setToken();
        var tax = await _httpClient.GetFromJsonAsync<float>($"/calculateJobTax?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        decimal dectax = Convert.ToDecimal(tax);

        #endregion Job tax

        AccordionItems.FirstOrDefault().tax = dectax.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

        if (canToken.IsCancellationRequested)
        { canToken.ThrowIfCancellationRequested(); }
    }

    /// <summary>
    /// Fills netPrice with the job's total net price from the server.
    /// </summary>
    private async Task stats6(long custID, CancellationToken canToken)
    {
        #region Job total net

        await httpService.setToken();
        var totn = await _httpClient.GetFromJsonAsync<float>($"/calculateJobTotalNetPrice?jobid=" + PageData.ActivityItemID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
        decimal dectotn = Convert.ToDecimal(totn);

        #endregion Job total net

        AccordionItems.FirstOrDefault().netPrice = dectotn.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

        if (canToken.IsCancellationRequested)
        { canToken.ThrowIfCancellationRequested(); }
    }

} //class
