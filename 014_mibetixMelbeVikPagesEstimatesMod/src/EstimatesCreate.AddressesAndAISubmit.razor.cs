/*
 * Drives part of the estimate-creation page: picking a customer, choosing an address, adding a
 * contact, setting up a trade, opening the AI image dialog, and submitting a job description to
 * the AI estimating endpoints. All of these handlers read and write the shared PageData record
 * plus page fields such as countryID, Contacts, _tradeNameT, tradePHtext and textValue. Every
 * server request is preceded by httpService.setToken(). clickTrade fills tradePHtext, which
 * saveSubmitAI later uses as the role for "Trade" companies. saveSubmitAI hands its results to a
 * dialog or to diagAITradesClosedAlert rather than returning them, which keeps the work on the
 * page itself.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using static mibetix.shared.ModelsCore.AIDataObjects;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.Bing;
using mibetix.shared.ModelsEx.BingGeocode;
using mibetix.shared.Services;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.Admin;
using mibetix.MelbeVik.Pages.CRM;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    public partial class EstimatesCreate : EstimatesBase
    {
        public async void addressLclosed(AddressData args)
        {
        }

        /// <summary>
        /// Runs when a customer row is picked. It loads that customer, puts the default contact
        /// into Contacts, copies the billing address and coordinates into PageData, and gets the
        /// zip tax when countryID is 3. It then applies the salesperson rule and finishes with
        /// checkCustomersChange. PageData.CustomerID is set to the picked id before the fetch and
        /// cleared again if the server returns nothing.
        /// </summary>
        private async void onRowUsersChange(int args, string args2)
        {
            // Clearing the typed customer text means saveSubmitAI will not quick-create a new
            // customer once an existing one has been picked, because that path only runs when
            // CustomerID is null and textValue is non-empty.
            textValue = null!;
            PageData.CustomerID = args;

            await httpService.setToken();
            // ReferenceHandler.Preserve lets the deserializer rebuild $id/$ref reference metadata
            // in the customer graph, and property names must match exactly because
            // case-insensitive matching is off.
            var response = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + args, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            if (response != null)
            {
                parentID = response.CustomerID;

                PageData.CustomerID = response.CustomerID;

                if (response != null && response.DefaultCustomerContactsID != null)
                {
                    await httpService.setToken();

                    var response2 = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + response.DefaultCustomerContactsID, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    // Contacts is cleared only when the customer has a default contact, and it
                    // then holds at most that one entry. If the contact fetch returns null, the
                    // list stays empty.
                    Contacts!.Clear();

                    if (response2 != null)
                    {
                        MiniContact mc = new MiniContact();

                        mc.CustomerContactID = response2.ContactID;
                        mc.FullName = response2.Fullname;
                        mc.Email = response2.WorkEmail;
                        mc.Phone = response2.WorkPhone;

                        Contacts.Add(mc);
                    }

                    // ContactID takes the default contact id even when the contact lookup returned
                    // no data.
                    PageData.ContactID = response.DefaultCustomerContactsID;

                }
                else
                {
                    PageData.ContactID = null;
                }

                // Called on both branches, so it can receive a null id when the customer has no
                // default contact.
                customerContactChanged(response.DefaultCustomerContactsID);

                PageData.Customer = response;
                PageData.Latitude = response.BillingLatitude;
                PageData.Longitude = response.BillingLongitude;
                PageData.updateAddress = false;

                SetActivityBilling(PageData, response.BillingPostalName, response.BillingCity, response.BillingState, response.BillingZipCode, response.BillingCountry, response.BillingAddress1, response.BillingAddress2, response.BillingAddress3, response.BillingAddress4);


                if (countryID == 3)
                {
                    // The lookup string is Address1, Address2, an empty slot, City, State and
                    // ZipCode, joined by commas. For example, parts A1, A2, C, S and Z give
                    // "A1,A2,,C,S,Z".
                    var zipRess = await zipService.getZipTax(PageData.Address1 + "," + PageData.Address2 + ",," + PageData.City + "," + PageData.State + "," + PageData.ZipCode);
                    // Keeps three tax values joined by pipes as
                    // taxSales|txbService|originDestination, while Note stores the whole zip
                    // result as compressed JSON.
                    PageData.CarriageConsignmentNumber = zipRess.taxSales + "|" + zipRess.txbService + "|" + zipRess.originDestination;
                    PageData.Note = ZippingService.ZipString(System.Text.Json.JsonSerializer.Serialize(zipRess));

                }

                await httpService.setToken();

                // A salesperson is set only when EnableQuoteSalesPerson has the value true and
                // SalesPersonFrom is non-null. A null flag counts as disabled.
                if (Company.EnableQuoteSalesPerson != null)
                {
                    if (Company.EnableQuoteSalesPerson.Value)
                    {
                        if (Company.SalesPersonFrom != null)
                        {
                            await SetSalesPerson(PageData);
                        }
                    }
                }

            }
            else
            {
                // Undoes the id assigned at the top when the customer could not be loaded.
                PageData.CustomerID = null;
            }

            if(response != null)
            {
                await checkCustomersChange(response.CustomerID);
            }

            // Runs for both found and missing customers, so PageData's site, mail and phone values
            // are refreshed in either case.
            PageData.UpdateCustSiteMailPhone();

            // Drops any contact object left from an earlier selection when no contact id survives.
            if (PageData.ContactID == null)
            {
                PageData.Contact = null;
            }

            // The method is async void with no caller awaiting it, so it requests the re-render
            // itself after its awaits finish.
            StateHasChanged();
        }


        /// <summary>
        /// Fills PageData's address from the selected suggestion. An item with addressLine is
        /// copied field by field. An item with only free Text is resolved through gmm.AutoComplete,
        /// and the first match is copied. Exceptions are caught and ignored, so any fields assigned
        /// before a failure keep their new values.
        /// </summary>
        public async Task OnCustAddressSelect(ChangeEventArgs<string, AddressData> args)
        {
            try
            {
                if (args.ItemData != null)
                {
                    AddressData selAddress = args.ItemData;
                    // The business name replaces PostalName only when it is non-empty, so a plain
                    // street suggestion keeps the existing postal name.
                    if (selAddress != null && selAddress.businessName != null && selAddress.businessName != "")
                    {
                        PageData.PostalName = selAddress.businessName;
                    }

                    if(selAddress != null)
                    {
                        if(selAddress.addressLine != null)
                        {
                            PageData.Address1 = selAddress.addressLine;
                            PageData.Address2 = selAddress.Neighborhood;
                            PageData.City = selAddress.locality;
                            PageData.State = selAddress.adminDistrict;
                            PageData.Country = selAddress.countryRegion;
                            PageData.ZipCode = selAddress.PostalCode;
                        }
                        else if (selAddress.Text != "" && selAddress.Text != null)
                        {
                            // countryID 0 means the company country has not been loaded yet. It is
                            // fetched once here and then reused by later calls.
                            if(countryID == 0)
                            {
                                await httpService.setToken();
                                var responseco = await _httpClient.GetFromJsonAsync<Countries?>("/GetCompanyCountry");
                                countryID = responseco!.CountryID;
                            }

                            // The region code sent to autocomplete defaults to "US". The ids 1, 2
                            // and 4 map to "AU", "CA" and "GB", and 3 stays "US". Any other id
                            // also gets "US".
                            var settingCountry = "US";

                            if (countryID == 4)
                                settingCountry = "GB";

                            if (countryID == 1)
                                settingCountry = "AU";
                            if (countryID == 2)
                                settingCountry = "CA";
                            if (countryID == 3)
                                settingCountry = "US";

                            // Nothing ever cancels this token source, so the autocomplete request
                            // runs until it completes.
                            var cancelTokenSource = new CancellationTokenSource();

                            IEnumerable<AddressData> data =  await gmm.AutoComplete(selAddress!.Text!, settingCountry, "", "", cancelTokenSource.Token);
                            // Only the first suggestion is used. If there are none, selAddress
                            // becomes null, the next line throws, and the catch ends the method
                            // without changing the address fields.
                            selAddress = data.FirstOrDefault();

                            PageData.Address1 = selAddress.addressLine;
                            PageData.Address2 = selAddress.Neighborhood;
                            PageData.City = selAddress.locality;
                            PageData.State = selAddress.adminDistrict;
                            PageData.Country = selAddress.countryRegion;
                            PageData.ZipCode = selAddress.PostalCode;
                        }

                   
                    }
                }
            }
            catch (Exception e)
            {
                
            }
        }

        /// <summary>
        /// Callback for a newly created contact. The contact is added to Contacts and selected, and
        /// its address is copied into the billing fields only when it has a postal name or a zip
        /// code.
        /// </summary>
        public async void contCustCreated(bool refresh, Customers_Contacts contact)
        {
            if(contact != null)
            {
                MiniContact mc = new MiniContact();

                mc.CustomerContactID = contact.ContactID;
                mc.FullName = contact.Fullname;
                mc.Email = contact.WorkEmail;
                mc.Phone = contact.WorkPhone;


            Contacts!.Add(mc);
            }


            if(contact != null)
            {
                PageData.ContactID = contact.ContactID;
                PageData.Contact = contact;
            }

            // Checks PageData.Contact, so when a null contact is passed in, an earlier selected
            // contact's address can still be applied.
            if (PageData.Contact != null && (!string.IsNullOrEmpty(PageData.Contact.PostalName) || !string.IsNullOrEmpty(PageData.Contact.ZipCode)))
            {
                SetActivityBilling(PageData, PageData.Contact.PostalName, PageData.Contact.City, PageData.Contact.State, PageData.Contact.ZipCode, PageData.Contact.Country, PageData.Contact.Address1, PageData.Contact.Address2, PageData.Contact.Address3, PageData.Contact.Address4);
            }

            StateHasChanged();

        }

        /// <summary>
        /// Both spinners may be null, and every show or hide call below checks for null first.
        /// </summary>
        private SfSpinner setupSpinner { get; set; } = null;
        private SfSpinner aisetupSpinner { get; set; } = null;

        /// <summary>
        /// When a trade name has been typed, this saves it to the company and asks two AI endpoints
        /// for example work and example materials text. Only after all three calls succeed is
        /// _tradeName set. On failure an alert is shown and _tradeName keeps its old value. An
        /// empty name is committed straight away with no requests.
        /// </summary>
        public async void clickTrade(MouseEventArgs args)
        {
            if (_tradeNameT != null && _tradeNameT != "")
            {
                try
                {
                if (setupSpinner != null)
                    await setupSpinner.ShowAsync();

                await httpService.setToken();

                updateCompanyTrade updateCompany = new updateCompanyTrade();
                updateCompany.companyID = Company.ProfileCompanyID;
                updateCompany.tradeName = _tradeNameT;

                var response = await _httpClient.PostAsJsonAsync<updateCompanyTrade>("/SaveCompanyTrade", updateCompany);
                var returnedResponse = await response.Content.ReadFromJsonAsync<bool>();


                aiWorkingOnTradeData cur = new aiWorkingOnTradeData();
                cur.tradeName = _tradeNameT;

                await httpService.setToken();

                var response2 = await _httpClient.PostAsJsonAsync<aiWorkingOnTradeData>("/GetWorkingOnTradeAI", cur);
                string responseValue = await response2.Content.ReadAsStringAsync();

                // The endpoint returns a JSON string, so quotes are stripped from the raw body.
                // For example, the body "\"a, b\"" becomes the placeholder "Examples: a, b".
                tradePHtext = "Examples: " + responseValue.Replace("\"", "");

                aiCoreMaterialsTradeData aicore = new aiCoreMaterialsTradeData();
                aicore.tradeName = _tradeNameT;

                await httpService.setToken();

                var response3 = await _httpClient.PostAsJsonAsync<aiCoreMaterialsTradeData>("/GetMaterialsTradeAI", aicore);
                string responseValue2 = await response3.Content.ReadAsStringAsync();

                // The materials text gets the same quote stripping but no "Examples:" prefix.
                tradeMatPHtext = responseValue2.Replace("\"", "");

                _tradeName = _tradeNameT;

                StateHasChanged();
                }
                catch (Exception)
                {
                    // One alert covers a failure in any of the save, work-examples or materials
                    // calls.
                    AlertDialogs.openDialog("Error has occured", "Unfortunately an error has occured please try again.");
                }
                finally
                {
                // The finally block hides the spinner on both success and error.
                if (setupSpinner != null)
                    await setupSpinner.HideAsync();
                }

            }
            else
            {
                _tradeName = _tradeNameT;
                StateHasChanged();
            }

        }

        /// <summary>
        /// Refreshed from the server on each openImage call, but only when localStorage is
        /// available.
        /// </summary>
        public bool isSub { get; set; } = false;

        /// <summary>
        /// Enforces the trial limit on AI image runs and then opens the image description dialog
        /// with the current lookup text. With a stored count of 2 or more and isSub false, the
        /// subscription dialog opens and the method returns. A count of 1 or no stored count lets
        /// the image dialog open.
        /// </summary>
        public async void openImage(MouseEventArgs args)
        {
            if(localStorage != null)
            {
                var hasRunimages = await localStorage.GetItemAsync<int?>("hasRunImages");

                await httpService.setToken();
                isSub = await _httpClient.GetFromJsonAsync<bool>("/GetisSub");

                if (hasRunimages != null)
                {
                    //if hasn't got sub and has already run at least 2
                    if (hasRunimages > 1 && !isSub == true)
                    {
                        canshowSub = true;
                        // The flag is set and a render requested before wrapSub.openDialog is
                        // called. On platforms other than Android and iOS, a one-second pause
                        // comes first.
                        await InvokeAsync(StateHasChanged);

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            await Task.Delay(1000);

                        wrapSub.openDialog("Trial limited to 2 magic image generations.", true, false);
                        return;
                    }
                }
            }


            if (setupSpinner != null)
                await setupSpinner.ShowAsync();

            // Same order as above: set the visibility flag, render, pause off mobile, then open
            // the dialog.
            aiimagevis = true;

            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);

            // The dialog receives _lookupText as its starting description.
            if (aIImageDescriptionUpload != null)
                aIImageDescriptionUpload.openDialog(_lookupText);


            if (setupSpinner != null)
                await setupSpinner.HideAsync();

            StateHasChanged();


        }

        /// <summary>
        /// Stores the AI checkbox state and re-renders so markup bound to useAI updates.
        /// </summary>
        public async void chkchanged(bool args)
        {
            useAI = args;
            StateHasChanged();
        }

        /// <summary>
        /// Makes sure the estimate has a customer, turns the size requests into a sentence list,
        /// and asks the AI for a build type. It then chooses the trade list by company industry and
        /// passes everything on to the trades dialog or to diagAITradesClosedAlert. It returns null
        /// on both the success and error paths, so callers get no Orders from it.
        /// </summary>
        public async Task<Orders> saveSubmitAI(bool _bringCats, bool _bringItems, List<sizesReq> argsSize = null!, bool requiresTakeoffs = false)
        {
            try
            {
                if (aisetupSpinner != null)
                    await aisetupSpinner.ShowAsync(); 
                
                await Task.Delay(200);

                if (PageData != null)
                {
                    if (PageData.CustomerID != null)
                    {
                        await httpService.setToken();
                        // An already chosen customer is reloaded so PageData.Customer carries the
                        // server's current copy.
                        var responseC = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + PageData.CustomerID, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                        PageData.Customer = responseC;
                    } 
                    else
                    {
                        // Quick creation takes two posts: CreateCustomerQuick returns a customer
                        // template, its name is replaced by the typed text, and that is posted to
                        // CreateCustomer. With no id and no typed text, the estimate continues
                        // without a customer.
                        if(PageData.CustomerID == null && textValue != null && textValue != "")
                        {
                            quickCustomerData quick = new quickCustomerData();
                            quick.parentID = null;
                            quick.profileData = profileData;

                            await httpService.setToken();
                            var responseCQ = await _httpClient.PostAsJsonAsync<quickCustomerData>("/CreateCustomerQuick", quick);
                            var responseQ = await responseCQ.Content.ReadFromJsonAsync<Customers>();

                            responseQ.CustomerName = textValue;

                            await httpService.setToken();
                            var responseCC = await _httpClient.PostAsJsonAsync<Customers>("/CreateCustomer", responseQ)!;

                            var responseC = await responseCC.Content.ReadFromJsonAsync<Customers>();

                            PageData.CustomerID = responseC.CustomerID;
                            PageData.Customer = responseC;
                        }
                    }
                }

                List<tradesReq> tradesst = new List<tradesReq>();

                string sizeParams = "";

                await httpService.setToken();
                // The company country is fetched again here instead of reading the cached
                // countryID. Id 3 selects feet wording, and every other id selects meters.
                var responseco = await _httpClient.GetFromJsonAsync<Countries?>("/GetCompanyCountry");

                if (responseco!.CountryID == 3)
                {
                    if (argsSize != null)
                    {
                        if(argsSize.Count() > 0)
                        {
                            // Each size with a measurement adds fragments ending in a comma. Unit
                            // 1, measurement 20 and area "kitchen" with no height or depth gives
                            // "20 feet squared area kitchen,". Adding height 3 gives a height
                            // fragment followed by that plain fragment. A depth replaces the plain
                            // fragment, and units outside 1 to 4 add no unit words.
                            foreach (sizesReq sizesreq in argsSize)
                            {
                                string unitName = "";
                                if (sizesreq.unit == 1)
                                    unitName = " feet squared area";
                                if (sizesreq.unit == 2)
                                    unitName = " cubic feet volume";
                                if (sizesreq.unit == 3)
                                    unitName = " linear feet";
                                if (sizesreq.unit == 4)
                                    unitName = " each individual item";

                                if (sizesreq.height != null)
                                {
                                    if (sizesreq.measurement != null)
                                    {
                                        sizeParams = sizeParams + sizesreq.measurement + unitName + " " + sizesreq.areaName + " with a height of " + sizesreq.height + " in linear feet,";
                                    }
                                }

                                if (sizesreq.depth != null)
                                {
                                    if (sizesreq.measurement != null)
                                    {
                                        sizeParams = sizeParams + sizesreq.measurement + unitName + " " + sizesreq.areaName + " with a depth of " + sizesreq.depth + " in linear feet,";
                                    }
                                }
                                else
                                {
                                    if (sizesreq.measurement != null)
                                    {
                                        sizeParams = sizeParams + sizesreq.measurement + unitName + " " + sizesreq.areaName + ",";
                                    }
                                }
                            }
                        }
                    }
                    
                }
                else
                {
                    // Mirrors the branch above with meter wording, and the same rules decide which
                    // fragments are added.
                    if (argsSize != null && argsSize.Count() > 0)
                    {
                        foreach (sizesReq sizesreq in argsSize)
                        {
                            string unitName = "";
                            if (sizesreq.unit == 1)
                                unitName = " meters squared area";
                            if (sizesreq.unit == 2)
                                unitName = " meters cubed volume";
                            if (sizesreq.unit == 3)
                                unitName = " linear meters";
                            if (sizesreq.unit == 4)
                                unitName = " each individual item";

                            if (sizesreq.height != null)
                            {
                                if (sizesreq.measurement != null)
                                {
                                    sizeParams = sizeParams + sizesreq.measurement + unitName + " " + sizesreq.areaName + " with a height of " + sizesreq.height + " in linear meters,";
                                }
                            }

                            if (sizesreq.depth != null)
                            {
                                if (sizesreq.measurement != null)
                                {
                                    sizeParams = sizeParams + sizesreq.measurement + unitName + " " + sizesreq.areaName + " with a depth of " + sizesreq.depth + " in linear meters,";
                                }
                            }
                            else
                            {
                                if (sizesreq.measurement != null)
                                {
                                    sizeParams = sizeParams + sizesreq.measurement + unitName + " " + sizesreq.areaName + ",";
                                }
                            }
                        }
                    }
                }


                // Status text shown while the AI requests below are running.
                ailoadttext = "ObnoRa AI - Thinking, please wait...";
                StateHasChanged();


                aiTypeData buildt = new aiTypeData();
                buildt.lookupText = _lookupText;
                buildt.fileNameToProcess = fileNameToProcess;
                
                await httpService.setToken();
                var response7 = await _httpClient.PostAsJsonAsync<aiTypeData>("/GetTypeAI", buildt);
                // The build type is read from the response and stripped of quotes. A null result
                // or a null buildtype makes the Replace throw, which is handled by the catch
                // block.
                aiTypeDataRet buildtype = await response7.Content.ReadFromJsonAsync<aiTypeDataRet>()!;

                buildtype.buildtype = buildtype.buildtype.Replace("\"", "");

                string _lookupAttachments = "";
                // Material names are joined with ", ". For example, A, B and C give "A, B, C". A
                // later element that compares equal to the first is appended without a separator.
                if (matest != null)
                {
                    if (matest.Count() > 0)
                    {
                        foreach (preMaterialsAI csox in matest)
                        {
                            if (csox == matest.FirstOrDefault())
                            {
                                _lookupAttachments += csox.name;
                            }
                            else
                            {
                                _lookupAttachments += ", " + csox.name;
                            }

                        }
                    }
                }

                string _lookupcoreAttachments = "";
                if (macoretest != null)
                {
                    if (macoretest.Count() > 0)
                    {
                        foreach (coreMaterialsAI csox in macoretest)
                        {
                            if (csox == macoretest.FirstOrDefault())
                            {
                                _lookupcoreAttachments += csox.name;
                            }
                            else
                            {
                                _lookupcoreAttachments += ", " + csox.name;
                            }

                        }
                    }
                }


                // The trade list depends on Industry, compared case-sensitively. "Renovator" gets
                // fixed Handyman entries, and "Trade" gets entries named after _tradeNameT with
                // tradePHtext from clickTrade as the role. Any other industry asks the AI layout
                // endpoint, provided a build type was read. addTasks adds a matching "Tasks" entry
                // in the first two cases.
                if (Company != null && Company.Industry == "Renovator")
                {
                    tradesst.Add(new tradesReq()
                    {
                        trade = "Handyman",
                        use = true,
                        tasks = false,
                        tools = false,
                        role = ""
                    });

                    if (addTasks == true)
                    {
                        tradesst.Add(new tradesReq()
                        {
                            trade = "Handyman Tasks",
                            use = true,
                            tasks = true,
                            tools = false,
                            role = ""
                        });
                    }
                }
                else if (Company != null && Company.Industry == "Trade")
                {
                    tradesst.Add(new tradesReq()
                    {
                        trade = _tradeNameT,
                        use = true,
                        tasks = false,
                        tools = false,
                        role = tradePHtext
                    });

                    if (addTasks == true)
                    {
                        tradesst.Add(new tradesReq()
                        {
                            trade = _tradeNameT + " Tasks",
                            use = true,
                            tasks = true,
                            tools = false,
                            role = tradePHtext
                        });
                    }
                }
                else if (buildtype != null)
                {
                        string joinedText = "";

                        // The image description is appended after a period. For example, "fix
                        // deck" and "rotten boards" give "fix deck.rotten boards".
                        if (_lookupImageText != "")
                        {
                            joinedText = _lookupText + "." + _lookupImageText;
                        }
                        else
                        {
                            joinedText = _lookupText;
                        }

                        estimateLayoutData estLay = new estimateLayoutData();
                        estLay.lookupText = joinedText;
                        estLay.buildtype = buildtype.buildtype;
                        estLay.showTools = showTools;
                        estLay.useBunnings = useBunnings;
                        estLay.useMitre10 = useMitre10;
                        estLay.addTasks = addTasks;
                        estLay.singleTrade = singleTrade;
                        estLay.fileNameToProcess = fileNameToProcess;
                        estLay.preMats = _lookupAttachments;
                        estLay.coreMats = _lookupcoreAttachments;

                        await httpService.setToken();
                        var response3 = await _httpClient.PostAsJsonAsync<estimateLayoutData>("/GetAIEstimateLayout", estLay);

                        ailoadttext = "ObnoRa AI - Creating unique reference";
                        StateHasChanged();

                        // Replaces the empty starting list with the trades the server returned.
                        tradesst = await response3.Content.ReadFromJsonAsync<List<tradesReq>>()!;

                }


            // The builder check lowercases Industry, unlike the comparisons above, so a null
            // Industry throws here and goes to the catch.
            if (Company != null && Company.Industry.ToLower() == "builder")
            {
                if (fileNameToProcess != null)
                {
                    // Both builder branches open the trades dialog with the list, build type, size
                    // text and takeoff flag, after the same render and delay sequence used
                    // elsewhere.
                    tradesacvis = true;
                    await InvokeAsync(StateHasChanged);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        await Task.Delay(1000);

                    AIAITradesDialog.openDialog("", "", tradesst, buildtype, sizeParams, requiresTakeoffs);

                }
                else
                {
                    tradesacvis = true;
                    await InvokeAsync(StateHasChanged);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        await Task.Delay(1000);

                    AIAITradesDialog.openDialog("", "", tradesst, buildtype, sizeParams, requiresTakeoffs);

                }
            }
            else
            {
                // Companies that are not builders skip the dialog and pass the same four values
                // directly to the closing handler.
                diagAITradesClosedAlert(tradesst, buildtype, sizeParams, requiresTakeoffs);
            }

                // Waits one second after handing off the results, before hiding the spinner.
                await Task.Delay(1000);

                if (aisetupSpinner != null)
                    await aisetupSpinner.HideAsync();

                return null!;

            }
            catch (Exception e)
            {
                // Any failure in the steps above shows one generic alert and hides the AI spinner
                // before returning null.
                AlertDialogs.openDialog("Error has occured", "Unfortunately an error has occured please try again.");

                if (aisetupSpinner != null)
                    await aisetupSpinner.HideAsync();

                return null!;
            }

        }

    }
}
