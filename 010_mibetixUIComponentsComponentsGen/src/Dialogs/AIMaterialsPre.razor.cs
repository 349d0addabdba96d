/*
 * Shows a modal dialog where the user builds a list of requisite entries, either by typing into a
 * text box or by dictating, and passes that list to the host through the dialogClosed callback
 * when Continue is pressed. openDialog prepares the list and header text, calls /GetAllCompany,
 * then shows the dialog; AddMaterial puts new entries at the top and removeItem deletes them.
 * Dictation starts in startSpeech, which picks a language from the company's country. On Android
 * and iOS it records through ITextSpeechServiceInterface; elsewhere it toggles browser dictation
 * through ScreenSizeJSInterop, and the script reports back through the JSInvokable methods.
 * Recognised text goes through /RefineSpeechText and lands in the text box, while the shared flags
 * talking and startedDict drive how the microphone button looks. The spinner, alert, button and
 * dialog references are only assigned during rendering, so the calls that use them depend on the
 * component having rendered at least once.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using mibetix.shared;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using mibetix.shared.ModelsAuthCore;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using static mibetix.shared.ModelsCore.AIDataObjects;
using System.Text.Json.Serialization;
using Microsoft.Extensions.DependencyInjection;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The dialog is also reachable by navigating to this path.
    /// </summary>
    [Route("/GenericDialogs/AIMaterialsPre")]
    public class AIMaterialsPre : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Handle given to the browser script so it can call the JSInvokable methods below. It is
        /// first created on the first render, replaced each time startSpeech runs, and released by
        /// Dispose, DisposeAsync and DisposeOld.
        /// </summary>
        private DotNetObjectReference<AIMaterialsPre> ObjectReference;
        /// <summary>
        /// Two-way bound to the input box. The user fills it by typing, and startSpeech and
        /// getResultFromSpeech fill it with the refined dictation text. AddMaterial reads it and
        /// resets it to empty.
        /// </summary>
        public string newSpecMat = "";
        /// <summary>
        /// CloseAlert invokes this with the component's own materials list, not a copy, and the
        /// list includes entries whose use flag is false.
        /// </summary>
        [Parameter] public Action<List<preMaterialsAI>> dialogClosed { get; set; }
        public aiTypeDataRet buildtype;
        private SfAccordion assetslinkedExpander;
        public bool addMeasurements = false;
        private SfDialog DialogObjLoad { get; set; }
        public bool Checked { get; set; } = true;
        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        private SfGrid<SpareDropdownValues> spareDataGrid;
        public List<string> toolBarForSpare = new List<string>();
        [Inject] private IServiceProvider ServiceProvider { get; set; }
        public bool CanRender { get; set; } = false;
        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        private int ddParentID { get; set; }
        public int count { get; set; } = 0;
        public string sizeParams { get; set; }
        /// <summary>
        /// Created by openDialog on its first call and then kept, so entries stay in place across
        /// reopenings of the dialog until a disposal method clears them. The render loop lists the
        /// entries in their list order.
        /// </summary>
        private List<preMaterialsAI> materials { get; set; }
        private SfButton addTradeBut;
        public bool requiresTakeoffs = false;
        /// <summary>
        /// Set from the CountryID returned by /GetCompanyCountry each time startSpeech runs.
        /// </summary>
        private long countryID;
        /// <summary>
        /// True while a recording is in progress. It disables the microphone button and selects its
        /// ear icon. Every end path of dictation sets it back to false.
        /// </summary>
        public bool talking = false;
        private SfSpinner aisetupSpinner;
        /// <summary>
        /// Disables the Continue button. CloseAlert sets it to true before doing any work, and only
        /// openDialog sets it back to false, so Continue can run once per opening.
        /// </summary>
        public bool disbut = false;
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Resets the Continue button, makes sure the list exists, and sets the header and body
        /// text. Only an exact empty string gets the fallback value; a null argument is stored as
        /// null, because null != "" is true. It then marks entries and fetches /GetAllCompany
        /// before showing the dialog. Because the method is async void, the caller cannot await it,
        /// and any exception is not returned to the caller.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText)
        {
            disbut = false;
            if (materials == null)
            {
                materials = new List<preMaterialsAI>();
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
            // Re-enables the first two entries and leaves the rest as they are. For example, with
            // [A(false), B(false), C(false)] the list becomes A true, B true, C false. The loop
            // body only runs on a non-empty list, so materials[0] always exists here.
            foreach (var eSub in materials)
            {
                // == compares against the entry objects at index 0 and 1, so only those two
                // positions are matched, whatever the entries' names are.
                if (materials[0] != null && eSub == materials[0])
                {
                    eSub.use = true;
                }
                else if (materials.Count > 1 && materials[1] != null && eSub == materials[1])
                {
                    eSub.use = true;
                }
            }
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            // The dialog is shown only after this request completes. If the request throws,
            // execution never reaches ShowAsync and the dialog stays hidden.
            Companies response = await this._httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, cts);
            // DialogObjLoad is assigned by the reference capture in BuildRenderTree, so this call
            // works only after the component has rendered.
            await DialogObjLoad.ShowAsync();



            // onOpen sets PreventFocus, which stops the dialog from moving focus on its own. Here
            // focus goes to the "Add to list" button, but only if its reference has been captured.
            if (addTradeBut != null)
            {
                await addTradeBut.FocusAsync();
            }


        }
        /// <summary>
        /// Attached to the text box's onkeyup. Only the Enter and NumpadEnter key codes add the
        /// current text. AddMaterial gets a null argument because it never reads it.
        /// </summary>
        public void Enter(KeyboardEventArgs e)
        {
            if (e.Code == "Enter" || e.Code == "NumpadEnter")
            {
                AddMaterial(null);
            }
        }
        /// <summary>
        /// True renders the idle outlined microphone button; false renders the filled button whose
        /// icon depends on talking. startSpeech flips the value, and every result or failure path
        /// sets it back to true.
        /// </summary>
        public bool startedDict = true;
        /// <summary>
        /// Stops the dialog from choosing its own focus target when it opens, leaving openDialog to
        /// focus the add button.
        /// </summary>
        public void onOpen(Syncfusion.Blazor.Popups.OpenEventArgs args)
        {
            args.PreventFocus = true;
        }


        public string Xvalue = "center";

        public string Yvalue = "center";
        /// <summary>
        /// Recreated on every startSpeech call around the injected IJSRuntime.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Each click builds a fresh JS interop wrapper and object reference, looks up the
        /// company's country, and maps it to a dictation language. It then either records natively
        /// on Android and iOS or hands control to the browser script. Any exception on either path
        /// lands in the catch block below.
        /// </summary>
        public async void startSpeech(MouseEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                ObjectReference = DotNetObjectReference.Create(this);
                await httpService.setToken();
                CancellationToken cts = new CancellationToken();
                JsonSerializerOptions options1 = new JsonSerializerOptions();
                options1.PropertyNameCaseInsensitive = false;
                options1.ReferenceHandler = ReferenceHandler.Preserve;
                options1.MaxDepth = 128;
                Countries response1 = await this._httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options1, cts);
                countryID = response1.CountryID;
                // Worked mapping: CountryID 1 gives en-AU, 2 gives en-CA and 3 gives en-GB. Both 4
                // and any other value, including 0, keep the en-US default.
                var dictLang = "en-US";
                if (countryID == 1)
                {
                    dictLang = "en-AU";
                }
                else if (countryID == 2)
                {
                    dictLang = "en-CA";
                }
                else if (countryID == 3)
                {
                    dictLang = "en-GB";
                }
                else if (countryID == 4)
                {
                    dictLang = "en-US";
                }

                // The value is flipped rather than set. On the desktop path, a second click while
                // the filled button is showing turns it back to true before toggleDictation is
                // called again with the same arguments.
                startedDict = !startedDict;

                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    // Sets talking and re-renders before the awaited recording, so the button is
                    // disabled and shows the ear icon while the native recorder runs.
                    talking = true;
                    StateHasChanged();
                    // The speech service is resolved from a short-lived scope that is disposed
                    // after this block. If no service is registered, GetService returns null, the
                    // next call throws, and the catch block shows the general error.
                    using (var scope = ServiceProvider.CreateScope())
                    {
                        var service = scope.ServiceProvider.GetService<ITextSpeechServiceInterface>();
                        var retSpeech = await service.textToSpeech(dictLang);
                        if (retSpeech != null)
                        {

                            // A status of 1 counts as a finished recording, and Item1 holds its
                            // text. An empty or null text returns the button to idle without
                            // changing newSpecMat or showing the spinner.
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
                                    aiSpeechData reqSp = new aiSpeechData();
                                    reqSp.Text = retSpeech.Item1;

                                    await httpService.setToken();
                                    CancellationToken cts3 = new CancellationToken();
                                    JsonSerializerOptions options4 = new JsonSerializerOptions();
                                    options4.PropertyNameCaseInsensitive = false;
                                    options4.ReferenceHandler = ReferenceHandler.Preserve;
                                    options4.MaxDepth = 128;
                                    // Posts the raw text and reads back an aiSpeechDataRet.
                                    // TrimEnd removes every trailing period, so "Fire rated
                                    // walls." becomes "Fire rated walls" and "etc..." becomes
                                    // "etc".
                                    var rets = await (await _httpClient.PostAsJsonAsync("/RefineSpeechText", reqSp, options4, cts3)).Content.ReadFromJsonAsync<aiSpeechDataRet>(options4);
                                    newSpecMat = rets.textret.TrimEnd('.');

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
                                // A status of -1 means the recorder reported a problem; Item1 is
                                // then shown as the alert message instead of being used as text.
                                AlertDialogs.openDialog("Unable to record speech", retSpeech.Item1);
                            }
                        }
                        else
                        {
                            // A null result from the service resets the button and shows the
                            // general error.
                            talking = false;
                            startedDict = true;
                            AlertDialogs.openDialog("Error", "Something went wrong, please try again.");
                        }

                    }
                    // This re-render shows the reset button state and the new newSpecMat value in
                    // the text box.
                    StateHasChanged();
                }
                else
                {
                    //For desktop browsers
                    await JSscreen.toggleDictation("1", ObjectReference, dictLang);
                }

                StateHasChanged();
            }
            catch (Exception ex)
            {
                // Any exception in the dictation path, including a failed HTTP call, ends up here.
                // The mic returns to idle; mobile shows a general error, desktop a browser
                // compatibility message.
                talking = false;
                startedDict = true;
                // The exception may be thrown after the spinner was shown for the refine request,
                // so it is hidden here as well.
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
        /// Called from script through ObjectReference, and the script calls it by the method name,
        /// so renaming it breaks that link. It puts the microphone button back to its idle outlined
        /// form.
        /// </summary>
        [JSInvokable]
        public async void FinishRecording()
        {
            talking = false;
            startedDict = true;
            StateHasChanged();
        }
        /// <summary>
        /// Called from script when recording starts. Setting talking disables the button and
        /// switches its icon to the ear.
        /// </summary>
        [JSInvokable]
        public async void StartRecording()
        {
            talking = true;
            StateHasChanged();
        }
        /// <summary>
        /// Called from script when recognition cannot run. It resets the button, shows a
        /// platform-specific message, and hides the spinner in case it was visible.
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
        /// Called from script when recording ended without any speech. It resets the button and
        /// spinner, then tells the user nothing was heard.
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
        /// Captured during rendering and used for every message this component shows. Its own close
        /// callback is wired to diagClosedAlert.
        /// </summary>
        AlertDialog AlertDialogs;
        /// <summary>
        /// Called from script with the recognised text. The spinner is shown first and hidden at
        /// the end on every path. Empty or null text skips the request and leaves newSpecMat as it
        /// was. A failed request shows the general error and also leaves newSpecMat unchanged.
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
                try
                {
                aiSpeechData reqSp = new aiSpeechData();
                reqSp.Text = _speechtext;

                await httpService.setToken();
                CancellationToken cts3 = new CancellationToken();
                JsonSerializerOptions options4 = new JsonSerializerOptions();
                options4.PropertyNameCaseInsensitive = false;
                options4.ReferenceHandler = ReferenceHandler.Preserve;
                options4.MaxDepth = 128;
                var ret = await (await _httpClient.PostAsJsonAsync("/RefineSpeechText", reqSp, options4, cts3)).Content.ReadFromJsonAsync<aiSpeechDataRet>(options4);
                // Same trimming as the mobile path: every trailing period is removed before the
                // text appears in the box.
                newSpecMat = ret.textret.TrimEnd('.');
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
        /// Each row's delete button binds to this with that row's own entry. List.Remove deletes
        /// the first entry equal to it, and a missing entry leaves the list unchanged.
        /// </summary>
        private async void removeItem(preMaterialsAI args)
        {

            materials.Remove(args);

            StateHasChanged();
        }

        private async Task measureexpanderclick()
        {
        }


        /// <summary>
        /// Hides the dialog without calling dialogClosed, so the host is not given the list through
        /// this route.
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
        /// Handles Continue. It disables the button and shows the spinner, then on Android and iOS
        /// only fetches /GetUserNameAsync and passes the returned string to
        /// IFireBaseService.callFinishTradeSelect. A failure there only hides the spinner and is
        /// otherwise swallowed. After that, the list is handed over, and after a 200 ms pause the
        /// spinner and dialog are hidden.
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
                    CancellationToken cts = new CancellationToken();
                    JsonSerializerOptions options = new JsonSerializerOptions();
                    options.PropertyNameCaseInsensitive = false;
                    options.ReferenceHandler = ReferenceHandler.Preserve;
                    options.MaxDepth = 128;
                    string response = await this._httpClient.GetStringAsync("/GetUserNameAsync", cts);
                    using (var scope = ServiceProvider.CreateScope())
                    {
                        // The service comes from its own scope, which is disposed right after
                        // callFinishTradeSelect returns.
                        var service = scope.ServiceProvider.GetService<IFireBaseService>();
                        service.callFinishTradeSelect(response);
                    }
                }
            }
            catch (Exception e)
            {
                if (aisetupSpinner != null)
                {
                    await aisetupSpinner.HideAsync();
                }
            }

            // This runs whether or not the mobile call succeeded. The host receives the same list
            // object the dialog keeps, so a later Clear in Dispose or DisposeAsync also empties
            // the host's reference unless the host copied it.
            dialogClosed(materials);
            await Task.Delay(200);
            if (aisetupSpinner != null)
            {
                await aisetupSpinner.HideAsync();
            }
            await DialogObjLoad.HideAsync();
        }



        public async void changeR()
        {
            StateHasChanged();
        }



        /// <summary>
        /// Sets use to true on every entry and re-renders; deselectAll below does the reverse.
        /// Neither adds nor removes entries.
        /// </summary>
        public async void selectAll()
        {
            foreach (var i in materials)
            {
                i.use = true;
            }
            StateHasChanged();
        }

        public async void deselectAll()
        {
            foreach (var i in materials)
            {
                i.use = false;
            }
            StateHasChanged();
        }

        /// <summary>
        /// Any non-empty text is accepted, including text that is only spaces, and duplicates are
        /// allowed. New entries start with use set to true. Both branches leave the new entry
        /// first: adding "A" to [B] gives [A, B], so the newest entry is listed at the top and
        /// counts as one of the two that openDialog re-enables.
        /// </summary>
        public async void AddMaterial(MouseEventArgs args)
        {
            if (newSpecMat.Length > 0)
            {
                preMaterialsAI mats = new preMaterialsAI();
                mats.name = newSpecMat;
                mats.use = true;
                if (materials.Count() > 0)
                {
                    materials.Insert(0, mats);
                }
                else
                {
                    materials.Add(mats);
                }


                newSpecMat = "";
                StateHasChanged();
            }
            else
            {
                // An empty box shows an alert and leaves the list as it was.
                AlertDialogs.openDialog("No Material", "Please enter the material first.");
            }
        }




        /// <summary>
        /// Invoked when the embedded alert closes, so this dialog re-renders behind it.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }


        protected override async Task OnInitializedAsync()
        {

        }


        /// <summary>
        /// On the first render, creates the object reference so the script has a handle even before
        /// startSpeech creates a new one, and sets CanRender.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        /// <summary>
        /// Releases the current object reference. After this, script calls through that handle no
        /// longer reach this component.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton { Content = "Cancel" };
        /// <summary>
        /// openDialog overwrites these on every call; an empty title becomes "Alert".
        /// </summary>
        public string titleHeader = "Alert";

        public string contentText = "";
        /// <summary>
        /// Builds a modal SfDialog that starts hidden and opens only through ShowAsync. Its height
        /// is 98%, and its width is 99vw on Android and iOS and 800px elsewhere. The content holds
        /// a spinner overlay, the alert dialog, the input row, the microphone button, and one row
        /// per entry with a delete button. The footer has a Continue button. The integer arguments
        /// are the sequence numbers Blazor uses to match elements between renders, so each must
        /// stay unique and keep its place.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(0);
            __builder.AddAttribute(1, "ZIndex", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<double>(100000.0));
            // Visible is fixed to false here, so only ShowAsync and HideAsync on the captured
            // reference change whether the dialog is displayed.
            __builder.AddAttribute(2, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder.AddAttribute(3, "Height", (object)"98%");
            __builder.AddAttribute(4, "Width", (object)(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "99vw" : "800px"));
            __builder.AddAttribute(5, "ShowCloseIcon", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder.AddAttribute(6, "IsModal", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddMarkupContent(8, "\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(9);
                __builder2.AddAttribute(10, "Opened", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Popups.OpenEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Popups.OpenEventArgs>(this, new System.Action<Syncfusion.Blazor.Popups.OpenEventArgs>(onOpen))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(11, "\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(12);
                __builder2.AddAttribute(13, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.AddContent(14, "  ");
                }
                )
                );
                __builder2.AddAttribute(15, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.AddMarkupContent(16, "\n\n            ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(17);
                    // One above the dialog's ZIndex of 100000, so the overlay covers the dialog
                    // content while it is showing.
                    __builder3.AddAttribute(18, "ZIndex", (object)"100001");
                    __builder3.AddAttribute(19, "Label", (object)"");
                    __builder3.AddAttribute(20, "CssClass", (object)"e-spin-overlay overlaybg");
                    __builder3.AddAttribute(21, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        __builder4.AddMarkupContent(22, "\n                ");
                        __builder4.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(23);
                        __builder4.AddAttribute(24, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                        {
                            __builder5.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(25);
                            __builder5.CloseComponent();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(26, "\n            ");
                    }
                    ));
                    // Assigned each time the spinner renders. Before the first render it is null,
                    // which is why every method checks aisetupSpinner before showing or hiding it.
                    __builder3.AddComponentReferenceCapture(27, (__value) =>
                    {
                        aisetupSpinner = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
                    }
                    );
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(28, "\n                ");
                    __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(29);
                    // When the alert closes, it calls diagClosedAlert, which re-renders this
                    // dialog.
                    __builder3.AddAttribute(30, "dialogClosed", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<bool>>(new System.Action<bool>(diagClosedAlert)));
                    __builder3.AddComponentReferenceCapture(31, (__value) =>
                    {
                        AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;
                    }
                    );
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(32, "\n\n\n\n\n                                ");
                    __builder3.AddMarkupContent(33, "<div class=\"row ml-2 mt-1 pr-2 mb-1\" style=\"width:100%;font-size: medium;\">\n                                    Requisites are unusual conditions that might be required for your project. These might also include unusual site conditions, wind and fire ratings etc. \n                            </div>\n\n                                ");
                    __builder3.OpenElement(34, "div");
                    __builder3.AddAttribute(35, "class", "row ml-2 mt-1 pr-2 mb-2");
                    __builder3.AddAttribute(36, "style", "width:100%");
                    __builder3.AddMarkupContent(37, "\n\n                                    ");
                    __builder3.OpenElement(38, "div");
                    __builder3.AddAttribute(39, "class", "col pl-0");
                    __builder3.AddMarkupContent(40, "\n                    ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(41);
                    __builder3.AddAttribute(42, "CssClass", (object)"");
                    __builder3.AddAttribute(43, "Width", (object)"100%");
                    // keyup on the box routes to Enter, so pressing Enter adds the typed text
                    // through AddMaterial.
                    __builder3.AddAttribute(44, "onkeyup", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(Enter)));
                    __builder3.AddAttribute(45, "FloatLabelType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(Syncfusion.Blazor.Inputs.FloatLabelType.Auto));
                    __builder3.AddAttribute(46, "Placeholder", (object)"Type new requisite");
                    __builder3.AddAttribute(47, "ShowClearButton", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddAttribute(48, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(newSpecMat));
                    // Two-way binding: edits in the box write into newSpecMat, and values the code
                    // puts into newSpecMat appear in the box after the next render.
                    __builder3.AddAttribute(49, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => newSpecMat = __value, newSpecMat))));
                    __builder3.AddAttribute(50, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => newSpecMat));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(51, "\n                    ");
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(52, "\n\n\n                    ");
                    __builder3.OpenElement(53, "div");
                    __builder3.AddAttribute(54, "style", "padding:0px");
                    __builder3.AddMarkupContent(55, "\n                                    ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(56);
                    __builder3.AddAttribute(57, "CssClass", (object)"e-success e-outline ml-2 mb-2 mt-2");
                    __builder3.AddAttribute(58, "Content", (object)"Add to list");
                    __builder3.AddAttribute(59, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(AddMaterial))));
                    // The captured button is the one openDialog focuses after showing the dialog.
                    __builder3.AddComponentReferenceCapture(60, (__value) =>
                    {
                        addTradeBut = (Syncfusion.Blazor.Buttons.SfButton)__value;
                    }
                    );
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(61, "\n                    ");
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(62, "\n                         \n                                ");
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(63, "\n\n");
                    __builder3.OpenElement(64, "div");
                    __builder3.AddAttribute(65, "class", "row ml-2 mt-1 pr-2 mb-2");
                    __builder3.AddAttribute(66, "style", "width:100%");
                    __builder3.AddMarkupContent(67, "\n");
                    // Both branches render a button that calls startSpeech and is disabled while
                    // talking. The idle branch shows an outlined microphone. The active branch
                    // shows a filled button whose icon is the ear while talking and the stop icon
                    // otherwise.
                    if (startedDict)
                    {
                        __builder3.AddContent(68, "                ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(69);
                        __builder3.AddAttribute(70, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(talking));
                        __builder3.AddAttribute(71, "CssClass", (object)"e-success e-outline");
                        __builder3.AddAttribute(72, "style", (object)"    width: 63px;height:38px;margin-top:5px; margin-bottom:5px;padding: 2px !important;");
                        // The keypress default is suppressed and the type is set to button, so
                        // pressing keys while the button has focus does not cause the browser's
                        // default action.
                        __builder3.AddEventPreventDefaultAttribute(73, "onkeypress", true);
                        __builder3.AddAttribute(74, "type", (object)"button");
                        __builder3.AddAttribute(75, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(startSpeech))));
                        __builder3.AddAttribute(76, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.AddMarkupContent(77, "<i class=\"fa-duotone fa-microphone fa-xl\"></i>");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(78, "\n");
                    }
                    else
                    {
                        __builder3.AddContent(79, "                ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(80);
                        __builder3.AddAttribute(81, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(talking));
                        __builder3.AddAttribute(82, "CssClass", (object)"e-success");
                        __builder3.AddAttribute(83, "style", (object)"  width: 63px;height:38px;margin-top:5px; margin-bottom:5px;padding: 2px !important;");
                        __builder3.AddEventPreventDefaultAttribute(84, "onkeypress", true);
                        __builder3.AddAttribute(85, "type", (object)"button");
                        __builder3.AddAttribute(86, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(startSpeech))));
                        __builder3.AddAttribute(87, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenElement(88, "i");
                            // For example, after StartRecording sets talking, the icon is the ear;
                            // once the button is active and talking is false, it is the stop icon.
                            __builder4.AddAttribute(89, "class", talking ? "fa-solid fa-ear-listen fa-xl fa-beat-fade" : "fa-solid fa-circle-stop fa-xl fa-beat-fade");
                            __builder4.AddAttribute(90, "style", "color: #ffffff;");
                            __builder4.CloseElement();
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(91, "\n");
                    }
                    __builder3.AddContent(92, "            ");
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(93, "\n\n                ");
                    __builder3.AddMarkupContent(94, "<div class=\"row ml-2 mt-3 pr-2 mb-3\" style=\"width:100%; font-size: x-large; color:white\">\n                Requisites List\n                </div>\n\n\n\n\n");
                    __builder3.AddMarkupContent(95, "\n");
                    // Each entry gets a row with its name and a delete button, listed in list
                    // order with the newest first.
                    foreach (preMaterialsAI materialS in materials)
                    {
                        __builder3.AddContent(96, "                    ");
                        __builder3.OpenElement(97, "div");
                        __builder3.AddAttribute(98, "class", "row ml-2 mt-1 pr-2 mb-1 rowCSSsX");
                        __builder3.AddAttribute(99, "style", "width:100%");
                        __builder3.AddMarkupContent(100, "\n\n\n                    ");
                        __builder3.OpenElement(101, "div");
                        __builder3.AddAttribute(102, "class", "mt-1 pl-1 pt-1");
                        __builder3.AddAttribute(103, "style", "color:white");
                        __builder3.AddMarkupContent(104, "\n                            ");
                        __builder3.AddContent(105, materialS.name);
                        __builder3.AddMarkupContent(106, "\n                        ");
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(107, "\n\n                    ");
                        __builder3.OpenElement(108, "div");
                        __builder3.AddAttribute(109, "class", "col");
                        __builder3.AddAttribute(110, "style", "text-align: right;padding-right:2px;");
                        __builder3.AddMarkupContent(111, "\n                        ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(112);
                        __builder3.AddAttribute(113, "class", (object)"e-danger");
                        // The lambda captures this iteration's materialS; each foreach iteration
                        // has its own variable, so every button removes its own row's entry.
                        __builder3.AddAttribute(114, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => removeItem(materialS))));
                        __builder3.AddAttribute(115, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                        {
                            __builder4.AddMarkupContent(116, "<i class=\"fa fa-trash\" aria-hidden=\"true\"></i>");
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(117, "\n                    ");
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(118, "\n\n                    ");
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(119, "\n");
                    }
                    __builder3.AddMarkupContent(120, "\n\n\n\n\n                       \n\n\n\n            ");
                }
                )
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(121, "\n        ");
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogButtons>(122);
                __builder2.AddAttribute(123, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.AddMarkupContent(124, "\n            ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Popups.DialogButton>(125);
                    __builder3.AddAttribute(126, "Content", (object)"Continue");
                    // Bound to disbut, so after one click the button stays disabled until
                    // openDialog runs again.
                    __builder3.AddAttribute(127, "Disabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(disbut));
                    __builder3.AddAttribute(128, "CssClass", (object)"e-success ml-3 mt-2");
                    __builder3.AddAttribute(129, "IsPrimary", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder3.AddAttribute(130, "OnClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(CloseAlert))));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(131, "\n           \n        ");
                }
                )
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(132, "\n        ");
                // The dialog is fixed at horizontal centre and the top of the viewport.
                __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(133);
                __builder2.AddAttribute(134, "X", (object)"center");
                __builder2.AddAttribute(135, "Y", (object)"top");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(136, "\n    ");
            }
            )
            );
            // The captured dialog reference is what openDialog, closeDialog and CloseAlert use to
            // show and hide it.
            __builder.AddComponentReferenceCapture(137, (__value) =>
            {
                DialogObjLoad = (Syncfusion.Blazor.Popups.SfDialog)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(138, "\n\n\n");
            // The style element is rendered into the page, so while the component is present its
            // html and body rules apply to the whole page. Those rules set full height and hide
            // overflow. The rowCSSsX and overlaybg classes style the entry rows and the spinner
            // backdrop.
            __builder.AddMarkupContent(139, @"<style>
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

    

    .rowCSSsX {
        background-color: #484848;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }

    #container {
        height: 365px;
    }

    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
    }

    .overlaybg {
        background-color: #42424255 !important;
        height: 110%;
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

    td {
        padding: 4px;
    }
</style>");
        }

        /// <summary>
        /// Empties materials, GridData, entityData and toolBarForSpare, then releases the object
        /// reference. materials is the same list object the host received, so the host sees it
        /// emptied.
        /// </summary>
        public async System.Threading.Tasks.ValueTask DisposeAsync()
        {
            if (materials != null)
            {
                materials.Clear();
            }
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same work as DisposeAsync. toolBarForSpare is created with the component, so its Clear
        /// needs no null check.
        /// </summary>
        public async void Dispose()
        {
            if (materials != null)
            {
                materials.Clear();
            }
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }

            toolBarForSpare.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
