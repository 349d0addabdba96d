/*
 * A Blazor dialog component that shows a popup with a repeating four-second ticker. openDialog
 * wires the timer, awaits a token call on httpService, loads company details over HTTP, resets
 * progress and sets the title and content, then starts the timer and shows the Syncfusion dialog.
 * Timer ticks cycle a counter from 0 to 5 into addint and re-render, while callers can push
 * progress through setProgVal. closeDialog stops the timer, reports false through dialogClosed and
 * hides the dialog. The dispose methods release the timer and the DotNetObjectReference created on
 * first render.
 */
using System;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Microsoft.JSInterop;
using System.Net.Http;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/AICalcDialog")]
    public partial class AICalcDialog : ComponentBase, IDisposable, IAsyncDisposable
    {
        public MatBlazor.MatTheme theme2 = new()
        {
            Primary = "#2bd042",
            Secondary = "#2bd042",
            OnSecondary = "#2bd042"
        };


        /// <summary>
        /// Invoked with false by closeDialog and CloseAlert and with true by CloseCancelAlert, so
        /// it must be assigned before any of them runs or Invoke throws NullReferenceException.
        /// </summary>
        [Parameter]
        public Action<Boolean> dialogClosed { get; set; }
        private DotNetObjectReference<AICalcDialog> ObjectReference;
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        private SfDialog DialogObjLoad;
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        public string titleHeader = "Alert";
        public string contentText = "";

        /// <summary>
        /// One timer per component instance, reused by every openDialog call.
        /// </summary>
        private System.Timers.Timer _timer = new System.Timers.Timer();
        public int markint { get; set; }


        public async void openDialog(string _titleHeader, string _contentText,int totalCats)
        {
            _timer.Interval = 4000;
            // Removing before adding keeps a single subscription, so repeated openDialog calls
            // don't make each tick run the handler several times.
            _timer.Elapsed -= OnTimerElapsed;
            _timer.Elapsed += OnTimerElapsed;
            _timer.AutoReset = true;
            await httpService.setToken();
            // Preserve makes the deserializer read $id/$ref metadata and rebuild shared or cyclic
            // references; property names must match case exactly.
            company = await _httpClient.GetFromJsonAsync<compDetailsAddressData>("/GetAllCompanyDetailsAddress", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            totCats = totalCats;
            markint = 0;

            // Only an empty string falls back to "Alert"; null is not equal to "" and is assigned
            // as is.
            if (_titleHeader != "") { titleHeader = _titleHeader; }
            else { titleHeader = "Alert"; }


            if (_contentText != "") { contentText = _contentText; }
            else { contentText = ""; }


            // The timer starts before ShowAsync is awaited, so ticks can begin while the dialog is
            // still opening.
            _timer.Start();

            await DialogObjLoad.ShowAsync();
        }

        public async void setProgVal(int mi)
        {
            markint = mi;
            // Calls StateHasChanged directly rather than through InvokeAsync, so callers must
            // already be on the component's dispatcher.
            StateHasChanged();
        }
        public int addint { get; set; }
        public string ailoadttext { get; set; }

        public async void setAdVal(int mi)
        {
            addint = mi;
            // InvokeAsync moves the re-render onto the renderer's dispatcher, which lets this run
            // from the timer callback.
            await InvokeAsync(StateHasChanged);
        }

      

       
        private int countmessages = 0;
        /// <summary>
        /// Runs on a thread-pool thread every 4000 ms; addint receives the counter before it
        /// advances, giving 0,1,2,3,4,5,0 on successive ticks.
        /// </summary>
        private async void OnTimerElapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {

            setAdVal(countmessages);

            if (countmessages == 0)
            {


                ailoadttext = "";
            }
            if (countmessages == 1)
            {
                ailoadttext = "";

            }
            if (countmessages == 2)
            {
                ailoadttext = "";


            }

            await InvokeAsync(StateHasChanged);

            // After the tick that shows 5 the counter resets to 0 instead of incrementing.
            if (countmessages == 5)
            {
                countmessages = 0;
            }
            else
            {
                countmessages++;
            }
        }

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        public async void closeDialog()
        {
            // Stopping first means no tick updates state after the parent has been told the dialog
            // closed.
            _timer.Stop();
            dialogClosed.Invoke(false);

            await DialogObjLoad.HideAsync();
        }

        private void OnChangeHandler(ChangeArgs<string> arg)
        {
            // Expects two space-separated words, e.g. "left top" gives Xvalue "left" and Yvalue
            // "top"; a value without a space throws IndexOutOfRangeException at index 1.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            this.StateHasChanged();
        }

        private int ddParentID { get; set; }

        public compDetailsAddressData  company { get; set; }

        public async void CloseAlert(MouseEventArgs args)
        {

        


            dialogClosed.Invoke(false);

            await DialogObjLoad.HideAsync();
        }

        private int totCats;
        /// <summary>
        /// Only reports true; it neither stops the timer nor hides the dialog.
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            dialogClosed.Invoke(true);
        }



        protected override async Task OnInitializedAsync()
        {
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created once, on the first render only, and released by DisposeOld, Dispose or
                // DisposeAsync.
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;

            }
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        public async void Dispose()
        {
            if (_timer != null)
            {
                // Close and Dispose both release the timer, so no further Elapsed events are
                // raised after this.
                _timer.Close();
                _timer.Dispose();

            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async ValueTask DisposeAsync()
        {
            if (_timer != null)
            {
                _timer.Close();
                _timer.Dispose();


            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public bool CanRender { get; set; }
    }
}
