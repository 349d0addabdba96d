/*
 * Shows a modal list of trades the user ticks for an estimate, lets them add new trades by typing
 * or dictation, and hands the final list back through the dialogClosed callback. A host calls
 * openDialog with a list. That call preselects entries, may prepend a Preliminaries trade for
 * builder companies, renders, and then shows the SfDialog. Row clicks, Select All and DeSelect
 * toggle each trade's use flag on the shared trades list. Dictation runs through a scoped native
 * speech service on Android and iOS, or through JavaScript callbacks into the JSInvokable methods
 * elsewhere. Both routes send recognised text to /RefineSpeechText and put the result in the
 * textbox. Continue runs CloseAlert, which reports the list before hiding the dialog; Cancel only
 * hides it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Dynamic;
using Syncfusion.Blazor.Popups;
using System.Net.Http;
using System.Net.Http.Json;
using System;
using mibetix.shared;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Grids;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Web;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Spinner;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Linq.Expressions;
using static mibetix.shared.ModelsCore.AIDataObjects;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// A direct visit to this route renders only the style block, because BuildRenderTree emits the
    /// dialog only after openDialog has supplied a non-empty trades list.
    /// </summary>
    [Route("/GenericDialogs/AITrades")]
    public class AITrades : ComponentBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Guide popup store: on first render OnAfterRenderAsync empties guides and guidesLocal,
        /// then refills guidesLocal for the company's catalog.
        /// </summary>
        [Inject] private GuideMethodsTrades gm { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Handle that lets the JavaScript dictation code call the JSInvokable methods below. It is
        /// created on first render, replaced each time startSpeech runs, and disposed by
        /// DisposeOld, DisposeAsync and Dispose.
        /// </summary>
        private DotNetObjectReference<AITrades> ObjectReference;

        /// <summary>
        /// Stored by openDialog and passed back untouched as the second argument of dialogClosed.
        /// </summary>
        public aiTypeDataRet buildtype;

        /// <summary>
        /// Must be supplied by the parent, because CloseAlert invokes it directly. Its arguments
        /// are the trades list, buildtype, sizeParams and requiresTakeoffs, in that order. Cancel
        /// never invokes it.
        /// </summary>
        [Parameter]
        public Action<List<tradesReq>, aiTypeDataRet, string, bool> dialogClosed { get; set; }
        /// <summary>
        /// Only read by the dispose methods, which clear it when it is non-null.
        /// </summary>
        public List<SpareDropdownValues> entityData { get; set; }
        /// <summary>
        /// Like entityData, this is only cleared on dispose.
        /// </summary>
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        [Inject] IServiceProvider ServiceProvider { get; set; }
        /// <summary>
        /// Sets the stacking of the two guide notifications, which receive zindex + 1 as a string.
        /// With the default of 100000 they get "100001", the same level as the loading spinner and
        /// above the dialog's fixed 100000.
        /// </summary>
        [Parameter] public double zindex { get; set; } = 100000;


        private Syncfusion.Blazor.Navigations.SfAccordion assetslinkedExpander;

        public bool addMeasurements = false;

        /// <summary>
        /// Captured only while the dialog is rendered, which needs a non-empty trades list, so it
        /// stays null until openDialog has produced such a list.
        /// </summary>
        private SfDialog DialogObjLoad;
        /// <summary>
        /// Two-way bound to the "Type new trade" textbox and overwritten by refined dictation text.
        /// AddTrade consumes and clears it, and openDialog reads it when deciding the Preliminaries
        /// tasks flag.
        /// </summary>
        public string newTradeName = "";
        /// <summary>
        /// Set to true once first-render setup finishes.
        /// </summary>
        public bool CanRender { get; set; } = false;


        private SfGrid<SpareDropdownValues> spareDataGrid;
        public List<string> toolBarForSpare = new List<string>();
        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton
        { Content = "Save", IsPrimary = true };
        public Syncfusion.Blazor.Buttons.SfButton CancelBtn = new Syncfusion.Blazor.Buttons.SfButton
        { Content = "Cancel" };

        /// <summary>
        /// Captured "Add to list" button; openDialog moves focus to it after showing the dialog.
        /// </summary>
        private Syncfusion.Blazor.Buttons.SfButton addTradeBut;
        private int ddParentID { get; set; }
        public string Xvalue = "center";
        public string Yvalue = "center";

        public bool Checked { get; set; } = true;
        /// <summary>
        /// Default title, restored by openDialog whenever it is passed an empty title.
        /// </summary>
        public string titleHeader = "Alert";
        public string contentText = "";

        /// <summary>
        /// Stored by openDialog and returned as the last argument of dialogClosed.
        /// </summary>
        public bool requiresTakeoffs = false;
        public int count { get; set; } = 0;
        /// <summary>
        /// Stored by openDialog and returned as the third argument of dialogClosed.
        /// </summary>
        public string sizeParams { get; set; }

        /// <summary>
        /// Selects which mic button is drawn: true gives the outlined idle microphone, false gives
        /// the filled active button. startSpeech flips it, and the finish, failure and result paths
        /// set it back to true.
        /// </summary>
        public bool startedDict = true;

        /// <summary>
        /// Company country read by startSpeech and mapped to a dictation language code.
        /// </summary>
        private long countryID = 0;

        /// <summary>
        /// While true, both mic variants are disabled and the active variant shows the listening
        /// icon instead of the stop icon.
        /// </summary>
        public bool talking = false;

        /// <summary>
        /// Overlay spinner captured inside the dialog content. It is null until the dialog has
        /// rendered, hence the null checks wherever it is shown or hidden.
        /// </summary>
        private Syncfusion.Blazor.Spinner.SfSpinner aisetupSpinner;

        /// <summary>
        /// Holds the caller's own list instance, not a copy, so use flags and added trades change
        /// the caller's objects even when the dialog is cancelled.
        /// </summary>
        List<tradesReq> trades { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Disables Cancel and Continue while CloseAlert runs. It stays true after closing until
        /// the next openDialog resets it.
        /// </summary>
        public bool disbut = false;
        /// <summary>
        /// Captured alert component inside the dialog content, used for every error and hint
        /// message.
        /// </summary>
        AlertDialog AlertDialogs;

        /// <summary>
        /// First guide notification, rendered above the trade rows; disposed with the component.
        /// </summary>
        private GuideNotificationTrades guideNot1 { get; set; }
        private GuideNotificationTrades guideNot2 { get; set; }

        /// <summary>
        /// Prepares per-open state, sets up the trade list and then shows the dialog. Values that
        /// are only echoed back to the caller are stored first, before the list is adjusted.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText, List<tradesReq> _trades, aiTypeDataRet _buildtype, string _sizeParams, bool _requiresTakeoffs)
        {
            disbut = false;
            requiresTakeoffs = _requiresTakeoffs;
            buildtype = _buildtype;

            sizeParams = _sizeParams;

            trades = _trades;
            // A null list becomes an empty one. With an empty list the dialog is only rendered if
            // Preliminaries gets inserted below; otherwise DialogObjLoad stays null and the show
            // is skipped.
            if (trades == null)
            {
                trades = new List<tradesReq>();
            }

            // Only the exact empty string falls back to "Alert"; a null title is not equal to ""
            // and is assigned as it is.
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

            // Entries are matched by reference against the first and second items and ticked. For
            // example, with five incoming trades, items 0 and 1 become checked while items 2–4
            // keep the use value they arrived with.
            foreach (tradesReq trade in trades)
            {
                if (trades[0] != null && trade == trades[0])
                {
                    trade.use = true;
                }
                else if (trades[1] != null && trade == trades[1])
                {
                    trade.use = true;
                }

            }

            // The auth token is set before each API call in this component.
            await httpService.setToken();
            CancellationToken ct = new CancellationToken();
            // These options are repeated for every call here: case-sensitive property names,
            // reference-preserving metadata, and a maximum depth of 128.
            JsonSerializerOptions options002L = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var retCompInfo = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options002L, ct);

            // Preliminaries is prepended only when company info came back, the industry is exactly
            // "Builder", and no trade name already contains "Preliminary" or "Preliminaries". Both
            // names are checked because "Preliminaries" does not contain "Preliminary", and
            // Contains here is case-sensitive.
            if (retCompInfo != null && retCompInfo.Industry != "Trade")
            {
                if (!trades.Any(x => x.trade.Contains("Preliminary")))
                {
                    if (!trades.Any(x => x.trade.Contains("Preliminaries")))
                    {
                        if (retCompInfo != null)
                        {
                            if (retCompInfo.Industry == "Builder")
                            {
                                tradesReq prelims = new tradesReq();
                                prelims.trade = "Preliminaries";

                                // The test reads whatever is in the new-trade textbox at open
                                // time, not the Preliminaries name. For example, leftover text
                                // "Site Tasks" marks Preliminaries as a tasks trade.
                                if (newTradeName.Contains("tasks", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    prelims.tasks = true;
                                }

                                prelims.use = true;
                                // This happens after the preselect loop, so Preliminaries ends up
                                // first and checked, ahead of the two preselected trades.
                                trades.Insert(0, prelims);
                            }
                        }

                    }
                }
            }


            // The re-render builds the dialog, which only exists once trades is non-empty. The 200
            // ms wait gives the render time to capture DialogObjLoad before ShowAsync; without it
            // the reference can still be null on first open and the dialog would not appear.
            StateHasChanged();
            await Task.Delay(200);
            if (DialogObjLoad != null)
            {
                await DialogObjLoad.ShowAsync(null);
            }

            // Focus goes to the Add button because onOpen stops the dialog from taking focus
            // itself.
            if (addTradeBut != null)
            {
                await addTradeBut.FocusAsync();
            }

        }

        /// <summary>
        /// Row click handler: flips the clicked trade's use flag on the shared object and
        /// re-renders so the checkbox icon changes.
        /// </summary>
        public void selTrade(tradesReq args)
        {
            args.use = !args.use;
            StateHasChanged();
        }
        /// <summary>
        /// Called by both guide notifications with a target string; it creates a fresh
        /// ScreenSizeJSInterop, replacing JSscreen, and asks it to scroll to that target.
        /// </summary>
        public async void scrollOpen(string args)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);
        }

        /// <summary>
        /// Fired on key-up in the textbox; both the main and numeric-keypad Enter codes behave like
        /// clicking "Add to list".
        /// </summary>
        public void Enter(KeyboardEventArgs e)
        {
            if (e.Code == "Enter" || e.Code == "NumpadEnter")
            {
                AddTrade(null);
            }
        }

        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Mic button handler. It looks up the company country to choose a language, then dictates
        /// through the native speech service on Android or iOS, or starts browser dictation through
        /// JavaScript elsewhere. Any exception returns the mic to idle and shows a
        /// platform-specific alert.
        /// </summary>
        public async void startSpeech(MouseEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);

                ObjectReference = DotNetObjectReference.Create(this);

                await httpService.setToken();

                CancellationToken ct = new CancellationToken();
                JsonSerializerOptions options002L = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The country request uses the same options as the other calls; CountryID decides
                // the language below.
                var retCountry = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options002L, ct);
                countryID = retCountry.CountryID;

                // Country 1 maps to en-AU, 2 to en-CA and 3 to en-GB; 4 and any other id use
                // en-US. For example, CountryID 3 dictates in "en-GB".
                string cLang = "en-US";
                if (countryID == 1)
                {
                    cLang = "en-AU";
                }
                else if (countryID == 2)
                {
                    cLang = "en-CA";
                }
                else if (countryID == 3)
                {
                    cLang = "en-GB";
                }
                else if (countryID == 4)
                {
                    cLang = "en-US";
                }

                // The first press turns this false, so the filled active button appears.
                // Completion, failure and result paths set it back to true.
                startedDict = !startedDict;

                // On phones the listening state is shown at once, because the native service
                // awaits the whole recording before returning.
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    talking = true;
                    StateHasChanged();

                    using (var scope = ServiceProvider.CreateScope())
                    {
                        // The speech service is resolved from a new scope for each recording and
                        // released when the using block ends.
                        var textSpeechService = scope.ServiceProvider.GetService<ITextSpeechServiceInterface>();
                        Tuple<string, int> retSpeech = await textSpeechService.textToSpeech(cLang);

                        if (retSpeech != null)
                        {
                            // Item2 == 1 means success, with the spoken text in Item1; an empty or
                            // null text then does nothing further. Item2 == -1 means failure, with
                            // the reason in Item1. Any other code leaves talking and startedDict
                            // as they were set above.
                            if (retSpeech.Item2 == 1)
                            {
                                talking = false;
                                startedDict = true;
                                if (retSpeech.Item1 != "" && retSpeech.Item1 != null)
                                {
                                    if (aisetupSpinner != null)
                                    {
                                        await aisetupSpinner.ShowAsync();
                                    }


                                    aiSpeechData sendData = new aiSpeechData();
                                    sendData.Text = retSpeech.Item1;
                                    await httpService.setToken();

                                    CancellationToken ct2 = new CancellationToken();
                                    JsonSerializerOptions options6756T = new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    };

                                    // The raw transcript is posted for refinement, and the refined
                                    // text comes back in textret.
                                    var httpResponseGetRet = await _httpClient.PostAsJsonAsync("/RefineSpeechText", sendData, options6756T, ct2);
                                    var retSpeechRet = await httpResponseGetRet.Content.ReadFromJsonAsync<aiSpeechDataRet>(options6756T);

                                    // TrimEnd removes every trailing period, so "Plumbing." and
                                    // "Tiling..." become "Plumbing" and "Tiling". The result only
                                    // fills the textbox; the user still has to press "Add to
                                    // list".
                                    newTradeName = retSpeechRet.textret.TrimEnd('.');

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
                            // A null reply from the native service is treated as a general
                            // failure.
                            AlertDialogs.openDialog("Error", "Something went wrong, please try again.");
                        }

                        StateHasChanged();
                    }

                }
                else
                {
                    // Desktop path: JavaScript runs dictation with this component's reference and
                    // reports back through StartRecording, FinishRecording, FailedRecording,
                    // NothingRecording and getResultFromSpeech.
                    await JSscreen.toggleDictation("1", ObjectReference, cLang, false);
                }

                StateHasChanged();
            }
            catch (Exception e)
            {
                // The mic returns to idle; mobile shows a general error, desktop a browser
                // compatibility message.
                talking = false;
                startedDict = true;
                // The spinner may already be showing from the mobile refine step when the
                // exception is thrown, so it is hidden here.
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }
                StateHasChanged();
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    AlertDialogs.openDialog("Error", "Something went wrong, please try again.");
                }
                else
                {
                    AlertDialogs.openDialog("Browser not compatible", "Your browser isn't compatible with Speech recognition, please try Chrome.");
                }
            }
        }

        /// <summary>
        /// JavaScript callback when dictation ends: the mic returns to idle and re-renders.
        /// </summary>
        [JSInvokable]
        public async void FinishRecording()
        {
            talking = false;
            startedDict = true;
            StateHasChanged();
        }

        /// <summary>
        /// JavaScript callback when listening begins: the mic button is disabled and shows the
        /// listening icon.
        /// </summary>
        [JSInvokable]
        public async void StartRecording()
        {
            talking = true;
            StateHasChanged();
        }

        /// <summary>
        /// JavaScript callback when recognition is unavailable: the mic returns to idle, an alert
        /// worded for phones or for desktop browsers is shown, and any visible spinner is hidden.
        /// </summary>
        [JSInvokable]
        public async void FailedRecording()
        {
            talking = false;
            startedDict = true;
            StateHasChanged();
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
        /// JavaScript callback when no speech was captured: the mic is reset, the spinner hidden,
        /// and the user told to try again.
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

            AlertDialogs.openDialog("Nothing Recorded", "No speech was heard, please try again.");
        }

        /// <summary>
        /// JavaScript callback carrying the transcript. The spinner is shown before the empty
        /// check, so an empty or null transcript just shows and hides it. Otherwise the text is
        /// refined exactly as on the mobile path, and only the HTTP step is guarded by the error
        /// alert.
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
            if (_speechtext != "" && _speechtext != null)
            {

                aiSpeechData sendData = new aiSpeechData();
                sendData.Text = _speechtext;
                await httpService.setToken();

                CancellationToken ct2 = new CancellationToken();
                JsonSerializerOptions options6756T = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                try
                {
                    var httpResponseGetRet = await _httpClient.PostAsJsonAsync("/RefineSpeechText", sendData, options6756T, ct2);
                    var retSpeechRet = await httpResponseGetRet.Content.ReadFromJsonAsync<aiSpeechDataRet>(options6756T);
                    newTradeName = retSpeechRet.textret.TrimEnd('.');
                }
                catch (Exception)
                {
                    AlertDialogs.openDialog("Error", "Something went wrong, please try again.");
                }
            }

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }

            StateHasChanged();
        }


        /// <summary>
        /// Stops the dialog from taking focus when it opens, so the focus set by openDialog on the
        /// Add button is kept.
        /// </summary>
        public void onOpen(OpenEventArgs args)
        {
            args.PreventFocus = true;
        }

        async Task measureexpanderclick()
        {
        }

        /// <summary>
        /// Cancel handler: hides the dialog without calling dialogClosed. Changes already made to
        /// the shared trade objects stay in place.
        /// </summary>
        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();

        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];

            StateHasChanged();
        }

        /// <summary>
        /// Continue handler. It locks both buttons and shows the spinner. On iOS or Android it then
        /// fetches the user name and calls callFinishTradeSelect on a scoped IFireBaseService. Next
        /// it reports the list to the caller and finally hides the dialog.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            disbut = true;
            StateHasChanged();

            if (aisetupSpinner != null)
            {
                await aisetupSpinner.ShowAsync();
            }

            try
            {
                if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                {
                    await httpService.setToken();

                    CancellationToken ct = new CancellationToken();
                    JsonSerializerOptions options002L = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    // The user name is read as a plain string from the server and passed to the
                    // service below.
                    string username = await _httpClient.GetStringAsync("/GetUserNameAsync", ct);

                    using (var scope = ServiceProvider.CreateScope())
                    {
                        var infoPointsService = scope.ServiceProvider.GetService<IFireBaseService>();
                        infoPointsService.callFinishTradeSelect(username);
                    }
                }
            }
            catch (Exception sz)
            {
                // A failure in the mobile notification step only hides the spinner; control still
                // continues to the dialogClosed call.
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }
            }

            // The whole list goes back, including unticked trades, so the caller has to filter on
            // use. The call happens before the dialog is hidden.
            dialogClosed(trades, buildtype, sizeParams, requiresTakeoffs);

            // Keeps the spinner visible for one second after the callback before the spinner and
            // the dialog are hidden.
            await Task.Delay(1000);
            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }
            await DialogObjLoad.HideAsync();
        }

        /// <summary>
        /// Forces a re-render without changing state.
        /// </summary>
        public async void changeR()
        {
            StateHasChanged();
        }

        /// <summary>
        /// Ticks every trade in the list and re-renders.
        /// </summary>
        public async void selectAll()
        {
            foreach (tradesReq tradeS in trades)
            {
                tradeS.use = true;
            }

            StateHasChanged();
        }

        /// <summary>
        /// Unticks every trade in the list and re-renders.
        /// </summary>
        public async void deselectAll()
        {
            foreach (tradesReq tradeS in trades)
            {
                tradeS.use = false;
            }

            StateHasChanged();
        }

        /// <summary>
        /// Adds the typed or dictated name as a new ticked trade at the top of the list. Any name
        /// of at least one character is accepted, spaces included; an empty box only shows an
        /// alert.
        /// </summary>
        public async void AddTrade(MouseEventArgs args)
        {

            if (newTradeName.Length > 0)
            {
                tradesReq toAdd = new tradesReq();
                toAdd.trade = newTradeName;
                toAdd.use = true;
                // The check ignores case, so "Roof TASKS" sets the tasks flag.
                if (newTradeName.Contains("tasks", StringComparison.CurrentCultureIgnoreCase))
                {
                    toAdd.tasks = true;
                }
                if (trades.Count() > 0)
                {
                    trades.Insert(0, toAdd);
                }
                else
                {
                    trades.Add(toAdd);
                }
                // Clearing the bound field empties the textbox on the following render, ready for
                // the next trade.
                newTradeName = "";
                StateHasChanged();
            }
            else
            {
                AlertDialogs.openDialog("No Trade Name", "Please enter the trade name first.");
            }

        }

        /// <summary>
        /// Passed to the embedded AlertDialog as its close callback; it only re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        protected override async Task OnInitializedAsync()
        {

        }


        /// <summary>
        /// First-render setup: company details are loaded and the guide store is reset and refilled
        /// for the company catalog under "GuideLogTrades". The JavaScript handle is then created
        /// and CanRender is set.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();

                CancellationToken ct = new CancellationToken();
                JsonSerializerOptions options002L = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var compDets = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options002L, ct);

                gm.guidesLocal.Clear();
                gm.guides.Clear();

                // CompanyCatalog is converted to a string key, and the popups loaded for it
                // replace guidesLocal.
                gm.guidesLocal = await gm.getAllGuidePopups(compDets.CompanyCatalog.ToString(), "GuideLogTrades");

                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        /// <summary>
        /// Releases only the JavaScript handle and leaves all other state as it is.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Hand-built render tree. Sequence numbers are fixed per call site so the renderer can
        /// diff successive renders. The dialog is built only when trades has entries, while the
        /// style block is always emitted. The dialog starts hidden and is shown through
        /// DialogObjLoad.ShowAsync.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (trades != null && trades.Count > 0)
            {
                builder.AddContent(0, "    ");
                builder.OpenComponent<SfDialog>(1);
                builder.AddAttribute(2, "ZIndex", 100000d);
                builder.AddAttribute(3, "Visible", false);
                builder.AddAttribute(4, "Height", "98%");
                // Nearly full viewport width on phones, a fixed 800px elsewhere.
                builder.AddAttribute(5, "Width", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "99vw" : "800px");
                builder.AddAttribute(6, "ShowCloseIcon", false);
                builder.AddAttribute(7, "IsModal", true);
                builder.AddAttribute(8, "ChildContent", (RenderFragment)(dialogBuilder =>
                {
                    dialogBuilder.AddMarkupContent(9, "\n        ");
                    dialogBuilder.OpenComponent<DialogEvents>(10);
                    dialogBuilder.AddAttribute(11, "Opened", EventCallback.Factory.Create<OpenEventArgs>(this, onOpen));
                    dialogBuilder.CloseComponent();
                    dialogBuilder.AddMarkupContent(12, "\n        ");
                    dialogBuilder.OpenComponent<DialogTemplates>(13);
                    // The header slot is filled with blank text only.
                    dialogBuilder.AddAttribute(14, "Header", (RenderFragment)(headerBuilder => headerBuilder.AddContent(15, "  ")));
                    dialogBuilder.AddAttribute(16, "Content", (RenderFragment)BuildDialogContent);
                    dialogBuilder.CloseComponent();
                    dialogBuilder.AddMarkupContent(157, "\n        ");
                    dialogBuilder.OpenComponent<DialogButtons>(158);
                    dialogBuilder.AddAttribute(159, "ChildContent", (RenderFragment)(buttonsBuilder =>
                    {
                        buttonsBuilder.AddMarkupContent(160, "\n            ");
                        buttonsBuilder.OpenComponent<DialogButton>(161);
                        buttonsBuilder.AddAttribute(162, "Content", "Cancel");
                        buttonsBuilder.AddAttribute(163, "Disabled", disbut);
                        buttonsBuilder.AddAttribute(164, "CssClass", "e-warning e-outline ml-2 mt-2");
                        buttonsBuilder.AddAttribute(165, "IsPrimary", false);
                        // Cancel runs closeDialog and is locked by disbut along with Continue.
                        buttonsBuilder.AddAttribute(166, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => closeDialog()));
                        buttonsBuilder.CloseComponent();
                        buttonsBuilder.AddMarkupContent(167, "\n\n\n                   \n                    ");
                        buttonsBuilder.OpenComponent<DialogButton>(168);
                        buttonsBuilder.AddAttribute(169, "Content", "Continue");
                        // This id is the anchor the second guide notification points at.
                        buttonsBuilder.AddAttribute(170, "id", "contbutt");
                        buttonsBuilder.AddAttribute(171, "Disabled", disbut);
                        buttonsBuilder.AddAttribute(172, "CssClass", "e-success ml-3 mt-2");
                        buttonsBuilder.AddAttribute(173, "IsPrimary", true);
                        buttonsBuilder.AddAttribute(174, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                        buttonsBuilder.CloseComponent();
                        buttonsBuilder.AddMarkupContent(175, "\n\n\n           \n        ");
                    }));
                    dialogBuilder.CloseComponent();
                    dialogBuilder.AddMarkupContent(176, "\n        ");
                    dialogBuilder.OpenComponent<DialogPositionData>(177);
                    dialogBuilder.AddAttribute(178, "X", "center");
                    dialogBuilder.AddAttribute(179, "Y", "top");
                    dialogBuilder.CloseComponent();
                    dialogBuilder.AddMarkupContent(180, "\n    ");
                }));
                // Stores the SfDialog instance each time it renders so openDialog and the close
                // handlers can show and hide it.
                builder.AddComponentReferenceCapture(181, value => DialogObjLoad = (SfDialog)value);
                builder.CloseComponent();
                builder.AddMarkupContent(182, "\n");
            }
            builder.AddMarkupContent(183, "\n");
            builder.AddMarkupContent(184, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    \n\n    .rowCSSsX {\n        background-color: #484848;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    .overlaybg {\n        background-color: #42424255 !important;\n        height: 110%;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n\n  /*  .e-checkbox-wrapper.e-checkbox-disabled .e-frame.e-check, .e-css.e-checkbox-wrapper.e-checkbox-disabled .e-frame.e-check\n    {\n        background: #00b0ff;\n    }*/\n\n\n   \n</style>");
        }

        /// <summary>
        /// Fills the dialog body from top to bottom: spinner overlay, alert component, hint,
        /// textbox with "Add to list", mic button, headings, Select All and DeSelect, first guide,
        /// one clickable row per trade, and second guide.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder content)
        {
            content.AddMarkupContent(17, "\n                ");
            content.OpenComponent<SfSpinner>(18);
            content.AddAttribute(19, "ZIndex", "100001");
            content.AddAttribute(20, "Label", "");
            content.AddAttribute(21, "CssClass", "e-spin-overlay overlaybg");
            content.AddAttribute(22, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.AddMarkupContent(23, "\n                    ");
                spinnerBuilder.OpenComponent<SpinnerTemplates>(24);
                spinnerBuilder.AddAttribute(25, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(26);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
                spinnerBuilder.AddMarkupContent(27, "\n                ");
            }));
            // Captures the spinner that the dictation and Continue paths show and hide.
            content.AddComponentReferenceCapture(28, value => aisetupSpinner = (SfSpinner)value);
            content.CloseComponent();
            content.AddMarkupContent(29, "\n                ");
            content.OpenComponent<AlertDialog>(30);
            // The embedded alert reports closing back through diagClosedAlert.
            content.AddAttribute(31, "dialogClosed", new Action<bool>(diagClosedAlert));
            content.AddComponentReferenceCapture(32, value => AlertDialogs = (AlertDialog)value);
            content.CloseComponent();
            content.AddMarkupContent(33, "\n\n\n\n\n                ");
            content.AddMarkupContent(34, "<div class=\"row ml-2 mt-1 pr-2 mb-1\" style=\"width:100%;font-size: medium;    font-weight: 200;\">\n                                    Ensure you click 'ADD TO LIST' for your new trade to be used.\n                            </div>\n\n                                ");

            content.OpenElement(35, "div");
            content.AddAttribute(36, "class", "row ml-2 mt-1 pr-2 mb-2");
            content.AddAttribute(37, "style", "width:100%");
            content.AddMarkupContent(38, "\n\n                                    ");
            content.OpenElement(39, "div");
            content.AddAttribute(40, "class", "col pl-0");
            content.AddMarkupContent(41, "\n                        ");
            content.OpenComponent<SfTextBox>(42);
            content.AddAttribute(43, "CssClass", "");
            content.AddAttribute(44, "Width", "100%");
            // Key-up is routed to Enter so either Enter key adds the trade.
            content.AddAttribute(45, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, Enter));
            content.AddAttribute(46, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            content.AddAttribute(47, "Placeholder", "Type new trade");
            content.AddAttribute(48, "ShowClearButton", true);
            content.AddAttribute(49, "Value", newTradeName);
            // Two-way binding: ValueChanged writes newTradeName, and ValueExpression identifies
            // that field to the textbox.
            content.AddAttribute(50, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => newTradeName = newValue));
            content.AddAttribute(51, "ValueExpression", (Expression<Func<string>>)(() => newTradeName));
            content.CloseComponent();
            content.AddMarkupContent(52, "\n                    ");
            content.CloseElement();
            content.AddMarkupContent(53, "\n\n\n                    ");
            content.OpenElement(54, "div");
            content.AddAttribute(55, "style", "padding:0px");
            content.AddMarkupContent(56, "\n                                    ");
            content.OpenComponent<SfButton>(57);
            content.AddAttribute(58, "CssClass", "e-success e-outline ml-2 mb-2 mt-2");
            content.AddAttribute(59, "Content", "Add to list");
            content.AddAttribute(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddTrade));
            content.AddComponentReferenceCapture(61, value => addTradeBut = (SfButton)value);
            content.CloseComponent();
            content.AddMarkupContent(62, "\n                    ");
            content.CloseElement();
            content.AddMarkupContent(63, "\n                         \n                                ");
            content.CloseElement();
            content.AddMarkupContent(64, "\n\n                ");

            content.OpenElement(65, "div");
            content.AddAttribute(66, "class", "row ml-2 mt-1 pr-2 mb-2");
            content.AddAttribute(67, "style", "width:100%");
            content.AddMarkupContent(68, "\n");
            // The two mic variants use separate sequence ranges, so switching startedDict replaces
            // the button rather than patching it.
            if (startedDict)
            {
                content.AddContent(69, "                        ");
                content.OpenComponent<SfButton>(70);
                content.AddAttribute(71, "Disabled", talking);
                content.AddAttribute(72, "CssClass", "e-success e-outline");
                content.AddAttribute(73, "style", "    width: 63px;height:38px;margin-top:5px; margin-bottom:5px;padding: 2px !important;");
                content.AddEventPreventDefaultAttribute(74, "onkeypress", true);
                content.AddAttribute(75, "type", "button");
                content.AddAttribute(76, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, startSpeech));
                content.AddAttribute(77, "ChildContent", (RenderFragment)(iconBuilder =>
                    iconBuilder.AddMarkupContent(78, "<i class=\"fa-duotone fa-microphone fa-xl\"></i>")));
                content.CloseComponent();
                content.AddMarkupContent(79, "\n");
            }
            else
            {
                content.AddContent(80, "                        ");
                content.OpenComponent<SfButton>(81);
                content.AddAttribute(82, "Disabled", talking);
                content.AddAttribute(83, "CssClass", "e-success");
                content.AddAttribute(84, "style", "  width: 63px;height:38px;margin-top:5px; margin-bottom:5px;padding: 2px !important;");
                content.AddEventPreventDefaultAttribute(85, "onkeypress", true);
                content.AddAttribute(86, "type", "button");
                content.AddAttribute(87, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, startSpeech));
                content.AddAttribute(88, "ChildContent", (RenderFragment)(iconBuilder =>
                {
                    iconBuilder.OpenElement(89, "i");
                    // In the active variant, talking shows the pulsing listening icon; otherwise
                    // the stop icon is shown.
                    iconBuilder.AddAttribute(90, "class", talking ? "fa-solid fa-ear-listen fa-xl fa-beat-fade" : "fa-solid fa-circle-stop fa-xl fa-beat-fade");
                    iconBuilder.AddAttribute(91, "style", "color: #ffffff;");
                    iconBuilder.CloseElement();
                }));
                content.CloseComponent();
                content.AddMarkupContent(92, "\n");
            }
            content.AddContent(93, "                ");
            content.CloseElement();
            content.AddMarkupContent(94, "\n\n                ");
            content.AddMarkupContent(95, "<div class=\"row ml-2 mt-3 pr-2 mb-3\" style=\"width:100%; font-size: x-large; color:white;    font-weight: 400;\">\n                    Trade List\n                </div>\n\n                ");
            content.AddMarkupContent(96, "<div class=\"row ml-2 mt-3 pr-2 mb-3\" style=\"width:100%; font-size: medium;    font-weight: 400;\">\n                             Select the trade/s you want to include on your estimate:\n                            </div>\n\n\n\n                ");

            content.OpenElement(97, "div");
            content.AddAttribute(98, "class", "row ml-2 mt-2 pr-2 mb-3");
            content.AddAttribute(99, "style", "width:100%;font-size: large;");
            content.AddMarkupContent(100, "\n\n                    ");
            content.OpenElement(101, "div");
            content.AddAttribute(102, "class", "col");
            content.AddAttribute(103, "style", "text-align: right;");
            content.AddMarkupContent(104, "\n\n                        ");
            content.OpenComponent<SfButton>(105);
            content.AddAttribute(106, "Content", "Select All");
            content.AddAttribute(107, "CssClass", "e-success e-outline ml-1 mt-1");
            content.AddAttribute(108, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => selectAll()));
            content.CloseComponent();
            content.AddMarkupContent(109, "\n\n                        ");
            content.OpenComponent<SfButton>(110);
            content.AddAttribute(111, "Content", "DeSelect");
            content.AddAttribute(112, "CssClass", "e-success e-outline ml-1 mt-1");
            content.AddAttribute(113, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => deselectAll()));
            content.CloseComponent();
            content.AddMarkupContent(114, "\n                    ");
            content.CloseElement();
            content.AddMarkupContent(115, "\n\n                ");
            content.CloseElement();
            content.AddMarkupContent(116, "\n\n\n                ");

            // The first guide notification gets zindex + 1 and calls scrollOpen when it opens.
            content.OpenComponent<GuideNotificationTrades>(117);
            content.AddAttribute(118, "guideOpened", new Action<string>(scrollOpen));
            content.AddAttribute(119, "id", "1");
            content.AddAttribute(120, "zind", (zindex + 1).ToString());
            content.AddAttribute(121, "ChildContent", (RenderFragment)(guideBuilder =>
                guideBuilder.AddMarkupContent(122, "\n\n                    ")));
            content.AddComponentReferenceCapture(123, value => guideNot1 = (GuideNotificationTrades)value);
            content.CloseComponent();
            content.AddMarkupContent(124, "\n\n\n\n");

            // Each row's click lambda captures that iteration's own trade, so clicking toggles the
            // trade whose name the row shows.
            foreach (tradesReq tradeS in trades)
            {
                content.AddContent(125, "                    ");
                content.OpenElement(126, "div");
                content.AddAttribute(127, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => selTrade(tradeS)));
                content.AddAttribute(128, "class", "row ml-2 mt-1 pr-2 mb-1 rowCSSsX");
                content.AddAttribute(129, "style", "width:100%");
                content.AddMarkupContent(130, "\n\n\n                        ");
                content.OpenElement(131, "div");
                content.AddAttribute(132, "class", "mt-1 pl-1 pt-1");
                content.AddAttribute(133, "style", "color:white");
                content.AddMarkupContent(134, "\n                            ");
                content.AddContent(135, tradeS.trade);
                content.AddMarkupContent(136, "\n                        ");
                content.CloseElement();
                content.AddMarkupContent(137, "\n\n\n                        ");
                content.OpenElement(138, "div");
                content.AddAttribute(139, "class", "col");
                content.AddAttribute(140, "style", "text-align: right;padding-right:2px;");
                content.AddMarkupContent(141, "\n");
                // The checkbox icon mirrors use: checked square when true, empty square when
                // false.
                if (tradeS.use)
                {
                    content.AddMarkupContent(142, "                                <i class=\"fa-regular fa-square-check mb-1 mt-1\" style=\"color: white;font-size: x-large;\"></i>\n");
                }
                else
                {
                    content.AddMarkupContent(143, "                                <i class=\"fa-regular fa-square mb-1 mt-1\" style=\"color: white;font-size: x-large;\"></i>\n");
                }
                content.AddMarkupContent(144, "\n                        ");
                content.CloseElement();
                content.AddMarkupContent(145, "\n\n                    ");
                content.CloseElement();
                content.AddMarkupContent(146, "\n");
            }

            content.AddMarkupContent(147, "\n\n\n\n\n                       ");
            content.OpenComponent<GuideNotificationTrades>(148);
            content.AddAttribute(149, "guideOpened", new Action<string>(scrollOpen));
            // The second guide points at the Continue button through its element id.
            content.AddAttribute(150, "targetID", "#contbutt");
            content.AddAttribute(151, "id", "2");
            content.AddAttribute(152, "zind", (zindex + 1).ToString());
            content.AddAttribute(153, "ChildContent", (RenderFragment)(guideBuilder =>
                guideBuilder.AddMarkupContent(154, "\n\n\n                    ")));
            content.AddComponentReferenceCapture(155, value => guideNot2 = (GuideNotificationTrades)value);
            content.CloseComponent();
            content.AddMarkupContent(156, "\n\n            ");
        }

        /// <summary>
        /// Async teardown: clears the local collections, then disposes the JavaScript helper, both
        /// guide notifications and the .NET handle, each only when present.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();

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

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Synchronous teardown: performs the same clearing and disposal as DisposeAsync, except
        /// that the JavaScript helper is not disposed.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();


            if (guideNot1 != null)
            {
                guideNot1.Dispose();
            }

            if (guideNot2 != null)
            {
                guideNot2.Dispose();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
