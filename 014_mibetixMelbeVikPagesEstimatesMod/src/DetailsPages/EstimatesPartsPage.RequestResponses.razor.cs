using MatBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.WebSockets;
using System.Threading;
using Syncfusion.Blazor.Navigations;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using mibetix.MelbeVik.Pages.Work;
using Syncfusion.Blazor.Grids;
using Action = System.Action;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;
using BlazorTemplater;
using mibetix.EmailTemplatesMethods;
using Syncfusion.Blazor.DropDowns;
using System.Text.Json;
using Syncfusion.Blazor.Spinner;
using System.Net.Http;
using mibetix.shared.ModelsAuthCore;
using mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.SplitButtons;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    /// <summary>
    /// This is the estimated quote page
    /// </summary>
    public partial class EstimatesPartsPage : ComponentBase , IDisposable , IAsyncDisposable
    {
        #region Properties

        private static JsonSerializerOptions partsJsonOptions()
        {
            return new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
        }

        public async void acceptedRequest(JobRequests_Rec jobReq, Orders cureOrder)
        {
            try
            {
                await SpinnerObj2.ShowAsync();
                await httpService.setToken();

                var regionInf = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", partsJsonOptions(), CancellationToken.None);


                foreach (var jobPart in jobReq.JobRequest_Parts.ToList())
                {
                    bool ff = false;
                    foreach (var ordercat in _ordercats)
                    {
                        foreach (var itm in ordercat.QuoteItemsGridData)
                        {
                            if (itm.OrderItemID == jobPart.OriginatingOrderID)
                            {
                                ordercat.QuoteItemsGridData.IndexOf(itm);
                                if (jobPart.Quantity.HasValue)
                                {
                                itm.Quantity = jobPart.Quantity.Value;
                                }
                                else
                                {
                                    itm.Quantity = 0;
                                }
                                itm.Price = (decimal)jobPart.Price;
                                itm.Cost = (decimal)jobPart.Price;
                                itm.Discount = 0m;
                                itm.totalPrice = jobPart.TotalPrice;
                                             
                                ff = true;
                                break;
                            }
                        }
                        if (ff) { break; }
                    }
                }

                await savePartsOrig(false, null, true);
              

                jobReq.Won = true;
                jobReq.WonDate = DateTime.UtcNow;

                await httpService.setToken();

                bool pprocJobQuoteMatch = await (await _httpClient.PutAsJsonAsync("/UpdateRequestRec", jobReq, partsJsonOptions(), CancellationToken.None))
                            .Content.ReadFromJsonAsync<bool>(partsJsonOptions(), CancellationToken.None);

                await httpService.setToken();

                var tt = await
                            _httpClient
                            .GetFromJsonAsync<Companies>("/GetCompanyFromProfileDataCompGUID?companyID="
                            + jobReq.QRIdentifiter.ToString().Replace("-", ""),
                            partsJsonOptions(),
                            CancellationToken.None);

                updateOrderStatusCSModel custt = new updateOrderStatusCSModel()
                {
                    foreigncompanyGuid = jobReq.QRIdentifiter.Value,
                    ord = PageData,
                    req = jobReq,
                    won = true
                };


                await httpService.setToken();

                var orderbackact = await (await _httpClient.PutAsJsonAsync("/UpdateOrderStatusCSNoFormsForRequest", custt, partsJsonOptions(), CancellationToken.None))
                         .Content.ReadFromJsonAsync<Orders>(partsJsonOptions(), CancellationToken.None);


                sendEmailOutResponse(tt.Email, tt.CompanyName, orderbackact.OrderID);


                var getSubReqs = jobReq.Request;

                await httpService.setToken();

                // get the parent request
                var tmp = await
                            _httpClient
                            .GetFromJsonAsync<JobRequests>("/GetJobRequestByIdR?id=" + getSubReqs.RequestID,
                            partsJsonOptions(),
                            CancellationToken.None);

                // go through the other requests and lose them
                foreach (JobRequests_Rec otReq in 
                    tmp.JobRequests_Rec.Where(
                        x => x.RecID != jobReq.RecID))
                {
                    otReq.Lost = true;
                    otReq.LostDate = DateTime.UtcNow;

                    await httpService.setToken();

                    bool ojProcJobQuoteMatch = await (await _httpClient.PutAsJsonAsync("/UpdateRequestRec", otReq, partsJsonOptions(), CancellationToken.None))
                            .Content.ReadFromJsonAsync<bool>(partsJsonOptions(), CancellationToken.None);
                       

                    await httpService.setToken();

                    var lostComp = await
                                _httpClient
                                .GetFromJsonAsync<Companies>("/GetCompanyFromProfileDataCompGUID?companyID="
                                + otReq.QRIdentifiter.ToString().Replace("-", ""),
                                partsJsonOptions(),
                                CancellationToken.None);

                    sendEmailOutResponseLost(lostComp.Email, lostComp.CompanyName, orderbackact.OrderID);

                }


                await estimatesRequestRec.acceptedBuidlers();
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            catch (Exception e)
            {
                await estimatesRequestRec.failedBuidlers();
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            finally
            {
                await SpinnerObj2.HideAsync();
            }
            StateHasChanged();
        }

        public async Task<bool> sendEmailOutResponse(string emailTO, string compname, long origorderid)
        {
            try
            {
                List<EmailData> allsupplordersumr = new List<EmailData>();
                bool isProd = true;

#if DEBUG
                isProd = false;
#else
   isProd = true;
#endif

                await LoadImage();


                string resFormatResult = new ComponentRenderer<AcceptSubs>()
                    .Set(c => c.CompanyName, compname)
                    .Set(c => c.oridigalOrderID, origorderid.ToString())
                    .Set(c => c.LogoImage, LogoImage)
                    .Set(c => c.SystemName, glob.Name)
                    .Set(c => c.StorageName, glob.StorageName)
                    .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                    .Set(c => c.domains, glob.Domain)
                    .Set(c => c.emailType, EmailerTypes.AcceptedSub)
                    .Set(c => c.isProd, isProd)
                    .Render();



                ProcessAlertEmail(glob.Domain + " Quote Accepted - Congratulations", resFormatResult.ToString(), emailTO);
            }
            catch (Exception exc)
            {
                return false;
            }
            return true;
        }

        public async Task<bool> sendEmailOutResponseLost(string emailTO, string compname, long origorderid)
        {
            try
            {
                List<EmailData> allsupplordersumr = new List<EmailData>();
                bool isProd = true;

#if DEBUG
                isProd = false;
#else
   isProd = true;
#endif

                await LoadImage();


                string resFormatResult = new ComponentRenderer<AcceptSubs>()
                    .Set(c => c.CompanyName, compname)
                    .Set(c => c.oridigalOrderID, origorderid.ToString())
                    .Set(c => c.LogoImage, LogoImage)
                    .Set(c => c.SystemName, glob.Name)
                    .Set(c => c.StorageName, glob.StorageName)
                    .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                    .Set(c => c.domains, glob.Domain)
                    .Set(c => c.emailType, EmailerTypes.DeclinedClientSub)
                    .Set(c => c.isProd, isProd)
                    .Render();



                ProcessAlertEmail(glob.Domain + " Estimate Lost", resFormatResult.ToString(), emailTO);
            }
            catch (Exception exc)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region called methods

        /// <summary>
        /// updates quantity
        /// </summary>
        /// <param name="takeOffQuantity"></param>
        /// <param name="orderItemID"></param>
        /// <returns></returns>
        public async Task<bool> setQuanity(float? takeOffQuantity, long? orderItemID)
        {
            if (takeOffQuantity.HasValue && orderItemID.HasValue)
            {
                foreach (var ordercat in _ordercats)
                {
                    decimal quan = Convert.ToDecimal(takeOffQuantity.Value);

                    if (ordercat.QuoteItemsGridData.Count(x => x.OrderItemID == orderItemID.Value) > 0)
                    {
                    ordercat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).overrideRender = true;

                    ordercat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).Quantity = quan;
                    ordercat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).isEdited = true;

                    if (ordercat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).BundleParent == true)
                    {
                            if (estimatesBundleDetailsPage != null)
                            {
                                await estimatesBundleDetailsPage.setbundlequan(quan);
                            }
                    }

                    await quanass(ordercat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == orderItemID.Value));
                    if(ordercat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).Discount != null)
                    {
                            if (ordercat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).Discount != 0)
                            {
                                await discas(ordercat.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == orderItemID.Value));
                            }
                    }
                    }

                    foreach (var itm in ordercat.QuoteItemsGridData.Where(x => x.BundleParent == true))
                    {
                        if (itm.Child != null)
                        {
                            if (itm.Child.Count(x => x.OrderItemID == orderItemID.Value) > 0)
                            {
                                itm.Child.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).overrideRender = true;

                                if(itm.Child.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).coverage != null)
                                {
                                    if (itm.Child.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).coverage > 0)
                                    {
                                        quan = quan / itm.Child.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).coverage.Value;
                                    }
                                }


                                itm.Child.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).Quantity = quan;
                                itm.Child.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).isEdited = true;

                                await quanass(itm.Child.FirstOrDefault(x => x.OrderItemID == orderItemID.Value));
                                if (itm.Child.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).Discount != null)
                                {
                                    if (itm.Child.FirstOrDefault(x => x.OrderItemID == orderItemID.Value).Discount != 0)
                                    {
                                        await discas(itm.Child.FirstOrDefault(x => x.OrderItemID == orderItemID.Value));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                AlertDialogs.openDialog("Not set", "Quanity was not set");
                return false;
            }

            // calc totals
            var calctotals = await _calcTotals.calctotals(PageData , _ordercats, false);
            fixedTypeText = calctotals.fixedTypeText;
            SellingTotal = calctotals.SellingTotal;
            Profit = calctotals.Profit;
            CostTotal = calctotals.CostTotal;
            TaxTotal = calctotals.TaxTotal;
            VarianceTotal = calctotals.VarianceTotal;
            
            await InvokeAsync(StateHasChanged);

            return true;
        }

        private async Task loadMoreList()
        {
            if(reOrd == true)
            {
            MoreItems.Add(new DropDownMenuItem() { Text = "Reorder Items", IconCss = "e-icons e-check" });
            }
            else
            {
            MoreItems.Add(new DropDownMenuItem() { Text = "Reorder Items" });
            }

            if(company.isSub != true)
            {
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    MoreItems.Add(new DropDownMenuItem() { Text = "Export", IconCss = "fa fa-crown mobStyle" });
                }
            else
            {
                    MoreItems.Add(new DropDownMenuItem() { Text = "Export", IconCss = "fa fa-crown" });
                }
            }
            else
            {
                MoreItems.Add(new DropDownMenuItem() { Text = "Export" });
            }
            
            MoreItems.Add(new DropDownMenuItem() { Text = "Delete All" });
            StateHasChanged();
        }
        private async Task loadInvoicingList()
        {
            InvoicingItems.Add(new DropDownMenuItem() { Text = "Create Invoice" });
            InvoicingItems.Add(new DropDownMenuItem() { Text = "View Invoices" });
            InvoicingItems.Add(new DropDownMenuItem() { Text = "Payment Schedule" });
            StateHasChanged();
        }

        public async void estpropDialogClosed(bool args)
        {
            renderpropret = false;
            this.StateHasChanged();
        }

        public async void MoreItemsClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Reorder Items")
            {
                reOrder();
            }
            if (args.Item.Text == "Manage Plans")
            {
                await editMPlans(false, -1);
            }
            if (args.Item.Text == "Export")
            {
                if(company.SubscriptionStatus != SubscriptionStatus.Trialling)
                {
                    await runExport();
                }
                else
                {
                    canshowSub = true;
                   await InvokeAsync(StateHasChanged);
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        // skip if mobil
                    }
                    else
                    {
                        await Task.Delay(1000);
                    }
                    wrapSub.openDialog("Subscription Required", true, false);
                }
            }
            if (args.Item.Text == "Delete All")
            {
                DAllQuoteCatItemDetails();
            }
        }

        public async void calcClosed(bool calcelled)
        {
            butflash = true;
            if (calcelled)
            {
                cancelAILoad = true;
            }

            await Task.Delay(3000);
        }
        #endregion
    }
}
