/*
 * Builds quote and proposal previews, adds job-request parts to estimate categories, records
 * declined requests, opens invoice details after a proposal dialog closes, and feeds the
 * virtualized part lists when the category changes. Both preview methods run the same steps. They
 * save the parts, fetch the template list and pick a template by the stored reference or by type.
 * If none is found, they create a default template on the server, re-read it by its new id and
 * store that id on PageData. Then they open estimatesDesignPage. Shared state includes isDisQB,
 * prePageGen, needsQuoteReload, templatedesvisible, PageData's template references and several
 * spinner components. Every HTTP call is preceded by httpService.setToken().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using mibetix.Global;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.SplitButtons;

using System.Text.Json;
using System.Text.Json.Serialization;

using Microsoft.AspNetCore.Http.Features;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Security.Claims;
using mibetix.MelbeVik.Pages.Billing.InvoicesPages;
using System.Threading;
using Syncfusion.Blazor.Spinner;
using mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;
using mibetix.UIComponents.Components;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Quote preview. It shows SpinnerObjquote, loads the template items, sets isDisQB and
        /// forces a render. It then waits 200 ms, so the disabled state is drawn before the network
        /// calls start.
        /// </summary>
        public async Task generatePreview(bool isProp=false)
        {

            if (SpinnerObjquote != null)
                await SpinnerObjquote.ShowAsync();

            await loadTemplateItemsList();
            isDisQB = true;
            StateHasChanged();
            await Task.Delay(200);

            try
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    MaxDepth = 128,
                    ReferenceHandler = ReferenceHandler.Preserve,
                };

                var CT = new CancellationToken();
                // The user name is fetched on every platform but used only on iOS and Android.
                // There it is passed to IFireBaseService, which is resolved from a new DI scope
                // that is disposed when the using block ends.
                var username = await _httpClient.GetStringAsync($"/GetUserNameAsync", CT);
                if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                {
                    using (var scope = ServiceProvider.CreateScope())
                    {
                        IFireBaseService fireBaseService = scope.ServiceProvider.GetService<IFireBaseService>();
                        fireBaseService.callQuoteView(username);
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch only resets isDisQB and hides the spinner. Execution still falls
                // through to the second try block below.
                isDisQB = false;
                StateHasChanged();

                if (SpinnerObjquote != null)
                    await SpinnerObjquote.HideAsync();
            }
                try
            {
                    // savePartsOrig(false) runs before the template lookup and again after the
                    // dialog is opened.
                    await savePartsOrig(false );
                await httpService.setToken();
                var token = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    MaxDepth = 128,
                    ReferenceHandler = ReferenceHandler.Preserve,
                };

                // Quote templates are chosen by PageData.TemplateQuoteIDRef when it is set,
                // otherwise by the first TemplateType 1 entry. For example, a ref of 42 picks the
                // template whose TemplateID is 42. If nothing matches, FirstOrDefault yields null
                // and the creation branch below runs.
                List<PageGen> prePageGenlist = await _httpClient.GetFromJsonAsync<List<PageGen>>($"/GetQuoteTemplates",options, token);
                if (prePageGenlist != null && prePageGenlist.Count > 0)
                    {
                    if(PageData.TemplateQuoteIDRef != null)
                    {
                        prePageGen = new PageGen();
                        prePageGen = prePageGenlist.FirstOrDefault(x => x.TemplateID == PageData.TemplateQuoteIDRef);
                    }
                    else
                    {
                        prePageGen = new PageGen();
                        prePageGen = prePageGenlist.FirstOrDefault(x => x.TemplateType == 1);
                    }
                        

                    }
                // Creation branch. It gets a default quote template and fills its description via
                // getDescription, with ShowDescriptionSummary on. It posts the template to
                // /createTemplate and reads back the new id as long?. It then re-fetches the
                // stored template by that id. If the id comes back null, .Value throws and the
                // outer catch resets the flags.
                if (prePageGen == null)
                {
                    await httpService.setToken();
                    var CT = new CancellationToken();
                    var options2 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        MaxDepth = 128,
                        ReferenceHandler = ReferenceHandler.Preserve,
                    };

                    prePageGen = new PageGen();

                    await httpService.setToken();
                    var CT2 = new CancellationToken();
                    var options3 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        MaxDepth = 128,
                        ReferenceHandler = ReferenceHandler.Preserve,
                    };

                    var resultx = await _httpClient.GetFromJsonAsync<PageGen>($"/createDefaultQuoteTemplate", options3, CT2);
                    prePageGen = resultx;
                    await getDescription(prePageGen);
                    prePageGen.ShowDescriptionSummary = true;
                    var responseHold1 = await _httpClient.PostAsJsonAsync("/createTemplate", prePageGen, options2,CT);

                    var resultaddT = await responseHold1.Content.ReadFromJsonAsync<long?>(options2);

                    await httpService.setToken();
                    var CT5 = new CancellationToken();
                    var options5 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        MaxDepth = 128,
                        ReferenceHandler = ReferenceHandler.Preserve,
                    };
                    resultx = await _httpClient.GetFromJsonAsync<PageGen>($"/GetTemplate?templateid=" + resultaddT.Value.ToString(),options5,CT5);
                    prePageGen = resultx;

                    // The new id becomes the order's quote template reference. needsQuoteReload is
                    // raised because PageData now differs from what was loaded.
                    PageData.TemplateQuoteIDRef = resultaddT.Value;
                    needsQuoteReload = true;

                }
                else
                {
                    // A template found by type is written back as the reference, so later previews
                    // match it by TemplateID rather than by type.
                    if (PageData.TemplateQuoteIDRef == null)
                    {
                        PageData.TemplateQuoteIDRef = prePageGen.TemplateID;
                    }
                }


                // templatedesvisible is set and a render is requested before
                // estimatesDesignPage.openDialog is called. On desktop a further 2 s wait comes
                // before that call. On iOS and Android there is no wait.
                templatedesvisible = true;
                await InvokeAsync(StateHasChanged);
                if(!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(2000);
                // This dialog is opened with PageData.TemplateQuoteIDRef, which both branches
                // above have set. The proposal variant passes prePageGen.TemplateID instead.
                if (prePageGen != null)
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, false, null, PageData.OrderID,true,false,false,true);
                else
                    AlertDialogs.openDialog("Nothing selected", "There is currently no template selected.");
                isDisQB = false;
                await savePartsOrig(false );

                if (SpinnerObjquote != null)
                    await SpinnerObjquote.HideAsync();
                }
            catch(Exception ex)
            {
                // Any failure in the template steps resets isDisQB, re-renders and hides the quote
                // spinner. The dialog is then not opened.
                isDisQB = false;
                StateHasChanged();
                if (SpinnerObjquote != null)
                    await SpinnerObjquote.HideAsync();
            }
        }

     
        /// <summary>
        /// Proposal preview. It follows the same flow as generatePreview but uses /GetTemplates,
        /// PageData.TemplateIDRef, TemplateType 0, /createDefaultTemplate and SpinnerObj. Parts are
        /// saved first. There is no try/catch here, so any exception propagates out of the method.
        /// </summary>
        public async Task generatePreviewProp(bool isProp=true)
        {

            await savePartsOrig(false );
            isDisQB = true;
            StateHasChanged();
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();

            await httpService.setToken();
            var token = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                MaxDepth = 128,
                ReferenceHandler = ReferenceHandler.Preserve,
            };

            List<PageGen> prePageGenlist = await _httpClient.GetFromJsonAsync<List<PageGen>>($"/GetTemplates",options, token);
            // prePageGen is cleared first. A null or empty template list therefore goes to the
            // creation branch instead of reusing a template from an earlier call.
            prePageGen = null;
            if (prePageGenlist != null && prePageGenlist.Count > 0)
            {
                if (PageData.TemplateIDRef != null)
                {
                    prePageGen = new PageGen();
                    prePageGen = prePageGenlist.FirstOrDefault(x => x.TemplateID == PageData.TemplateIDRef);
                }
                else
                {
                    prePageGen = new PageGen();
                    // With no stored reference, the first TemplateType 0 template is taken. A
                    // template found this way is not written back to PageData.TemplateIDRef.
                    prePageGen = prePageGenlist.FirstOrDefault(x => x.TemplateType == 0);
                }


            }
            if (prePageGen == null)
            {
                
                await httpService.setToken();
                var CT = new CancellationToken();
                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    MaxDepth = 128,
                    ReferenceHandler = ReferenceHandler.Preserve,
                };

                prePageGen = new PageGen();

                await httpService.setToken();
                var CT2 = new CancellationToken();
                var options3 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    MaxDepth = 128,
                    ReferenceHandler = ReferenceHandler.Preserve,
                };


                // The default proposal template is created the same way as the quote one. It is
                // fetched, given its description, posted to /createTemplate and re-read by the
                // returned id.
                var resultx = await _httpClient.GetFromJsonAsync<PageGen>($"/createDefaultTemplate", options3, CT2);
                prePageGen = resultx;
                await getDescription(prePageGen);
                prePageGen.ShowDescriptionSummary = true;
                var responseHold1 = await _httpClient.PostAsJsonAsync("/createTemplate", prePageGen, options2,CT);

                var resultaddT = await responseHold1.Content.ReadFromJsonAsync<long?>(options2);

                await httpService.setToken();
                var CT5 = new CancellationToken();
                var options5 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    MaxDepth = 128,
                    ReferenceHandler = ReferenceHandler.Preserve,
                };
                resultx = await _httpClient.GetFromJsonAsync<PageGen>($"/GetTemplate?templateid=" + resultaddT.Value.ToString(),options5,CT5);
                prePageGen = resultx;
                // Only a newly created template updates TemplateIDRef and sets needsQuoteReload.
                PageData.TemplateIDRef = resultaddT.Value;
                needsQuoteReload = true;

            }
            

            templatedesvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(2000);
            // This opens with prePageGen.TemplateID and a longer argument list than the quote
            // preview. If prePageGen is null, an alert is shown instead.
            if (prePageGen != null)
                estimatesDesignPage.openDialog(prePageGen.TemplateID, false, false, false, null, PageData.OrderID,true, false, false,true, null, false, null, null, true);
            else
                AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
            // isDisQB is cleared and the parts saved again before SpinnerObj is hidden.
            isDisQB = false;
            await savePartsOrig(false);

            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Both arguments are ignored. Closing only hides the invoice details panel and re-renders.
        /// </summary>
        public async void detailsDialogClosedinv(long refresh, bool args)
        {
            invoicedetailsvisible = false;
            StateHasChanged();
        }

        /// <summary>
        /// Turns a job-request part into a new line at the end of the category's grid. Price is
        /// used for both Price and Cost, with quantity.Value as the quantity. The category is then
        /// saved and the part is linked to the saved line. Finally the part is PUT to the server
        /// and estimatesRequestRec is notified. As an async void handler, callers cannot await it
        /// or catch its exceptions.
        /// </summary>
        public async void addRequestItem(mibetix.shared.ModelsCore.JobRequests_Rec jobReq, mibetix.shared.ModelsCore.Orders cureOrder, JobRequest_Parts part, Orders_Items_Cats ordercats)
        {
            Random rand = new Random();
            var toInsert = new mibetix.shared.ModelsCore.QuickEstimateItemSelection();
            toInsert.isVis = false;
            // The temporary edit id comes from Random.Next, whose upper bound is exclusive, so it
            // falls in 100000..299999.
            toInsert.TQuoteItemsEditId = rand.Next(100000, 300000);
            toInsert.OrderCatID = ordercats.OrderCatID != 0 ? ordercats.OrderCatID : 0;
            toInsert.tempCatID = ordercats.tempIDCat;
            // indexPosition is the count before insertion. With 3 existing lines, the new one gets
            // index 3 and is inserted at position 3, the end.
            toInsert.indexPosition = ordercats.QuoteItemsGridData.Count();
            toInsert.Price = part.Price;
            toInsert.Cost = part.Price;
            toInsert.Quantity = quantity.Value;
            toInsert.Description = part.Details;
            ordercats.QuoteItemsGridData.Insert(ordercats.QuoteItemsGridData.Count(), toInsert);
            hasAdded = true;
            // progressIndexes runs over the whole grid after the append, before the category is
            // saved.
            await progressIndexes(ordercats.QuoteItemsGridData);

            await savePartsOrig(false, ordercats, true);
            // toInsert.OrderItemID is read only after savePartsOrig(false, ordercats, true) has
            // run. The part is then sent with that value in OriginatingOrderID.
            part.OriginatingOrderID = toInsert.OrderItemID;
            await httpService.setToken();
            var token = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                MaxDepth = 128,
                ReferenceHandler = ReferenceHandler.Preserve,
            };

            var responseHold = await (await _httpClient.PutAsJsonAsync($"/UpdateRequestRecPart", part, options, token)).Content.ReadFromJsonAsync<bool>(options);
           // estimatesRequestRec is notified only after the UpdateRequestRecPart call returns.
           await estimatesRequestRec.addedPart();
           
        }
        public async void stopSpinnerN(bool args)
        {
            await SpinnerObj2.HideAsync();
        }
        public async void closedHelp(bool args)
        {
            // Closing help sets tkoflash before hiding SpinnerObj2 and re-rendering.
            tkoflash = true;
            await SpinnerObj2.HideAsync();
            StateHasChanged();
        }
        /// <summary>
        /// Runs after the estimate/proposal dialog closes with an invoice id. It loads the layout
        /// list for panel 18 into currentInvoiceCompanyLayoutInfo and fetches the invoice. It shows
        /// the invoice panel, then reads the subscription flag and status. After a render, plus a 1
        /// s wait on desktop, it opens InvoicesDetailsDialog.
        /// </summary>
        public async void estpropDialogClosed(long invoiceID)
        {
            await httpService.setToken();
            var CT = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                MaxDepth = 128,
                ReferenceHandler = ReferenceHandler.Preserve,
            };
            currentInvoiceCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=18", options, CT);

            await httpService.setToken();
            var CT2 = new CancellationToken();
            var options2 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                MaxDepth = 128,
                ReferenceHandler = ReferenceHandler.Preserve,
            };
            var selectedCont = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.Sales_Invoices>("/GetSpecificInvoice?invoiceID=" + invoiceID.ToString(),options2, CT2);

            invoicedetailsvisible = true;


            await httpService.setToken();
            var CT3 = new CancellationToken();
            var options3 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                MaxDepth = 128,
                ReferenceHandler = ReferenceHandler.Preserve,
            };


            var mdl2 = await _httpClient.GetFromJsonAsync<bool>($"/GetisSub",options3, CT3);
            var isSub = mdl2;

            await httpService.setToken();
            var CT4 = new CancellationToken();
            var options4 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                MaxDepth = 128,
                ReferenceHandler = ReferenceHandler.Preserve,
            };


            var mdl = await _httpClient.GetFromJsonAsync<int>($"/GetSubStatus", options4, CT4);
            var subStatus = mdl;

            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);

            // The dialog gets the fetched invoice's id and UserDefinedReference, not the raw
            // argument, together with the subStatus and isSub values read above.
            await InvoicesDetailsDialog.openDialog(selectedCont.InvoiceID, selectedCont.UserDefinedReference, false, subStatus, isSub, 0);
        }

        /// <summary>
        /// Records a declined request. It marks jobReq lost with a UTC timestamp, PUTs it, and
        /// looks up the requesting company. It then posts an order status update with won = false
        /// and emails that company with the resulting OrderID. On success
        /// estimatesRequestRec.acceptedBuidlers is called, on any exception failedBuidlers.
        /// </summary>
        public async void declinedRequest(mibetix.shared.ModelsCore.JobRequests_Rec jobReq, mibetix.shared.ModelsCore.Orders cureOrder)
        {
            try
            {

                if (SpinnerObj2 != null)
                    await SpinnerObj2.ShowAsync();
                await httpService.setToken();
                var CT = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    MaxDepth = 128,
                    ReferenceHandler = ReferenceHandler.Preserve,
                };
                var email = await _httpClient.GetFromJsonAsync<Companies>($"/GetAllCompany", options, CT);

                jobReq.Lost = true;
                jobReq.LostDate = DateTime.UtcNow;

                await httpService.setToken();
                var CT2 = new CancellationToken();
                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    MaxDepth = 128,
                    ReferenceHandler = ReferenceHandler.Preserve,
                };

                var responseHold = await (await _httpClient.PutAsJsonAsync($"/UpdateRequestRec", jobReq, options2, CT2)).Content.ReadFromJsonAsync<bool>(options);
                // Guid.ToString() gives the 36-character hyphenated form. Removing the hyphens
                // leaves the 32 hex digits that are used as the companyID query value.
                string dbNameProc = jobReq.QRIdentifiter.ToString().Replace("-","");
                await httpService.setToken();
                var CT3 = new CancellationToken();
                var options3 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    MaxDepth = 128,
                    ReferenceHandler = ReferenceHandler.Preserve,
                };

                var workingComp = await _httpClient.GetFromJsonAsync<Companies>($"/GetCompanyFromProfileDataCompGUID?companyID=" + dbNameProc, options3, CT3);

                // The status update carries the foreign company GUID, the current order (PageData)
                // and the now-lost request. won = false marks it as not won.
                var custt = new updateOrderStatusCSModel();
                custt.foreigncompanyGuid = jobReq.QRIdentifiter.Value;
                custt.ord = PageData;
                custt.req = jobReq;
                custt.won = false;

                await httpService.setToken();
                var CT4 = new CancellationToken();
                var options4 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    MaxDepth = 128,
                    ReferenceHandler = ReferenceHandler.Preserve,
                };
                var responseHold2 = await _httpClient.PutAsJsonAsync("/UpdateOrderStatusCSNoFormsForRequest", custt, options4, CT4);

                var resultaddT2 = await responseHold2.Content.ReadFromJsonAsync<Orders?>(options4);

                // The email goes to the company found by the hyphen-free GUID and uses the OrderID
                // of the order returned by the status update. A null response would throw here and
                // go to the catch.
                sendEmailOutResponseLost(workingComp.Email, workingComp.CompanyName, resultaddT2.OrderID);

                var requestparent = jobReq.Request;

                await httpService.setToken();
                var CT5 = new CancellationToken();
                var options5 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    MaxDepth = 128,
                    ReferenceHandler = ReferenceHandler.Preserve,
                };
                var resultaddT = await _httpClient.GetFromJsonAsync<JobRequests>($"/GetJobRequestByIdR?id=" + requestparent.RequestID, options5, CT5);

                await estimatesRequestRec.acceptedBuidlers();
                if (SpinnerObj != null)
                    await SpinnerObj.HideAsync();
            }
            catch (Exception ex)
            {
                await estimatesRequestRec.failedBuidlers();
                if (SpinnerObj != null)
                    await SpinnerObj.HideAsync();
            }
            finally { 
                // SpinnerObj2 is hidden in finally, so it is hidden on both the success and the
                // failure path. SpinnerObj is hidden separately in each branch.
                await SpinnerObj2.HideAsync();
            }
            StateHasChanged();
        }

        /// <summary>
        /// Virtualize items provider for one category. Each call re-stripes isEven across the whole
        /// list, starting with true. This ties the stripe to an item's absolute position, whichever
        /// window is requested. It then returns the requested slice with the full count as the
        /// total. For example, StartIndex 20 and Count 10 on 25 items return items 20–24 with a
        /// total of 25.
        /// </summary>
        private async ValueTask<ItemsProviderResult<mibetix.shared.ModelsCore.QuickEstimateItemSelection>> LoadParts(ItemsProviderRequest request, Orders_Items_Cats ordercat)
        {
            bool first = true;
            foreach(var item in ordercat.QuoteItemsGridData)
            {
                if (first)
                {
                    item.isEven = true;
                }
                else
                {
                    item.isEven = false;
                }
                first = !first;
            }
            return new ItemsProviderResult<mibetix.shared.ModelsCore.QuickEstimateItemSelection>(ordercat.QuoteItemsGridData.Skip(request.StartIndex).Take(request.Count), ordercat.QuoteItemsGridData.Count());

            
        }
        /// <summary>
        /// Same provider, but the category is looked up in _ordercats by id, as chosen from the
        /// dropdown. A null id returns no items and a total of 0.
        /// </summary>
        private async ValueTask<ItemsProviderResult<mibetix.shared.ModelsCore.QuickEstimateItemSelection>> LoadPartsFromDD(ItemsProviderRequest request, long? ordercatid)
        {
            bool first = true;
            if (ordercatid != null)
            {
                foreach (var item in _ordercats.FirstOrDefault(x => x.OrderCatID == ordercatid).QuoteItemsGridData)
                {
                    if (first)
                    {
                        item.isEven = true;
                    }
                    else
                    {
                        item.isEven = false;
                    }
                    first = !first;
                }
                return new ItemsProviderResult<mibetix.shared.ModelsCore.QuickEstimateItemSelection>(_ordercats.FirstOrDefault(x => x.OrderCatID == ordercatid).QuoteItemsGridData.Skip(request.StartIndex).Take(request.Count), _ordercats.FirstOrDefault(x => x.OrderCatID == ordercatid).QuoteItemsGridData.Count());
            }
            else
                return new ItemsProviderResult<mibetix.shared.ModelsCore.QuickEstimateItemSelection>(null, 0);


        }
        /// <summary>
        /// Dropdown category change. It stores the selected value, then runs HC and calLineT on the
        /// chosen category in that order. virtList is refreshed even when ItemData is null, and
        /// SpinnerObjSaveacc is shown for the whole operation.
        /// </summary>
        public async void catvalcahange(ChangeEventArgs<long?, mibetix.shared.ModelsCore.Orders_Items_Cats> cat)
        {
            
            if (SpinnerObjSaveacc != null)
                await SpinnerObjSaveacc.ShowAsync();
            
            if (cat.ItemData != null)
            {
                selectedCat = cat.Value;
                await HC(true, cat.ItemData);
                await calLineT(cat.ItemData, true);
            }if (virtList != null)
            {
                await virtList.RefreshDataAsync();
            }
           
            StateHasChanged();
            if (SpinnerObjSaveacc != null)
                await SpinnerObjSaveacc.HideAsync();
        }

        public void Selected(SelectEventArgs args)
        {
            
        }
        /// <summary>
        /// Tab category change. Swipe-triggered selections are cancelled and ignored. Cancel is set
        /// before any await, so it is already in place when the handler first returns to the tab
        /// component.
        /// </summary>
        public async void catvalcahangetab(SelectingEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;  
                return;
            }
            
            
            if (SpinnerObjSaveacc != null)
                await SpinnerObjSaveacc.ShowAsync();
            
            // Tab IDs hold the category's OrderCatID as text, so tab ID "15" maps to the category
            // with OrderCatID 15. A tab with no matching category skips HC and calLineT but still
            // refreshes the list.
            var tab = PartTradetab.GetTabItemByIndex(args.SelectingIndex);
            var cat = _ordercats.FirstOrDefault(x => x.OrderCatID.ToString() == tab.ID);
            
            if (cat != null)
            {
                
                await HC(true, cat);
                await calLineT(cat, true);
            }if (virtList != null)
            {
                await virtList.RefreshDataAsync();
            }
           
            StateHasChanged();
            if (SpinnerObjSaveacc != null)
                await SpinnerObjSaveacc.HideAsync();
        }
    }
}
