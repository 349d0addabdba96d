/*
 * Blazor page component that shows a map through the Global.GoogleMapImage script wrapper and
 * returns an image of it to the parent through the gotImageString callback. After the first render
 * it centres the map on coordinates fetched for an order, invoice or job. Failing that, it uses
 * the company's stored location or a fixed point chosen by the company's CountryID. moveMap
 * recentres the map and records the coordinates, and saveAndClose later reuses them. saveAndClose
 * passes a DotNetObjectReference to the script, which answers through gotImage or errorImage. The
 * dispose methods release that reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Excubo.Blazor.Canvas;
using MatBlazor;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;
using System.Text.Json;
using mibetix.shared.ModelsAuthCore;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/MapComponent")]
    public partial class MapComponent : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// setToken is awaited before every request this component sends through _httpClient.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        [Parameter]
        public bool Disabled { get; set; } = true;
        /// <summary>
        /// saveAndClose creates this reference and hands it to the script so the script can invoke
        /// the JSInvokable methods gotImage and errorImage. Each dispose method releases whichever
        /// reference is current.
        /// </summary>
        DotNetObjectReference<MapComponent> ObjectReference;
        private bool shouldRender;
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<string, double> gotImageString { get; set; }

        [Parameter]
        public long? OrderID { get; set; }
        [Parameter]
        public long? JobID { get; set; }
        [Parameter]
        public long? InvoiceID { get; set; }

        [Parameter]
        public string dataPass { get; set; }
        public string dataPassPrev { get; set; }

        /// <summary>
        /// Allows a re-render only when dataPass differs from the last value seen, and stores null
        /// as "". Example: on the first call dataPass and dataPassPrev are both null, so
        /// shouldRender is false and dataPassPrev becomes "". On a later call with null, null
        /// differs from "", so shouldRender becomes true.
        /// </summary>
        protected override void OnParametersSet()
        {
            shouldRender = dataPass != dataPassPrev;
            dataPassPrev = dataPass ?? "";
        }

        /// <summary>
        /// This gate also decides whether the StateHasChanged calls in loadData and
        /// OnAfterRenderAsync re-render the component. Blazor's first render is not affected by it.
        /// </summary>
        protected override bool ShouldRender() => shouldRender;
        public string warningText;
        public string DocumentPath { get; set; }

        public bool CanRender { get; set; }

        private Canvas signature_canvas;

        private SfSpinner SpinnerObj;

        

        /// <summary>
        /// Both are set either from the record fetched in OnAfterRenderAsync or by moveMap. When
        /// both hold values, saveAndClose uses them instead of the company location.
        /// </summary>
        public double? latip { get; set; }
        public double? longip { get; set; }



        int ddParentID { get; set; }

        public bool Checked { get; set; } = true;


        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        /// <summary>
        /// Shows the spinner, then asks the script to produce the map image. CountryID 3 selects
        /// saveAndCloseFeet and every other id selects saveAndClose. The image comes back through
        /// gotImage, or a failure through errorImage, not through this method. The method returns
        /// true whenever it completes.
        /// </summary>
        public async Task<bool> saveAndClose()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            // A fresh reference is made on every call so the script always has a live object to
            // call back.
            ObjectReference = DotNetObjectReference.Create(this);
            if (latip != null && longip != null)
            {
                await httpService.setToken();
                var cancellationToken = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // In this branch the company record is read only for its CountryID, because the
                // map point is already known from latip and longip.
                var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, cancellationToken);
                JS = new Global.GoogleMapImage(JsRuntime);
                if (company.CountryID == 3)
                {
                    await JS.saveAndCloseFeet(ObjectReference, latip.Value, longip.Value);
                }
                else
                    await JS.saveAndClose(ObjectReference, latip.Value, longip.Value);
            }
            else
            {
                await httpService.setToken();
                var cancellationToken = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, cancellationToken);
                JS = new Global.GoogleMapImage(JsRuntime);
                // Here the country is checked first and the company location second, the reverse
                // of the order in OnAfterRenderAsync. The fixed coordinates match the country start
                // points used in OnAfterRenderAsync.
                if (company.CountryID == 3)
                {
                    if (company.Latitude != null && company.Longitude != null)
                    {
                        await JS.saveAndCloseFeet(ObjectReference, company.Latitude.Value, company.Longitude.Value);
                    }
                    else
                        await JS.saveAndCloseFeet(ObjectReference, 40.7485380070916, -73.9856858598721);
                }
                else
                {
                    if (company.Latitude != null && company.Longitude != null)
                    {
                        await JS.saveAndClose(ObjectReference, company.Latitude.Value, company.Longitude.Value);
                    }
                    else if (company.CountryID == 2)
                        await JS.saveAndClose(ObjectReference, 47.620523998924725, -122.34928537189843);
                    else if (company.CountryID == 4)
                        await JS.saveAndClose(ObjectReference, 51.50075545457407, -0.1246407512119716);
                    else
                        await JS.saveAndClose(ObjectReference, -33.85643858142936, 151.21479698714046);
                }
            }
            
            return true;


        }

        /// <summary>
        /// Called by the script when image creation fails. It only hides the spinner, and
        /// gotImageString is not invoked.
        /// </summary>
        [JSInvokable]
        public async void errorImage()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        public Global.GoogleMapImage JS { get; set; }



        
        /// <summary>
        /// Called by the script with the image string and map scale. It keeps the scale in
        /// mapscaleSave, hides the spinner, and forwards both values to the parent through
        /// gotImageString.
        /// </summary>
        [JSInvokable]
        public async void gotImage(string sigString, double scale)
        {
            mapscaleSave = scale;
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            gotImageString(sigString, scale);
        }
        /// <summary>
        /// mapscale holds the value returned by startMap when the map opens. mapscaleSave holds the
        /// scale reported with the saved image.
        /// </summary>
        public double mapscale = 0;
        public double mapscaleSave = 0;
        /// <summary>
        /// Assigns dataPass directly, so OnParametersSet does not run and shouldRender keeps its
        /// last value. After waiting one second it requests a render, which happens only if that
        /// gate is true. Always returns true.
        /// </summary>
        public async Task<bool> loadData(string data)
        {
            dataPass = data;
            if (dataPass != null)
            {
                if (dataPass == null)
                {
                    warningText = "File too large.";
                }

                await Task.Delay(1000);
                this.StateHasChanged();
            }
            return true;
        }

        protected override async Task OnInitializedAsync()
        {
        }

        private int? CustomCustDropValuePrev { get; set; }


        

        /// <summary>
        /// The coordinates are stored before the script call, so a later saveAndClose uses them
        /// even if moving the map throws. Any exception from the call makes the method return false
        /// instead of propagating.
        /// </summary>
        public async Task<bool> moveMap(double lat, double lng)
        {
            try
            {
                latip = lat;
                longip = lng;
                JS = new Global.GoogleMapImage(JsRuntime);
                await JS.moveMap(lat, lng);
            }
            catch (Exception E)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs only after the first render, once the map element exists in the page. Only the
        /// first non-null id is queried, in the order OrderID, InvoiceID, JobID. Example: with
        /// OrderID null, InvoiceID 5 and JobID 7, only /GetInvoiceLongLat is posted, with the value
        /// 5.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                if (OrderID != null)
                {
                    await httpService.setToken();
                    var cancellationToken = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The id is posted as the JSON body and the reply is read as longLatRet. A
                    // reply without latitude or longitude leaves latip or longip null, which sends
                    // control to the company fallback below.
                    var results = await _httpClient.PostAsJsonAsync<long>("/GetOrderLongLat", OrderID.Value, options, cancellationToken);
                    var readResults = await results.Content.ReadFromJsonAsync<longLatRet>(options);
                    latip = readResults.latitude;
                    longip = readResults.longitude;
                }
                else if (InvoiceID != null)
                {
                    await httpService.setToken();
                    var cancellationToken = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var results = await _httpClient.PostAsJsonAsync<long>("/GetInvoiceLongLat", InvoiceID.Value, options, cancellationToken);
                    var readResults = await results.Content.ReadFromJsonAsync<longLatRet>(options);
                    latip = readResults.latitude;
                    longip = readResults.longitude;
                }
                else if (JobID != null)
                {
                    await httpService.setToken();
                    var cancellationToken = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var results = await _httpClient.PostAsJsonAsync<long>("/GetJobLongLat", JobID.Value, options, cancellationToken);
                    var readResults = await results.Content.ReadFromJsonAsync<longLatRet>(options);
                    latip = readResults.latitude;
                    longip = readResults.longitude;
                }
                // When both coordinates are known the map starts there. Otherwise the company
                // record decides, using its stored location first and then a fixed point per
                // CountryID.
                if (latip != null && longip != null)
                {
                    JS = new Global.GoogleMapImage(JsRuntime);
                    mapscale = await JS.startMap(latip.Value, longip.Value);
                }
                else
                {
                    await httpService.setToken();
                    var cancellationToken = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, cancellationToken);
                    JS = new Global.GoogleMapImage(JsRuntime);
                    // This fallback order differs from saveAndClose in one case: a company with
                    // CountryID 3 and a stored location starts the map with startMap, but its
                    // image is requested with saveAndCloseFeet.
                    if (company.Latitude != null && company.Longitude != null)
                    {
                        mapscale = await JS.startMap(company.Latitude.Value, company.Longitude.Value);
                    }
                    else if (company.CountryID == 3)
                    {
                        mapscale = await JS.startMap(40.7485380070916, -73.9856858598721);
                    }
                    else if (company.CountryID == 2)
                    {
                        mapscale = await JS.startMap(47.620523998924725, -122.34928537189843);
                    }
                    else if (company.CountryID == 4)
                    {
                        mapscale =await JS.startMap(51.50075545457407, -0.1246407512119716);
                    }
                    else
                    {
                        mapscale = await JS.startMap(-33.85643858142936, 151.21479698714046);
                    }
                }
                // Waits one second after the map starts before asking for a render, which is
                // subject to the ShouldRender gate.
                await Task.Delay(1000);
                this.StateHasChanged();
            }
        }
        /// <summary>
        /// Does the same as Dispose: releases the current reference if one was created.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// A null ObjectReference means saveAndClose was never called, so there is nothing to
        /// release.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Synchronous disposal path, releasing the same reference as DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }

}
