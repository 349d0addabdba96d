/*
 * Runs an address search dialog: the user types or dictates text, it is sent to the injected
 * geocoding service's AutoComplete with a two-letter country code, and the matches fill
 * addressesList for display. Typed input restarts a one-shot timer, so a lookup only runs once
 * typing pauses. Dictation goes through a native speech service on Android or iOS, and through
 * JavaScript interop elsewhere; the JavaScript side reports back through the JSInvokable
 * callbacks. openDialog must run before input arrives, because it creates the list and attaches
 * the timer handler. Picking an address hides the dialog and passes the choice to the dialogClosed
 * callback.
 */
using Accelist.FluentValidation.Blazor;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Recurly;
using RestSharp;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.Bing;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Microsoft.AspNetCore.Components.Route("/GenericDialogs/AddressLookup")]
    public partial class AddressLookup : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Javascript 

        /// <summary>
        /// Handle that lets JavaScript call this component's JSInvokable methods. It is created on
        /// first render and again on each startSpeech, and released in Dispose, DisposeAsync or
        /// DisposeOld.
        /// </summary>
        private DotNetObjectReference<AddressLookup> ObjectReference;

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion Javascript 
        /// <summary>
        /// Called by selectItem with the chosen address once the dialog has been hidden.
        /// </summary>
        [Parameter] public Action<AddressData> dialogClosed { get; set; }

        public aiTypeDataRet buildtype;
        private SfAccordion? assetslinkedExpander;
        public bool addMeasurements;
        private SfDialog DialogObjLoad;
        private SfGrid<SpareDropdownValues> spareDataGrid;
        private SfButton? searchBut;
        private SfTextBox? searchText;
        public bool requiresTakeoffs;
        /// <summary>
        /// Zero means the company country has not been fetched yet. The lookup methods fetch it
        /// lazily and startSpeech always refetches it.
        /// </summary>
        private long countryID;
        #region Search
        /// <summary>
        /// True while dictation is in progress. It is set by StartRecording or the mobile branch of
        /// startSpeech, and cleared by every completion or failure path.
        /// </summary>
        public bool talking;

        #endregion 

        private SfSpinner? aisetupSpinner;
        public bool disbut;
        public bool seaching;

        /// <summary>
        /// Current search text. Typed input and dictated speech both end up here, and the lookups
        /// read it.
        /// </summary>
        public string newSpecMat = "";

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        public string titleHeader = "Alert";
        public string contentText = "";
        /// <summary>
        /// Flipped at the start of startSpeech and put back to true by every path that ends a
        /// recording.
        /// </summary>
        public bool startedDict = true;
        public string tempText = "";


        [Inject]
        public mibetix.shared.ModelsEx.BingGeocode.GeoCodeMethods gmm { get; set; }

        [Inject]
        private IServiceProvider ServiceProvider { get; set; }


        public bool CanRender { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        public IJSRuntime JsRuntime { get; set; }

        private int ddParentID { get; set; }

        public int count { get; set; }

        public string sizeParams { get; set; }

        /// <summary>
        /// Stays null until openDialog creates it, so the input and search handlers depend on
        /// openDialog having run.
        /// </summary>
        private List<AddressData> addressesList { get; set; }

        private AddressData selAddress { get; set; }


        private CancellationTokenSource prevcancellationTokenSource;

        private AlertDialog AlertDialogs;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Prepares the debounce timer and the text, then shows the dialog. Only an exact empty
        /// string falls back to the default; a null argument is not equal to "" and so is stored as
        /// null.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText)
        {
            disbut = false;
            // One-shot 1500 ms timer. Removing the handler before adding it keeps repeated
            // openDialog calls from attaching it twice, which would run two lookups per tick.
            _timer.Interval = 1500;
            _timer.Elapsed -= OnTimerElapsed;
            _timer.Elapsed += OnTimerElapsed;
            _timer.AutoReset = false;
            if (addressesList == null)
            {
                addressesList = new List<AddressData>();
            }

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

            await DialogObjLoad.ShowAsync();

            // onOpen stops the dialog from taking focus itself, so the search box is focused here
            // once ShowAsync completes.
            if (searchText != null)
            {
                await searchText.FocusAsync();
            }
        }


        public void onOpen(OpenEventArgs args)
        {
            args.PreventFocus = true;
        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// Chooses a dictation language from the company country (1 en-AU, 2 en-CA, 3 en-GB,
        /// anything else en-US). It then records natively on mobile, or hands off to JavaScript,
        /// which answers through the JSInvokable methods below.
        /// </summary>
        public async void startSpeech(MouseEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                // Fresh reference passed to toggleDictation so the script can call back into this
                // instance.
                ObjectReference = DotNetObjectReference.Create(this);

                await httpService.setToken();
                CancellationToken qx = new CancellationToken();
                var rets = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new System.Text.Json.JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 }, qx);
                countryID = rets.CountryID;

                var langtouse = "en-US";

                if (countryID == 1)
                {
                    langtouse = "en-AU";
                }
                if (countryID == 2)
                {
                    langtouse = "en-CA";
                }
                if (countryID == 3)
                {
                    langtouse = "en-GB";
                }
                if (countryID == 4)
                {
                    langtouse = "en-US";
                }

                startedDict = !startedDict;
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    //if mobile
                    talking = true;
                    StateHasChanged();
                    using var scope = ServiceProvider.CreateScope();

                    // The service returns the text in Item1 and a status in Item2. A status of 1
                    // means success and -1 means failure, with Item1 holding the reason; a null
                    // result is shown as a generic error.
                    Tuple<string, int> retSpeech = await scope.ServiceProvider.GetService<ITextSpeechServiceInterface>().textToSpeech(langtouse);

                    if (retSpeech != null)
                    {
                        if (retSpeech.Item2 == 1)
                        {
                            talking = false;
                            startedDict = true;

                            // Empty or null text leaves newSpecMat unchanged. Otherwise trailing
                            // periods are removed, for example "12 High St." becomes "12 High St".
                            if ((retSpeech.Item1 != "") && (retSpeech.Item1 != null))
                            {
                                if (aisetupSpinner != null)
                                {
                                    await aisetupSpinner.ShowAsync();
                                }
                                newSpecMat = retSpeech.Item1.TrimEnd('.');

                                if (aisetupSpinner != null)
                                {
                                    await aisetupSpinner.HideAsync();
                                }
                            }
                        }
                        else if (retSpeech.Item2 == -1)
                        {
                            talking = false;
                            startedDict = true;

                            AlertDialogs.openDialog("Unable to record speech", retSpeech.Item1);
                        }
                    }
                    else
                    {
                        talking = false;
                        startedDict = true;

                        AlertDialogs.openDialog("Error", "Something went wrong, please try again.");
                    }
                    StateHasChanged();
                }
                else
                {
                    // In the browser the result arrives later through getResultFromSpeech or one
                    // of the failure callbacks, not through this await.
                    await JSscreen.toggleDictation("1", ObjectReference, langtouse, false);
                }



                StateHasChanged();
            }
            catch (Exception)
            {
                // Any exception in the fetch, the service call or the interop call lands here and
                // is reported as a browser compatibility problem.
                AlertDialogs.openDialog("Browser not compatible", "Your browser isn't compatible with Speech recognition, please try Chrome.");
            }
        }

        /// <summary>
        /// JavaScript callback at the end of recording. It only resets the flags and redraws; the
        /// text itself comes through getResultFromSpeech.
        /// </summary>
        [JSInvokable]
        public async void FinishRecording()
        {
            //when it finishes recording
            talking = false;

            startedDict = true;

            StateHasChanged();
        }

        [JSInvokable]
        public async void StartRecording()
        {
            talking = true;

            StateHasChanged();
        }

        /// <summary>
        /// JavaScript callback when recognition cannot run. The message depends on whether the app
        /// is on Android or iOS.
        /// </summary>
        [JSInvokable]
        public async void FailedRecording()
        {
            talking = false;
            startedDict = true;


            StateHasChanged();
            //let them know that its not compatible
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                AlertDialogs.openDialog("Device not compatible", "Your device isn't compatible with speech recognition, please try using Chrome on your Desktop PC.");
            }
            else
            {
                AlertDialogs.openDialog("Browser not compatible", "Your browser isn't compatible with Speech recognition, please try Chrome.");
            }

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }
        }

        /// <summary>
        /// JavaScript callback when recording ended without any speech being heard.
        /// </summary>
        [JSInvokable]
        public async void NothingRecording()
        {
            talking = false;
            startedDict = true;

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }


            StateHasChanged();

            //alert component, saying nothing has been recorded, try again.
            AlertDialogs.openDialog("Nothing Recorded", "No speech was heard, please try again.");
        }

        /// <summary>
        /// JavaScript callback carrying the recognised text. The spinner is shown and hidden around
        /// the update, and the dictation flags are reset.
        /// </summary>
        [JSInvokable]
        public async void getResultFromSpeech(string _speechtext)
        {
            if (aisetupSpinner != null)
            {
                await aisetupSpinner.ShowAsync();
            }

            talking = false;

            startedDict = true;

            if ((_speechtext != "") && (_speechtext != null))
            {
                newSpecMat = _speechtext.TrimEnd('.');
            }

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }

            StateHasChanged();
        }

        #region Autocomplete 

        #endregion Autocomplete  



        /// <summary>
        /// Hides the dialog, waits a further 500 ms, then passes the chosen address to the parent
        /// through dialogClosed.
        /// </summary>
        private async void selectItem(AddressData args)
        {
            selAddress = args;
            await DialogObjLoad.HideAsync();
            await Task.Delay(500);

            dialogClosed.Invoke(selAddress);
        }


        private async Task measureexpanderclick()
        {
        }

        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }

        #region Radio 

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // The value's text is split on spaces. The first part becomes X and the second, when
            // present, becomes Y; otherwise Y keeps its current value.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ').ElementAtOrDefault(1) ?? Yvalue;
            StateHasChanged();

        }

        #endregion Radio



        #region Alerts

        /// <summary>
        /// Disables the buttons by setting disbut, hides the spinner and closes the dialog without
        /// choosing an address.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            disbut = true;
            StateHasChanged();

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }

            await DialogObjLoad.HideAsync();
        }


        #endregion Alerts

        #region BingAPI specific (metric AND IMPERIAL)


        /// <summary>
        /// Explicit search. It clears the list, runs longrunningaddressMob, which writes
        /// addressesList itself, and toggles seaching and the spinner around the call.
        /// </summary>
        protected async void GetCustAddressListMob(MouseEventArgs args)
        {
            if (aisetupSpinner != null)
            {
                await aisetupSpinner.ShowAsync();
            }

            seaching = true;
            StateHasChanged();
            addressesList.Clear();
            await longrunningaddressMob(newSpecMat, cancellationTokenSource.Token);
            seaching = false;
            StateHasChanged();

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }
        }

        /// <summary>
        /// Shared by both lookup paths; a lookup is skipped once this token reports cancellation.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        private System.Timers.Timer _timer = new System.Timers.Timer();
        /// <summary>
        /// Timer tick, raised off the render thread, which is why redraws go through InvokeAsync. A
        /// null result, meaning cancelled, empty input or an error, leaves the current list in
        /// place.
        /// </summary>
        private async void OnTimerElapsed(object? sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                await InvokeAsync(StateHasChanged);

                await Task.Delay(100);

                // Reads newSpecMat at tick time, so only the text present after the last keystroke
                // is searched.
                var adddatas = await longrunningaddressMobL(newSpecMat, cancellationTokenSource.Token); //only starts on tick

                if (adddatas != null)
                {
                    addressesList = adddatas;
                }


                await InvokeAsync(StateHasChanged);



                _timer.Stop();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Input handler. It stores the text and restarts the one-shot timer; stopping and starting
        /// resets the 1500 ms wait, so each keystroke delays the lookup. Errors are swallowed.
        /// </summary>
        protected async void GetCustAddressListMobInput(ChangeEventArgs args)
        {
            try
            {
                addressesList.Clear();
                if (args != null)
                {
                    newSpecMat = args.Value.ToString();
                }

                if (_timer.Enabled)
                {
                    _timer.Stop();
                    _timer.Start();
                }
                else
                {
                    _timer.Start();
                }

            }
            catch (Exception)
            {

            }
        }


        public async void changeR()
        {
            StateHasChanged();
        }


        /// <summary>
        /// Lookup used by the timer. It returns the new list instead of assigning it, and returns
        /// null when the token is cancelled, the text is null or empty, or an exception occurs. One
        /// character is enough to search.
        /// </summary>
        public async Task<List<AddressData>> longrunningaddressMobL(string args, CancellationToken cantok)
        {
            if (cantok.IsCancellationRequested == false)
            {
                try
                {
                    invalid = false;

                    if ((args != null) && (args.Length > 0))
                    {
                        // Fetches the company country once and caches it in countryID for later
                        // calls.
                        if (countryID == 0)
                        {
                            await httpService.setToken();
                            CancellationToken qx = new CancellationToken();
                            var rets = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new System.Text.Json.JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 }, qx);
                            countryID = rets.CountryID;
                        }

                        // Maps countryID to the code passed to AutoComplete: 1 AU, 2 CA, 4 GB, and
                        // 3 or anything else US.
                        var countryName = "US";
                        if (countryID == 4)
                        {
                            countryName = "GB";
                        }
                        if (countryID == 1)
                        {
                            countryName = "AU";
                        }
                        if (countryID == 2)
                        {
                            countryName = "CA";
                        }
                        if (countryID == 3)
                        {
                            countryName = "US";
                        }

                        var addresses = await gmm.AutoComplete(args, countryName, "", "", cantok);

                        addressesList.Clear();
                        var addList = addresses.ToList();
                        // An empty result sets invalid but still returns the empty list, so the
                        // caller replaces the old matches with nothing.
                        if (addList.Count == 0)
                        {
                            invalid = true;
                        }
                        return addList;
                    }
                    else
                    {
                        // Empty text clears the current list, then falls through to return null.
                        if ((args != null) && (args.Length == 0))
                        {
                            addressesList.Clear();
                        }

                    }
                }
                catch (Exception)
                {
                    return (null);
                }


            }



            return (null);
        }

        /// <summary>
        /// Lookup used by the explicit search. It assigns addressesList directly and returns false
        /// on cancellation or error. The text needs at least two characters, so "a" leaves the list
        /// unchanged and returns true.
        /// </summary>
        public async Task<bool> longrunningaddressMob(string args, CancellationToken cantok)
        {
            if (cantok.IsCancellationRequested)
            {
                return (false);
            }

            try
            {
                invalid = false;

                if ((args != null) && (args.Length > 1))
                {
                    if (countryID == 0)
                    {
                        await httpService.setToken();
                        CancellationToken qx = new CancellationToken();
                        var rets = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new System.Text.Json.JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 }, qx);
                        countryID = rets.CountryID;
                    }

                    var countryName = "US";
                    if (countryID == 4)
                    {
                        countryName = "GB";
                    }
                    if (countryID == 1)
                    {
                        countryName = "AU";
                    }
                    if (countryID == 2)
                    {
                        countryName = "CA";
                    }
                    if (countryID == 3)
                    {
                        countryName = "US";
                    }

                    var addresses = await gmm.AutoComplete(args, countryName, "", "", cantok);

                    addressesList.Clear();
                    // Replaces the list object rather than filling the cleared one.
                    addressesList = addresses.ToList();

                    if (addressesList.Count == 0)
                    {
                        invalid = true;
                    }
                }
                else
                {
                    if ((args != null) && (args.Length == 0))
                    {
                        addressesList.Clear();
                    }

                }
            }
            catch (Exception)
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// True when the last lookup reached AutoComplete and got no matches; each lookup resets it
        /// first.
        /// </summary>
        public bool invalid;
        #endregion BingAPI specific


        #region DialogsClose
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        #endregion DialogsClose

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// The reference is created after the first render, when JavaScript interop is available,
        /// and CanRender is marked true.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }


        /// <summary>
        /// Clears the list and releases the JavaScript reference; DisposeAsync below does the same
        /// work.
        /// </summary>
        public async void Dispose()
        {
            if (addressesList != null)
            {
                addressesList.Clear();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        public async ValueTask DisposeAsync()
        {
            if (addressesList != null)
            {
                addressesList.Clear();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
    }
}
