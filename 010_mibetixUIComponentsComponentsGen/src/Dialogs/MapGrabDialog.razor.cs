/*
 * Shows a modal dialog where a user places an address on a map and captures a map image, which
 * goes back to the parent through the dialogClosed callback. The parent calls openDialog with an
 * estimate or invoice id. After the dialog and spinner appear, checkInitialLoc fetches that
 * record's address, stores it in currentAddress and calls gotToMap, which geocodes currentAddress
 * and moves the embedded MapComponent. The user can pick another address through the AddressLookup
 * child or the autocomplete handlers, and both also write currentAddress. The render tree is built
 * by hand, and references such as DialogObjLoad, SpinnerObj, themap and addressLookup exist only
 * after the part that captures them has rendered, so methods that use them depend on that order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using System.Diagnostics.Metrics;
using System.Collections.ObjectModel;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Runtime.CompilerServices;
using mibetix.shared.ModelsAuthCore;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Web;
using mibetix.Global;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.BingGeocode;
using mibetix.shared.Helpers;
using mibetix.shared.Services;
using Syncfusion.Blazor.Data;
using mibetix.shared.ModelsEx.Bing;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs;


/// <summary>
/// The component can be reached at this route, but it does its loading in OnAfterRenderAsync, and
/// the dialog stays hidden until a caller runs openDialog.
/// </summary>
[Route("/GenericDialogs/MapGrabDialog")]
public class MapGrabDialog : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on the first render and disposed by DisposeOld, DisposeAsync or Dispose; each of
    /// them checks for null first, so disposing before the first render does nothing.
    /// </summary>
    private DotNetObjectReference<MapGrabDialog>? ObjectReference;
    public List<string> toolBarForSpare = new List<string>();

    public Syncfusion.Blazor.Buttons.SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
    public Syncfusion.Blazor.Buttons.SfButton CancelBtn = new SfButton() { Content = "Cancel" };


    /// <summary>
    /// Captured in BuildRenderTree and null until the first render, so openDialog, closeDialog,
    /// CancelAlert and gotImage must not run before then.
    /// </summary>
    private SfDialog? DialogObjLoad;
    private SfGrid<SpareDropdownValues>? spareDataGrid;
    /// <summary>
    /// When true, BuildDialogContent renders the AddressLookup child; GetCustAddressListMob sets it
    /// and addressLclosed clears it.
    /// </summary>
    public bool showAddress = false;

    /// <summary>
    /// entityData and GridData are only cleared on dispose here; either may be null, which is why
    /// the dispose methods use null-conditional calls.
    /// </summary>
    public List<SpareDropdownValues>? entityData { get; set; }
    public ObservableCollection<SpareDropdownValues>? GridData { get; set; }

    /// <summary>
    /// Captured in BuildMapArea, which renders only after notloaded turns false; gotToMap and
    /// CloseAlert call into it.
    /// </summary>
    MapComponent? themap;

    /// <summary>
    /// Captured guide popups: guideNot1 wraps the address button, guideNot2 the map area and
    /// guideNot3 the Use this Map button; all are disposed on teardown.
    /// </summary>
    GuideNotificationMaps? guideNot1;
    GuideNotificationMaps? guideNot2;
    GuideNotificationMaps? guideNot3;
    [Inject] private HttpService httpService { get; set; }

    [Inject]
    private HttpClient? _httpClient { get; set; }

    [Inject]
    public IConfiguration? configuration { get; set; }

    [Inject]
    public GeoCodeMethods? gmm { get; set; }
    [Inject]
    GuideMethodsMaps gm { get; set; }

    [Inject]
    public IJSRuntime JsRuntime { get; set; }



    /// <summary>
    /// gotImage invokes this with true, the image string, an empty string and the scale, using the
    /// null-forgiving operator, so the parent must supply it.
    /// </summary>
    [Parameter]
    public Action<bool, string, string, double>? dialogClosed { get; set; }

    [Parameter]
    public long? OrderID { get; set; }

    [Inject]
    private ZipTaxService? zipService { get; set; }

    [Parameter]
    public long? InvoiceID { get; set; }
    [Parameter]
    public long? JobID { get; set; }


    public bool CanRender { get; set; }


    private Syncfusion.Blazor.Spinner.SfSpinner? SpinnerObj;

    public long? estID;
    public long? invID;
    public long? jobID;

    public string titleHeader = "Alert";
    public string contentText = "";
    public string? sigString;
    public string? sigName = "";
    private int ddParentID { get; set; }

    /// <summary>
    /// Company country, fetched lazily: 0 means not loaded yet, so longrunningaddress and
    /// OnCustAddressSelect call /GetCompanyCountry until a non-zero id is stored.
    /// </summary>
    private long countryID;
    /// <summary>
    /// The user's default position, fetched on first render; longrunningaddress passes its
    /// coordinates to gmm.AutoComplete when both are present.
    /// </summary>
    private longLatRet? userLongLat;

    public string? _lat;
    public string? _long;

    /// <summary>
    /// Base z-index for the guide popups, which each receive zindex + 1 as text; with the default
    /// 1300 they get "1301". The dialog's own ZIndex is fixed at 1300 in BuildRenderTree.
    /// </summary>
    [Parameter]
    public double zindex { get; set; } = 1300;

    /// <summary>
    /// Because this is async void, callers cannot await it. It stores the three ids, re-renders,
    /// waits 200 ms and then shows the dialog. The spinner is shown only when an estimate or
    /// invoice id is present, the two cases in which checkInitialLoc fetches an address and later
    /// hides it.
    /// </summary>
    public async void openDialog(long? _estID, long? _invID, long? _jobID)
    {
        estID = _estID;

        invID = _invID;

        jobID = _jobID;


        // The re-render comes before showing, so the dialog content reflects the new ids; the 200
        // ms pause follows it.
        StateHasChanged();

        await Task.Delay(200);

        await DialogObjLoad.ShowAsync();
        if (estID != null)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
        }

        if (invID != null)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

        }

        // Started without await and its Task discarded, so openDialog returns once the dialog is
        // shown and any exception from checkInitialLoc is not observed here.
        checkInitialLoc();
    }

    private async void GetAccept()
    {
    }

    /// <summary>
    /// Loads the starting address for the map. After a 4000 ms pause it fetches the estimate's
    /// order address when estID is set, or else the invoice's delivery address when invID is set.
    /// estID wins if both are set, and with neither the method does nothing. In each branch every
    /// exit hides the spinner, including a failed or empty fetch.
    /// </summary>
    public async Task checkInitialLoc()
    {
        await Task.Delay(4000);
        
        if (estID != null)
        {
            await httpService.setToken();


            // A default CancellationToken never signals cancellation, so this request runs until
            // it completes or fails.
            var cancellationFFcTokenSrsc = new CancellationToken();
            // Property names are matched case-sensitively, and Preserve lets payloads that carry
            // $id/$ref reference metadata deserialize; the same options are rebuilt for every
            // request in this class.
            var options = new System.Text.Json.JsonSerializerOptions
              {
                  PropertyNameCaseInsensitive = false,
                  ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                  MaxDepth = 128
              };

            orderAddressT? orderAddress = null;
            // Any request or deserialization failure is swallowed and leaves orderAddress null,
            // which is then handled as no address.
            try
            {
                orderAddress = await _httpClient.GetFromJsonAsync<orderAddressT>("/GetOrderAddress?orderID=" + estID.ToString(), options, cancellationFFcTokenSrsc);
            }
            catch (Exception)
            {
            }

            if (orderAddress == null)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
                return;
            }


            // Joins the non-empty parts. For PostalName "", Address1 "1 Main St", City "Leeds",
            // ZipCode "LS1" and the rest empty, this builds "1 Main St, Leeds, LS1, ". Trim
            // removes the trailing space and Trim(',') the trailing comma, giving "1 Main St,
            // Leeds, LS1". PostalName is followed by "," with no space.
            string CAddress = orderAddress.PostalName + (string.IsNullOrEmpty(orderAddress.PostalName) ? "" : ",");
            CAddress += orderAddress.Address1 + (string.IsNullOrEmpty(orderAddress.Address1) ? "" : ", ");
            CAddress += orderAddress.Address2 + (string.IsNullOrEmpty(orderAddress.Address2) ? "" : ", ");
            CAddress += orderAddress.Address3 + (string.IsNullOrEmpty(orderAddress.Address3) ? "" : ", ");
            CAddress += orderAddress.Address4 + (string.IsNullOrEmpty(orderAddress.Address4) ? "" : ", ");
            CAddress += orderAddress.City + (string.IsNullOrEmpty(orderAddress.City) ? "" : ", ");
            CAddress += orderAddress.State + (string.IsNullOrEmpty(orderAddress.State) ? "" : ", ");
            CAddress += orderAddress.ZipCode + (string.IsNullOrEmpty(orderAddress.ZipCode) ? "" : ", ");
            CAddress += orderAddress.Country + (string.IsNullOrEmpty(orderAddress.Country) ? "" : ", ");

            CAddress = CAddress.Trim().Trim(',');

            // Only a non-empty result overwrites currentAddress; if every part was empty, the
            // previous address stays and the map is still moved to it.
            if (CAddress != null && CAddress != "")
            {
                currentAddress.addressLine = CAddress;
                currentAddress.PostalCode = orderAddress.ZipCode;
            }


            // InvokeAsync runs the re-render on the renderer's context, since this code resumes
            // after awaits that an async void caller started.
            await InvokeAsync(StateHasChanged);

            await Task.Delay(200);

            try
            {
                // gotToMap is async void, so this try catches only exceptions thrown before its
                // first await, and the spinner is hidden after a fixed 2000 ms rather than when
                // geocoding finishes.
                gotToMap();
                await Task.Delay(2000);

                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

            }
            catch (Exception e)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

            }
        }
        else if (invID != null)
        {
            // Same sequence as the estimate branch, but using the invoice's delivery address
            // endpoint.
            await httpService.setToken();


            var cancellationFFcTokenSrsc = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            orderAddressT? DeliveryAddress = null;
            try
            {
                DeliveryAddress = await _httpClient.GetFromJsonAsync<orderAddressT>("/GetInvoiceAddress?invoiceid=" + invID.ToString(), options, cancellationFFcTokenSrsc);
            }
            catch (Exception)
            {
            }

            if (DeliveryAddress == null)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
                return;
            }


            // Built and trimmed the same way as the order address above.
            string DAddress = DeliveryAddress.PostalName + (string.IsNullOrEmpty(DeliveryAddress.PostalName) ? "" : ",");
            DAddress += DeliveryAddress.Address1 + (string.IsNullOrEmpty(DeliveryAddress.Address1) ? "" : ", ");
            DAddress += DeliveryAddress.Address2 + (string.IsNullOrEmpty(DeliveryAddress.Address2) ? "" : ", ");
            DAddress += DeliveryAddress.Address3 + (string.IsNullOrEmpty(DeliveryAddress.Address3) ? "" : ", ");
            DAddress += DeliveryAddress.Address4 + (string.IsNullOrEmpty(DeliveryAddress.Address4) ? "" : ", ");
            DAddress += DeliveryAddress.City + (string.IsNullOrEmpty(DeliveryAddress.City) ? "" : ", ");
            DAddress += DeliveryAddress.State + (string.IsNullOrEmpty(DeliveryAddress.State) ? "" : ", ");
            DAddress += DeliveryAddress.ZipCode + (string.IsNullOrEmpty(DeliveryAddress.ZipCode) ? "" : ", ");
            DAddress += DeliveryAddress.Country + (string.IsNullOrEmpty(DeliveryAddress.Country) ? "" : ", ");

            DAddress = DAddress.Trim().Trim(',');

            if (DAddress != null && DAddress != "")
            {
                currentAddress.addressLine = DAddress;
                currentAddress.PostalCode = DeliveryAddress.ZipCode;
            }


            await InvokeAsync(StateHasChanged);

            await Task.Delay(200);

            try
            {
                gotToMap();
                await Task.Delay(2000);

                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

            }
            catch (Exception e)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

            }
        }
    }


    /// <summary>
    /// Hides the dialog; DialogObjLoad must already have been captured.
    /// </summary>
    public async void closeDialog()
    {
        await DialogObjLoad!.HideAsync();
    }


    protected string? lookupAddress { get; set; }
    /// <summary>
    /// Holds the source whose token went to the most recent lookup, so that the next filtering
    /// event can cancel it.
    /// </summary>
    CancellationTokenSource prevcancellationTokenSource;
    /// <summary>
    /// Filtering handler for the autocomplete. From the second call on, it puts a new source in
    /// cancellationTokenSource and asks the previous one to cancel after 10 ms. It then starts
    /// longrunningaddress with the current token without awaiting and records the current source as
    /// the previous one. The first call uses the source the field was initialised with. For
    /// example, typing "ab" and then "abc" starts a lookup for "abc" and cancels the "ab" lookup's
    /// token about 10 ms later.
    /// </summary>
    protected async void GetCustAddressList(FilteringEventArgs args)
    {


        if (prevcancellationTokenSource != null)
        {
            cancellationTokenSource = new CancellationTokenSource();
            prevcancellationTokenSource.CancelAfter(10);
        }


        longrunningaddress(args, cancellationTokenSource.Token);
        prevcancellationTokenSource = new CancellationTokenSource();
        prevcancellationTokenSource = cancellationTokenSource;

    }

    /// <summary>
    /// Callback from AddressLookup. After a 200 ms pause it disposes the lookup and clears
    /// showAddress so the next render removes it. It then copies the chosen formatted address and
    /// postal code into currentAddress when one was returned, and moves the map. With a null
    /// argument, the map is moved to the address already held. Exceptions from these steps are
    /// swallowed.
    /// </summary>
    public async void addressLclosed(AddressData args)
    {
        await Task.Delay(200);

        addressLookup.Dispose();
        showAddress = false;

        StateHasChanged();
        
        try
        {
            if (args != null)
            {
                AddressData selAddress = args;
                if (selAddress != null)
                {
                    currentAddress.addressLine = selAddress.formattedAddress;
                    currentAddress.PostalCode = selAddress.PostalCode;
                }
            }
            gotToMap();
            StateHasChanged();
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Captured only while showAddress is true, and null until that render happens.
    /// </summary>
    AddressLookup addressLookup;

    /// <summary>
    /// Opens the address lookup. It shows the spinner, sets showAddress and re-renders, so the
    /// AddressLookup child exists and its reference is captured, then calls its openDialog with two
    /// empty strings. The order matters, because addressLookup is null until that render. On
    /// platforms other than Android and iOS it waits 1000 ms first. If the reference is still null,
    /// the lookup is skipped and only the spinner is hidden.
    /// </summary>
    protected async void GetCustAddressListMob(MouseEventArgs args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        showAddress = true;


        await InvokeAsync(StateHasChanged);


        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }

        if (addressLookup != null)
        {
            addressLookup.openDialog("","");
        }

        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }

    }

    /// <summary>
    /// Customer address filtering event method.
    /// </summary>
    /// <param name="args"></param>
    /// <param name="cantok"></param>
    /// <returns></returns>
    public async Task longrunningaddress(FilteringEventArgs args, CancellationToken cantok)
    {

        // A lookup whose token was cancelled before it started does nothing.
        if (cantok.IsCancellationRequested)
            return;

        try
        {
            // Searches start at two characters. One character does nothing, and an empty box
            // cancels the event and clears the suggestions. PreventDefaultAction stops the
            // autocomplete's own filtering, so the results from gmm.AutoComplete are shown
            // instead.
            if (args.Text != null && args.Text.Length > 1)
            {
                args.PreventDefaultAction = true;


                // The country is looked up once and cached in countryID for later lookups and for
                // gotToMap.
                if (countryID == 0)
                {
                    await httpService.setToken();


                    var cancellationTFokenSrsc = new CancellationToken();
                    var options = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    Countries country = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options, cancellationTFokenSrsc);

                    countryID = country.CountryID;
                }

                // Maps countryID to a region code: 4 gives GB, 1 gives AU, 2 gives CA, and 3 or
                // any other value, including 0, gives US.
                string countryCode = "US";
                if (countryID == 4)
                {
                    countryCode = "GB";
                }

                if (countryID == 1)
                {
                    countryCode = "AU";
                }

                if (countryID == 2)
                {
                    countryCode = "CA";
                }

                if (countryID == 3)
                {
                    countryCode = "US";
                }
                // The user's default longitude and latitude are passed only when both are present;
                // otherwise both are sent as empty strings. The lookup's token is passed on, so a
                // superseded search can be cancelled.
                if (userLongLat != null && userLongLat.longitude != null && userLongLat.latitude != null)
                {
                    IEnumerable<AddressData> customerDup = await gmm.AutoComplete(args.Text, countryCode, userLongLat.longitude.Value.ToString(), userLongLat.latitude.Value.ToString(), cantok);


                    // FilterAsync shows the returned addresses as the suggestion list.
                    await AutoCustomerAddress.FilterAsync(customerDup);
                }
                else
                {
                    IEnumerable<AddressData> customerDup = await gmm.AutoComplete(args.Text, countryCode, "", "", cantok);


                    await AutoCustomerAddress.FilterAsync(customerDup);
                }


                await InvokeAsync(StateHasChanged);

            }
            else if (args.Text.Length == 0)
            {
                args.Cancel = true;
                 await AutoCustomerAddress.ClearAsync();
            }
        }
        catch (Exception e)
        {


        }
    }

    /// <summary>
    /// The address autocomplete; longrunningaddress fills it with suggestions or clears it.
    /// </summary>
    protected SfAutoComplete<string, AddressData> AutoCustomerAddress;

    /// <summary>
    /// OnCustAddressSelect gets triggered when setting the address details based on bing api for 
    /// Sold to Address.
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public async Task OnCustAddressSelect(ChangeEventArgs<string, AddressData> args)
    {
        try
        {
            if (args.ItemData != null)
            {
                AddressData selAddress = args.ItemData;
                if (selAddress != null)
                {
                    // A suggestion that has a formatted address is used as it is. One with only
                    // Text is resolved by running autocomplete again on that text and taking the
                    // first result. If there is no result, the first result is null, the catch
                    // below ends the handler and currentAddress stays unchanged.
                    if (selAddress.formattedAddress != null)
                    {

                        currentAddress.addressLine = selAddress.formattedAddress;
                        currentAddress.PostalCode = selAddress.PostalCode;



                    }
                    else if (selAddress.Text != "" && selAddress.Text != null)
                    {



                        if (countryID == 0)
                        {
                            await httpService.setToken();



                            var cancellationFFcTokenSrsc = new CancellationToken();
                            var options = new System.Text.Json.JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };

                            Countries country = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options, cancellationFFcTokenSrsc);

                            countryID = country.CountryID;
                        }
                        // Same countryID-to-region mapping as in longrunningaddress.
                        string countryCode = "US";
                        if (countryID == 4)
                        {
                            countryCode = "GB";
                        }

                        if (countryID == 1)
                        {
                            countryCode = "AU";
                        }

                        if (countryID == 2)
                        {
                            countryCode = "CA";
                        }

                        if (countryID == 3)
                        {
                            countryCode = "US";
                        }

                        // A fresh source that nothing cancels, so this lookup always runs to
                        // completion; the using declaration disposes it when the handler returns.
                        using var cts = new CancellationTokenSource();
                        IEnumerable<AddressData> customerDup = await gmm.AutoComplete(selAddress.Text, countryCode, "", "", cts.Token);

                        selAddress = customerDup.FirstOrDefault();

                        currentAddress.addressLine = selAddress.formattedAddress;
                        currentAddress.PostalCode = selAddress.PostalCode;

                    }
                }

                StateHasChanged();

            }
        }
        catch (Exception e)
        {


        }
    }

    public ScreenSizeJSInterop JSscreen { get; set; }
    /// <summary>
    /// Creates a new interop wrapper on each call, stores it in JSscreen, which DisposeAsync
    /// disposes, and calls scrollTop with args.
    /// </summary>
    public async void scrollOpen(string args)
    {
        JSscreen = new ScreenSizeJSInterop(JsRuntime!);

        await JSscreen.scrollTop(args);

    }

    /// <summary>
    /// Geocodes currentAddress and recentres the map. The Bing key comes from GlobalVariable, and
    /// the region code comes from countryID, which is still 0, and so maps to US, if no
    /// autocomplete has run. When a latitude comes back, the map moves to it after conversion to
    /// double. Any exception from the move, for example when themap is still null, is swallowed.
    /// Being async void, this method cannot be awaited by its callers.
    /// </summary>
    public async void gotToMap()
    {

        string? bingkey = new GlobalVariable().bingKey;
        string countryCode = "US";
        if (countryID == 4)
        {
            countryCode = "GB";
        }

        if (countryID == 1)
        {
            countryCode = "AU";
        }

        if (countryID == 2)
        {
            countryCode = "CA";
        }

        if (countryID == 3)
        {
            countryCode = "US";
        }

        var (lat, lon) = await gmm.GetGeocodefromAddress(bingkey, countryCode, currentAddress.addressLine, currentAddress.PostalCode);

        if (lat != null)
        {
            try
            {
                await themap.moveMap(Convert.ToDouble(lat), Convert.ToDouble(lon));

            }
            catch (Exception e)
            {

            }
        }
    }



    /// <summary>
    /// Position values, both "center" at first; OnChangeHandler overwrites them.
    /// </summary>
    public string Xvalue = "center";
    public string Yvalue = "center";
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {

        Xvalue = (arg.Value.ToString().Split(' '))[0];
        Yvalue = (arg.Value.ToString().Split(' '))[1];

        StateHasChanged();
    }



    /// <summary>
    /// Close button handler: hides the dialog without invoking dialogClosed.
    /// </summary>
    public async void CancelAlert(MouseEventArgs args)
    {
        await DialogObjLoad.HideAsync();
    }


    /// <summary>
    /// Use this Map handler: asks the map to save and close; BuildMapArea gave the map gotImage as
    /// its gotImageString callback.
    /// </summary>
    public async void CloseAlert(MouseEventArgs args)
    {

        await themap.saveAndClose();

    }

    /// <summary>
    /// Receives the image and its scale, passes them to the parent along with true and an empty
    /// middle string, then hides the dialog.
    /// </summary>
    public async void gotImage(string sigString, double scale)
    {
        dialogClosed!(true, sigString, "", scale);

        await DialogObjLoad.HideAsync();
    }




    #region events

    public bool Checked { get; set; } = true;

    protected override async Task OnInitializedAsync()
    {
    }



    public compDetailsData company { get; set; }


    /// <summary>
    /// Runs on the first render only. It creates the object reference, loads company details and
    /// replaces the guide popups with those for the company's catalog under "GuideLogMaps". Next it
    /// fetches the user's default position, and after a 1500 ms pause clears notloaded and
    /// re-renders, so the Skeleton gives way to the real content. These requests are not inside a
    /// try, so if one fails the remaining steps do not run and notloaded stays true.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {

            ObjectReference = DotNetObjectReference.Create(this);

            await httpService.setToken();

            var cancellationTokenSource = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };



            company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options, cancellationTokenSource);


            gm.guidesLocal.Clear();
            gm.guides.Clear();

            gm.guidesLocal = await gm.getAllGuidePopups(company.CompanyCatalog.ToString(), "GuideLogMaps");

            CanRender = true;
            var globalVars = new GlobalVariable();
            string? bingKey = globalVars.bingKey;

            await httpService.setToken();

            var cancellationFFcTokenSsSrc = new CancellationToken();
            var optFFions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            // The Bing key is sent as the ServiceKey query value; the returned position feeds
            // longrunningaddress.
            userLongLat = await _httpClient.GetFromJsonAsync<longLatRet>("/GetUserForDefaultPosition?ServiceKey=" + bingKey, optFFions, cancellationFFcTokenSsSrc);

            

            await Task.Delay(1500);

            notloaded = false;

            StateHasChanged();
        }
    }
    /// <summary>
    /// True until OnAfterRenderAsync finishes loading. While it is true, BuildDialogContent shows a
    /// Skeleton instead of the map and buttons, so themap and the guide references stay null.
    /// </summary>
    public bool notloaded { get; set; } = true;
    /// <summary>
    /// Disposes the object reference if it was created.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    #endregion

    private List<AddressData> addressLists = new();

    private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>() {
            {"class", "tooltip_style" },
            {"autocorrect", "off" },
            {"spellcheck", "false" },
            {"autocomplete", "new-password" },
};
    /// <summary>
    /// Source whose token goes to the next lookup; from the second filtering event on,
    /// GetCustAddressList replaces it.
    /// </summary>
    CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

    /// <summary>
    /// The address the map shows: checkInitialLoc, addressLclosed and OnCustAddressSelect write
    /// addressLine and PostalCode; gotToMap reads them and the address button displays addressLine.
    /// </summary>
    private AddressData currentAddress = new AddressData();

    /// <summary>
    /// Builds the hidden modal dialog (550 by 700 px, with a close icon, positioned top centre),
    /// whose body comes from BuildDialogContent, followed by a style block. Sequence numbers are
    /// fixed literals so the renderer can match frames between renders; keep them unique and
    /// unchanged when editing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", "targetMapD");
        builder.OpenComponent<SfDialog>(2);
        builder.AddAttribute(3, "ZIndex", 1300d);
        builder.AddAttribute(4, "Visible", false);
        builder.AddAttribute(5, "Width", "550px");
        builder.AddAttribute(6, "Height", "700px");
        builder.AddAttribute(7, "IsModal", true);
        builder.AddAttribute(8, "ShowCloseIcon", true);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogTemplates>(10);
            dialogBuilder.AddAttribute(11, "Header", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.AddMarkupContent(12, "<divstyle>Grab Map Image</divstyle>");
            }));
            dialogBuilder.AddAttribute(13, "Content", (RenderFragment)BuildDialogContent);
            dialogBuilder.CloseComponent();
            dialogBuilder.OpenComponent<DialogPositionData>(14);
            dialogBuilder.AddAttribute(15, "X", "center");
            dialogBuilder.AddAttribute(16, "Y", "top");
            dialogBuilder.CloseComponent();
        }));
        // Captures the dialog so that code can show and hide it; the reference exists only after
        // this render.
        builder.AddComponentReferenceCapture(17, value => DialogObjLoad = (SfDialog)value);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(18, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


    tempInvis {
        visibility: hidden;
    }

    .DialogClass {
        max-width: 450px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }

    .e-signature {
        height: 204px !important;
        width: 309px !important;
    }

    .sign-container {
        position: fixed;
        top: 0px;
        right: 0px;
        cursor: pointer;
        left: 0px;
        background: #555555;
        padding: 18px;
        z-index: 1200;
        box-shadow: 4px 4px 4px 4px rgb(0 0 0 / 20%);
    }

    #container {
        height: 365px;
    }

    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
    }

    #target {
        min-height: 450px;
        height: 100%;
    }

    .e-dialog .e-dlgcontent {
        padding: 10px 16px 10px;
    }

    .e-radio + label .e-label {
        line-height: 18px;
    }

    .overlaybgMapG {
        background-color: #42424299 !important;
        height: 110% !important;
        position: fixed;
    }

    td {
        padding: 4px;
    }
</style>");
    }

    /// <summary>
    /// Always renders the spinner, so SpinnerObj is available, and renders the AddressLookup child
    /// only while showAddress is true. It then shows either the Skeleton while notloaded or the
    /// content: the address button, the Update Map button (only off Android and iOS), the Use this
    /// Map and Close buttons, and the map area. The address button, the Use this Map button and the
    /// map area are each wrapped in a guide popup.
    /// </summary>
    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfSpinner>(0);
        builder.AddAttribute(1, "Size", "80");
        builder.AddAttribute(2, "ZIndex", "100010");
        builder.AddAttribute(3, "CssClass", "e-spin-overlay  overlaybgMapG");
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(spinnerBuilder =>
        {
            spinnerBuilder.OpenComponent<SpinnerTemplates>(5);
            spinnerBuilder.AddAttribute(6, "Template", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<CubeLoader>(7);
                templateBuilder.CloseComponent();
            }));
            spinnerBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(8, value => SpinnerObj = (SfSpinner)value);
        builder.CloseComponent();

        if (showAddress)
        {
            builder.OpenComponent<AddressLookup>(9);
            builder.AddAttribute(10, "dialogClosed", new Action<AddressData>(addressLclosed));
            builder.AddComponentReferenceCapture(11, value => addressLookup = (AddressLookup)value);
            builder.CloseComponent();
        }

        if (notloaded)
        {
            builder.OpenComponent<Skeleton>(12);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(13, "div");

            builder.OpenComponent<GuideNotificationMaps>(14);
            // Each guide popup targets the element id that its child renders, here #mapaddres from
            // BuildAddressButton.
            builder.AddAttribute(15, "targetID", "#mapaddres");
            builder.AddAttribute(16, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
            builder.AddAttribute(17, "id", "1");
            builder.AddAttribute(18, "zind", (zindex + 1).ToString());
            builder.AddAttribute(19, "ChildContent", (RenderFragment)BuildAddressButton);
            builder.AddComponentReferenceCapture(20, value => guideNot1 = (GuideNotificationMaps)value);
            builder.CloseComponent();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "row mt-2 ml-3");
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", " mt-2");
                builder.OpenComponent<SfButton>(25);
                // The lambda discards gotToMap's result; because gotToMap is async void, the click
                // handler returns before geocoding completes.
                builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => gotToMap()));
                builder.AddAttribute(27, "CssClass", "e-info e-outline mb-1");
                builder.AddAttribute(28, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(29, "Update Map")));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenComponent<GuideNotificationMaps>(30);
            builder.AddAttribute(31, "targetID", "#usethemap");
            builder.AddAttribute(32, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
            builder.AddAttribute(33, "id", "3");
            builder.AddAttribute(34, "zind", (zindex + 1).ToString());
            builder.AddAttribute(35, "ChildContent", (RenderFragment)BuildUseMapButton);
            builder.AddComponentReferenceCapture(36, value => guideNot3 = (GuideNotificationMaps)value);
            builder.CloseComponent();

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "ml-2 mt-2");
            builder.OpenComponent<SfButton>(39);
            builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelAlert));
            builder.AddAttribute(41, "CssClass", "e-danger e-outline mb-2");
            builder.AddAttribute(42, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(43, "Close")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<GuideNotificationMaps>(44);
            builder.AddAttribute(45, "targetID", "#mapaddresscr");
            builder.AddAttribute(46, "position", Syncfusion.Blazor.Popups.Position.TopLeft);
            builder.AddAttribute(47, "id", "2");
            builder.AddAttribute(48, "zind", (zindex + 1).ToString());
            builder.AddAttribute(49, "ChildContent", (RenderFragment)BuildMapArea);
            builder.AddComponentReferenceCapture(50, value => guideNot2 = (GuideNotificationMaps)value);
            builder.CloseComponent();

            builder.CloseElement();
        }
    }

    /// <summary>
    /// Shows "Lookup Address" while no address is set, and otherwise the address text itself. Both
    /// variants open the lookup through GetCustAddressListMob and suppress default keypress
    /// handling.
    /// </summary>
    private void BuildAddressButton(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row mt-1 ml-2");
        builder.AddAttribute(2, "id", "mapaddres");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "style", "display: block;white-space: nowrap;overflow: hidden;text-overflow: ellipsis;");
        if (currentAddress.addressLine == null || currentAddress.addressLine == "")
        {
            builder.OpenComponent<SfButton>(5);
            builder.AddEventPreventDefaultAttribute(6, "onkeypress", true);
            builder.AddAttribute(7, "type", "button");
            builder.AddAttribute(8, "CssClass", "e-info e-outline");
            builder.AddAttribute(9, "Content", "Lookup Address");
            builder.AddAttribute(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GetCustAddressListMob));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<SfButton>(11);
            builder.AddEventPreventDefaultAttribute(12, "onkeypress", true);
            builder.AddAttribute(13, "type", "button");
            builder.AddAttribute(14, "CssClass", "e-link e-outline adbut");
            builder.AddAttribute(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GetCustAddressListMob));
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.OpenElement(17, "span");
                buttonBuilder.AddContent(18, currentAddress.addressLine);
                buttonBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildUseMapButton(RenderTreeBuilder builder)
    {
        // Mobile layouts drop the left margin.
        bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", isMobile ? "mt-2" : "ml-2 mt-2");
        builder.AddAttribute(2, "id", "usethemap");
        builder.OpenComponent<SfButton>(3);
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
        builder.AddAttribute(5, "CssClass", "e-success mb-2");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(7, "Use this Map")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// A fixed 500 by 500 px scrollable area holding the map, which receives the order, invoice and
    /// job parameters and gotImage as its image callback; gotToMap and CloseAlert use the captured
    /// reference.
    /// </summary>
    private void BuildMapArea(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row ml-2");
        builder.AddAttribute(2, "style", "width:500px;height:500px;overflow:auto");
        builder.AddAttribute(3, "id", "mapaddresscr");
        builder.OpenComponent<MapComponent>(4);
        builder.AddAttribute(5, "gotImageString", new Action<string, double>(gotImage));
        builder.AddAttribute(6, "OrderID", OrderID);
        builder.AddAttribute(7, "InvoiceID", InvoiceID);
        builder.AddAttribute(8, "JobID", JobID);
        builder.AddComponentReferenceCapture(9, value => themap = (MapComponent)value);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Disposing GuideNotificataion,Grid,JsScreen when moving to other page to avoid memory leaks.
    /// </summary>
    public async ValueTask DisposeAsync()
    {

        // Clears the collections, then disposes the three guide popups, the scroll interop and the
        // object reference; each is null-checked, so this works even if the content never
        // rendered.
        GridData?.Clear();

        entityData?.Clear();

        toolBarForSpare.Clear();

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

        if (JSscreen != null)
        {
            await JSscreen.DisposeAsync();
        }

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }


    }
    /// <summary>
    /// Disposing GuideNotificataion,Grid when moving to other page to avoid memory leaks.
    /// </summary>
    public async void Dispose()
    {

        // Synchronous teardown of the collections, guide popups and object reference, calling the
        // guides' Dispose instead of DisposeAsync.
        GridData?.Clear();

        entityData?.Clear();

        toolBarForSpare.Clear();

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

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }


    }
}
