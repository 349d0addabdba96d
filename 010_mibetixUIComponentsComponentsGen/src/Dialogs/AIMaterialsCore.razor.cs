/*
 * A modal dialog lets the user build a list of up to ten base material entries, by typing or by
 * speech, and hands that list back through the dialogClosed callback. openDialog resets the dialog
 * and shows the SfDialog that BuildRenderTree captures. AddMaterial and removeItem edit the shared
 * materials list, and the render draws one row for each entry. Speech uses a scoped native service
 * on Android and iOS and JavaScript interop elsewhere. On both paths the recognised text goes to
 * /RefineSpeechText, and the result lands in the text box. The talking and startedDict flags set
 * the microphone button's look and whether it is enabled, and CloseAlert invokes dialogClosed
 * before hiding the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using ButtonEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
using KeyboardEventArgs = Microsoft.AspNetCore.Components.Web.KeyboardEventArgs;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using RenderTree = Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder;
using mibetix.shared.ModelsAuthCore;

using static mibetix.shared.ModelsCore.AIDataObjects;
namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{

	// Route attribute is used to define the URL of the page
	[Route("/GenericDialogs/AIMaterialsCore")]

	public class AIMaterialsCore : ComponentBase, IDisposable, IAsyncDisposable
	{
		/// <summary>
		/// CloseAlert calls this with the materials list itself, not a copy, just before the dialog
		/// hides.
		/// </summary>
		[Parameter] public Action<List<mibetix.shared.ModelsCore.AIDataObjects.coreMaterialsAI>> dialogClosed { get; set; }
		/// <summary>
		/// Lets script call the JSInvokable methods below. It is created on first render and
		/// created again on each startSpeech call, which passes it to toggleDictation. DisposeOld,
		/// Dispose and DisposeAsync dispose it.
		/// </summary>
		private DotNetObjectReference<AIMaterialsCore> ObjectReference;
		public List<string> toolBarForSpare = new List<string>();
		public List<SpareDropdownValues> entityData { get; set; }
		public ObservableCollection<SpareDropdownValues> GridData { get; set; }

		/// <summary>
		/// startSpeech and CloseAlert use this to open a short-lived DI scope and resolve platform
		/// services from it.
		/// </summary>
		[Inject]
		private IServiceProvider ServiceProvider { get; set; }

		public bool CanRender { get; set; }
		[Inject] public IJSRuntime JsRuntime { get; set; }
		/// <summary>
		/// This is the text box value, bound both ways in the render. Typing fills it, and so does
		/// refined speech text. AddMaterial empties it after a successful add.
		/// </summary>
		public string newSpecMat = "";
		int ddParentID { get; set; }
		public int count { get; set; }
		public string sizeParams { get; set; }

		//Dialog vars
		public mibetix.shared.ModelsCore.aiTypeDataRet buildtype;

		public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
		public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

		private SfGrid<SpareDropdownValues> spareDataGrid;
		public bool requiresTakeoffs;
		/// <summary>
		/// startSpeech fills this from /GetCompanyCountry, and it picks the speech recognition
		/// locale.
		/// </summary>
		private long countryID;
		/// <summary>
		/// Captured during render. Every error and information message in this component is shown
		/// through its openDialog.
		/// </summary>
		private AlertDialog AlertDialogs;

        /// <summary>
        /// Starts as null and is created on the first openDialog only. Entries therefore stay
        /// across openings until they are removed or the component is disposed. The render iterates
        /// this list, so it must exist before the first render that reaches the content template.
        /// </summary>
        private List<mibetix.shared.ModelsCore.AIDataObjects.coreMaterialsAI> materials { get; set; }
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Prepares and shows the dialog. It is async void, so callers cannot await it or see its
        /// exceptions. It re-enables Continue, makes sure the list exists, sets the title and text,
        /// marks the first two entries as used, shows the dialog, and then moves focus to the Add
        /// button.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText)
        {

            // CloseAlert sets this to true to lock the Continue button, and it is cleared here so
            // each new opening starts with the button enabled.
            disbut = false;

            if (materials == null)
            {
                materials = new List<mibetix.shared.ModelsCore.AIDataObjects.coreMaterialsAI>();
            }

            // An empty title falls back to "Alert". A null title does not equal "", so null is
            // stored as it is.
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


            // Only the entries at index 0 and index 1 are set to use = true. With three entries,
            // the first two are flagged and the third keeps its current value.
            foreach (var data in materials)
            {
                if (materials[0] != null && data == materials[0])
                {
                    data.use = true;
                }
                else if (materials[1] != null && data == materials[1])
                {
                    data.use = true;
                }
            }
            // Focus is moved only after ShowAsync finishes, so it lands on the Add button inside
            // the visible dialog. onOpen stops the dialog from taking focus for itself.
            await DialogObjLoad.ShowAsync();
                    

            if (addTradeBut != null)
                await addTradeBut.FocusAsync();
        }
        /// <summary>
        /// Bound to the text box's onkeyup. Both the main Enter key and numpad Enter take the same
        /// path as the Add button, and null is passed because AddMaterial never reads its event
        /// args.
        /// </summary>
        public void Enter(KeyboardEventArgs e) {

            if (e.Code == "Enter" || e.Code == "NumpadEnter")
            {
                AddMaterial(null);
            }
        }
        private SfDialog DialogObjLoad;
        private SfButton? addTradeBut;
        protected override async Task OnInitializedAsync()
        {

        }


        /// <summary>
        /// Handles the dialog's Opened event. PreventFocus stops the dialog from auto-focusing, so
        /// the focus call at the end of openDialog keeps its effect.
        /// </summary>
        public void onOpen(OpenEventArgs args)
        {
            args.PreventFocus = true;
        }


        public ScreenSizeJSInterop? JSscreen { get; set; }
        /// <summary>
        /// Starts dictation. It first fetches the company country to pick a locale. On Android and
        /// iOS it awaits a native speech service and refines the result itself. Elsewhere it hands
        /// control to script, which reports back through the JSInvokable methods. Any exception on
        /// either path ends in the "Browser not compatible" alert.
        /// </summary>
        public async void startSpeech(ButtonEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(this.JsRuntime);

                ObjectReference = DotNetObjectReference.Create(this);

                // The token is set before each request. ReferenceHandler.Preserve reads and writes
                // $id/$ref metadata, and case-sensitive names mean JSON property names must match
                // the model exactly.
                await httpService.setToken(); JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                Countries getCountry = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Countries>("/GetCompanyCountry", options);
                countryID = getCountry.CountryID;
                // en-US is the default. ID 1 gives en-AU, 2 gives en-CA, 3 gives en-GB and 4 gives
                // en-US. Any other ID, such as 7, keeps en-US.
                string countryCode = "en-US";
                if (countryID == 1) { countryCode = "en-AU"; }
                else if (countryID == 2) { countryCode = "en-CA"; }
                else if (countryID == 3) { countryCode = "en-GB"; }
                else if (countryID == 4) { countryCode = "en-US"; }

                // Flips the button between the outlined microphone and the filled stop/listen
                // icon. Each completion and failure path below, and each JS callback, sets this
                // back to true.
                startedDict = !startedDict;
                // Mobile path: recognition runs through the injected native service, and script is
                // not used.
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    //mobile
                    talking = true;

                    // Renders the disabled button before the long await, so the user sees that
                    // listening has started.
                    StateHasChanged();


                    // The speech service is resolved from a new scope, which is disposed when the
                    // using block ends.
                    using (var scope = ServiceProvider.CreateScope())
                    {
                        // Get the services that are valid within this scope
                        var textServices = scope.ServiceProvider.GetService<shared.ITextSpeechServiceInterface>();

                        // Item2 is 1 when text was recognised, and Item1 then holds that text.
                        // Item2 is -1 on failure, and Item1 then holds the message shown to the
                        // user.
                        Tuple<string, int> retSpeech = await textServices.textToSpeech(countryCode);
                        if (retSpeech != null)
                        {
                            if (retSpeech.Item2 == 1)
                            {
                                talking = false;

                                startedDict = true;
                                // Empty or null recognised text skips refinement, and the text box
                                // keeps its previous content.
                                if (retSpeech.Item1 != "" && retSpeech.Item1 != null)
                                {
                                    if (aisetupSpinner != null)
                                        await aisetupSpinner.ShowAsync();

                                    mibetix.shared.ModelsCore.aiSpeechData dataForSpeechConvert = new aiSpeechData
                                    {
                                        Text = retSpeech.Item1
                                    };
                                    await httpService.setToken(); JsonSerializerOptions options2 = new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    };
                                    // Sends the raw text and reads the refined text back from the
                                    // response body. It uses the same serializer options in both
                                    // directions.
                                    aiSpeechDataRet rr1 = await (await _httpClient.PostAsJsonAsync("/RefineSpeechText", dataForSpeechConvert, options2)).Content.ReadFromJsonAsync<mibetix.shared.ModelsCore.aiSpeechDataRet>(options2);

                                    // Trailing periods are removed. "Copper pipe." becomes "Copper
                                    // pipe", and "Steel..." becomes "Steel".
                                    newSpecMat = rr1.textret.TrimEnd('.');

                                    if (aisetupSpinner != null)
                                        await aisetupSpinner.HideAsync();
                                }
                            }
                            else if (retSpeech.Item2 == -1)
                            {
                                talking = false;

                                startedDict = true;
                                // The service's own message is shown as the alert body.
                                AlertDialogs.openDialog("Unable to record speech", retSpeech.Item1);
                            }
                        }
                        else
                        {
                            talking = false;

                            startedDict = true;
                            AlertDialogs.openDialog("Error", "Something went wrong, please try again.");
                        }
                    }

                    StateHasChanged();
                } //skip the javascript
                else
                {
                    // Desktop path: script runs the recognition with the chosen locale. Results
                    // and state changes come back later through getResultFromSpeech and the other
                    // JSInvokable methods, not through this call.
                    await JSscreen.toggleDictation("1", ObjectReference, countryCode, false);

                }
                StateHasChanged();

            }
            catch (Exception)
            {
                // This catch covers the country lookup, the native service and the refine request
                // as well. Every failure therefore shows the browser-compatibility message.
                AlertDialogs.openDialog("Browser not compatible", "Your browser isn't compatible with Speech recognition, please try Chrome.");
            }
        }

        /// <summary>
        /// Called by script when recording ends. It clears talking and restores the outlined
        /// microphone button.
        /// </summary>
        [JSInvokable]
        public async void FinishRecording()
        {
            talking = false;
            startedDict = true;
            StateHasChanged();
        }
        /// <summary>
        /// Called by script when listening begins. talking disables the button, and in the filled
        /// state it switches the icon to the ear.
        /// </summary>
        [JSInvokable]
        public async void StartRecording()
        {
            talking = true;
            StateHasChanged();
        }
        /// <summary>
        /// Called by script when recognition cannot run. It resets the button, picks the message by
        /// platform, and hides the spinner in case it was showing.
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
                await aisetupSpinner.HideAsync();
        }
        /// <summary>
        /// Called by script when nothing was heard. It resets the button and spinner before showing
        /// the alert.
        /// </summary>
        [JSInvokable]
        public async void NothingRecording()
        {
            talking = false;
            startedDict = true;

            if (aisetupSpinner != null)
                await aisetupSpinner.HideAsync();

            StateHasChanged();
            AlertDialogs.openDialog("Nothing Recorded", "No speech was heard, please try again.");
        }
        /// <summary>
        /// Desktop counterpart of the mobile refine step. The spinner is shown first and hidden at
        /// the end whatever happens, and only the HTTP round trip is inside the try.
        /// </summary>
        [JSInvokable]
        public async void getResultFromSpeech(string _speechtext)
        {
            if (aisetupSpinner != null)
                await aisetupSpinner.ShowAsync();

            talking = false;
            startedDict = true;

            // Empty or null text skips the request entirely, and the spinner is simply hidden
            // again.
            if (_speechtext != "" && _speechtext != null)
            {
                mibetix.shared.ModelsCore.aiSpeechData dataForSpeechConvert = new aiSpeechData
                {
                    Text = _speechtext
                };

                await httpService.setToken(); JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                try
                {
                    aiSpeechDataRet rr1 = await (await _httpClient.PostAsJsonAsync("/RefineSpeechText", dataForSpeechConvert, options)).Content.ReadFromJsonAsync<mibetix.shared.ModelsCore.aiSpeechDataRet>(options);

                    // Same trimming as on the mobile path, so "Timber frame." ends up in the box
                    // as "Timber frame".
                    newSpecMat = rr1.textret.TrimEnd('.');
                }
                catch (Exception)
                {
                    AlertDialogs.openDialog("Error", "Something went wrong, please try again.");
                }
            }

            if (aisetupSpinner != null)
                await aisetupSpinner.HideAsync();
            StateHasChanged();
        }

        /// <summary>
        /// Called by each row's trash button with that row's own entry. List.Remove deletes the
        /// first matching entry, and the rerender drops its row.
        /// </summary>
        private async void removeItem(mibetix.shared.ModelsCore.AIDataObjects.coreMaterialsAI args)
        {
            materials.Remove(args);

            StateHasChanged();
        }

        private async Task measureexpanderclick()
        {

        }


        /// <summary>
        /// Hides the dialog without calling dialogClosed, so the parent is not notified.
        /// </summary>
        public async void closeDialog()
        {
            await DialogObjLoad.HideAsync();
        }


        /// <summary>
        /// True while recognition is listening. It disables the microphone button and chooses the
        /// ear icon over the stop icon.
        /// </summary>
        public bool talking = false;
        public string titleHeader = "Alert";
        public string contentText = "";
        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        /// <summary>
        /// True shows the outlined microphone button. False shows the filled button, whose icon
        /// depends on talking.
        /// </summary>
        public bool startedDict = true;
        private SfAccordion? assetslinkedExpander;

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {

            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        public bool addMeasurements = false;
        private SfSpinner? aisetupSpinner;

        public bool disbut = false;
        /// <summary>
        /// Handler for the Continue button. It locks the button and shows the spinner. On mobile it
        /// sends the user name to the service resolved from the new scope. It then calls
        /// dialogClosed, waits briefly and hides the dialog. A failure in the mobile step only
        /// hides the spinner, and the dialog still closes.
        /// </summary>
        public async void CloseAlert(ButtonEventArgs args)
        {

            // Disables Continue right away, so repeated clicks cannot run this sequence twice
            // while the awaits are pending. openDialog re-enables it.
            disbut = true;
            StateHasChanged();
            if (aisetupSpinner != null)
                await aisetupSpinner.ShowAsync();

            try {
                if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                {
                    //new firebase
                    await httpService.setToken(); JsonSerializerOptions options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The user name is read as a plain string from the server, then passed to the
                    // service resolved below.
                    string username = await _httpClient.GetStringAsync("/GetUserNameAsync");


                    using (var scope = ServiceProvider.CreateScope())
                    {
                        // Get the services that are valid within this scope
                        var msgServices = scope.ServiceProvider.GetService<shared.IFireBaseService>();

                        msgServices.callFinishTradeSelect(username);
                    }
                }
            }
            catch (Exception ex)
            {
                if (aisetupSpinner != null)
                    await aisetupSpinner.HideAsync();
            }

            // The parent receives every entry still in the list, each with its current use flag.
            // This runs before the dialog hides.
            dialogClosed(materials);

            // Keeps the spinner on screen for at least 200 ms after the synchronous callback
            // returns, before everything is hidden.
            await Task.Delay(200);

            if (aisetupSpinner != null)
                await aisetupSpinner.HideAsync();

            await DialogObjLoad.HideAsync();
        }


        public async void changeR() {

        




            StateHasChanged();
        }

        /// <summary>
        /// Sets use on every entry in the list, then rerenders.
        /// </summary>
        public async void selectAll() {

            foreach (var mat in materials) {
                mat.use = true;

            
            }

            StateHasChanged();
        }
        /// <summary>
        /// Clears use on every entry in the list, then rerenders.
        /// </summary>
        public async void deselectAll()
        {

            foreach (var mat in materials)
            {
                mat.use = false;


            }

            StateHasChanged();
        }

        /// <summary>
        /// Adds the typed text as a new entry with use = true. Empty text shows a prompt and adds
        /// nothing. The newest entry always goes first: with [A, B], adding C gives [C, A, B].
        /// </summary>
        public async void AddMaterial(ButtonEventArgs args) {
            
            if (newSpecMat.Length > 0) {

                // When exactly ten entries are present, the add is refused with a message. The
                // typed text stays in the box, so it can be added after removing an entry.
                if (materials.Count() == 10)
                    AlertDialogs.openDialog("Max 10 Items", "The AI will add the rest, don't worry you can also edit them later.");
                else
                {
                    mibetix.shared.ModelsCore.AIDataObjects.coreMaterialsAI newitem = new()
                    {
                        name = newSpecMat,
                        use = true,
                    };

               

                    // On an empty list Insert(0) and Add give the same result. Either way the new
                    // item ends up at index 0.
                    if (materials.Count() > 0)
                        materials.Insert(0, newitem);
                    else
                        materials.Add(newitem);

                    // Clearing the bound value empties the text box on the next render.
                    newSpecMat = "";

                    StateHasChanged();
                }
            }
            else
                AlertDialogs.openDialog("No Material", "Please enter the material first.");
        }


        /// <summary>
        /// Close callback passed to the embedded AlertDialog. It only rerenders, so any flag
        /// changes made while the alert was open show up.
        /// </summary>
        public async void diagClosedAlert(bool args) {
     
            StateHasChanged();

        }


        /// <summary>
        /// On the first render it creates the interop reference, so script callbacks can be wired
        /// even before startSpeech runs, and sets CanRender.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // This only happens once upon component initialization:
            if (firstRender)
            {

                ObjectReference = DotNetObjectReference.Create(this);


                CanRender = true;
            }
            // No need to call base.OnAfterRenderAsync(firstRender)
            // because ComponentBase.OnAfterRenderAsync is an empty method

        }

        /// <summary>
        /// Disposes only the interop reference and leaves the collections alone.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Empties the collections and disposes the interop reference. The materials list is the
        /// same instance handed to dialogClosed, so a parent that kept that reference sees it
        /// emptied here.
        /// </summary>
        public async ValueTask DisposeAsync()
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
        /// Does the same clearing and disposal as DisposeAsync, for callers that use the
        /// synchronous interface.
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
        /// <summary>
        /// Builds the modal dialog by hand. It starts with Visible false and is shown and hidden
        /// only through the captured DialogObjLoad reference. Inside are a spinner overlay, the
        /// alert, the text box and Add button, the microphone button, one row per material, and a
        /// Continue footer. Each sequence number marks a fixed position in the tree, so the
        /// renderer can match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTree __builder)
        {
            __builder.OpenComponent<SfDialog>(0);
            __builder.AddAttribute(1, "ZIndex", 100000d);
            __builder.AddAttribute(2, "Visible", (object)false);
            __builder.AddAttribute(3, "Height", "98%");
            // Mobile devices get nearly the full viewport width, and other platforms get a fixed
            // 800px.
            __builder.AddAttribute(4, "Width", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "99vw" : "800px");
            __builder.AddAttribute(5, "ShowCloseIcon", (object)false);
            __builder.AddAttribute(6, "IsModal", (object)true);
            __builder.AddAttribute(7, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddMarkupContent(8, "\n    ");
                __builder2.OpenComponent<DialogEvents>(9);
                __builder2.AddAttribute(10, "Opened", (object)EventCallback.Factory.Create<OpenEventArgs>(this, new Action<OpenEventArgs>(onOpen)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(11, "\n    ");
                __builder2.OpenComponent<DialogTemplates>(12);
                __builder2.AddAttribute(13, "Header", (RenderFragment)(__builder3 =>
                {
                    __builder3.AddContent(14, "  ");
                    
                }));

                __builder2.AddAttribute(15, "Content", (RenderFragment)(__builder3 =>
                {
                    __builder3.AddMarkupContent(16, "\n\n            ");
                    __builder3.OpenComponent<SfSpinner>(17);
                    // One above the dialog's ZIndex of 100000, so the spinner overlay covers the
                    // dialog content.
                    __builder3.AddAttribute(18, "ZIndex", (object)"100001");
                    __builder3.AddAttribute(19, "Label", (object)"");
                    __builder3.AddAttribute(20, "CssClass", (object)"e-spin-overlay overlaybg");
                    __builder3.AddAttribute(21, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.AddMarkupContent(22, "\n                ");
                        __builder4.OpenComponent<SpinnerTemplates>(23);
                        __builder4.AddAttribute(24, "Template", (RenderFragment)(__builder5 =>
                        {
                            __builder5.OpenComponent<CubeLoader>(25);
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(26, "\n            ");
                    }));
                    // aisetupSpinner stays null until this capture runs, which is why every use of
                    // it is null-checked.
                    __builder3.AddComponentReferenceCapture(27, (__value => {
                        aisetupSpinner = (SfSpinner)__value;
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(28, "\n\n                ");
                    __builder3.OpenComponent<AlertDialog>(29);
                    // The alert calls diagClosedAlert when it closes, and its reference is
                    // captured for the openDialog calls throughout this component.
                    __builder3.AddAttribute(30, "dialogClosed", (object)new Action<bool>(diagClosedAlert));
                    __builder3.AddComponentReferenceCapture(31, (__value => {
                        AlertDialogs = (AlertDialog)__value;
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(32, "\n\n\n\n\n                                ");
                    __builder3.AddMarkupContent(33, "<div class=\"row ml-2 mt-1 pr-2 mb-1\" style=\"width:100%;font-size: medium;\">\n                                    Enter the base (non-standard) materials for your project.</div>\n\n                                ");
                    __builder3.OpenElement(34, "div");
                    __builder3.AddAttribute(35, "class", "row ml-2 mt-1 pr-2 mb-2");
                    __builder3.AddAttribute(36, "style", "width:100%");
                    __builder3.AddMarkupContent(37, "\n\n                                    ");
                    __builder3.OpenElement(38, "div");
                    __builder3.AddAttribute(39, "class", "col pl-0");
                    __builder3.AddMarkupContent(40, "\n                    ");
                    __builder3.OpenComponent<SfTextBox>(41);
                    __builder3.AddAttribute(42, "CssClass", "");
                    __builder3.AddAttribute(43, "Width", "100%");
                    // Each key release in the box goes to Enter, which adds the material only for
                    // the two Enter keys.
                    __builder3.AddAttribute(44, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, Enter));
                    __builder3.AddAttribute(45, "FloatLabelType", FloatLabelType.Auto);
                    __builder3.AddAttribute(46, "Placeholder", "Type new material");
                    __builder3.AddAttribute(47, "ShowClearButton", (object)true);
                    // Value, ValueChanged and ValueExpression together bind the box both ways to
                    // newSpecMat, so typed text reaches AddMaterial.
                    __builder3.AddAttribute(48, "Value", (object)newSpecMat);
                    __builder3.AddAttribute(49, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => newSpecMat = __value));
                    __builder3.AddAttribute(50, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => newSpecMat));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(51, "\n                    ");
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(52, "\n\n\n                    ");
                    __builder3.OpenElement(53, "div");
                    __builder3.AddAttribute(54, "style", "padding:0px");
                    __builder3.AddMarkupContent(55, "\n                                    ");
                    __builder3.OpenComponent<SfButton>(56);
                    __builder3.AddAttribute(57, "CssClass", "e-success e-outline ml-2 mb-2 mt-2");
                    __builder3.AddAttribute(58, "Content", "Add to list");
                    __builder3.AddAttribute(59, "OnClick", EventCallback.Factory.Create<ButtonEventArgs>(this, AddMaterial));
                    // Captured so openDialog can move focus to this button once the dialog is
                    // visible.
                    __builder3.AddComponentReferenceCapture(60, (__value => {
                        addTradeBut = (SfButton)__value;
                    }));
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

                    // Picks between the outlined idle microphone and the filled active button.
                    // Both call startSpeech, and both are disabled while talking.
                    if (startedDict)
                    {
                        __builder3.AddContent(68, "                ");
                        __builder3.OpenComponent<SfButton>(69);
                        __builder3.AddAttribute(70, "Disabled", (object)talking);
                        __builder3.AddAttribute(71, "CssClass", "e-success e-outline");
                        __builder3.AddAttribute(72, "style", (object)"    width: 63px;height:38px;margin-top:5px; margin-bottom:5px;padding: 2px !important;");
                        // The button suppresses the default keypress action and is typed as a
                        // plain button, so pressing keys on it does not act as a submit.
                        __builder3.AddEventPreventDefaultAttribute(73, "onkeypress", true);
                        __builder3.AddAttribute(74, "type", "button");
                        __builder3.AddAttribute(75, "OnClick", EventCallback.Factory.Create<ButtonEventArgs>(this, startSpeech));
                        __builder3.AddAttribute(76, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.AddMarkupContent(77, "<i class=\"fa-duotone fa-microphone fa-xl\"></i>");
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(78, "\n");
                    }
                    else
                    {
                        __builder3.AddContent(79, "                ");
                        __builder3.OpenComponent<SfButton>(80);
                        __builder3.AddAttribute(81, "Disabled", (object)talking);
                        __builder3.AddAttribute(82, "CssClass", "e-success");
                        __builder3.AddAttribute(83, "style", (object)"  width: 63px;height:38px;margin-top:5px; margin-bottom:5px;padding: 2px !important;");
                        __builder3.AddEventPreventDefaultAttribute(84, "onkeypress", true);
                        __builder3.AddAttribute(85, "type", "button");
                        __builder3.AddAttribute(86, "OnClick", EventCallback.Factory.Create<ButtonEventArgs>(this, startSpeech));
                        __builder3.AddAttribute(87, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenElement(88, "i");
                            // Shows the stop icon while waiting, and the listening icon once
                            // StartRecording or the mobile path has set talking.
                            __builder4.AddAttribute(89, "class", (!talking ? "fa-solid fa-circle-stop fa-xl fa-beat-fade" : "fa-solid fa-ear-listen fa-xl fa-beat-fade"));
                            __builder4.AddAttribute(90, "style", "color: #ffffff;");
                            __builder4.CloseElement();
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(91, "\n");
                    }

                    __builder3.AddContent(92, "            ");
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(93, "\n\n                ");
                    __builder3.AddMarkupContent(94, "<div class=\"row ml-2 mt-3 pr-2 mb-3\" style=\"width:100%; font-size: x-large; color:white\">\n                Base Materials List\n                </div>\n\n\n\n\n");

                    __builder3.AddMarkupContent(95, "\n");

                    // One row per entry, in list order, so the most recently added appears at the
                    // top. The use flag is not shown in the row.
                    foreach (var materialS in materials)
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
                        __builder3.OpenComponent<SfButton>(112);
                        __builder3.AddAttribute(113, "class", "e-danger");
                        // The lambda captures this iteration's entry, so each trash button removes
                        // its own row's item.
                        __builder3.AddAttribute(114, "OnClick", EventCallback.Factory.Create<ButtonEventArgs>(this, () => removeItem(materialS)));
                        __builder3.AddAttribute(115, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.AddMarkupContent(116, "<i class=\"fa fa-trash\" aria-hidden=\"true\"></i>");
                        }));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(117, "\n                    ");
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(118, "\n\n                    ");
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(119, "\n");
                    }
                    __builder3.AddMarkupContent(120, "\n\n\n\n\n                       \n\n\n\n            ");
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(121, "\n        ");
                __builder2.OpenComponent<DialogButtons>(122);
                __builder2.AddAttribute(123, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.AddMarkupContent(124, "\n            ");
                    __builder3.OpenComponent<DialogButton>(125);
                    __builder3.AddAttribute(126, "Content", "Continue");
                    // Bound to disbut, so the button stays disabled from the first click until
                    // openDialog runs again.
                    __builder3.AddAttribute(127, "Disabled", (object)disbut);
                    __builder3.AddAttribute(128, "CssClass", "e-success ml-3 mt-2");
                    __builder3.AddAttribute(129, "IsPrimary", (object)true);
                    __builder3.AddAttribute(130, "OnClick", EventCallback.Factory.Create<ButtonEventArgs>(this, CloseAlert));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(131, "\n           \n        ");
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(132, "\n        ");
                // Places the dialog at the top of the screen, centred horizontally.
                __builder2.OpenComponent<DialogPositionData>(133);
                __builder2.AddAttribute(134, "X", "center");
                __builder2.AddAttribute(135, "Y", "top");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(136, "\n    ");
            }));
            __builder.AddComponentReferenceCapture(137, (__value => {
                DialogObjLoad = (SfDialog)__value;
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(138, "\n\n\n");
            // Page styles added after the dialog. They include the dark row background used by
            // each material row and the translucent spinner overlay class.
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
    }
}
