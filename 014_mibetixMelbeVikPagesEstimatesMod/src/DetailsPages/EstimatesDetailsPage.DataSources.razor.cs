/*
 * Loads lookup lists, page setup data and summary figures for an order-based estimate details page
 * from HTTP endpoints, and keeps them in fields and observable collections that the page binds to.
 * Each fetch calls httpService.setToken first and then GetFromJsonAsync with the same serializer
 * options, so the token setup always comes before the request. On first render, OnAfterRenderAsync
 * loads company details, guides, action and more lists and statuses, then the page data and
 * invoicing list. setDataSources switches the page to a given order and resets its quote state.
 * Expanding the totals panel runs calculateTotals, which zeroes the first accordion item's figures
 * and then fills them from stats tasks that run concurrently.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.Helpers;
using mibetix.MelbeVik.Pages.Admin;
using mibetix.MelbeVik.Pages.CRM;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using Syncfusion.Blazor.Calendars;
using Syncfusion.XlsIO;
using Dropdowns = Syncfusion.Blazor.Buttons;
using System.Threading;
using mibetix.shared.Services;
using Accelist.FluentValidation.Blazor;
using FluentValidation;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;

public partial class EstimatesDetailsPage : EstimatesBase, IDisposable, IAsyncDisposable
{
    protected override async Task OnParametersSetAsync()
    {
        // Runs each time the parent supplies parameters, so _isEditing follows the latest
        // isEditing value rather than only the first one.
        _isEditing = isEditing;
    }

    //Nominals

    public async Task setNominals()
    {
        // Every request in this file is preceded by this call, so the client has its token before
        // the HTTP call goes out.
        await httpService.setToken();

        // With PropertyNameCaseInsensitive false, JSON names must match property names exactly.
        // ReferenceHandler.Preserve resolves any $id/$ref metadata into shared object references,
        // and MaxDepth 128 allows deeply nested payloads.
        var response = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        });

        // The ObservableCollection constructor throws ArgumentNullException if the body was JSON
        // null, so an empty result must arrive as an empty array.
        _nominalCodes = new ObservableCollection<NominalCodes>(response);

    }
    
    
    public async Task setTaxCodes()
    {
        await httpService.setToken();

        // Sales tax codes go to _taxCodes, and the mini list fetched next goes to _allTaxCodes.
        var response = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesSales", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        _taxCodes = new ObservableCollection<MiniTaxCodes>(response);
        
        
        // The token is set again before the second request. The two calls run one after the other,
        // so if the first throws, _allTaxCodes is not refreshed.
        await httpService.setToken();

        var response2 = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesMini", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        _allTaxCodes = new ObservableCollection<MiniTaxCodes>(response2);

    }

    public async Task setTaxCodesP()
    {
        await httpService.setToken();

        // This is the purchase-side counterpart of setTaxCodes and fills only _taxCodesP.
        var response = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesPurchase", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        _taxCodesP = new ObservableCollection<MiniTaxCodes>(response);

    }
    
    //Click the component
    private async void expanderclick()
        {
            
            // Totals load only when the panel goes from collapsed to expanded. expanderclose
            // resets the flag, so every later expand recalculates.
            if (isExpanded == false)
            {
            // The spinner is shown only when its component reference exists.
            if (SpinnerObjAc != null)
            { await SpinnerObjAc.ShowAsync(); }

            // A new token source is created for each expansion and stored in source, so that field
            // can cancel this run.
            source = new CancellationTokenSource();
                try
                {
                    // A cancelled run is swallowed here, so the spinner is still hidden and the
                    // panel still marked expanded. Other exceptions are not caught.
                    await calculateTotals(PageData.OrderID, source.Token);
                }
                catch (OperationCanceledException)
                {
                }
            
            if (SpinnerObjAc != null)
            { await SpinnerObjAc.HideAsync(); }
            // This is set only after the totals finish, so a click during loading starts another
            // calculation with a new token source.
            isExpanded = true;
            }
            
        }
        
        private async void expanderclose()
        {
            // Clearing the flag makes the next expanderclick reload the totals.
            isExpanded = false;
        }
        public bool renderTrans { get; set; } = false;
        
        public async Task<bool> setDataSources(Orders selectedContacts)
        {
           
            // Dropdown sources are loaded before PageData is replaced, so the new order binds
            // against current lists.
            await setDropdownSources();
            PageData = selectedContacts;
          
            // This renders the newly assigned order before the slower loads below.
            StateHasChanged();
            parentID = PageData.CustomerID;
            // Quote lists from the previous order are emptied so they do not appear under the new
            // one.
            QLData.Clear();
            QLQuoteData.Clear();
            // The comparison is against true, so a false or null IsProp selects "quote".
            if (PageData.IsProp == true)
            {
                stringChecked = "proposal";
            }
            else
            {
                stringChecked = "quote";
            }
            
            await loadTemplateItemsList();
    
           // The job-type tax result is kept in jobTTaxSet after the template items have loaded.
           jobTTaxSet = await checkIfJobtypeTax();
        
            StateHasChanged();
       
            // This always returns true when no step throws, so callers use it only as a completion
            // signal.
            return true;
        }

        public async void jobTypeChanged(int? args)
        {
                // A null selection is ignored. Otherwise the value is held in tempJTID and a
                // confirmation dialog opens; this method does not change the estimate's type
                // itself.
                if(args.HasValue)
                {
                    tempJTID = args.Value;
                    ConfirmDialogs.openDialog("Confirm!", "Are you sure you want to change the estimate type?");
                }
        }
        
        /// <summary>
        /// This is a wrapper over setTypes that returns true once the types are loaded.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setTypes();
            
            return true;
        }
        
        
        public async void assetTypeDialogClosed(bool args)
        {
            await setTypes();

            // The types are reloaded first, so the dropdown is rebound with the list as it stands
            // after the dialog closed.
            assTypeDD.triggerBinding2(_Types);

        }
        
        public async void setFocusedStockType(bool args)
        {
            
           
        }

      

        public void clearDataSource()
        {
            // The current order is replaced with a blank Orders instance instead of being cleared
            // field by field.
            var ass = new Orders();
          
            PageData = ass;
           
        }
        
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            // The flag is toggled on every call, whether or not Checked has a value.
            isVisEx = !isVisEx; 
          
            
            if (args.Checked.HasValue)
            {
                // The expander is notified only when the checkbox reports a definite state, using
                // this panel's PanelGUID.
                expanderChanged(args.Checked.Value, PanelGUID);
              
            }
            
            // The cascading field update and re-render happen on every call, including when
            // Checked is null.
            fieldUpdatedCasc(true);
            StateHasChanged();
        }

        /// <summary>
        /// These are per-role company layout lists (site, customer, invoice, contact); a null value
        /// means the list has not been set.
        /// </summary>
        public List<Companies_LayoutInfo>? currentSiteCompanyLayoutInfo { get; set; }
        public List<Companies_LayoutInfo>? currentCustomerCompanyLayoutInfo { get; set; }
        
        public List<Companies_LayoutInfo>? currentInvoiceCompanyLayoutInfo { get; set; }
        
        public List<Companies_LayoutInfo>? currentContactCompanyLayoutInfo { get; set; }
        
        public bool reloaded { get; set; } = false;
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                
                // This creates the .NET reference that JavaScript interop can call back into. It
                // is done once, on the first render.
                ObjectReference = DotNetObjectReference.Create(this);

                JSscreen = new ScreenSizeJSInterop(JsRuntime);

                // The working visibility flag starts from the isVisExp value.
                isVisEx = isVisExp;

                CanRenderDetails = true;
                
                Console.WriteLine("initcontdetails");

                 if (localStorage != null)
                    {
                        // This is left unset when no local storage service is available; otherwise
                        // it reads the stored "proAdvice" flag, which may be null.
                        proAdvice = await localStorage.GetItemAsync<bool?>("proAdvice");
                    }
                    
                    if (ExpanderChangedd)
                    {
                        ExpanderChangedd = false;
                    }
                    
                    await httpService.setToken();

                    // Company details are fetched here to get CompanyCatalog, which selects the
                    // guide popups.
                    var customer = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // Guides are cleared and reloaded only while countests is below 1. Both the
                    // local and the main guide lists are emptied before the local list is
                    // replaced.
                    if (countests < 1)
                    {
                        gm.guidesLocal.Clear();
                        gm.guides.Clear();

                        gm.guidesLocal = await gm.getAllGuidePopups(customer.CompanyCatalog.ToString(),
                            "GuideLogEstimateDetails");
                    }
                    rendertoastandspin = true;
                    
                    await httpService.setToken();

                     // The same endpoint is fetched again, and this copy is kept in CompanyG for
                     // later use.
                     CompanyG = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    
                    await loadActionList();
                  
                    
                    await loadMoreList();
                    
                    await httpService.setToken();

                    var allstatuses = await _httpClient.GetFromJsonAsync<AllStatuses>("/GetAllStatus", new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // Each status group from the one response is copied into its own field for
                    // separate bindings.
                    invstatus = allstatuses.GetInvoicingStatus;
                    eststatus = allstatuses.GetEstimatesStatus;
                    projstatus = allstatuses.SetProjectsStatus;
                    assstatus = allstatuses.GetAssetsStatus;
                    aistatus = allstatuses.GetAIStatus;
                    psstatus = allstatuses.GetPSStatus;
                    tsstatus = allstatuses.GetTSStatus;
                    sostatus = allstatuses.GetSOStatus;

                    // The spinner is started before the page data and invoicing list load.
                    startSpinner.Invoke(true);
                    
                    // The page data for selContact loads before the invoicing list, and the two
                    // run one after the other.
                    await setDataForPage(selContact);
                    await loadInvoicingList();

                    // This is cleared only after every step above completes, so an exception
                    // earlier leaves notloaded true.
                    notloaded = false;

                // This re-render is inside the first-render branch, so later renders do not
                // trigger it.
                StateHasChanged();
            }
        }
        
              public async void setFocused(bool args)
              {
            
              }
        
        public void editCategory(string args)
        {
            // The category dialog opens in mode 1 with the current _cats list.
            stockcategoryDialog.openDialog(1, _cats);

            StateHasChanged();
        }
        
        public async void stockcategoryDialogClosed(bool args)
        {
            
            await setCategories();

            // Categories are reloaded first, so the dropdown receives the list as edited in the
            // dialog.
            invCatDD.triggerBinding2(_cats);
        }
        
        public async void hierarchySet(int?[] args)
        {
            // The spinner stays visible across the delay and all definition requests below.
            await SpinnerObj.ShowAsync();

            // Except on Android and iOS, this waits two seconds before building the lookup.
            if(!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            { await Task.Delay(2000); }

            if(args == null)
            {

                
                // A null selection replaces the lookup with an empty collection, which drops all
                // earlier hierarchy links.
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                
            }
            else
            {

                // The collection is also rebuilt from empty here, so the result reflects only the
                // IDs in args.
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();

                foreach (int HCLID in args)
                {
                    await httpService.setToken();

                    // Each ID triggers its own request, one after another, so three IDs mean three
                    // round trips.
                    var selHcl = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();

                    // This is an exact type check: for an instance of a subclass of Orders, HCL
                    // keeps its default IDs.
                    if (PageData.GetType() == typeof(Orders))
                    {
                        HCL.OrderID = PageData.OrderID;
                        HCL.CompanyHierarchyDefinitionsID = selHcl.HierarchyDefinitionID;
                    }



                    // Duplicates by definition ID are skipped. For example, if args [4, 7, 4]
                    // return definitions 4, 7 and 4, the lookup ends with two entries.
                    if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }
                }
            }

            await SpinnerObj.HideAsync();



        }


        public async Task barcodeRun(MouseEventArgs args)
        {
        }
        
        public async Task miscRun(MouseEventArgs args)
        {
        }
        
        
        //Stock, mini stock
        public async Task setCategories()
        {
            await httpService.setToken();

            // Stock categories are fetched and stored in _cats, which editCategory and
            // stockcategoryDialogClosed use.
            var response = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });


            _cats = new ObservableCollection<StockCategory>(response);

        }
        
        
        
        //Regions
        public async Task setRegions()
        {
            await httpService.setToken();

            // Regions are loaded into _regions in the same way as the other lookup lists.
            var response = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            _regions = new ObservableCollection<Regions>(response);

        }
        
        //Departments
        public async Task setDepartments()
        {
            await httpService.setToken();

            // Departments are loaded into _departments.
            var response = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            _departments = new ObservableCollection<Departments>(response);

        }
        

        //DefaultContactPhones
        public async Task setDefaultContactPhoneMethods()
        {
            await httpService.setToken();

            // Default contact phone methods are loaded into _defaultContactPhoneMethods.
            var response = await _httpClient.GetFromJsonAsync<List<DefaultContactsPhoneMethods>>("/GetDefaultContactPhones", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            _defaultContactPhoneMethods = new ObservableCollection<DefaultContactsPhoneMethods>(response);

        }
        
        //DefaultContactEmails
        public async Task setDefaultContactEmailMethods()
        {
            await httpService.setToken();

            // Default contact email methods are loaded into _defaultContactEmailMethods.
            var response = await _httpClient.GetFromJsonAsync<List<DefaultContactsEmailMethods>>("/GetDefaultContactEmails", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            _defaultContactEmailMethods = new ObservableCollection<DefaultContactsEmailMethods>(response);

        }
        
        private async void valueUserDChagned(string args)
        {


         
        }


        //Stats        
        public async Task<bool> calculateTotals(long assID, CancellationToken canToken)
        {
            // Each stats call starts running as soon as it is added, and this list only gathers
            // the tasks for awaiting.
            List<Task> tasks = new List<Task>();

            // AccordionItems must contain at least one item, or FirstOrDefault returns null and
            // this line throws. Figures reset to zero currency (for example "$0.00" in en-US),
            // while markup resets to plain "0".
            AccordionItems.FirstOrDefault().totalLabor = (0).ToString("C2", CultureInfo.CurrentCulture);
            AccordionItems.FirstOrDefault().totalParts = (0).ToString("C2", CultureInfo.CurrentCulture);
            AccordionItems.FirstOrDefault().markup = (0).ToString();
            AccordionItems.FirstOrDefault().grossPrice = (0).ToString("C2", CultureInfo.CurrentCulture);
            AccordionItems.FirstOrDefault().tax = (0).ToString("C2", CultureInfo.CurrentCulture);
            AccordionItems.FirstOrDefault().netPrice = (0).ToString("C2", CultureInfo.CurrentCulture);
            AccordionItems.FirstOrDefault().totalProfit = (0).ToString("C2", CultureInfo.CurrentCulture);

            // Each stats method writes a different property of the first accordion item, so the
            // tasks do not overwrite one another's figures.
            tasks.Add(stats1(assID,canToken));
            tasks.Add(stats2(assID,canToken));
            tasks.Add(stats3(assID,canToken));
            tasks.Add(stats4(assID,canToken));
            tasks.Add(stats5(assID,canToken));
            tasks.Add(stats6(assID,canToken));
            tasks.Add(stats7(assID,canToken));

		    // Waits for every task. A cancelled or failed task rethrows here after the others
		    // complete, so OperationCanceledException reaches expanderclick.
		    await Task.WhenAll(tasks.AsParallel().Select(async task => await task ));


            // The page is rendered once, after all figures are in, instead of once per task.
            StateHasChanged();
            return true;

        }

        private async Task stats1(long custID, CancellationToken canToken)
        {

            await httpService.setToken();

            // The endpoint returns a float, which is converted to decimal, so the value carries
            // only float precision, about seven significant digits.
            decimal x = Convert.ToDecimal(await _httpClient.GetFromJsonAsync<float>("/calculateEstimateLaborPrice?orderid=" + PageData.OrderID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }));

            AccordionItems.FirstOrDefault().totalLabor = x.ToString("C2", CultureInfo.CurrentCulture);
            
            // Cancellation is checked only after the request and the write, so a cancelled run
            // still shows this figure.
            if (canToken.IsCancellationRequested == true)
            {
                canToken.ThrowIfCancellationRequested();
            }
        }
        
        
        private async Task stats2(long custID, CancellationToken canToken)
        {
            await httpService.setToken();

            decimal x = Convert.ToDecimal(await _httpClient.GetFromJsonAsync<float>("/calculateEstimatePartsPrice?orderid=" + PageData.OrderID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }));

            AccordionItems.FirstOrDefault().totalParts = x.ToString("C2", CultureInfo.CurrentCulture);

            if (canToken.IsCancellationRequested == true)
            {
                canToken.ThrowIfCancellationRequested();
            }

        }
        
        private async Task stats3(long custID, CancellationToken canToken)
        {

            await httpService.setToken();

            // stats3 makes four requests one after another. It fetches the parts and labor prices
            // again instead of reading the values set by stats1 and stats2.
            var totjparts = Convert.ToDecimal(await _httpClient.GetFromJsonAsync<float>("/calculateEstimatePartsPrice?orderid=" + PageData.OrderID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }));



            await httpService.setToken();

            var totjpartscost = Convert.ToDecimal(await _httpClient.GetFromJsonAsync<float>("/calculateEstimatePartsCost?orderid=" + PageData.OrderID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }));

            await httpService.setToken();

            var totjpartslab = Convert.ToDecimal(await _httpClient.GetFromJsonAsync<float>("/calculateEstimateLaborPrice?orderid=" + PageData.OrderID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }));

            await httpService.setToken();

            var totlabcost = Convert.ToDecimal(await _httpClient.GetFromJsonAsync<float>("/calculateEstimatePartsLaborCost?orderid=" + PageData.OrderID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }));


            
            // TotalCost holds the summed prices and TotalPriceCost the summed costs. Markup is
            // (price minus cost) divided by cost, or 0 when the cost is zero.
            decimal TotalCost = totjparts + totjpartslab;
            decimal TotalPriceCost = totjpartscost + totlabcost;
            var x = (TotalPriceCost != 0 ? (TotalCost - TotalPriceCost ) / TotalPriceCost : 0);
          

            // For example, prices 150 + 100 = 250 and costs 100 + 100 = 200 give 50 / 200 = 0.25,
            // which P2 formats as "25.00%". Replace strips the space that some cultures put before
            // the percent sign.
            AccordionItems.FirstOrDefault().markup = x.ToString("P2", CultureInfo.CurrentCulture).Replace(" ",string.Empty);

            if (canToken.IsCancellationRequested == true)
            {
                canToken.ThrowIfCancellationRequested();
            }
        }

        private async Task stats4(long custID, CancellationToken canToken)
        {
            


            // stats4 makes no request, so it only reports cancellation.
            if (canToken.IsCancellationRequested == true)
            {
                canToken.ThrowIfCancellationRequested();
            }
        }

        private async Task stats5(long custID, CancellationToken canToken)
        {
            await httpService.setToken();

            // The order's tax total is formatted as currency in the current culture.
            decimal x = Convert.ToDecimal(await _httpClient.GetFromJsonAsync<float>("/calculateEstimateTax?orderid=" + PageData.OrderID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }));

            AccordionItems.FirstOrDefault().tax = x.ToString("C2", CultureInfo.CurrentCulture);

            if (canToken.IsCancellationRequested == true)
            {
                canToken.ThrowIfCancellationRequested();
            }
        }
        
        private async Task stats6(long custID, CancellationToken canToken)
        {
            await httpService.setToken();

            // The order's total net price is written to netPrice in the current culture's currency
            // format.
            decimal x = Convert.ToDecimal(await _httpClient.GetFromJsonAsync<float>("/calculateEstimateTotalNetPrice?orderid=" + PageData.OrderID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }));

            AccordionItems.FirstOrDefault().netPrice = x.ToString("C2", CultureInfo.CurrentCulture);

            if (canToken.IsCancellationRequested == true)
            {
                canToken.ThrowIfCancellationRequested();

            }

        }
    }
